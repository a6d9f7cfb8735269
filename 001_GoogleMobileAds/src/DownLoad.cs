/*
 * Runs the download screen: at start it either registers a new user or reuses the saved id, then
 * chains server requests whose callbacks store date, login bonus, jackpot and CSV data in
 * SaveManager and Global. In both start paths CheckDate is the first request added, so the day of
 * week it sets is in place before SetDownloadParam reads it. When no requests remain, NextConect
 * turns the saved CSV text into the day's parameters and, after a three-second timer, NextMessage
 * picks the next screen. If retrying is declined, RetryDownload switches to offline mode with
 * fixed parameters instead.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ダウンロード画面で実行されるクラスです
/// </summary>
public class DownLoad : DownloadBase
{
	private const string APP_CODE = "MCD";
	/// <summary>
	/// Holds the server's CSV version from CsvVersionCallBack until CsvCallBackForDailyWindowState
	/// writes it to SaveManager.
	/// </summary>
	private float mCsvVersion; 			// CSVバージョン 
	/// <summary>
	/// Set by LoginBonusCallBack and read by NextMessage to choose the LoginBonus screen over
	/// JackPot.
	/// </summary>
	private bool mLoginBonus;			// ログインボーナスが実行されるか
	private Message mMessage;				// 通信中メッセージ
	/// <summary>
	///  値がディープルート/index.php/のURL
	/// </summary>
	private string CONNECT_URL_UID = "http://game-server.example/app/index.php";

	/// <summary>
	///  値がディープルート/index.php/のURL
	/// </summary>
	private string CONNECT_URL = "http://game-server.example/api/index.php";
	
	/// <summary>
	///  値がCSVファイルがあるパス
	/// </summary>
	private string CSV_URL = "http://game-server.example/item/csv/";
	
	/// <summary>
	/// Empty until taken from SaveManager in Start or filled by UserIdCallBack; it is appended to
	/// the login and jackpot request URLs.
	/// </summary>
	private string mUserId = string.Empty;
	
	protected override void Start()
	{
		base.Start();
		// Only the log text differs between debug and release builds; the same URLs are used in
		// both.
		if(Debug.isDebugBuild)
		{
			Debug.Log("DebugUrl");
		}
		else
		{
			Debug.Log("##########ReleaseUrl");
		}
		SetDialogText(ResList_Common.Message_Download_Errer,ResList_Download.Message_Download_Skip,ResList_Download.Message_Download_More);
		
		Global.mOfflineMode = false;		// オフラインモードを解除する
		
		WWWForm wwwForm = new WWWForm();
		// With no saved id, only the create_user request is added here; UserIdCallBack adds the
		// same four requests as the else branch once the id arrives.
		if(string.IsNullOrEmpty(SaveManager.userId))
		{
			wwwForm.AddField("proc","create_user");
			wwwForm.AddField("app_code",APP_CODE);
			wwwForm.AddField("pw","APP_PASSWORD_PLACEHOLDER");
			AddConnect(CONNECT_URL_UID,wwwForm,UserIdCallBack);
		}
		else
		{
			mUserId = SaveManager.userId;
			// CheckDate goes first because it sets the day of week that SetDownloadParam later
			// uses to pick each parameter row.
			AddConnect(CONNECT_URL + "?mode=CheckDate",null,CheckDate);
			AddConnect(CONNECT_URL + "?mode=UserLogin&user_id="+mUserId,null,LoginBonusCallBack);
			AddConnect(CONNECT_URL + "?mode=GetJackpot&user_id="+mUserId,null,JackPotCallBack);
			AddConnect(CONNECT_URL + "?mode=CheckCsv",null,CsvVersionCallBack);
		}
		StartCoroutine("ConnectServer");
	}
	
	/// <summary>
	/// オブジェクトの破棄
	/// </summary>
	void OnDestroy()
	{
		// Resets the global parameters when this screen is left.
		Global.InitParam();
	}
 
	protected override void Update()
	{
		base.Update();
	}
 
	void OnGUI()
	{
		// The IsInit guards run setup once, on the first GUI pass; the sprite list is then
		// cleared, filled and rendered on every pass.
		if(Global.IsInit(true))
		{
			Global.SetupForInit();
		}
		
		if(IsInit(true))
		{
			GC_Memory();
			SetScreenRatioForShare();
			SetFontForShare();
		}
		
		SpriteRender.Clear();
		DispKyubeConnect();
		DispConfirmText();
		DispConfirmDownloadError();
		SpriteRender.Render();

	}
 
	/// <summary>
	/// 次の通信に進む
	/// </summary>
	protected override void NextConect()
	{
		// Called after each connection finishes; more requests may have been added by the callback
		// that just ran, so the count is checked again before deciding to finish.
		Release();
		if(GetConnectCount() > 0)
		{
			StartCoroutine("ConnectServer");
		}
		else
		{
			// Reached only when nothing is pending, so every CSV text the callbacks saved is
			// already in SaveManager.
			SetDownloadParam();
			TimerManager.Reset();
			TimerManager.Add(new Timer(3.0f,NextMessage));
		}
	}
	
	private void SetDownloadParam()
	{
		Hashtable hash = null;							// 登録するデータ
		// Holds the day-of-week number; CheckDate, the first request, has already called
		// Global.SetDayOfWeek.
		int millisecond = Global.GetDayOfWeekNum();		// 曜日参照用変数
		
		// スイングパラメータ計算
		StandSwingParam.Init(SaveManager.standSwingNum);
		// マジックパラメータ計算
		MagicParam.Init(SaveManager.magicPointCost);
		// スロット抽選ボーダー計算
		SlotInfo.Init(SaveManager.slotProbability);
		BonusCoinMultiple.Init(SaveManager.bonusCoinMultiple);
		// スナップアップパラメータの計算
		SevenDayParam.Init(SaveManager.sevenDayParam);
		// デイリーウインドウ
		DailyBonusWindow.Init(SaveManager.dailyWindowState);
		
		// スイング回数計算
		hash = StandSwingParam.GetParamDayOfWeek(millisecond);
		// Each parameter table must have a "val" entry for the day, or int.Parse fails here.
		Global.standSwing = int.Parse(hash["val"] as string);
		
		// マジックパラメータを計算する
		Debug.LogError("MagicParamChanege:"+millisecond);
		hash = MagicParam.GetParamForDayOfWeek(millisecond);
		MagicParamChanege(hash);
		
		// コインボーナス倍率計算
		hash = BonusCoinMultiple.GetParamDayOfWeek(millisecond);
		Global.mBonusMultiple = float.Parse(hash["val"] as string);
		
		// スナップアップパラメータを設定
		hash = SevenDayParam.GetParam(0);
		// Row 0 of the seven-day table is always used, whatever the day.
		Global.mThreeSevenParam = float.Parse(hash["threeSeven"] as string);
		Global.mThreeBarParam = float.Parse(hash["threeBar"] as string);
	}
	
	/// <summary>
	/// Chooses between two key lists by whether the row has both voice columns, then passes each
	/// value in that fixed order to Global.SetConsumptionMagicPoint, with the flag true only for
	/// the first key.
	/// </summary>
	private void MagicParamChanege(Hashtable hash)
	{
		//ボイス切り替えがある場合の消費量
		if(hash["voiceMode"] != null && hash["oneVoice"] != null)
		{
			
			// Eleven keys; each must be present and numeric or int.Parse throws.
			string[] magicNewParam = new string[]{"sideBlock","standSwing","exp","pusher","three777","ber","coin100","coin1000","autoShot","voiceMode","oneVoice"};
			Debug.LogError("find voiceMode");
			for(int i = 0; i < magicNewParam.Length; i++)
			{
				//サイドブロックの場合は十分の一をかける
				Global.SetConsumptionMagicPoint(int.Parse(hash[magicNewParam[i]] as string),(i == 0));
			}
		}
		//ボイス切り替えがない場合の消費量
		else
		{
			// Nine keys, for cost rows without the voice columns.
			string [] magicOldParam = new string[]{"sideBlock","standSwing","exp","pusher","three777","ber","coin100","coin1000","autoShot"};
			Debug.LogError("not find voiceMode");
			for(int i = 0; i < magicOldParam.Length; i++)
			{
				//サイドブロックの場合は十分の一をかける
				Global.SetConsumptionMagicPoint(int.Parse(hash[magicOldParam[i]] as string),(i == 0));
			}
		}
	}
	
	/// <summary>
	/// Supplies the eleven fixed costs RetryDownload uses offline, in the same call order as the
	/// eleven-key list; any index outside 0 to 10 gives 0.
	/// </summary>
	private int OffLineMagicParam(int index)
	{
		int val = 0;
		switch(index)
		{
			case 0:
				val = 15;
				break;
			case 1:
				val = 10;
				break;
			case 2:
				val = 10;
				break;
			case 3:
				val = 5;
				break;
			case 4:
				val = 60;
				break;
			case 5:
				val = 20;
				break;
			case 6:
				val = 10;
				break;
			case 7:
				val = 70;
				break;
			case 8:
				val = 10;
				break;
			case 9:
				val = 50;
				break;
			case 10:
				val = 5;
				break;
			default:
				break;
		}
		return val;
	}
	
	private void SceneChangeNotification()
	{
	}
	
	/// <summary>
	/// パラメータを取得する
	/// </summary>
	/// <param name="text"></param>
	/// <returns></returns>
	private Hashtable GetParam(string text)
	{
		// Splits on line breaks and '=' alike, so pieces alternate key, value. For "a=1\nb=2" the
		// pieces are a, 1, b, 2, giving {a:1, b:2}; a trailing newline adds one empty even piece
		// that forms no pair.
		string[] arrayText = text.Replace("\r\n", "\n").Split(new char[]{'\r','\n','='});
		List<string> keyList = new List<string>();
		Hashtable ret = new Hashtable();
		for(int i = 0; i < arrayText.Length; i++)
		{
			if(i % 2 == 0)
			{
				keyList.Add(arrayText[i]);
			}
			else
			{
				// Hashtable.Add throws on a repeated key, so a duplicate line in the reply stops
				// the parse; a value holding '=' shifts every later pair.
				ret.Add(arrayText[i - 1],arrayText[i]);
			}
		}
		return ret;
	}
	
	protected override void RetryDownload(int index)
	{
		// The state is cleared before either choice so the connect display and MessageDisp see no
		// pending error.
		ConnectState = CONNECT_STATE.STATE_NONE;
		if(index == 1)
		{
			StartCoroutine("ConnectServer");
		}
		else
		{
			// Offline mode sets the same globals the online path fills in SetDownloadParam, using
			// fixed values, then waits on the same three-second timer.
			Global.mOfflineMode = true;
			Global.standSwing = 3;
			for(int i = 0;i < 11; i++)
			{
				Global.SetConsumptionMagicPoint(OffLineMagicParam(i),(i == 0));
			}
			Global.mBonusMultiple = 1;
			TimerManager.Reset();
			TimerManager.Add(new Timer(3.0f,NextMessage));
		}
	}
	
	private void UserIdCallBack(string text)
	{
		Hashtable param = GetParam(text);
		// Stores the new id and token so later starts take the saved-id path in Start.
		mUserId = param["app_uid"] as string;
		SaveManager.userId = mUserId;
		SaveManager.accessToken = param["access_token"] as string;
		AddConnect(CONNECT_URL + "?mode=CheckDate",null,CheckDate);
		AddConnect(CONNECT_URL + "?mode=UserLogin&user_id="+mUserId,null,LoginBonusCallBack);
		AddConnect(CONNECT_URL + "?mode=GetJackpot&user_id="+mUserId,null,JackPotCallBack);
		AddConnect(CONNECT_URL + "?mode=CheckCsv",null,CsvVersionCallBack);
	}
	
	private void CsvVersionCallBack(string text)
	{
		// Any difference from the saved version refetches all seven files; the version is saved
		// only in CsvCallBackForDailyWindowState, the last one added, so it is recorded only when
		// that file arrives.
		mCsvVersion = float.Parse(text);
		if(SaveManager.csvVersion != mCsvVersion)
		{
			AddConnect(CSV_URL + "SlotInfo.txt",null,CsvCallBackForSlot,true);
			AddConnect(CSV_URL + "BonusCoinMultiple.txt",null,CsvCallBackForBonusCoin,true);
			AddConnect(CSV_URL + "StandSwingParam.txt",null,CsvCallBackForStandSwing,true);
			AddConnect(CSV_URL + "MagicPointCost_20150116.txt",null,CsvCallBackForMagicPointCost,true);
			AddConnect(CSV_URL + "FriendCodeMax.txt",null,CsvCallBackForFriendCodeMax,true);
			AddConnect(CSV_URL + "StickSevenDay.txt",null,CsvCallBackForStickSevenDay,true);
			AddConnect(CSV_URL + "DailyWindow.txt",null,CsvCallBackForDailyWindowState,true);
		}
		else
		{
			// With a matching version, only the daily window file is fetched again, and only when
			// its saved text is empty.
			if(string.IsNullOrEmpty(SaveManager.dailyWindowState))
			{
				AddConnect(CSV_URL + "DailyWindow.txt",null,CsvCallBackForDailyWindowState,true);
			}
		}
	}
	
	private void LoginBonusCallBack(string text)
	{
		Debug.LogError("LoginBonusCallBack:"+text);
		// The reply must have at least eight comma-separated fields, or indexing param throws.
		string[] param = text.Split(new char[]{','});
		
		Hashtable hash = new Hashtable();
		hash["loginDay"] = param[0];
		hash["coin"] = param[1];
		hash["magicPoint"] = param[2];
		hash["nextCoin"] = param[3];
		hash["nextMagicPoint"] = param[4];
		hash["nextBigBonusDay"] = param[5];
		hash["nectBigBonusCoin"] = param[6];
		hash["nectBigBonusMagicPoint"] = param[7];
		
		int coin = int.Parse(param[1]);
		int magicPoint = int.Parse(param[2]);
		
		// A bonus is saved only when coin or magic points are above zero, e.g. "3,0,0,..." saves
		// nothing.
		if(coin > 0 || magicPoint > 0)
		{
			Debug.LogError("SaveManager.SetLoginBonus");
			SaveManager.SetLoginBonus(hash);
		}
		
		// Checks the stored bonus rather than this reply, so a bonus saved on an earlier run also
		// sends the player to LoginBonus.
		if(SaveManager.GetLoginBonus() != null)
		{
			mLoginBonus = true;
		}
	}
	
	private void JackPotCallBack(string text)
	{
		// Needs at least four comma-separated fields.
		string[] param = text.Split(new char[]{','});
		
		Hashtable hash = new Hashtable();
		hash["getCoin"] = param[0];
		hash["nextGetCoin"] = param[1];
		hash["loginNum"] = param[2];
		hash["totalCoin"] = param[3];
		
		SaveManager.SetJackPotState(hash);
	}
	
	private void CheckDate(string text)
	{
		Debug.LogError(text);
		DateTime now;
		// The reply is read as yyyyMMddHHmmss. The saved time is always that day at 04:00, so the
		// daily reset falls at 04:00.
		if(string.IsNullOrEmpty(SaveManager.lastConnectTime))
		{
			SaveManager.lastConnectTime = text.Substring(0,8)+"040000";
			now = new DateTime(int.Parse(text.Substring(0,4)),int.Parse(text.Substring(4,2)),int.Parse(text.Substring(6,2)),int.Parse(text.Substring(8,2)),int.Parse(text.Substring(10,2)),int.Parse(text.Substring(12,2)));
			Global.SetDayOfWeek(now.DayOfWeek.ToString());
			SaveManager.eventConnectInit = true;
			// Days 7, 17 and 27 of the month set sevenDay; every other day clears it.
			if(int.Parse(text.Substring(6,2)) == 7 || int.Parse(text.Substring(6,2)) == 17 || int.Parse(text.Substring(6,2)) == 27)
			{
				SaveManager.sevenDay = true;
			}
			else
			{
				SaveManager.sevenDay = false;
			}
			AdBannerObserver.SetLocalNotification(19,00);
		}
		else
		{
			// The next reset is the saved 04:00 plus one day. With a saved 04:00, a visit next day
			// at 03:59 leaves one minute remaining and keeps the old day; at 04:00 remain is zero
			// and the reset runs.
			DateTime last = new DateTime(int.Parse(SaveManager.lastConnectTime.Substring(0,4)),int.Parse(SaveManager.lastConnectTime.Substring(4,2)),int.Parse(SaveManager.lastConnectTime.Substring(6,2)),int.Parse(SaveManager.lastConnectTime.Substring(8,2)),int.Parse(SaveManager.lastConnectTime.Substring(10,2)),int.Parse(SaveManager.lastConnectTime.Substring(12,2))).AddDays(1);
			now = new DateTime(int.Parse(text.Substring(0,4)),int.Parse(text.Substring(4,2)),int.Parse(text.Substring(6,2)),int.Parse(text.Substring(8,2)),int.Parse(text.Substring(10,2)),int.Parse(text.Substring(12,2)));
			TimeSpan remain = last - now;
			if(remain.TotalSeconds <= 0)
			{
				SaveManager.lastConnectTime = text.Substring(0,8)+"040000";
				Global.SetDayOfWeek(now.DayOfWeek.ToString());
				SaveManager.eventConnectInit = true;
				SaveManager.analyticsSend = false;
				if(int.Parse(text.Substring(6,2)) == 7 || int.Parse(text.Substring(6,2)) == 17 || int.Parse(text.Substring(6,2)) == 27)
				{
					SaveManager.sevenDay = true;
				}
				else
				{
					SaveManager.sevenDay = false;
				}
			}
			else
			{
				// Before the reset, the day of week stays that of the saved day, even after
				// midnight.
				Global.SetDayOfWeek(last.AddDays(-1).DayOfWeek.ToString());
			}
		}
		
		if(string.IsNullOrEmpty(SaveManager.jackPotTime))
		{
			now = new DateTime(int.Parse(text.Substring(0,4)),int.Parse(text.Substring(4,2)),int.Parse(text.Substring(6,2)),int.Parse(text.Substring(8,2)),int.Parse(text.Substring(10,2)),int.Parse(text.Substring(12,2)));
			// The first target is today at 19:00, taken from the server time.
			string jackTime = now.ToString("yyyyMMddHHmmss").Substring(0,8)+"190000";
			DateTime jack = new DateTime(int.Parse(jackTime.Substring(0,4)),int.Parse(jackTime.Substring(4,2)),int.Parse(jackTime.Substring(6,2)),int.Parse(jackTime.Substring(8,2)),int.Parse(jackTime.Substring(10,2)),int.Parse(jackTime.Substring(12,2)));
			TimeSpan remain = jack - now;
			if(remain.TotalSeconds <= 0)
			{
				// At 10:15 the target stays today's 19:00, giving "8,45"; at 20:30 it moves to
				// tomorrow's 19:00, giving "22,30".
				if(now.Hour >= 19)
				{
					jack = new DateTime(int.Parse(text.Substring(0,4)),int.Parse(text.Substring(4,2)),int.Parse(text.Substring(6,2)),int.Parse(text.Substring(8,2)),int.Parse(text.Substring(10,2)),int.Parse(text.Substring(12,2))).AddDays(1.0);
				}
				else
				{
					jack = new DateTime(int.Parse(text.Substring(0,4)),int.Parse(text.Substring(4,2)),int.Parse(text.Substring(6,2)),int.Parse(text.Substring(8,2)),int.Parse(text.Substring(10,2)),int.Parse(text.Substring(12,2)));
				}
				jackTime = jack.ToString("yyyyMMddHHmmss").Substring(0,8)+"190000";
				jack = new DateTime(int.Parse(jackTime.Substring(0,4)),int.Parse(jackTime.Substring(4,2)),int.Parse(jackTime.Substring(6,2)),int.Parse(jackTime.Substring(8,2)),int.Parse(jackTime.Substring(10,2)),int.Parse(jackTime.Substring(12,2)));
				remain = jack - now;
			}
			SaveManager.jackPotTime = jackTime;
			// Only the Hours and Minutes parts of the span are kept, as "hours,minutes".
			Global.mJackPotRemainingTime = remain.Hours+","+remain.Minutes;
		}
		else
		{
			string saveTime = SaveManager.jackPotTime;
			DateTime jack = new DateTime(int.Parse(saveTime.Substring(0,4)),int.Parse(saveTime.Substring(4,2)),int.Parse(saveTime.Substring(6,2)),int.Parse(saveTime.Substring(8,2)),int.Parse(saveTime.Substring(10,2)),int.Parse(saveTime.Substring(12,2)));
			now = new DateTime(int.Parse(text.Substring(0,4)),int.Parse(text.Substring(4,2)),int.Parse(text.Substring(6,2)),int.Parse(text.Substring(8,2)),int.Parse(text.Substring(10,2)),int.Parse(text.Substring(12,2)));
			TimeSpan remain = jack - now;
			// A saved target already passed is replaced by the next 19:00, and jackPotScreenChange
			// is raised so the change is signalled.
			if(remain.TotalSeconds <= 0)
			{
				if(now.Hour >= 19)
				{
					now = new DateTime(int.Parse(text.Substring(0,4)),int.Parse(text.Substring(4,2)),int.Parse(text.Substring(6,2)),int.Parse(text.Substring(8,2)),int.Parse(text.Substring(10,2)),int.Parse(text.Substring(12,2))).AddDays(1.0);
				}
				else
				{
					now = new DateTime(int.Parse(text.Substring(0,4)),int.Parse(text.Substring(4,2)),int.Parse(text.Substring(6,2)),int.Parse(text.Substring(8,2)),int.Parse(text.Substring(10,2)),int.Parse(text.Substring(12,2)));
				}
				string jackTime = now.ToString("yyyyMMddHHmmss").Substring(0,8)+"190000";
				SaveManager.jackPotTime = jackTime;
				SaveManager.jackPotScreenChange = true;
				remain = new DateTime(int.Parse(jackTime.Substring(0,4)),int.Parse(jackTime.Substring(4,2)),int.Parse(jackTime.Substring(6,2)),int.Parse(jackTime.Substring(8,2)),int.Parse(jackTime.Substring(10,2)),int.Parse(jackTime.Substring(12,2))) - new DateTime(int.Parse(text.Substring(0,4)),int.Parse(text.Substring(4,2)),int.Parse(text.Substring(6,2)),int.Parse(text.Substring(8,2)),int.Parse(text.Substring(10,2)),int.Parse(text.Substring(12,2)));
			}
			Global.mJackPotRemainingTime = remain.Hours+","+remain.Minutes;
		}
		// Cleared only after the date reply is handled.
		Global.mConnect = false;
	}
	
	private void CsvCallBackForSlot(string text)
	{
		SaveManager.slotProbability = text;
	}
	
	private void CsvCallBackForBonusCoin(string text)
	{
		SaveManager.bonusCoinMultiple = text;
	}
	
	private void CsvCallBackForStandSwing(string text)
	{
		SaveManager.standSwingNum = text;
	}
	
	private void CsvCallBackForMagicPointCost(string text)
	{
		Debug.LogError("CsvCallBackForMagicPointCost:"+text);
		SaveManager.magicPointCost = text;
	}
	
	private void CsvCallBackForFriendCodeMax(string text)
	{
		SaveManager.friendCodeMax = int.Parse(text);
	}
	
	private void CsvCallBackForStickSevenDay(string text)
	{
		SaveManager.sevenDayParam = text;
	}
	
	private void CsvCallBackForFriendVisible(string text)
	{
		// Only exact "true" or "false" change the saved flag; any other text keeps the old value.
		if(text.Equals("true") || text.Equals("false"))
		{
			SaveManager.friendBonusVisible = bool.Parse(text);
		}
	}
	
	public void CsvCallBackForLockAppVer(string text)
	{
		SaveManager.lockAppVer = text;
		// Ads are shown only when the locked version differs from Title.mAppVer and the friend
		// bonus flag is on.
		if(!SaveManager.lockAppVer.Equals(Title.mAppVer) && SaveManager.friendBonusVisible)
		{
			Global.mAdVisible = true;
		}
		else
		{
			Global.mAdVisible = false;
		}
	}
	
	private void CsvCallBackForDailyWindowState(string text)
	{
		SaveManager.dailyWindowState = text;
		// Writing the version here ties it to this file, the last one CsvVersionCallBack adds.
		SaveManager.csvVersion = mCsvVersion;
	}
	
	/// <summary>
	/// タイトルへ遷移する
	/// </summary>
	/// <param name="interval">経過時間</param>
	/// <param name="timer">タイマーオブジェクト</param>
	protected override bool NextMessage(float interval,Timer timer)
	{
		Global.showLoading = true;
		// Offline play skips both bonus screens and goes straight to MainGame.
		if(!Global.mOfflineMode)
		{
			if(mLoginBonus)
			{
				NextScreen("LoginBonus",GL_FADE_TYPE.NORMAL,Global.fadeDuration);
			}
			else
			{
				NextScreen("JackPot",GL_FADE_TYPE.NORMAL,Global.fadeDuration);
			}
		}
		else
		{
			NextScreen("MainGame",GL_FADE_TYPE.NORMAL,Global.fadeDuration); 
		}
		
		return true;
	}
	
	private void MessageDisp()
	{
		// Any connect state other than none drops the message, so it is built again with the
		// current ratios when the state returns to none.
		if(ConnectState != CONNECT_STATE.STATE_NONE)
		{
			mMessage = null;
			return;
		}
		if(mMessage == null)
		{
			float rectWidth = 200 * ratioWidth;
			float rectHeight = 50 * ratioHeight;
			// Centres a 200 by 50 box scaled by the screen ratios, then shifts it right by 50
			// scaled units; it is built once and reused while it exists.
			float offsetX = (Screen.width - rectWidth) / 2;
			float offsetY = (Screen.height - rectHeight) / 2;
			Rect rect = new Rect(offsetX + 50 * ratioWidth,offsetY,rectWidth,rectHeight);
			
			mMessage = new Message(rect,rectWidth,rectHeight,ResList_Download.Message_Download_Connect,1,1,1,1,36);
		}
		if(mMessage != null)
		{
			mMessage.Disp();
		}
	}
}
