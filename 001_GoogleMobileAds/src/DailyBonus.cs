/*
 * Builds the list of event banners for the day from three sources: the saved daily-window states,
 * today's weekday banner and the 777 flag. Each prefab is instantiated at one fixed position. When
 * more than one banner exists, the owner's per-frame call to Update cycles them, showing one at a
 * time and switching every CHANGE_TIME seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DailyBonus
{
	/// <summary>
	/// Order matters: the position of each entry in the saved state list is cast to this enum to
	/// pick its banner.
	/// </summary>
	private enum DAILY_WINDOW_TYPE
	{
		TYPE_HALF_MAGIC = 0,
		TYPE_BONUS_COIN_UP,
		TYPE_STAND_SWING,
		TYPE_SLOT_UP,
		TYPE_WITCH,
		TYPE_BONUS_RATIO_UP,

		MAX,
	}

	private const float CHANGE_TIME = 5f;
	private List<GameObject> mDailyList;
	private System.Collections.ArrayList mStateList;
	private float mChangeTime;
	/// <summary>
	/// Index of the next banner to show. It starts at 1 because the constructor leaves banner 0
	/// visible.
	/// </summary>
	private int mListCount = 0;
	
	public DailyBonus()
	{
		mDailyList = new List<GameObject>();

		// In offline mode, or with no saved window state, the list stays empty and Update does
		// nothing.
		if(Global.mOfflineMode == true)
		{
			return;
		}

		if(string.IsNullOrEmpty(SaveManager.dailyWindowState) )
		{
			return;
		}

		mStateList = DailyBonusWindow.GetInfoAll();

		// GetDayOfWeekNum counts from Monday (0); the switch below counts as System.DayOfWeek, from Sunday (0).
		string telopPath = GetDailtyTelopPath((Global.GetDayOfWeekNum() + 1) % 7);

		bool existsDB = false;

		bool exists777 = false;
		int count = 0;

		// Each saved entry's "state" must parse as a bool, or bool.Parse throws. A true entry at
		// index 2, for example, loads the StandSwing banner.
		foreach(Hashtable h in mStateList)
		{
			bool state = bool.Parse(h["state"] as string);
			if(state == true)
			{
				string path = GetDailtyTelopPath((DAILY_WINDOW_TYPE)count);
				if(path.Equals(telopPath))
				{
					existsDB = true;
				}
				if(path.Equals("Prefabs/EventTelop/Eve_777"))
				{	// 777は曜日判定外なのでスルー
					exists777 = true;
				}

				GameObject im = Resources.Load(path) as GameObject;
				mDailyList.Add(GameObject.Instantiate(im,new Vector3(90.93254f, 1.309142f, -2.7553f),im.transform.rotation) as GameObject);
			}
			count ++;
		}

		// Today's banner is added even when no saved entry was active. On Sunday the path is empty
		// and nothing is added.
		if(string.IsNullOrEmpty(telopPath) == false && existsDB == false)
		{
			GameObject im = Resources.Load(telopPath) as GameObject;
			mDailyList.Add(GameObject.Instantiate(im,new Vector3(90.93254f, 1.309142f, -2.7553f),im.transform.rotation) as GameObject);
		}

		if(Global.mSevenDay == true && exists777 == false)
		{
			GameObject im = Resources.Load("Prefabs/EventTelop/Eve_777") as GameObject;
			mDailyList.Add(GameObject.Instantiate(im,new Vector3(90.93254f, 1.309142f, -2.7553f),im.transform.rotation) as GameObject);
		}
	

		// Hides every banner but the first and starts the switch clock.
		if(mDailyList.Count > 1)
		{
			count = 0;
			foreach(GameObject obj in mDailyList)
			{
				if(count != 0)
				{
					obj.SetActive(false);
				}
				
				count ++;
			}
			
			mChangeTime = Time.time;
		}

		mListCount = 1;
	}
	
	public void Update()
	{
		if(mDailyList.Count > 1)
		{
			// Example with three banners: banner 0 shows at start, banner 1 after 5 s and banner 2
			// after 10 s. The counter then wraps, and banner 0 returns after 15 s.
			if(Time.time - mChangeTime > CHANGE_TIME)
			{
				for(int i = 0 ; i < mDailyList.Count; ++i)
				{
					if(mListCount == i)
					{
						mDailyList[i].SetActive(true);
					} else {
						mDailyList[i].SetActive(false);
					}
				}
				mChangeTime = Time.time;
				mListCount++;
				if(mListCount >= mDailyList.Count)
				{
					mListCount = 0;
				}
			}
		}
	}

	/// <summary>
	/// Uses System.DayOfWeek numbering, with Sunday as 0. Friday and Saturday share the Witch
	/// banner, and Sunday or any out-of-range value yields an empty path.
	/// </summary>
	private string GetDailtyTelopPath(int dayOfWeek)
	{
		string res = string.Empty;

		switch(dayOfWeek)
		{
			case (int)System.DayOfWeek.Sunday:
				res = string.Empty; // 日曜
				break;

			case (int)System.DayOfWeek.Monday:
				res = "Prefabs/EventTelop/Eve_HalfMagic"; // 月曜
				break;

			case (int)System.DayOfWeek.Tuesday:
				res = "Prefabs/EventTelop/Eve_BonusCoin"; // 火曜
				break;

			case (int)System.DayOfWeek.Wednesday:
				res = "Prefabs/EventTelop/Eve_StandSwing"; // 水曜
				break;

			case (int)System.DayOfWeek.Thursday:
				res = "Prefabs/EventTelop/Eve_SlotUp"; // 木曜
				break;

			case (int)System.DayOfWeek.Friday:
				res = "Prefabs/EventTelop/Eve_Witch"; // 金曜
				break;

			case (int)System.DayOfWeek.Saturday:
				res = "Prefabs/EventTelop/Eve_Witch"; // 土曜
				break;

			default:
				res = string.Empty;
				break;
		}

		return res;
	}

	/// <summary>
	/// Maps a saved entry's type to its prefab path. Any value without a case yields an empty
	/// string.
	/// </summary>
	private string GetDailtyTelopPath(DAILY_WINDOW_TYPE type)
	{
		string res = string.Empty;
		
		switch(type)
		{
		case DAILY_WINDOW_TYPE.TYPE_HALF_MAGIC:
			res = "Prefabs/EventTelop/Eve_HalfMagic";
			break;
		case DAILY_WINDOW_TYPE.TYPE_BONUS_COIN_UP:
			res = "Prefabs/EventTelop/Eve_BonusCoin"; // 火曜
			break;
		case DAILY_WINDOW_TYPE.TYPE_STAND_SWING:
			res = "Prefabs/EventTelop/Eve_StandSwing";
			break;
		case DAILY_WINDOW_TYPE.TYPE_SLOT_UP:
			res = "Prefabs/EventTelop/Eve_SlotUp";
			break;
		case DAILY_WINDOW_TYPE.TYPE_WITCH:
			res = "Prefabs/EventTelop/Eve_Witch";
			break;
		case DAILY_WINDOW_TYPE.TYPE_BONUS_RATIO_UP:
			res = "Prefabs/EventTelop/Eve_777";
			break;
		default:
			break;
		}
		
		return res;
	}

}
