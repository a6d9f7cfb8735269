/*
 * Runs the payout side of slot results and magic items. StartEvent turns a slot outcome into an
 * EventObj through AddEvent, which attaches a looping timer. Each timer tick (DropItemForTimer)
 * moves items from the event's pending pool (dropAdd) into its release queue (dropCnt), and Update
 * drains that queue through Global.dropItem a few frames apart. Once both pools reach zero, the
 * event is removed, its telop finished and its timer stopped. StartEventForItem schedules one-shot
 * timers that show magic-item telops and countdowns, LoadItemTimer restores those countdowns, and
 * SaveStateForDropItem/LoadStateForDropItem persist unfinished events through SaveManager.
 */
using UnityEngine;
using System.Collections;

public class EventManager : MonoBehaviour 
{
	/// <summary>
	/// Read from MainGame in Start and read again in Update while it is still null.
	/// </summary>
	TelopManager telopManager;
	MainGame mainGame;
	BgFlash bgFlash;
	/// <summary>
	/// Screen scale factors that size and place the countdown rectangles. They must be set before
	/// LoadItemTimer runs.
	/// </summary>
	float ratioWidth;
	float ratioHeight;
	
	SLOT_PTN_TYPE slotPtnType = SLOT_PTN_TYPE.NONE;
	/// <summary>
	/// Active EventObj instances. There is at most one per SLOT_PTN_TYPE, because AddEvent reuses
	/// an existing one.
	/// </summary>
	ArrayList arrayEventObj = new ArrayList();

	/// <summary>
	/// Offset added to the slot type value to form each drop timer's id in AddEvent.
	/// </summary>
	float magic = 2517f;
	
	/// <summary>
	/// While true, Update stops releasing queued items. SaveStateForDropItem sets it.
	/// </summary>
	public bool stopDrop = false;

	/// <summary>
	/// Telop units for the 777 and BAR banners, keyed by the type's name, kept so FinishEvent can
	/// close them.
	/// </summary>
	Hashtable hashTelopUnit = new Hashtable();

	// Use this for initialization
	void Start () 
	{
		ratioWidth  = Global.GetWidthOfScreenRatio (true);
		ratioHeight = Global.GetHeightOfScreenRatio (true);
		
		GameObject gameObject;
		
		// Order matters: mainGame and the ratios must be set before LoadItemTimer runs at the end
		// of Start.
		gameObject = GameObject.Find("Main Camera");
		mainGame = (MainGame)gameObject.GetComponent("MainGame");
		telopManager = mainGame.telopManager;


		gameObject = Resources.Load("Prefabs/SlotDropFlash") as GameObject;
		gameObject = GameObject.Instantiate(gameObject) as GameObject;
		bgFlash = (BgFlash)gameObject.GetComponent("BgFlash");


		// With no extra slot rotations left, the shared hit-up counter is reset.
		if(Global.exSlotRot <= 0)
		{
			Global.slotHitUpCnt = 0;
		}

		LoadItemTimer();
	}

	// Update is called once per frame
	void Update () 
	{
		if(telopManager == null){
			telopManager = mainGame.telopManager;
		}

		if(stopDrop)
		{
			return;
		}

		UpdateForEventObj();
	}
	
	void SetTelopUnit(SLOT_PTN_TYPE type , TelopUnit telopUnit)
	{
		// Storing null clears the entry. GetTelopUnit returns null for a type that was never
		// stored.
		hashTelopUnit[type.ToString()] = telopUnit;
	}

	TelopUnit GetTelopUnit(SLOT_PTN_TYPE type)
	{
		TelopUnit telopUnit = null;
		if(hashTelopUnit.ContainsKey(type.ToString()))
		{
			telopUnit = (TelopUnit)hashTelopUnit[type.ToString()];
		}

		return telopUnit;
	}
	
	/// <summary>
	/// Each frame, every event counts speedCnt down. On reaching zero it reloads speedCntMax and
	/// releases one queued item. With speedCntMax 2, an event releases an item every second frame,
	/// and a fresh event, whose speedCnt is 0, releases on its first frame.
	/// </summary>
	public void UpdateForEventObj()
	{
		foreach(EventObj eventObj in arrayEventObj)
		{
			eventObj.speedCnt -= 1;
			if(eventObj.speedCnt <= 0)
			{
				eventObj.speedCnt = eventObj.speedCntMax;
				
				if(eventObj.dropCnt > 0)
				{
					eventObj.dropCnt -= 1;
					Global.dropItem.SetItemFromSlot(eventObj.slotPtnType, eventObj.param);
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the first event of that type, or null when there is none.
	/// </summary>
	public EventObj FindEventObject(SLOT_PTN_TYPE type)
	{
		foreach(EventObj eventObj in arrayEventObj)
		{
			if(eventObj.slotPtnType == type)
			{
				return eventObj;
			}
		}
		return null;
	}
	
	/// <summary>
	/// A second call for the same type reuses the existing event, so a second 777 adds its coins to
	/// the running payout instead of starting another timer. Every call adds dropAdd to the pending
	/// pool and replaces hitUpMax.
	/// </summary>
	public void AddEvent(SLOT_PTN_TYPE  type, int dropAdd, int dropUnit, int speedMax, int dropSec, int hitUpMax, float param = 0)
	{
		float addEventId = (int)(type) + magic;
		EventObj eventObj = FindEventObject(type);
		
		if(eventObj == null)
		{
			eventObj = new EventObj(type, dropUnit, speedMax, this, param);
			eventObj.dropSec = dropSec;
	
			string debugMsg = "addEventFor" + type;
			
			// ドロップ用のタイマーをスロット開始と共に始動させる.
			eventObj.timer = new Timer( dropSec, new Timer.TimerCallBackFunc(DropItemForTimer), null, true /*ループ*/, addEventId, debugMsg );
			eventObj.timer.hashTable["eventObj"] = eventObj;
			
			// タイマー追加
			TimerManager.Add( eventObj.timer );
			
			arrayEventObj.Add(eventObj);
		}
		else
		{
			// A finished event's timer stops looping, so it is registered again when TimerManager
			// no longer holds it.
			if( !TimerManager.Find( eventObj.timer ) )
			{
				TimerManager.Add( eventObj.timer );
			}
		}
		
		eventObj.AddDropCnt(dropAdd);
		
		eventObj.AddHitUpMax(hitUpMax);
	}
	
	/// <summary>
	/// Remaining payout for a type: items queued but not yet released plus items not yet queued.
	/// Returns 0 when no event of that type exists.
	/// </summary>
	public int GetItemCount(SLOT_PTN_TYPE type)
	{
		if(arrayEventObj.Count == 0)
		{
			return 0;
		}
		
		EventObj eventObj = FindEventObject(type);
		
		if(eventObj != null)
		{
			return eventObj.dropCnt + eventObj.dropAdd;
		}
		return 0;
	}
	
	/// <summary>
	/// Each magic item schedules a zero-delay, non-repeating timer whose callback shows the item's
	/// telop and starts its effect, and it also logs an analytics tag. Types without a case do
	/// nothing.
	/// </summary>
	public void StartEventForItem(GL_ITEM_BUTTON type, float param)
	{
		Timer timer = null;
		
		switch(type)
		{
		case GL_ITEM_BUTTON.SIDE_BLOCK:
			// A zero param becomes 20 before it is handed to the side-block timer.
			if( param == 0 )
			{
				param = 20;
			}
			
			timer = new Timer( 0, new Timer.TimerCallBackFunc(ShowSideBlockForTimer), null, false, param, "StartEventForWaitSideBlock" );
			
			TimerManager.Add( timer );

			mainGame.AddAnalyticsMessage("magic_sideblock");
			
			break;
			
		case GL_ITEM_BUTTON.PUSHER_SPEED_UP:
			timer = new Timer( 0, new Timer.TimerCallBackFunc(ShowPusherForTimer), null, false, param, "StartEventForWaitPusherSpeedUp" );
			
			TimerManager.Add( timer );
			
			mainGame.AddAnalyticsMessage("magic_pusuer");

			break;
			
		case GL_ITEM_BUTTON.AUTO_SHOOT:
			timer = new Timer( 0, new Timer.TimerCallBackFunc(ShowAutoLaunchTimer), null, false, param, "StartEventForWaitAutoShot" );
			
			TimerManager.Add( timer );
			
			mainGame.AddAnalyticsMessage("magic_rensya");

			break;
			
		case GL_ITEM_BUTTON.ADD_COIN_100:
			timer = new Timer( 0, new Timer.TimerCallBackFunc(ShowAddCoin100), null, false, param, "StartEventForWaitAddCoin100" );
			// The 100 coins are credited here at once; the callback only shows the telop.
			Global.poolCoin += 100;
			
			TimerManager.Add( timer );

			mainGame.AddAnalyticsMessage("magic_coin100");

			break;
			
		case GL_ITEM_BUTTON.ADD_COIN_1000:
			timer = new Timer( 0, new Timer.TimerCallBackFunc(ShowAddCoin1000), null, false, param, "StartEventForWaitAddCoin1000" );
			Global.poolCoin += 1000;
			
			TimerManager.Add( timer );
			
			mainGame.AddAnalyticsMessage("magic_coin1000");

			break;
			
		case GL_ITEM_BUTTON.EXP_UP:
			timer = new Timer( 0, new Timer.TimerCallBackFunc(ShowAddExp), null, false, param, "StartEventForWaitExpUp" );
			
			TimerManager.Add( timer );
			
			mainGame.AddAnalyticsMessage("magic_exp2");
			
			break;
			
		default:
			break;
		}
	}

	/// <summary>
	/// Records the outcome, then per type shows banners, sets global bonus flags and queues a
	/// payout through AddEvent. Types without a case do nothing.
	/// </summary>
	public void StartEvent(SLOT_PTN_TYPE type, float param)
	{
		slotPtnType = type;
		
		if(telopManager == null){
			Debug.Log("StartEvent - telopManager is empty.");
		}

		int addCoin = 0;
		
		switch(slotPtnType)
		{
		case SLOT_PTN_TYPE.THREE_SEVEN:
			mainGame.gameController.SetKyubeTalk( TALK_STATE.TALK_777 );
			SetTelopUnit( SLOT_PTN_TYPE.THREE_SEVEN, telopManager.Add(TELOP_TYPE.THREE_SEVEN, null, TELOP_LAYER.BACKGROUND) );


			Global.hitBonus = true;
			Global.mBonus777 = true;
			Global.exSlotRot += 5;

			// Base coins times the bonus multiple, plus that amount times mSpBonusCoinAdd, each
			// part truncated. A base of 100, a multiple of 2 and an add of 0.5 give 200 + 100 =
			// 300 coins.
			addCoin = (int)( Global.threeSevenCoin * Global.mBonusMultiple ) + (int)( Global.threeSevenCoin * Global.mBonusMultiple * Global.mSpBonusCoinAdd );

			// Queues addCoin items with a 5-second tick and one release every two frames, and adds
			// 50 to the shared hit-up counter.
			AddEvent( SLOT_PTN_TYPE.THREE_SEVEN, addCoin, 30, 2, 5, 50, 0 );

			// The analytics tag is sent only when param is exactly 100.
			if( param == 100.0f )
			{
				mainGame.AddAnalyticsMessage("magic_777");
			}

			break;

		case SLOT_PTN_TYPE.THREE_BAR:
			mainGame.gameController.SetKyubeTalk( TALK_STATE.TALK_BAR );
			SetTelopUnit( SLOT_PTN_TYPE.THREE_BAR, telopManager.Add(TELOP_TYPE.THREE_BAR, null, TELOP_LAYER.BACKGROUND) );

			Global.hitBonus = true;
			Global.mBonus777 = false;
			Global.exSlotRot += 3;
			addCoin = (int)( Global.berCoin * Global.mBonusMultiple ) + (int)( Global.berCoin * Global.mBonusMultiple * Global.mSpBonusCoinAdd );

			AddEvent( SLOT_PTN_TYPE.THREE_BAR, addCoin, 30, 2, 5, 40, 0 );

			if( param == 100.0f )
			{
				mainGame.AddAnalyticsMessage("magic_bar");
			}

			break;

		// The five character results flash the background, queue a single item on a 1-second timer
		// and drop 10 coins directly.
		case SLOT_PTN_TYPE.KYOKO:
		case SLOT_PTN_TYPE.SAYAKA:
		case SLOT_PTN_TYPE.MAMI :
		case SLOT_PTN_TYPE.HOMURA:
		case SLOT_PTN_TYPE.MADOKA:
			bgFlash.StartFlash();

			AddEvent( slotPtnType, 1, 30, 1, 1, 0, 0 );
			
			Global.dropItem.DropCoinNormal(10);
			break;

		case SLOT_PTN_TYPE.COIN_10:
			bgFlash.StartFlash();

			AddEvent( slotPtnType, 1, 30, 1, 1, 0, 0 );
			break;
			
		case SLOT_PTN_TYPE.KYUBE:
			bgFlash.StartFlash();
			
			Global.dropItem.DropCoinNormal(10);
			break;
			
		case SLOT_PTN_TYPE.WITCH:
			Debug.LogError("Eventmanager SLOT_PTN_TYPE.WITCH");
			Global.dropItem.DropCoinNormal(20);
			
			break;
			
		case SLOT_PTN_TYPE.JACK_POT:
			// The accumulated jackpot is moved into the event and cleared, so it is paid only
			// once.
			addCoin = Global.mJackPotTotalCoin;
			Global.mJackPotTotalCoin = 0;
			AddEvent(SLOT_PTN_TYPE.JACK_POT , addCoin, 30 , 2 , 5, 0, 0);

			break;
			
		default:
			break;
		}
	}
	
	/// <summary>
	/// Only 777 and BAR keep a banner, which is closed here and its table entry cleared. Other
	/// types need no teardown.
	/// </summary>
	public void FinishEvent(EventObj eventObj)
	{
		switch(eventObj.slotPtnType)
		{
		case SLOT_PTN_TYPE.THREE_SEVEN:
			TelopUnit telopUnit777 = GetTelopUnit( eventObj.slotPtnType );
			telopManager.SetFinish( telopUnit777 );
			SetTelopUnit( eventObj.slotPtnType, null );
			break;
			
		case SLOT_PTN_TYPE.THREE_BAR:
			TelopUnit telopUnitBer = GetTelopUnit( eventObj.slotPtnType );
			telopManager.SetFinish( telopUnitBer );
			SetTelopUnit( eventObj.slotPtnType, null );
			break;
		default:
			break;
		}
	}
	
	public bool IsRunning()
	{
		return false;
	}
	
	
	/********************/
	/* ドロップ時の処理 */
	/********************/
	private bool DropItemForTimer(float param, Timer timer)
	{

		EventObj eventObj = (EventObj)timer.hashTable[ "eventObj" ];

		// 777, BAR and jackpot payouts move a bonus-scaled batch instead of dropUnit, and only on
		// the ticks allowed below.
		if( eventObj.slotPtnType == SLOT_PTN_TYPE.THREE_BAR || eventObj.slotPtnType == SLOT_PTN_TYPE.THREE_SEVEN || eventObj.slotPtnType == SLOT_PTN_TYPE.JACK_POT )
		{
			bool findKyubey = false;
			// A jackpot waits while a 777 or BAR event is also active. The list-size check skips
			// the scan when the jackpot is the only event.
			if(eventObj.slotPtnType == SLOT_PTN_TYPE.JACK_POT)
			{
				if(arrayEventObj.Count > 1) // BER、777以外が存在する時のみチェック
				{
					foreach(EventObj slotEvent in arrayEventObj)
					{
						if(slotEvent.slotPtnType == SLOT_PTN_TYPE.THREE_BAR || slotEvent.slotPtnType == SLOT_PTN_TYPE.THREE_SEVEN)
						{
							findKyubey = true;
							break;
						}
					}
				}
			} else {
				findKyubey = true;
			}

			// 777 and BAR always set findKyubey, so they move a batch only on a tick where
			// Global.startSrot is true, and that tick clears the flag. A lone jackpot moves a
			// batch on every tick.
			if( Global.startSrot || findKyubey == false )
			{
				int dropNum = eventObj.dropUnit;
				Global.startSrot = false;

				Global.dropTime = Time.time;
				
				// Batch size is 10 times mBonusMultiple, plus that times mSpBonusCoinAdd, each
				// truncated. A multiple of 1 and an add of 0.5 give 10 + 5 = 15. A negative result
				// is clamped to 0.
				int dropNumBonus = (int)( 10f * Global.mBonusMultiple );
				int dropNumMult = dropNumBonus + (int)( dropNumBonus * Global.mSpBonusCoinAdd );

				if(dropNumMult < 0)
				{
					dropNumMult = 0;
				}
				
				Global.itemCount += dropNumMult;
				if( Global.itemCount > Global.itemCountMax )
				{
					Global.itemCountForNow++;
				}

				eventObj.dropAdd -= dropNumMult;
				// The last batch is cut to what remains. With 10 pending and a batch of 15,
				// dropAdd becomes -5, dropCnt grows by 10 and dropAdd is reset to 0.
				if( eventObj.dropAdd <= 0 )
				{
					eventObj.dropCnt += dropNumMult + eventObj.dropAdd;
					eventObj.dropAdd  = 0;
					eventObj.finish   = true;
				}
				else
				{
					eventObj.dropCnt += dropNumMult;
				}
			}
		}
		else if(!eventObj.finish)
		{
			// Other types move dropUnit items per tick. Example: a character event with dropAdd 1
			// and dropUnit 30 goes to -29, so dropCnt gets 1. Once Update has released that item,
			// the next tick leaves both pools at zero and ends the event.
			int dropNum = eventObj.dropUnit;
			eventObj.dropAdd -= dropNum;
			
			if( eventObj.dropAdd <= 0 )
			{
				eventObj.dropCnt += dropNum + eventObj.dropAdd;
				eventObj.dropAdd  = 0;
				eventObj.finish   = true;
			}
			else
			{
				eventObj.dropCnt += dropNum;
			}
		}
		
		// With both pools empty, the event's banner is closed, the event is removed and its timer
		// is told not to loop. Returning false ends this run.
		if((eventObj.dropAdd == 0) && (eventObj.dropCnt == 0))
		{
			FinishEvent(eventObj);
			
			arrayEventObj.Remove(eventObj);
			
			
			if( eventObj.slotPtnType == SLOT_PTN_TYPE.THREE_BAR || eventObj.slotPtnType == SLOT_PTN_TYPE.THREE_SEVEN )
			{
				Global.startSrot = false;
			}
			
			timer.loopBack = false;
			Global.dropTime = 0;
			
			return false;
		}
		
		// Cleared on every tick that does not end the event.
		eventObj.finish = false;
		
		return true;
	}
	
	
	
	/********************/
	/* 壁の切れ時の処理 */
	/********************/
	private bool ShowSideBlockForTimer(float param, Timer timer)
	{
		// Shows the side-cover telop, stamps the start time, adds param to the side block's life
		// count and sets the flag LoadItemTimer checks, then places a countdown for the effect.
		System.Collections.Hashtable table = new System.Collections.Hashtable();
		string resName = "Texture/MainGame/UseMagic/terop_mg_sidecover";
		
		table[ "resName" ] = resName;
		
		mainGame.telopManager.Add(TELOP_TYPE.USE_MAGIC, table, TELOP_LAYER.FRONT);
		
		Global.sideDelTime = Time.time;
		Global.sideBlockLifeCnt += (int)param;
		
		Global.nextButtonUseWall = true;
		
		// 壁の上にテロップ用のタイムを表示する
		float width  = 86.0f * ratioWidth;
		float height = 86.0f * ratioHeight;
		// Countdown boxes are 86 units square, scaled to the screen, and right-aligned (x is
		// screen width minus box width). They are stacked below y 330: side block +10, exp +202,
		// pusher and auto-shot +298, with auto-shot on the left edge instead.
		float start_x = Screen.width - width;
		float start_y = 330f * ratioHeight;
		
		start_y += 10.0f * ratioHeight;
		
		mainGame.AddTime(new Rect(start_x, start_y, width, height)
		                 , Global.sideDelTime, Global.mSideBlockTotalTime + Global.mSpSiteWallTimeAdd
		                 , 60f + Global.mSpSiteWallTimeAdd 	// 1 = 0.016666 * add
		                 , "sideBlock", true);
		
		return true;
	}
	
	
	/********************/
	/* 押し込み時の処理 */
	/********************/
	private bool ShowPusherForTimer(float param, Timer timer)
	{
		System.Collections.Hashtable table = new System.Collections.Hashtable();
		string resName = "Texture/MainGame/UseMagic/terop_mg_pusher";
		
		table[ "resName" ] = resName;
		
		mainGame.telopManager.Add(TELOP_TYPE.USE_MAGIC, table, TELOP_LAYER.FRONT);
		
		Global.pusherTime = Time.time;
		// A pusherSpeedTime of 3 is the value LoadItemTimer later tests to know the boost is
		// active.
		Global.pusherSpeedTime = 3f;
		
		// 壁の上にテロップ用のタイムを表示する
		float width  = 86.0f * ratioWidth;
		float height = 86.0f * ratioHeight;
		float start_x = Screen.width - width;
		float start_y = 330f * ratioHeight;
		
		start_y += 298.0f * ratioHeight;
		
		mainGame.AddTime(new Rect(start_x, start_y, width, height)
		                 , Global.pusherTime, Global.pusherTotalTime
		                 , 60f		// 1 = 0.016666 * 60
		                 , "pusher", true);
		
		return true;
	}
	
	
	/********************/
	/* 継続打ち時の処理 */
	/********************/
	private bool ShowAutoLaunchTimer(float param, Timer timer)
	{
		System.Collections.Hashtable table = new System.Collections.Hashtable();
		string resName = "Texture/MainGame/UseMagic/terop_mg_auto";
		
		table[ "resName" ] = resName;
		
		mainGame.telopManager.Add(TELOP_TYPE.USE_MAGIC, table, TELOP_LAYER.FRONT);
		
		Global.autoLaunchTime = Time.time;
		// autoLaunch and its start time are what LoadItemTimer checks to restore this countdown.
		Global.autoLaunch = true;
		
		// 壁の上にテロップ用のタイムを表示する
		float width  = 86.0f * ratioWidth;
		float height = 86.0f * ratioHeight;
		float start_x = 0;
		float start_y = 330f * ratioHeight;
		
		start_y += 298.0f * ratioHeight;
		
		mainGame.AddTime(new Rect(start_x, start_y, width, height)
		                 , Global.autoLaunchTime, Global.autoShotTotalTime
		                 , 60f
		                 , "autoShot", true);
		
		return true;
	}
	
	
	/*************************/
	/* コイン追加時の処理① */
	/*************************/
	private bool ShowAddCoin100(float param, Timer timer)
	{
		// Coin items only show a telop; their coins were already credited in StartEventForItem.
		System.Collections.Hashtable table = new System.Collections.Hashtable();
		string resName = "Texture/MainGame/UseMagic/terop_mg_coin100";

		table[ "resName" ] = resName;
		
		mainGame.telopManager.Add(TELOP_TYPE.USE_MAGIC, table, TELOP_LAYER.FRONT);
		
		// タイム表示無し
		
		return true;
	}
	
	
	/*************************/
	/* コイン追加時の処理② */
	/*************************/
	private bool ShowAddCoin1000(float param, Timer timer)
	{
		System.Collections.Hashtable table = new System.Collections.Hashtable();
		string resName = "Texture/MainGame/UseMagic/terop_mg_coin1000";
		
		table[ "resName" ] = resName;
		
		mainGame.telopManager.Add(TELOP_TYPE.USE_MAGIC, table, TELOP_LAYER.FRONT);
		
		// タイム表示無し
		
		return true;
	}
	
	
	/********************/
	/* 経験値の処理 */
	/********************/
	private bool ShowAddExp(float param, Timer timer)
	{
		System.Collections.Hashtable table = new System.Collections.Hashtable();
		string resName = "Texture/MainGame/UseMagic/terop_mg_exp2";
		
		table[ "resName" ] = resName;
		
		mainGame.telopManager.Add(TELOP_TYPE.USE_MAGIC, table, TELOP_LAYER.FRONT);
		
		// itemLevel and levelItemTime are what LoadItemTimer checks to restore this countdown; it
		// runs 90 units where the others use 60.
		Global.itemLevel = true;
		Global.levelItemTime = Time.time;
		
		// 壁の上にテロップ用のタイムを表示する
		float width  = 86.0f * ratioWidth;
		float height = 86.0f * ratioHeight;
		float start_x = Screen.width - width;
		float start_y = 330f * ratioHeight;
		
		start_y += 202.0f * ratioHeight;
		
		mainGame.AddTime(new Rect(start_x, start_y, width, height)
		                 , Global.levelItemTime, Global.expUpTime
		                 , 90f
		                 , "exp", true);
		
		return true;
	}
	
	
	/********************/
	/* ロード時の処理 */
	/********************/
	public void LoadItemTimer()
	{
		// 壁の上にテロップ用のタイムを表示する
		float width  = 86.0f * ratioWidth;
		// Rebuilds the countdowns of the effects that the Global flags set by the Show callbacks
		// still mark active. Each total time is reloaded from SaveManager, the saved start times
		// are reused, and the offsets match those in the Show callbacks.
		float height = 86.0f * ratioHeight;
		float start_x = Screen.width - width;
		float start_y = 330f * ratioHeight;
		
		if(Global.nextButtonUseWall)
		{
			Global.mSideBlockTotalTime = SaveManager.sideBlockTime;
			mainGame.AddTime(new Rect(start_x, start_y + 10.0f * ratioHeight, width, height)
			                 , Global.sideDelTime, Global.mSideBlockTotalTime + Global.mSpSiteWallTimeAdd, 60f + Global.mSpSiteWallTimeAdd
			                 , "sideBlock", false);
		}
		
		// A pusherSpeedTime of exactly 3 marks an active pusher boost, as ShowPusherForTimer sets
		// it.
		if(Global.pusherSpeedTime == 3f)
		{
			Global.pusherTotalTime = SaveManager.pusherTime;
			mainGame.AddTime(new Rect(start_x, start_y + 298.0f * ratioHeight, width, height)
			                 , Global.pusherTime, Global.pusherTotalTime, 60f
			                 , "pusher", false);
		}
		
		if(Global.autoLaunch)
		{
			Global.autoShotTotalTime = SaveManager.autoShotTime;
			mainGame.AddTime(new Rect(0, start_y + 298.0f * ratioHeight, width, height)
			                 , Global.autoLaunchTime, Global.autoShotTotalTime, 60f
			                 , "autoShot", false);
		}
		
		if(Global.itemLevel)
		{
			Global.expUpTime = SaveManager.levelUpTime;
			mainGame.AddTime(new Rect(start_x, start_y + 202.0f * ratioHeight, width, height)
			                 , Global.levelItemTime, Global.expUpTime
			                 , 90f
			                 , "exp", false);
		}
	}
	
	/// <summary>
	/// Clears and rewrites the saved drop state, and stop sets stopDrop, which halts Update's
	/// releasing. For each event, queued and pending items are summed into one saved dropAdd, so on
	/// reload all of them go back through the timer. Events with nothing left are not saved.
	/// </summary>
	public void SaveStateForDropItem( bool stop )
	{
		stopDrop = stop;

		SaveManager.ClearDropItemState();

		foreach(EventObj eventObj in arrayEventObj)
		{
			int dropAdd = eventObj.dropCnt + eventObj.dropAdd;
			if( dropAdd > 0 )
			{
				System.Collections.Hashtable table = new System.Collections.Hashtable();

				table[ "dropAdd" ]  = dropAdd.ToString();
				table[ "dropUnit" ] = eventObj.dropUnit.ToString();
				table[ "speedMax" ] = eventObj.speedCntMax.ToString();
				table[ "dropSec" ]  = eventObj.dropSec.ToString();
				// hitUpMax is saved as 0, so a restored event adds nothing to Global.slotHitUpCnt.
				table[ "hitUpMax" ] = "0"; 
				table[ "param"] = eventObj.param.ToString();

				SaveManager.SetDropItemState(eventObj.slotPtnType, table);
			}
		}
	}
	
	/// <summary>
	/// Restores events saved by SaveStateForDropItem through AddEvent, which creates fresh timers
	/// for them.
	/// </summary>
	public void LoadStateForDropItem()
	{
		// Walks every type from KYUBE through COIN_100 in enum order, then loads JACK_POT
		// separately. An empty table means nothing was saved for that type. int.Parse and
		// float.Parse throw on a missing or malformed field.
		for(SLOT_PTN_TYPE slotType = SLOT_PTN_TYPE.KYUBE; slotType <= SLOT_PTN_TYPE.COIN_100; slotType++)
		{
			System.Collections.Hashtable table = SaveManager.GetDropItemState(slotType);
			if( table.Count > 0 )
			{
				int dropAdd    = int.Parse( table[ "dropAdd" ] as string );
				int dropUnit   = int.Parse( table[ "dropUnit" ] as string );
				int speedMax   = int.Parse( table[ "speedMax" ] as string );
				int dropSec    = int.Parse( table[ "dropSec" ] as string );
				int hitUpMax   = int.Parse( table[ "hitUpMax" ] as string );
				float param    = float.Parse( table[ "param"] as string );
				AddEvent( slotType, dropAdd, dropUnit, speedMax, dropSec, hitUpMax, param );
			}
		}

		System.Collections.Hashtable jpTable = SaveManager.GetDropItemState(SLOT_PTN_TYPE.JACK_POT);
		if( jpTable.Count > 0 )
		{
			int dropAddJp    = int.Parse( jpTable[ "dropAdd" ] as string );
			int dropUnitJp   = int.Parse( jpTable[ "dropUnit" ] as string );
			int speedMaxJp   = int.Parse( jpTable[ "speedMax" ] as string );
			int dropSecJp    = int.Parse( jpTable[ "dropSec" ] as string );
			int hitUpMaxJp   = int.Parse( jpTable[ "hitUpMax" ] as string );
			float paramJp    = float.Parse( jpTable[ "param"] as string );
			AddEvent( SLOT_PTN_TYPE.JACK_POT, dropAddJp, dropUnitJp, speedMaxJp, dropSecJp, hitUpMaxJp, paramJp );
		}
		
	}

}
