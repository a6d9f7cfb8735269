/*
 * Keeps the game's process-wide state in static fields and properties of one class, and provides
 * helpers that work on that state. SetupForInit copies saved values from SaveManager into these
 * statics and derives per-level limits by summing GameBalance rows. Some members write back to
 * SaveManager right away so the two stay in step: the scene type, setup states and ad settings.
 * Scene changes go through NextScene, which records the current and previous scene, frees memory
 * and loads the Unity scene by name, using tables that map the scene enum to names and back. Other
 * helpers work out special-ability rates from table data, play sound effects on named objects when
 * the SE setting allows, and decrypt Base64 Rijndael text with a key derived from a password.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Every member is static, so the values last for the whole process and survive Unity scene loads;
/// a scene change does not reset them unless code calls SetupForInit or assigns them directly.
/// </summary>
public static class Global {
	
	/// <summary>
	/// UpdateSetupState assigns this for CHARACTER_FOR_NOTIFICATION by casting the stored integer
	/// to the enum.
	/// </summary>
	public	static GL_CHARACTER_FOR_NOTIFICATION	characterForNotification;
	
	// Start.
	public static void InitParam() {
		// Raises the flag that IsInit reports; IsInit(true) lowers it again.
		Global.init = true;
	}
	
	/**
	* チェック.
	* @param	reset	リセットするか.
	*/
	public static bool IsInit(bool reset = false)
	{
		// The value is read before the optional reset, so the caller sees it as it was. With reset
		// true, the first call returns true and later calls return false until InitParam runs
		// again.
		Boolean buf = Global.init;
		
		if(reset) Global.init = false;
		
		return buf;
	}
	
	/**
	* Mainゲームじゃない時にセットアップする.
	*/
	public static void SetupForInit()
	{
		// 保存データを使用する
		Global.level = SaveManager.level;
		// Level was loaded just above because GetHaveCoinMax, GetRecoveryCoinTime and
		// GetChargeCntMax below sum table rows up to Global.level.
		Global.poolCoin = SaveManager.poolCoin;
		Global.totalCoin = SaveManager.totalCoin;
		// haveCoinMax must be set before haveCoin on the next line, because the haveCoin setter
		// caps its value at haveCoinMax. If the default -1 were still in place, any loaded coin
		// count would be cut to -1.
		Global.haveCoinMax = GetHaveCoinMax(level);
		Global.haveCoin = SaveManager.haveCoin;
		// The recovery wait comes from the balance table, not from the save; the setter turns a
		// negative result into 0.
		Global.haveCoinAddWait = GetRecoveryCoinTime(level);
		Global.haveCoinTime = SaveManager.haveCoinTime;
		Global.haveCoinTimeTotal = SaveManager.haveCoinTimeTotal;
		Global.nextHitCount = SaveManager.nextHitCount;
		// Derived from the table and then capped at 5 by the slotChargeMax setter, so a table sum
		// that gives 6 is stored as 5.
		Global.slotChargeMax = GetChargeCntMax(level);
		Global.firstPlay = SaveManager.IsFirstPlayForGame();
		Global.levelUpCount = SaveManager.levelUpCount;
		Global.slotCount = SaveManager.countBonus;
		Global.hitBonus = SaveManager.bonusHit;
		Global.slotHitUpCnt = SaveManager.hitCountBonus;
		Global.slotCount = SaveManager.countBonus;
		Global.changeStor = SaveManager.reviewState;
		Global.shakeDay = SaveManager.shakeDay;
		Global.shakeNum = SaveManager.shakeNum;
		Global.magicPoint = SaveManager.magicPoint;
		Global.exSlotRot = SaveManager.exSlotRot;
		Global.pusherTotalTime = SaveManager.pusherTime;
		Global.pusherSpeedTime = SaveManager.pusherSpeedTime;
		Global.autoLaunch = SaveManager.autoShot;
		Global.autoShotTotalTime = SaveManager.autoShotTime;
		Global.mSideBlockTotalTime = SaveManager.sideBlockTime;
		Global.itemLevel = SaveManager.itemLevelUp;
		Global.expUpTime = SaveManager.levelUpTime;
		Global.isInitBonus = SaveManager.isInitBonus;
		Global.witchId = SaveManager.witchId;
		mEventConnectInit = SaveManager.eventConnectInit;
		Global.nextButtonUseWall = SaveManager.nextButtonUseWall;
		// These transient play flags are reset here instead of loaded, so every setup starts with
		// no pending next hit, side troll, bonus or pusher-max state.
		Global.nextHitId = -1;
		Global.mTrollSide = false;
		Global.isBonus = false;
		Global.mLevelPusherMax = false;
		Global.mJackPotCnnectTime = SaveManager.jackPotTime;
		Global.lastConectTime = SaveManager.lastConnectTime;
		Global.mSevenDay = SaveManager.sevenDay;
		Global.mJackPotTotalCoin = SaveManager.jackPotTotal;
		Global.mCoin10000Comp = SaveManager.coin10000Comp;
		Global.mSlotIndex = SaveManager.slotIndex;
		Global.mNextHitIndex = SaveManager.nextHitIndex;
		Global.mCountSideFall = SaveManager.sideFallItem;
		Global.enabledSoundForSetup = SaveManager.bgmState;
		Global.mBonus777 = SaveManager.bonus777;
		// Runs after the saved values are loaded, so the ability levels it reads from SaveManager
		// belong to this save.
		SetInitSpcialAbilityRate();
		Global.mTipsState = SaveManager.GetTipsState();
		Global.mIsPlayNervousbreakdown = false;
		Global.mIsBattleDropPlay = false;
		
		Global.slot777Count = SaveManager.GetSlotHitCount(SLOT_PTN_TYPE.THREE_SEVEN);
		Global.getCoinCount = SaveManager.GetItemCount(GL_ITEM_TYPE.ADD_COIN);
		// Uses the current stage, so stage must already hold the intended value; the stored value
		// is cast to int.
		Global.sideBlockLifeCnt = (int)SaveManager.GetValueFromStage(stage, "sideBlock");
		
		// 各種設定.
		Global.UpdateSetupState(GL_SETUP_STATE_TYPE.SE);
		Global.UpdateSetupState(GL_SETUP_STATE_TYPE.AUTO_SAVE);
		Global.UpdateSetupState(GL_SETUP_STATE_TYPE.PUSH_NOTIFICATION);

	}
	
	// HaveCoinが回復する時間を取返す.
	public static long GetRecoveryCoinTime(int nowLevel)
	{
		// Kept as long because the sum is subtracted from 180 and returned as a wait time.
		long temp = 0;
		
		// Sums addRecoveryTime over every GameBalance row from level 0 through the current
		// Global.level and subtracts the total from 180. For example, at level 2 with rows adding
		// 0, 10 and 15, the result is 180 - 25 = 155.
		for(int i = 0; i <= level; i ++) {
			Hashtable info = GameBalance.GetInfoFromLevel(i, 0);
			// A missing row for any level in the range stops the loop and returns the saved wait
			// instead of a partial sum.
			if(info == null) return SaveManager.haveCoinAddWait;
			
			// as string gives null when the column is absent, and Int32.Parse then throws instead
			// of skipping the row.
			temp += Int32.Parse(info["addRecoveryTime"] as string);
		}
		
		return (180 - temp);
	}
	
	// HaveCoinのMAX値を取返す.
	public static long GetHaveCoinMax(int nowLevel)
	{
		int temp = 0;
		// Starts from 50 and adds addHaveCoin from each row from level 0 through Global.level. At
		// level 2 with rows adding 0, 5 and 5, the result is 60.
		for(int i = 0; i <= level; i ++) {
			Hashtable info = GameBalance.GetInfoFromLevel(i, 0);
			// A missing row falls back to the max stored in the save.
			if(info == null) return SaveManager.haveCoinMax;
			
			temp += Int32.Parse(info["addHaveCoin"] as string);
		}
		
		return 50 + temp;
	}
	
	// SlotのチャージMAX値を取返す.
	public static int GetChargeCntMax(int nowLevel)
	{
		int temp = 0;
		// The result is 1 plus the sum of addChargeCnt over levels 0 through Global.level, so rows
		// adding 0, 1 and 1 give 3; the slotChargeMax setter then caps it at 5.
		for(int i = 0; i <= level; i ++) {
			Hashtable info = GameBalance.GetInfoFromLevel(i, 0);
			if(info == null) return SaveManager.slotChargeMax;
			
			temp += Int32.Parse(info["addChargeCnt"] as string);
		}
		
		return temp + 1;
	}

	/// <summary>
	/// Returns the live list rather than a copy, so changes a caller makes show up in
	/// GetTipsListState. It is null until SetupForInit loads it.
	/// </summary>
	public static List<bool> GetTipsState()
	{
		return mTipsState;
	}
	
	public static void SetTipsListState(int index, bool flag = true)
	{
		// index must be inside the loaded list, or List throws ArgumentOutOfRangeException.
		mTipsState[index] = flag;
	}
	
	public static bool GetTipsListState(int index)
	{
		return mTipsState[index];
	}
	
	/**
	* ゲームシーンのタイプを変更する.
	* @param	type	GL_MAINGAME_STATE.
	*/
	public static void SetCurrentSceneType(GL_SCENE_TYPE type)
	{
		// The previous type is recorded only when the type actually changes, so repeated calls
		// keep the earlier back target. For example, Title then MainGame twice leaves the back
		// scene as Title.
		if(enumSceneType != type) {
			enumSceneTypeBack = enumSceneType;
			SaveManager.sceneTypeOfBack = enumSceneTypeBack;
		}
		enumSceneType = type;
		
		// 保存.
		SaveManager.sceneType = enumSceneType;
	}
	
	/**
	* ゲームシーン名を取返す.
	* @param	GL_MAINGAME_STATE type.
	* @return	ゲームシーン名.
	*/
	public static string GetSceneName(GL_SCENE_TYPE type)
	{
		// Built once on first use. A name's position is the integer value of its GL_SCENE_TYPE, so
		// entries must stay in enum order; index 4 holds the shop scene name from
		// GetShopNameOfScene.
		if(arraySceneName == null) {
			arraySceneName = new ArrayList();
			arraySceneName.Add("LogoTalbeLia");
			arraySceneName.Add("Title");
			arraySceneName.Add("Help");
			arraySceneName.Add("MainGame");
			arraySceneName.Add(GetShopNameOfScene());
			arraySceneName.Add("Privilege");
			arraySceneName.Add("StoryBoard");
			arraySceneName.Add("Exit");
			arraySceneName.Add("ExitBody");
			arraySceneName.Add("AdSplash");
			arraySceneName.Add("Download");
			arraySceneName.Add("StoryBoardCharacter");
			arraySceneName.Add("Realization");
			arraySceneName.Add("LoginBonus");
			arraySceneName.Add("JackPot");
			arraySceneName.Add("DownloadBonus");
			arraySceneName.Add("Inheriting");
			arraySceneName.Add("VoiceQuest");
		}
		
		// The enum's integer indexes the 18-entry list; a value of 18 or above throws
		// ArgumentOutOfRangeException.
		return (string)arraySceneName[(int)type];
	}
		
	public static GL_SCENE_TYPE GetSceneType(string sceneName)
	{
		// Inverse of GetSceneName's list, storing each index as a string. Both tables must give
		// the same name for the same number, or NextScene records a scene type that does not match
		// the loaded scene.
		if(hashSceneType == null) {
			hashSceneType = new Hashtable();
			hashSceneType["LogoTalbeLia"] = ((int)0).ToString();
			hashSceneType["Title"] = ((int)1).ToString();
			hashSceneType["Help"] = ((int)2).ToString();
			hashSceneType["MainGame"] = ((int)3).ToString();
			hashSceneType[GetShopNameOfScene()] = ((int)4).ToString();
			hashSceneType["Privilege"] = ((int)5).ToString();
			hashSceneType["StoryBoard"] = ((int)6).ToString();
			hashSceneType["Exit"] = ((int)7).ToString();
			hashSceneType["ExitBody"] = ((int)8).ToString();
			hashSceneType["AdSplash"] = ((int)9).ToString();
			hashSceneType["Download"] = ((int)10).ToString();
			hashSceneType["StoryBoardCharacter"] = ((int)11).ToString();
			hashSceneType["Realization"] = ((int)12).ToString();
			hashSceneType["LoginBonus"] = ((int)13).ToString();
			hashSceneType["JackPot"] = ((int)14).ToString();
			hashSceneType["DownloadBonus"] = ((int)15).ToString();
			hashSceneType["Inheriting"] = ((int)16).ToString();
			hashSceneType["VoiceQuest"] = ((int)17).ToString();
		}
		
		// An unknown name returns null from the Hashtable, and Int32.Parse(null) throws
		// ArgumentNullException.
		return (GL_SCENE_TYPE)(Int32.Parse(hashSceneType[sceneName] as string));
	}
	
	public static string GetSaveDataTypeName(GL_SAVEDATA_TYPE type)
	{
		// Names are indexed by GL_SAVEDATA_TYPE, so inserting a name anywhere but the end moves
		// every later type onto a different name.
		if(arraySaveName == null) {
			arraySaveName = new ArrayList();
			arraySaveName.Add("init");
			arraySaveName.Add("item");
			arraySaveName.Add("totalCoin");
			arraySaveName.Add("poolCoin");
			arraySaveName.Add("haveCoin");
			arraySaveName.Add("haveCoinMax");
			arraySaveName.Add("haveCoinAddWait");
			arraySaveName.Add("haveCoinAddTime");
			arraySaveName.Add("haveCoinAddTimeTotal");
			arraySaveName.Add("nextScene");
			arraySaveName.Add("gameSetup");
			arraySaveName.Add("gameScene");
			arraySaveName.Add("gameLevel");
			arraySaveName.Add("ads");
			arraySaveName.Add("adsCurrentIndex");
			arraySaveName.Add("AppVersion");
			arraySaveName.Add("palyState");
			arraySaveName.Add("gameClear");
			arraySaveName.Add("gameClearTime");
			arraySaveName.Add("gameCompleteCnt");
			arraySaveName.Add("gameFirstPlay");
			arraySaveName.Add("gameBalanceVersion");
			arraySaveName.Add("versionUpState");
			arraySaveName.Add("setupState");
			arraySaveName.Add("coins");
			arraySaveName.Add("coinsMax");
			arraySaveName.Add("valueState");
			arraySaveName.Add("itemGet");
			arraySaveName.Add("slotChargeMax");
			arraySaveName.Add("nextHitCount");
			arraySaveName.Add("slotHitCount");
			arraySaveName.Add("dropItemState");
			arraySaveName.Add("initDialog");
			arraySaveName.Add("passState");
			arraySaveName.Add("initCoinState");
			arraySaveName.Add("nextHitNum");
			arraySaveName.Add("bonusHit");
			arraySaveName.Add("bonusHitCount");
			arraySaveName.Add("levelUpCount");
			arraySaveName.Add("bonusCount");
			arraySaveName.Add("hitCountBonus");
			arraySaveName.Add("reviewState");
			arraySaveName.Add("shakeNum");
			arraySaveName.Add("shakeDay");
			arraySaveName.Add("MagicPoint");
			arraySaveName.Add("exSlotRot");
			arraySaveName.Add("userId");
			arraySaveName.Add("accessToken");
			arraySaveName.Add("csvVersion");
			arraySaveName.Add("jackPotCoin");
			arraySaveName.Add("jackPotTotal");
			arraySaveName.Add("loginBonus");
			arraySaveName.Add("lastConnectTime");
			arraySaveName.Add("slotProbability");
			arraySaveName.Add("bonusCoinMultiple");
			arraySaveName.Add("standSwingNum");
			arraySaveName.Add("magicPointCost");
			arraySaveName.Add("isSevenDay");
			arraySaveName.Add("jackPotTime");
			arraySaveName.Add("sevenDayParam");
			arraySaveName.Add("autoShot");
			arraySaveName.Add("autoShotTime");
			arraySaveName.Add("pusherTime");
			arraySaveName.Add("pusherSpeedTime");
			arraySaveName.Add("witchId");
			arraySaveName.Add("kyubeyState");
			arraySaveName.Add("isNew");
			arraySaveName.Add("itemLevel2");
			arraySaveName.Add("expUpTime");
			arraySaveName.Add("isInitBonus");
			arraySaveName.Add("nextButtonUseWall");
			arraySaveName.Add("sideTroll");
			arraySaveName.Add("specialItem");
			arraySaveName.Add("slotChargeNum");
			arraySaveName.Add("eventConnectInit");
			arraySaveName.Add("jackPotScreenChange");
			arraySaveName.Add("coin10000Comp");
			arraySaveName.Add("slotIndex");
			arraySaveName.Add("nextHitIndex");
			arraySaveName.Add("battleDropState");
			arraySaveName.Add("sideBlockTime");
			arraySaveName.Add("witchTime");
			arraySaveName.Add("sideFallItem");
			
			arraySaveName.Add("friendCodeMax");
			arraySaveName.Add("friendCodeInput");
			arraySaveName.Add("bgmState");
			arraySaveName.Add("bonus777");
			arraySaveName.Add("analyticsSend");
			arraySaveName.Add("initMagicalPrize");
			arraySaveName.Add("tipsDisp");
			arraySaveName.Add("dailyWindowState");
			arraySaveName.Add("friendBonusVisible");
			arraySaveName.Add("lockAppVer");
			arraySaveName.Add("sceretCode");
			arraySaveName.Add("witchNum");
		}
		
		return (string)arraySaveName[(int)type];
	}
	
	public static string GetItemID(GL_ITEM_TYPE type, int num)
	{
		// Returns the itemId of the first shop row, in ItemShopListInfo order, whose cnt column
		// equals num. If no row matches, it returns the empty string.
		int cnt = ItemShopListInfo.Count;
		string id = string.Empty;
		
		for(int i = 0; i < cnt; i ++)
		{
			Hashtable info = ItemShopListInfo.GetInfo(i);
			
			if(num == Int32.Parse(info["cnt"] as string))
			{
				id = info["itemId"] as string;
				break;
			}
		}
		
		return id;
	}
	
	public static bool GetItemType(string itemId, out GL_ITEM_TYPE type, out int cnt)
	{
		// Both out values come from the row found for itemId. The method returns true whenever it
		// finishes; an absent column makes Int32.Parse throw instead of returning false.
		Hashtable info = ItemShopListInfo.GetInfoFromItemId(itemId);
		type = (GL_ITEM_TYPE)(Int32.Parse(info["itemInfoId"] as string));
		cnt = Int32.Parse(info["cnt"] as string);
		
		return true;
	}
	
	/**
	* 指定したシーンを表示する.
	* @param	sceneName	シーン名.
	*/
	public static void NextScene(string sceneName)
	{
		// The scene type is stored before loading, so SetCurrentSceneType also saves the previous
		// scene for the back button.
		Global.SetCurrentSceneType(GetSceneType(sceneName));
		
		// Releases assets that are no longer referenced and forces a full garbage collection
		// before the new scene loads.
		Resources.UnloadUnusedAssets();
		GC.Collect();
		
		// カメラ.
		GameObject mainCamera = GameObject.Find("Main Camera");
		// The camera is looked up by name. If no object named Main Camera exists, Find returns
		// null and this call throws.
		mainCamera.SendMessage("SceneChangeNotification");
		
		// Re-arms the fade-in input lock with a full counter of fadeInLockCntMax, which is 50 by
		// default.
		Global.fadeInLock = true;
		Global.fadeInLockCnt = Global.fadeInLockCntMax;
		
		// ExitBody quits the application instead of loading a scene; every other type loads the
		// scene with the given name.
		if(Global.enumSceneType == GL_SCENE_TYPE.EXIT_BODY) {
			Application.Quit();
		} else {
			Application.LoadLevel(sceneName);
		}
	}
	
	/**
	* スクリーン比を取返す.
	* @param	aspect	フルスクリーンにするか.
	* @return	比率.
	*/
	public static float GetWidthOfScreenRatio(Boolean aspect = true)
	{
		// Scale factors are measured against the 640x960 base. Screen sizes are ints, but the
		// float constants make this a floating-point division. With aspect true, the smaller
		// factor is used for both axes so content fits: on 1080x1920, the factors 1.6875 and 2.0
		// give 1.6875.
		float width = Screen.width / valBaseScreenWidth;
		float height = Screen.height / valBaseScreenHeight;
		
		return (!aspect) ? width : (width < height) ? width : height;
	}
	
	/**
	* スクリーン比を取返す.
	* @param	aspect	フルスクリーンにするか.
	* @return	比率.
	*/
	public static float GetHeightOfScreenRatio(Boolean aspect = true)
	{
		// Uses the same factors as GetWidthOfScreenRatio. With aspect false it returns the height
		// factor alone, which is 2.0 in the 1080x1920 example.
		float width = Screen.width / valBaseScreenWidth;
		float height = Screen.height  / valBaseScreenHeight;
		
		return (!aspect) ? height : (width < height) ? width : height;
	}
	
	/**
	* スクリーン比を取返す.
	* @param	aspect	フルスクリーンにするか.
	* @return	比率.
	*/
	public static float GetWidthOfScreenRatioRev(Boolean aspect = true)
	{
		// The Rev variants pick the larger factor instead, so content covers the screen: 1080x1920
		// gives 2.0.
		float width = Screen.width / valBaseScreenWidth;
		float height = Screen.height / valBaseScreenHeight;
		
		return (!aspect) ? width : (width > height) ? width : height;
	}
	
	/**
	* スクリーン比を取返す.
	* @param	aspect	フルスクリーンにするか.
	* @return	比率.
	*/
	public static float GetHeightOfScreenRatioRev(Boolean aspect = true)
	{
		// With aspect false this returns the raw height factor; with aspect true it returns the
		// larger of the two, the same as GetWidthOfScreenRatioRev.
		float width = Screen.width / valBaseScreenWidth;
		float height = Screen.height  / valBaseScreenHeight;
		
		return (!aspect) ? height : (width > height) ? width : height;
	}
	
	/**
	* ゲームクリアを解除.
	*/
	public static void ResetGameComplete()
	{
		// ResetGameComplete, SetGameComplete and IsGameComplete share the private
		// flgMainGameComplete flag, which starts as false.
		flgMainGameComplete = false;
	}
	
	/**
	* ゲームクリア中か.
	* @return	ゲームクリア中か.
	*/
	public static bool IsGameComplete()
	{
		return flgMainGameComplete;
	}
	
	/**
	* ゲームクリアする.
	*/
	public static void SetGameComplete()
	{
		flgMainGameComplete = true;
	}
	
	/**
	* メインゲームセットアップ.
	* @param	_stage		ステージ名.
	* @param	_state		ルート名.
	* @param	_level		レベル名.
	*/
	public static void SetupForMainGame(int _stage, int _stageGroup, int _level)
	{
		// Stores the values here first, then passes the same values to SaveManager so Global and
		// the save agree.
		stage = _stage;
		stageGroup = _stageGroup;
		level = _level;
		
		SaveManager.SetupForMainGame(stage, stageGroup, level);
	}
	
	/**
	* セットアップを初期化.
	*/
	public static void ClearSetupForMainGame()
	{
		// SaveManager is reset first so that Global.SetupForInit reads the freshly reset values
		// rather than the old ones.
		SaveManager.SetupForInit();
		Global.SetupForInit();
	}
	
	/**
	* 再起動時のセットアップをリロード.
	*/
	public static void ReloadSetupForMainGame()
	{
		Dictionary<string, object> temp = SaveManager.ReloadSetupForMainGame();
		
		// With no suspended-game record, stage, group and level keep their current values.
		if(temp == null) return;
		
		string tempStage = temp["stage"] as string;
		// A record without stageGroup is treated as group 0.
		string tempStageGroup = (temp.ContainsKey("stageGroup")) ? temp["stageGroup"] as string : "0";
		string tempLevel = temp["level"] as string;
		
		stage = Int32.Parse(tempStage);
		// The restored stage is also copied to stageForLocal.
		Global.stageForLocal = stage;
		stageGroup = Int32.Parse(tempStageGroup);
		level = Int32.Parse(tempLevel);
	}
	
	/**
	* ゲームを一時保存していたかのチェック.
	* @return	一時保存中ならtrue.
	*/
	public static bool IsSuspendedForMainGame()
	{
		// Reads the same record as ReloadSetupForMainGame but only inspects it and changes no
		// state.
		Dictionary<string, object> temp = SaveManager.ReloadSetupForMainGame();
		
		if(temp == null) return false;
		
		string tempStage = temp["stage"] as string;
		// A record without a version reads as 0.0. That matches only when appVersion is 0.0, so
		// with the default 1.0 such a record is not resumed.
		string tempVersion = (temp.ContainsKey("version")) ? temp["version"] as string : "0.0";
		
		float fempVersion = float.Parse(tempVersion);
		
		// A negative stage, or a version other than the running appVersion, means there is nothing
		// to resume.
		if(Int32.Parse(tempStage) < 0 || fempVersion != appVersion) return false;
		
		return true;
	}
	
	public static bool IsAppVersionUpdate()
	{
		// -1 is taken as no saved version, and any saved value below saveVersion also counts as an
		// update. With both at 1.0, a save holding 1.0 returns false.
		float savedAppVersion = SaveManager.appVersin;
		
		if(savedAppVersion == -1 || savedAppVersion < saveVersion) return true;
		
		return false;
	}
	
	public static void UpdateSaveVersion()
	{
		// Records the current saveVersion, so later IsAppVersionUpdate calls return false until
		// saveVersion is raised.
		SaveManager.appVersin = Global.saveVersion;
	}
	
	// デバロケ用のshopシーン.
	public static string GetShopNameOfScene()
	{
		string temp = "?";
		
		// This name fills slot 4 of both scene tables, so changing it changes which scene the shop
		// type loads.
		temp = "ShopForAndroid";
		
		return temp;
	}
	
	public static void SetSetupState(int val, GL_SETUP_STATE_TYPE type)
	{
		Debug.LogError("SetSetupState:"+ type +":"+val);
		
		// The value is saved before it is applied, because UpdateSetupState reads the state back
		// from SaveManager.
		SaveManager.SetSetupState(val, type);
		UpdateSetupState(type);
	}
	
	public static int GetSetupState(GL_SETUP_STATE_TYPE type)
	{
		return SaveManager.GetSetupState(type);
	}
	
	/**
	* 各種設定を更新する.
	* @param	type	Enum.
	*/
	public static void UpdateSetupState(GL_SETUP_STATE_TYPE type)
	{
		// Any value above 0 turns a setting on, and 0 or a negative value turns it off. For the
		// notification character, the raw value is used as the enum and passed on. Types without a
		// case are ignored.
		int state = GetSetupState(type);
		
		switch(type) {
			case GL_SETUP_STATE_TYPE.SE:
				
				Global.enabledEeForSetup = (state > 0)? true: false;
				break;
				
			case GL_SETUP_STATE_TYPE.AUTO_SAVE:
				
				Global.autoSave = (state > 0)? true: false;
				break;
				

			case GL_SETUP_STATE_TYPE.PUSH_NOTIFICATION:
				
				// The push notification state goes to AdBannerObserver instead of being kept in a
				// field here.
				AdBannerObserver.SetNotificationState((state > 0)? true: false);
				break;
				
			case GL_SETUP_STATE_TYPE.VOICE:
				
				Global.enabledVoice = (state > 0)? true: false;
				break;
			
			case GL_SETUP_STATE_TYPE.CHARACTER_FOR_NOTIFICATION:
				
				Global.characterForNotification = (GL_CHARACTER_FOR_NOTIFICATION)state;
				AdBannerObserver.SetSoundCharacterNo(state);
				break;

		}
	}
	
	/**
	 * 指定した SE プレーヤーでループ再生を停止する.
	 * @param	playerName	プレーヤーが設定されているゲームオブジェクト名.
	 */
	public static void SeLoopStop(string playerName) {
		// Stops the named player and clears its loop flag even when SE is disabled. It also clears
		// mStopWarningSe, which SeLoopPlay sets while a loop runs. If the name is not found, Find
		// returns null and the next line throws.
		GameObject soundPlayer = GameObject.Find(playerName);
		soundPlayer.audio.Stop();
		soundPlayer.audio.loop = false;
		Global.mStopWarningSe = false;
	}
	
	/**
	 * 指定した SE プレーヤーでオーディオクリップをループ再生する.
	 * @param	playerName	プレーヤーが設定されているゲームオブジェクト名.
	 */
	public static void SeLoopPlay(string playerName, AudioClip audioClip) {
		
		// With SE disabled, nothing starts and mStopWarningSe stays unchanged.
		if(!Global.enabledEeForSetup) return;
		
		GameObject soundPlayer = GameObject.Find(playerName);
		// The clip is assigned and loop is set before Play, so playback starts with the new clip
		// looping.
		soundPlayer.audio.clip = audioClip;
		soundPlayer.audio.loop = true;
		soundPlayer.audio.Play();
		Global.mStopWarningSe = true;
	}

	/**
	 * 指定した SE プレーヤーで現在設定されているオーディオクリップを再生する.
	 * @param	playerName	プレーヤーが設定されているゲームオブジェクト名.
	 */
	public static void SePlayOneShot(string playerName, AudioClip audioClip, Boolean loop = false, float volume = 1f) {
		
		// PlayOneShot lets several effects overlap on one AudioSource without replacing the clip
		// assigned to it.
		if(!Global.enabledEeForSetup) return;
		
		GameObject soundPlayer = GameObject.Find(playerName);
		soundPlayer.audio.PlayOneShot(audioClip, volume);
	}
	
	/**
	 * 指定した SE プレーヤーで現在の再生を停止する.
	 * @param	playerName	プレーヤーが設定されているゲームオブジェクト名.
	 */
	public static void SeStop(string playerName) {
		// Stops whatever the named source is playing, loops included, without touching its loop
		// flag or mStopWarningSe.
		GameObject soundPlayer = GameObject.Find(playerName);
		soundPlayer.audio.Stop();
	}
	
	/**
	 * 指定した SE プレーヤーで現在設定されているオーディオクリップを再生する.
	 * @param	playerName	プレーヤーが設定されているゲームオブジェクト名.
	 */
	public static void SePlayOneShot(AudioSource audioSource, AudioClip audioClip) {
		
		// Overload for callers that already hold the AudioSource, so no GameObject.Find lookup is
		// needed; it plays at the default volume.
		if(!Global.enabledEeForSetup) return;
		
		audioSource.PlayOneShot(audioClip);
	}
	
	// 復号化.
	public static string DecryptString(string sourceString, string saltString, string password)
     {
         // Uses Rijndael with its default sizes, a 256-bit key and a 128-bit block, so the derived
         // key is 32 bytes and the IV 16 bytes. Encryption must have used the same salt and
         // password; otherwise TransformFinalBlock usually throws a CryptographicException on
         // padding.
         RijndaelManaged rijndael = new RijndaelManaged();
         byte[] key, iv;

         //暗号化された文字列をバイト配列に戻す
         GenerateKeyFromPassword(saltString, password, rijndael.KeySize, out key, rijndael.BlockSize, out iv);
         rijndael.Key = key;
         rijndael.IV = iv;
         // FromBase64String throws FormatException for text that is not valid Base64.
         byte[] strBytes = System.Convert.FromBase64String(sourceString);

         //復号化に必要なオブジェクトを作成する
         ICryptoTransform decryptor = rijndael.CreateDecryptor();

         //復号化する
         byte[] decBytes = decryptor.TransformFinalBlock(strBytes, 0, strBytes.Length);
         //アンマネージリソースを解放する
         decryptor.Dispose();

         //復号化された文字列（バイト配列）を文字列に戻す
         //結果を返す
         return System.Text.Encoding.UTF8.GetString(decBytes);
     }

     /// <summary>
     /// パスワードから共有キーと初期化ベクタを生成する
     /// </summary>
     /// <param name="saltString"></param>
     /// <param name="password">基となるパスワード</param>
     /// <param name="keySize">共有キーのサイズ（ビット）</param>
     /// <param name="key">作成された共有キー</param>
     /// <param name="blockSize">初期化ベクタのサイズ（ビット）</param>
     /// <param name="iv">作成された初期化ベクタ</param>
     private static void GenerateKeyFromPassword(string saltString, string password, int keySize, out byte[] key, int blockSize, out byte[] iv)
     {
         //パスワードから共有キーと初期化ベクタを作成する
         //saltを決める
         //（少なくと8バイト以上はないといけない）    
         byte[] salt = System.Text.Encoding.UTF8.GetBytes(saltString);
         //Rfc2898DeriveBytesクラスを使用して、
         //パスワードと塩からキーを取得する
         System.Security.Cryptography.Rfc2898DeriveBytes deriveBytes =
             new System.Security.Cryptography.Rfc2898DeriveBytes(password, salt);
         //反復処理回数を指定する デフォルトで1000回
         deriveBytes.IterationCount = 1000;
        

         //共有キーと初期化ベクタを生成する
         key = deriveBytes.GetBytes(keySize / 8);
         // The IV is read from the same derived stream right after the key, so swapping the two
         // calls changes both values and decryption no longer matches.
         iv = deriveBytes.GetBytes(blockSize / 8);
     }
	 
	 /// <summary>
	 /// Stores the English weekday name that GetDayOfWeekNum turns into a number.
	 /// </summary>
	 public static void SetDayOfWeek(string dayOfWeek) {
		 mDayOfWeek = dayOfWeek;
	 }
	 
	 public static int GetDayOfWeekNum() {
		// Maps Monday through Sunday to 0 through 6 by exact, case-sensitive match. Any other
		// text, including the empty string held before SetDayOfWeek, gives -1. This Monday-first
		// order differs from System.DayOfWeek, where Sunday is 0.
		int getDay = -1;
		
		if(mDayOfWeek.Equals("Monday")) {
			getDay = 0;
		} else if(mDayOfWeek.Equals("Tuesday")) {
			getDay = 1;
		} else if(mDayOfWeek.Equals("Wednesday")) {
			getDay = 2;
		} else if(mDayOfWeek.Equals("Thursday")) {
			getDay = 3;
		} else if(mDayOfWeek.Equals("Friday")) {
			getDay = 4;
		} else if(mDayOfWeek.Equals("Saturday")) {
			getDay = 5;
		} else if(mDayOfWeek.Equals("Sunday")) {
			getDay = 6;
		}
			
		return getDay;
	 }
	 
	 public static void SetConsumptionMagicPoint(int val, bool delete = false) {
		 // The list starts over when it is null or delete is true, and each call appends one
		 // value. Values must be added in GL_ITEM_BUTTON order, because ConsumptionMagicPoint
		 // reads them by that enum's index.
		 if(magicPointArray == null || delete) {
			 magicPointArray = new ArrayList();
		 }
		 
		magicPointArray.Add(val);
	 }
	 
	 public static int ConsumptionMagicPoint(GL_ITEM_BUTTON type) {
		// Returns 0 before any value has been set. A button whose index has not been appended yet
		// throws ArgumentOutOfRangeException.
		if(magicPointArray == null) return 0;
		
		return (int)magicPointArray[(int)type];
	 }
	 
	 public static void SetInitSpcialAbilityRate() {
		// Ten slots, one per SPECIAL_ITEM_1 through SPECIAL_ITEM_10. The loop adds i to
		// SPECIAL_ITEM_1, so it relies on those enum values being consecutive.
		if(mSpItemLevel == null) {
			mSpItemLevel = new int[10];
		}
		
		for(int i = 0; i < mSpItemLevel.Length; i ++) {
			ITEM_OBJ_TYPE type = (ITEM_OBJ_TYPE)(ITEM_OBJ_TYPE.SPECIAL_ITEM_1 + i);
			mSpItemLevel[i] = Global.GetSpecialAbilityLevel(type);
		}
		
		// Each rate is read from the column named level followed by that slot's level; for
		// example, level 3 reads column level3 of the item's row.
		mSpSideFallCntRate = float.Parse(SpecialAbilityUpRate.GetItemTypeInfo((int)ITEM_OBJ_TYPE.SPECIAL_ITEM_1)["level" + mSpItemLevel[0]] as string);
		mSpBonusCoinAdd = float.Parse(SpecialAbilityUpRate.GetItemTypeInfo((int)ITEM_OBJ_TYPE.SPECIAL_ITEM_2)["level" + mSpItemLevel[1]] as string);
		mSpExpAdd = float.Parse(SpecialAbilityUpRate.GetItemTypeInfo((int)ITEM_OBJ_TYPE.SPECIAL_ITEM_3)["level" + mSpItemLevel[2]] as string);
		mSpSiteWallTimeAdd = float.Parse(SpecialAbilityUpRate.GetItemTypeInfo((int)ITEM_OBJ_TYPE.SPECIAL_ITEM_4)["level" + mSpItemLevel[3]] as string);
		mSpRecoveryCoinTimeReduction = float.Parse(SpecialAbilityUpRate.GetItemTypeInfo((int)ITEM_OBJ_TYPE.SPECIAL_ITEM_5)["level" + mSpItemLevel[4]] as string);
		mSpHaveCoinMaxAdd = float.Parse(SpecialAbilityUpRate.GetItemTypeInfo((int)ITEM_OBJ_TYPE.SPECIAL_ITEM_6)["level" + mSpItemLevel[5]] as string);
		mSpPusherSpeedAdd = float.Parse(SpecialAbilityUpRate.GetItemTypeInfo((int)ITEM_OBJ_TYPE.SPECIAL_ITEM_7)["level" + mSpItemLevel[6]] as string);
		mSpCoinShotTimeReduction = float.Parse(SpecialAbilityUpRate.GetItemTypeInfo((int)ITEM_OBJ_TYPE.SPECIAL_ITEM_8)["level" + mSpItemLevel[7]] as string);
		mSpSpecialItemRatio = float.Parse(SpecialAbilityUpRate.GetItemTypeInfo((int)ITEM_OBJ_TYPE.SPECIAL_ITEM_9)["level" + mSpItemLevel[8]] as string);
		mSpStandSwingPowerAdd = float.Parse(SpecialAbilityUpRate.GetItemTypeInfo((int)ITEM_OBJ_TYPE.SPECIAL_ITEM_10)["level" + mSpItemLevel[9]] as string);
	 }
	 
	 public static bool SetSpcialAbilityRate(ITEM_OBJ_TYPE type) {
		// Types outside SPECIAL_ITEM_1 through SPECIAL_ITEM_10 return false without changing any
		// rate.
		if(type > ITEM_OBJ_TYPE.SPECIAL_ITEM_10 || type < ITEM_OBJ_TYPE.SPECIAL_ITEM_1) return false;
		
		Hashtable infos = SpecialAbilityUpRate.GetItemTypeInfo((int)type);
		// Inside this method the local level hides the static level property.
		int level = Global.GetSpecialAbilityLevel(type);
		switch(type) {
			case ITEM_OBJ_TYPE.SPECIAL_ITEM_1:
				mSpSideFallCntRate = float.Parse(infos["level" + level] as string);
				break;
			case ITEM_OBJ_TYPE.SPECIAL_ITEM_2:
				mSpBonusCoinAdd = float.Parse(infos["level" + level] as string);
				break;
			case ITEM_OBJ_TYPE.SPECIAL_ITEM_3:
				mSpExpAdd = float.Parse(infos["level" + level] as string);
				break;
			case ITEM_OBJ_TYPE.SPECIAL_ITEM_4:
				mSpSiteWallTimeAdd = float.Parse(infos["level" + level] as string);
				break;
			case ITEM_OBJ_TYPE.SPECIAL_ITEM_5:
				mSpRecoveryCoinTimeReduction = float.Parse(infos["level" + level] as string);
				break;
			case ITEM_OBJ_TYPE.SPECIAL_ITEM_6:
				mSpHaveCoinMaxAdd = float.Parse(infos["level" + level] as string);
				break;
			case ITEM_OBJ_TYPE.SPECIAL_ITEM_7:
				mSpPusherSpeedAdd = float.Parse(infos["level" + level] as string);
				break;
			case ITEM_OBJ_TYPE.SPECIAL_ITEM_8:
				mSpCoinShotTimeReduction = float.Parse(infos["level" + level] as string);
				break;
			case ITEM_OBJ_TYPE.SPECIAL_ITEM_9:
				mSpSpecialItemRatio = float.Parse(infos["level" + level] as string);
				break;
			case ITEM_OBJ_TYPE.SPECIAL_ITEM_10:
				mSpStandSwingPowerAdd = float.Parse(infos["level" + level] as string);
				break;
		}

		// The level cache is created here if SetInitSpcialAbilityRate has not run yet.
		if(mSpItemLevel == null) {
			mSpItemLevel = new int[10];
		}
		
		// Returns true only when the level differs from the cached one, so callers can tell a real
		// level change from a refresh. The rate field is rewritten in either case.
		if(mSpItemLevel[(int)type - (int)ITEM_OBJ_TYPE.SPECIAL_ITEM_1] != level) {
			mSpItemLevel[(int)type - (int)ITEM_OBJ_TYPE.SPECIAL_ITEM_1] = level;
			return true;
		}
		
		return false;
	 }
	 
	 // 特殊能力レベルを求める
	 public static int GetSpecialAbilityLevel(ITEM_OBJ_TYPE type) {
		
		// The group 0 special item table is cached in mSpecialItem on first use and reused
		// afterwards.
		if(mSpecialItem == null) {
			mSpecialItem = SpecialItemDrop.GetInfoFromGroup(0);
		}
		
		int cnt = 0;
		// The first row whose itemType matches gives subTypeMax, the number of sub-items. If no
		// row matches, cnt stays 0.
		foreach(Hashtable itemInfo in mSpecialItem) {
			ITEM_OBJ_TYPE hitType = (ITEM_OBJ_TYPE)(Int32.Parse(itemInfo["itemType"] as string));
			
			if(hitType == type) {
				cnt = Int32.Parse(itemInfo["subTypeMax"] as string);
				break;
			}
		}
		
		int[] tempSpItemLevel = new int[cnt];
		// The ability level is the lowest saved state among the sub-items, starting from the cap
		// MAGICAL_PRIZE_MAX_LEVEL (5). States 4, 2 and 5 give 2, and states above the cap never
		// raise the result. With zero sub-items the loop does not run and 5 is returned.
		int level = Global.MAGICAL_PRIZE_MAX_LEVEL;
		for(int i = 0; i < tempSpItemLevel.Length; i ++) {
			tempSpItemLevel[i] = SaveManager.GetSpecialItemGetState(0, type, i);
			if(level > tempSpItemLevel[i]) {
				level = tempSpItemLevel[i];
				if(level > Global.MAGICAL_PRIZE_MAX_LEVEL) {
					level = Global.MAGICAL_PRIZE_MAX_LEVEL;
				}
			}
		}
		
		return level;
	 }
	 
	 // ガイドメッセージ
	 public static string GetFirstTips(GL_FIRST_TIPS tips)
	 {
		// Maps each first-time tip to its text in ResList_Common; an unlisted value returns the
		// empty string.
		string ret = string.Empty;
		
		switch(tips) {
			case GL_FIRST_TIPS.TIPS_LOGIN_BONUS:
				ret = ResList_Common.FirstText_0;
				break;
			case GL_FIRST_TIPS.TIPS_STAND_SWING:
				ret = ResList_Common.FirstText_1;
				break;
			case GL_FIRST_TIPS.TIPS_MAGICAL_PLAYS_FALL:
				ret = ResList_Common.FirstText_2;
				break;
			case GL_FIRST_TIPS.TIPS_MAGIC:
				ret = ResList_Common.FirstText_3;
				break;
			case GL_FIRST_TIPS.TIPS_HAVE_COIN:
				ret = ResList_Common.FirstText_4;
				break;
			case GL_FIRST_TIPS.TIPS_SLOT_IN_1:
				ret = ResList_Common.FirstText_5;
				break;
			case GL_FIRST_TIPS.TIPS_COIN_FALL_5:
				ret = ResList_Common.FirstText_6;
				break;
			case GL_FIRST_TIPS.TIPS_COIN_FALL_20:
				ret = ResList_Common.FirstText_7;
				break;
			case GL_FIRST_TIPS.TIPS_SOULJEM_GET:
				ret = ResList_Common.FirstText_8;
				break;
			case GL_FIRST_TIPS.TIPS_MAGICAL_PLAYS_DROP:
				ret = ResList_Common.FirstText_9;
				break;
			case GL_FIRST_TIPS.TIPS_LEVEL_UP:
				ret = ResList_Common.FirstText_10;
				break;
			case GL_FIRST_TIPS.TIPS_SLOT_IN_20:
				ret = ResList_Common.FirstText_11;
				break;
			case GL_FIRST_TIPS.TIPS_KYUBE:
				ret = ResList_Common.FirstText_12;
				break;
			case GL_FIRST_TIPS.TIPS_GREEF_SEAD:
				ret = ResList_Common.FirstText_13;
				break;
		}
		
		return ret;
	 }
	 
	 // ロード中コメント
	 public static string GetHintText(int index)
	 {
		 // Indices 0 to 21 map to the loading text with the same number; any other index returns
		 // the empty string.
		 string text = string.Empty;
		 
		switch(index) {
			case 0:
				text = ResList_Common.LoadText_0;
				break;
			case 1:
				text = ResList_Common.LoadText_1;
				break;
		case 2:
			text = ResList_Common.LoadText_2;
			break;
		case 3:
			text = ResList_Common.LoadText_3;
			break;
		case 4:
			text = ResList_Common.LoadText_4;
			break;
		case 5:
			text = ResList_Common.LoadText_5;
			break;
		case 6:
			text = ResList_Common.LoadText_6;
			break;
		case 7:
			text = ResList_Common.LoadText_7;
			break;
		case 8:
			text = ResList_Common.LoadText_8;
			break;
		case 9:
			text = ResList_Common.LoadText_9;
			break;
		case 10:
			text = ResList_Common.LoadText_10;
			break;
		case 11:
			text = ResList_Common.LoadText_11;
			break;
		case 12:
			text = ResList_Common.LoadText_12;
			break;
		case 13:
			text = ResList_Common.LoadText_13;
			break;
		case 14:
			text = ResList_Common.LoadText_14;
			break;
		case 15:
			text = ResList_Common.LoadText_15;
			break;
		case 16:
			text = ResList_Common.LoadText_16;
			break;
		case 17:
			text = ResList_Common.LoadText_17;
			break;
		case 18:
			text = ResList_Common.LoadText_18;
			break;
		case 19:
			text = ResList_Common.LoadText_19;
			break;
		case 20:
			text = ResList_Common.LoadText_20;
			break;
		case 21:
			text = ResList_Common.LoadText_21;
			break;
		}
		
		 return text;
	 }

	/** メッセージ表示フォント.	*/
	public static Font	fontForMessage {
		// Wraps the public fontMessage field declared further down, so both names reach the same
		// Font.
		get { return Global.fontMessage; }
		set { Global.fontMessage = value; }
	}
	
	/** メッセージ表示フォント.	*/
	public static Font	fontForSelect {
		// Wraps the public fontSelect field.
		get { return Global.fontSelect; }
		set { Global.fontSelect = value; }
	}
	
	/** メッセージ表示フォント.	*/
	public static Font	fontForGuide {
		// Wraps the public fontGuide field.
		get { return Global.fontGuide; }
		set { Global.fontGuide = value; }
	}
	
	/** 壁紙の数. */
	public const string	key_2 = "YOUR_KEY_HERE";
	public static int	wallpaperMax = 60;
	
	/** フェードインタイプ.	*/
	private static float	valFadeDuration = 1.0f;
	public static float fadeDuration {
		get { return Global.valFadeDuration; }
		set { Global.valFadeDuration = value; }
	}
	
	/**	シーンタイプ.	*/
	private static GL_SCENE_TYPE enumSceneType = GL_SCENE_TYPE.TITLE;
	public static GL_SCENE_TYPE sceneType {
		get {
			// Each read refreshes the cached value from SaveManager, so the saved scene type wins
			// over the private field. Each write is saved right away.
			enumSceneType = SaveManager.sceneType;
			return Global.enumSceneType;
		}
		set {
			Global.enumSceneType = value;
			SaveManager.sceneType = enumSceneType;
		}
	}
	
	/** バックボタン用:シーンタイプ.	*/
	private static GL_SCENE_TYPE enumSceneTypeBack = GL_SCENE_TYPE.TITLE;
	public static GL_SCENE_TYPE sceneTypeOfBack {
		get {
			// Same pattern as sceneType for the back-button scene; SetCurrentSceneType also writes
			// this saved value.
			enumSceneTypeBack = SaveManager.sceneTypeOfBack;
			return Global.enumSceneTypeBack;
		}
		set {
			Global.enumSceneTypeBack = value;
			SaveManager.sceneTypeOfBack = enumSceneTypeBack;
		}
	}
	
	/** シーン名.	*/
	private static ArrayList	arraySceneName = null;
	
	/** セーブデーター名.	*/
	private static ArrayList	arraySaveName = null;
	
	/** シーンタイムの設定ハッシュ.	 */
	private static Hashtable		hashSceneType = null;
	
	/** シーンタイプの設定配列.	 */
	public static bool init = true;
	
	/** フェードイン中の操作ロック.	*/
	public static bool fadeInLock = true;
	/// <summary>
	/// NextScene copies fadeInLockCntMax into this counter; both start at 50.
	/// </summary>
	public static int fadeInLockCnt = 50;
	public static int fadeInLockCntMax = 50;
	
	
	
	/** ボーナス有効化フラグ.	*/
	public static	Boolean	runningForEvent = false;
	public static	Boolean	runningForAllEvent = false;

	/** カメラピンチ用.	*/
	public static	Boolean	singleTouchForCameraPinch = false;
	public static	Boolean	singleTouchMoveForCameraPinch = false;
	public static	Boolean	movingForCameraPinch = false;
	public static	Boolean	fadeingForCameraFade = false;
	public static	Boolean	firstSetPieceForCameraPinch = false;
	public static	Boolean	setPieceForCameraPinch = false;
	
	/** 初回プレー.	*/
	public static	Boolean	firstPlay = false;
	
	/** 追加経験値.	*/
	public static	string	addMessage1 = string.Empty;
	public static bool mStopWarningSe = false;
	
	/** バージョン.	*/
	public static float		appVersion = 1.0f;					// 現在のバージョン.
	/// <summary>
	/// IsAppVersionUpdate compares the saved version with this value, and UpdateSaveVersion stores
	/// it.
	/// </summary>
	public static float		saveVersion = 1.0f;					// 置き換わるセーブデーターのバージョン.
	
	/** ゲームバランスのバージョンUP */
	public static int		gameBalanceNewVersion = 1;			// ゲームバランスのバージョンUP.	
	
	/** ゲーム終了用. */
	public static Boolean	finishForGame = false;
	
	/** 増減用FramerRate. */
	public static float		frameRateForAddCnt = 1.0f;
	
	/** 玉をタッチしているか. */
	public static bool		pickUpTouch = false;
	
	/** ショップ一時ページ */
	public static int		defaultPageForShop = 0;
	
	/** セットアップ. */
	public static Boolean	autoSave = true;		// 自動保存.
	
	/// <summary>
	/// Loaded by SetupForInit from the saved BGM state; UpdateSetupState does not change it.
	/// </summary>
	public static Boolean	enabledSoundForSetup = true;	// BGMの再生.
	/// <summary>
	/// Checked by SeLoopPlay and both SePlayOneShot overloads; SeLoopStop and SeStop ignore it.
	/// </summary>
	public static Boolean	enabledEeForSetup = true;		// 効果音.
	/// <summary>
	/// Set by UpdateSetupState for the VOICE type.
	/// </summary>
	public static Boolean	enabledVoice = true;		// ボイス.
	public static Boolean	disabledFadeBlackOut = false;
	
	/** 画面幅.	*/
	private const float		valBaseScreenWidth = 640.0f, valBaseScreenHeight = 960.0f;
	/// <summary>
	/// Base design resolution that the screen ratio helpers divide by.
	/// </summary>
	public static Vector2	baseScreenSize {
		get { return new Vector2(valBaseScreenWidth, valBaseScreenHeight); }
	}
	
	public static int TIPS_MAX = 22;
	public static int TIPS_FIRST_MAC = 14;
	/// <summary>
	/// Cap and starting value for GetSpecialAbilityLevel; it is public and not const, so it can
	/// change at run time.
	/// </summary>
	public static int MAGICAL_PRIZE_MAX_LEVEL = 5;
	public static bool mIsShowBuyVoiceMenu;
	public static VoiceItem mSelectedVoiceItem;
	public static bool mIsDispBannerAdForTitle;
	
	public static int episodeGroup = 1;
	public static int nextHitLevel = 0;
	
	/// <summary>
	/// Loaded in SetupForInit from the stage's sideBlock value.
	/// </summary>
	public static int sideBlockLifeCnt = 0;
	
	public static bool connectTimeServer = false;	
	public static bool connectErrorServer = false;	
	
	/// <summary>
	///  781計算用.
	/// </summary>
	public static bool runningForSlotThreeSeven = false;
	public static bool runningForSlotThreeBAR = false;
	public static bool runningForSlotThreeSevenBack = false;
	public static bool runningForSlotThreeBARBack = false;
	public static bool runningForTelopThreeSeven = false;
	public static bool runningForTelopThreeBAR = false;
	public static bool gameGuide = true;
	public static bool initCherCoin = true;
	public static bool initDrop = false;
	public static GL_INTI_CHERCOIN initCherCoinCount = GL_INTI_CHERCOIN.NONE;
	public static long nextHitCount = 0;
	public static long slot777Count = 0;
	public static long getCoinCount = 0;
	public static int slotRatio = 0;

	public static int levelUpTotalCoin = 1;
	
	public static bool hitBonus = false;
	public static int hitCount = 0;
	public static long slotCount = 0;
	public static int bonusCount = 0;
	public static float dropTime = 0.0f;
	
	public static bool sutterMove = false;
	public static bool oneShot = false;
	
	public static bool changeStor = false;
	
	/// <summary>
	/// Backing field for countLevelUp, loaded from the save in SetupForInit.
	/// </summary>
	private static int levelUpCount = 0;
	public static int countLevelUp {
		get { return Global.levelUpCount; }
		set { Global.levelUpCount = value; }
	}
	
	private static ArrayList magicPointArray = null;
	
	public static int exSlotRot = 0;
	
	public static bool exNextHit = false;
	/// <summary>
	/// -1 means no pending hit; SetupForInit resets it to -1.
	/// </summary>
	public static int nextHitId = -1;
	public static bool nextHitIsAnim = false;
	
	public static int jemAdHitId = -1;

	public static int slotAdHitId = -1;

	public static bool shakeEnd = false;
	public static int shakeNum = 0;
	public static int shakeDay = 0;

	public static bool autoLaunch = false;
	public static int witchId = -1;
	
	/** 追加時のタイマー.	*/
	private	static	float	delTimer = 0.0f;
	public static float sideDelTime {
		get { return Global.delTimer; }
		set { Global.delTimer = value; }
	}
	public static float pusherTime = 0.0f;
	public static float autoLaunchTime = 0.0f;
	
	public static bool isBonus = false;

	/**
	* バー増加数用（並は8）.
	*/
	public static int threeSevenCoin = 50;
	public static int berCoin = 30;

	/**
	* スタンドスイング.
	* 回数（並は3）.
	*/
	public static int standSwing = 3;
	public static int magicPoint = 0;
	
	/**
	* スロット確率機械.
	* 回数（並は5）.
	*/
	private static int valSlotChargeMax = 0;
	private static int valSlotChargeMaxMax = 5;
	/// <summary>
	/// The setter caps the value at valSlotChargeMaxMax (5). Nothing lower is enforced, so
	/// negatives are stored as given.
	/// </summary>
	public static int slotChargeMax {
		get { return Global.valSlotChargeMax; }
		set {
			Global.valSlotChargeMax = value;
			if(Global.valSlotChargeMax > Global.valSlotChargeMaxMax) {
				Global.valSlotChargeMax = Global.valSlotChargeMaxMax;
			}
		}
	}
	public static string lastConectTime = null;
	
	private static int valSlotChargeAdd = 0;
	/// <summary>
	/// Negative values are stored as 0; there is no upper cap.
	/// </summary>
	public static int slotChargeAdd {
		get { return Global.valSlotChargeAdd; }
		set {
			Global.valSlotChargeAdd = value;
			if(Global.valSlotChargeAdd < 0) {
				Global.valSlotChargeAdd = 0;
			}
		}
	}
	
	private static int valSlotHitUpCnt = 0;
	/// <summary>
	/// Loaded from the saved hitCountBonus; negatives are stored as 0.
	/// </summary>
	public static int slotHitUpCnt {
		get { return Global.valSlotHitUpCnt; }
		set {
			Global.valSlotHitUpCnt = value;
			if(Global.valSlotHitUpCnt < 0) {
				Global.valSlotHitUpCnt = 0;
			}
		}
	}
	
	/** アイテム数. */
	private static int valItemCount = 0;
	public static int itemCount {
		get { return Global.valItemCount; }
		set { Global.valItemCount = value; }
	}
	
	private static int valItemCountForNow = 0;
	public static int itemCountForNow {
		get { return Global.valItemCountForNow; }
		set { Global.valItemCountForNow = value; }
	}
	
	private static int valItemCountMax = 30;
	/// <summary>
	/// Read-only, fixed at 30.
	/// </summary>
	public static int itemCountMax {
		get { return Global.valItemCountMax; }
	}
	
	/** 射出数. */
	private static int ShotNum = 5;
	public static int ShootNumber {
		get { return Global.ShotNum; }
		set { Global.ShotNum = value; }
	}
	
	/** アイテムボタン. */
	private static bool itemButtonIsPush = false;
	public static bool buttonItem {
		get { return Global.itemButtonIsPush; }
		set { Global.itemButtonIsPush = value; }
	}
	
	private static bool itemDispFlag = false;
	public static bool dispItemButton {
		get { return Global.itemDispFlag; }
		set { Global.itemDispFlag = value; }
	}
	
	/** コレクション表示. */
	private static bool collectionDisp = false;
	public static bool collectionIs {
		get { return Global.collectionDisp; }
		set { Global.collectionDisp = value; }
	}
	
	// version2
	public static bool startSrot = false;
	public static bool debagKyube = false;
	public static float frameRateOffset = 0.0f;
	public static int storyItemId = 0;
	
	public static int fallItemMax = 3;
	public static float  pusherTotalTime = 60.0f;
	public static float autoShotTotalTime = 60.0f;
	public static float expUpTime = 90.0f;
	public static DropItem dropItem = null;
	
	/** プッシャー速度. */
	private static float pusherSpeed = 1.25f;
	public static float pusherSpeedTime {
		get { return Global.pusherSpeed; }
		set { Global.pusherSpeed = value; }
	}
	
	public static bool isInitBonus = false;
	
	public static bool mAllRotReatch = false;
	public static bool mTrollSide = false;
	public static int mCountSideFall = 0;
	
	public static ArrayList mSpecialItem = null;
	
	public static float mSideBlockTotalTime = 60.0f;
	
	public static bool mIsPlayNervousbreakdown = false;
	
	public static bool	mConnect = false;
	
	public static string mNextScene = string.Empty;
	
	public static float mBonusMultiple = 1.0f;

	public static bool mSevenDay = false;
	
	public static string mJackPotCnnectTime = string.Empty;
	public static int mBtnSelect = 0;
	public static bool mEventConnectInit = false;

	public static float mThreeSevenParam = 0.0f;
	public static float mThreeBarParam = 0.0f;
	public static int mJackPotTotalCoin = 0;
	public static string mJackPotRemainingTime = string.Empty;
	public static bool mCoin10000Comp = false;

	/// <summary>
	/// Starts with three entries and is replaced by the saved array in SetupForInit.
	/// </summary>
	public static int[] mSlotIndex = new int[3];
	public static int mNextHitIndex = -1;
	
	public static bool mLevelPusherMax = false;
	
	// 特殊能力増加率.
	public static float mSpSideFallCntRate = 0.0f;			// 0 サイド落下数.
	public static float mSpSiteWallTimeAdd = 0.0f;			// 3 サイド壁時間増加.
	public static float mSpRecoveryCoinTimeReduction = 0.0f;// 4 コイン回復時間短縮.
	public static float mSpStandSwingPowerAdd = 0.0f;		// 9 スタンドスイング力増加.

	public static float mSpPusherSpeedAdd = 0.0f;			// 6 プッシャー速度増加.
	public static float mSpBonusCoinAdd = 0.0f;				// 1 ボーナス時の増加コイン増加.
	public static float mSpCoinShotTimeReduction = 0.0f;	// 7 コイン自動射出時間短縮.
	public static float mSpHaveCoinMaxAdd = 0.0f;			// 5 保持コイン最大数増加.
	public static float mSpSpecialItemRatio = 0.0f;			// 8 特殊アイテム出現値.

	public static float mSpExpAdd = 0.0f;					// 2 経験値増加.
	
	/// <summary>
	/// Cached levels indexed by type minus SPECIAL_ITEM_1; SetSpcialAbilityRate compares against
	/// them to detect a change.
	/// </summary>
	public static int[] mSpItemLevel = null;
	
	/**	全てのガイドが終了したか	*/
	public static bool mAllGuideEnd = false;
	public static bool mCollectionGuid = false;

	public static bool mIsBattleDropPlay = false; 		// 魔法夫妻が落下中か
	
	private static bool buttonUse = false;
	private static bool buttonWall = false;
	private static bool buttonExp = false;
	public static bool nextButtonUse {		// ボタンが使われたかどうか
		get { return Global.buttonUse; }
		set { Global.buttonUse = value; }
	}
	public static bool nextButtonUseWall {	// 壁
		get { return Global.buttonWall; }
		set { Global.buttonWall = value; }
	}
	public static bool nextButtonUseExp {	// 経験値
		get { return Global.buttonExp; }
		set { Global.buttonExp = value; }
	}
	
	public static bool mIsWitchModePlay = false;
	
	public	static bool	mKyubeHit = false;
	
	public static bool mOfflineMode = false;	// サーバー接続不可(オフラインモード中)フラグ
	public static bool mBonus777 = false;
	
	public static Font	fontMessage = null;
	public static Font	fontSelect = null;
	public static Font	fontGuide = null;

	/// <summary>
	/// Null until SetupForInit loads it, so the tip accessors throw before then.
	/// </summary>
	private static List<bool> mTipsState = null;
	
	/// <summary>
	/// Empty until SetDayOfWeek runs, so GetDayOfWeekNum returns -1 until then.
	/// </summary>
	private static string mDayOfWeek = string.Empty;
	
	public static bool mIMobileBug = false;
	public static string mNextScreenIMobile = string.Empty;
	public static bool mAdVisible = false;
	
	/** 時間取得用.		*/
	private static long valHaveCoinAddWait = -1;
	/// <summary>
	/// The setter stores negatives as 0, so the -1 default can be seen only before the first
	/// assignment.
	/// </summary>
	public static long haveCoinAddWait { 
		get { return Global.valHaveCoinAddWait; }
		set { 
			Global.valHaveCoinAddWait = value;
			if(Global.valHaveCoinAddWait < 0) Global.valHaveCoinAddWait = 0;
		}
	}
	
	private static long valHaveCoinTime = -1;
	/// <summary>
	/// Same clamping as haveCoinAddWait: negatives become 0, and -1 is only the initial value.
	/// </summary>
	public static long haveCoinTime { 
		get { return Global.valHaveCoinTime; }
		set { 
			Global.valHaveCoinTime = value;
			if(Global.valHaveCoinTime < 0) Global.valHaveCoinTime = 0;
		}
	}
	
	private static double valHaveCoinTimeTotal = -1;
	/// <summary>
	/// Clamped the same way, but held as a double.
	/// </summary>
	public static double haveCoinTimeTotal { 
		get { return Global.valHaveCoinTimeTotal; }
		set { 
			Global.valHaveCoinTimeTotal = value;
			if(Global.valHaveCoinTimeTotal < 0) Global.valHaveCoinTimeTotal = 0;
		}
	}

	private static long valTimeRecord = -1;
	/// <summary>
	/// No clamping; it stays -1 until assigned.
	/// </summary>
	public static long recordTime { 
		get { return Global.valTimeRecord; }
		set { 
			Global.valTimeRecord = value;
		}
	}
	
	private static long valTimeLocal = -1;
	/// <summary>
	/// No clamping; it stays -1 until assigned.
	/// </summary>
	public static long localTime { 
		get { return Global.valTimeLocal; }
		set { 
			Global.valTimeLocal = value;
		}
	}
	
	/** ステージ名.	*/
	private static int	valStage = 1;
	/// <summary>
	/// Plain wrapper. SetupForMainGame and ReloadSetupForMainGame assign it, and SetupForInit reads
	/// it for the side block lookup.
	/// </summary>
	public static int stage { 
		get { return Global.valStage; }
		set {
			Global.valStage = value;
		}
	}
	
	/** ステージグループ名.	*/
	private static int	valStageGroup = 0;
	public static int stageGroup { 
		get { return Global.valStageGroup; }
		set {
			Global.valStageGroup = value;
		}
	}
	
	/** 最後にプレーしたステージ名.	*/
	private static int	valStageLocal = 1;
	public static int stageForLocal { 
		get { return Global.valStageLocal; }
		set {
			Global.valStageLocal = value;
		}
	}
	
	/** レベル名.	*/
	private static int	valLevel = 1;
	/// <summary>
	/// Upper bound of the GameBalance sums in the coin and charge helpers, and the value passed on
	/// by SetupForMainGame.
	/// </summary>
	public static int level { 
		get { return Global.valLevel; }
		set {
			Global.valLevel = value;
		}
	}
	
	/** レベルアップフラグ.	*/
	private static bool	levelUp = false;
	public static bool levelUpFlag { 
		get { return Global.levelUp; }
		set {
			Global.levelUp = value;
		}
	}
	
	/** アイテムによるレベルアップ.	*/
	private static bool	levelItem = false;
	/// <summary>
	/// Loaded from the saved itemLevelUp flag in SetupForInit.
	/// </summary>
	public static bool itemLevel { 
		get { return Global.levelItem; }
		set {
			Global.levelItem = value;
		}
	}
	
	private static float	levelTime = 0.0f;
	public static float levelItemTime { 
		get { return Global.levelTime; }
		set {
			Global.levelTime = value;
		}
	}
	
	/** プレイヤー獲得コイン.	*/
	private static long	valTotalCoin = -1;
	/// <summary>
	/// The setter caps the value at valTotalCoinMax, 9999999, so setting 10000000 stores 9999999.
	/// Negative values are kept.
	/// </summary>
	public static long totalCoin { 
		get {
			return Global.valTotalCoin;
		}
		set {
			Global.valTotalCoin = value;
			if(Global.valTotalCoin > Global.valTotalCoinMax) Global.valTotalCoin = Global.valTotalCoinMax;
		}
	}
	
	/** コインプール.	*/
	private static long	valPoolCoin = -1;
	private static long	valPoolCoinMax = 9999999;
	/// <summary>
	/// Capped at valPoolCoinMax, 9999999, in the same way; there is no lower bound.
	/// </summary>
	public static long poolCoin {
		get {
			return Global.valPoolCoin;
		}
		set {
			Global.valPoolCoin = value;
			if(Global.valPoolCoin > Global.valPoolCoinMax) Global.valPoolCoin = Global.valPoolCoinMax;
		}
	}
	
	/** 保持コイン.	*/
	private static long	valHaveCoin = -1;
	/// <summary>
	/// The setter caps the value at the current haveCoinMax, so raise the max before setting the
	/// coin count. There is no lower bound.
	/// </summary>
	public static long haveCoin {
		get {
			return Global.valHaveCoin;
		}
		set {
			Global.valHaveCoin = value;
			if(Global.valHaveCoin > Global.haveCoinMax) Global.valHaveCoin = Global.haveCoinMax;
		}
	}
	
	/** 保持コイン最大数.	*/
	private static	long valHaveCoinMax = -1;
	/// <summary>
	/// No clamping. Lowering the max does not shrink a haveCoin that is already stored; only the
	/// next haveCoin assignment is capped.
	/// </summary>
	public static long haveCoinMax {
		get {
			return Global.valHaveCoinMax;
		}
		set {
			Global.valHaveCoinMax = value;
		}
	}
	
	/** 獲得コイン最大数.	*/
	private static long	valTotalCoinMax = 9999999;
	
	/** 初期化フラグ.	*/
	private static	bool	flgMainGameComplete = false;
	
	/** サインフォンダイアログ表示フラグ.	*/
	private static	bool	flgShowLoading = false;
	public static	bool	showLoading {
		get { return Global.flgShowLoading; }
		set { Global.flgShowLoading = value; }
	}
	
	private static	bool	flgPushLock = false;
	public static	bool	pushLock {
		get { return Global.flgPushLock; }
		set { Global.flgPushLock = value; }
	}
	
	/// <summary>
	/// No local copy; reads and writes go straight to SaveManager.
	/// </summary>
	public static	bool	hideAds {
		get { return SaveManager.hideAds; }
		set { SaveManager.hideAds = value; }
	}
	
	/** ロード時のカレントインデックス. */
	public static	int		currentIndexForAds {
		// Passes straight through to SaveManager, so the index lasts as long as the save does.
		get { return SaveManager.curentIndexForAds; }
		set { SaveManager.curentIndexForAds = value; }
	}
}
