/*
 * Drives the main pusher-and-slot game scene as a Unity MonoBehaviour. Start finds the scene's
 * manager objects by name, spawns the Kyube prefab and any saved witch, then runs a fixed series
 * of Init steps. Update runs a fixed series of per-frame Update and Calc steps in a set order.
 * Much of the game state lives in static Global fields shared with other classes; this class reads
 * and writes them each frame to start slot spins, shots, level-ups, witch fights and timed
 * bonuses. Delayed work such as BGM changes, effect teardown and pool coin grants goes through
 * TimerManager with Timer callbacks. SaveGameScene copies the state into SaveManager and stores
 * running bonus timers as time remaining.
 */
using System;
using System.Collections;
using UnityEngine;

public partial class GameController : MonoBehaviour
{
	/// <summary>
	/// Last Global.totalCoin that CalcLevel saw. The level check runs only when totalCoin differs
	/// from it, and setting it to 0 forces another check on the next frame.
	/// </summary>
	private long valTotalCoinBack;

	/// <summary>
	/// Total coin needed for the level after the current one; CalcLevel levels up once
	/// Global.totalCoin reaches it.
	/// </summary>
	private long valNeedCoinForNext;

	/// <summary>
	/// Total coin at which the current level starts, used as the lower end of the level gauge
	/// range.
	/// </summary>
	private long valNeedCoinForBase;

	/// <summary>
	/// Held plus pooled coin from the previous frame. A shot overwrites it with 10 as a marker, so
	/// the zero-coin alert in CalcCoin can fire when coins then read 0.
	/// </summary>
	private long valCoinsBack;

	/// <summary>
	/// Frame countdown in CalcCoin. When it reaches 0, convex is set on all coins once; starting at
	/// 30, that happens on the 30th call.
	/// </summary>
	private int valInitCoinConvex = 30;

	/// <summary>
	/// Manual shots counted up to 10; each manual shot after that calls TipsStart(4).
	/// </summary>
	private int mTipsShotCnt;

	/// <summary>
	/// Number of frames that added slot charge, counted up to 20; after that, each such frame also
	/// calls TipsStart(11).
	/// </summary>
	private int mTipsSlotInCnt;

	/// <summary>
	/// Seconds left on the zero-coin alert cooldown. The alert can only trigger while this is
	/// exactly 0.
	/// </summary>
	private float valTickForAlertCoin;

	private float valTickForAlertCoinMax;

	/// <summary>
	/// Seconds until the next screen flash while flgSlotFiver is set; it is reset to
	/// valFlashTickMaxForSlotFiver each time it runs out.
	/// </summary>
	private float valFlashTickForSlotFiver;

	/// <summary>
	/// Flash interval in seconds. With 10, screenFlash.Add(20) runs once every 10 seconds of fever.
	/// </summary>
	private float valFlashTickMaxForSlotFiver = 10f;

	private GameObject objBgForFloor;

	private GameObject objEffectForSlotFiver;

	private GameObject witchObj;

	private GameObject kyubeObj;

	private GameObject testObj;

	/// <summary>
	/// Collider instances that UpdateForImpactCore spawns for a stand shake; FinishForStandSwing
	/// destroys both when the 1 second timer ends.
	/// </summary>
	private GameObject objInitBonusCollider;

	private GameObject objStandSwing;

	/// <summary>
	/// Floor background texture paths, built on the first GetBgImagePath call.
	/// </summary>
	private ArrayList mBGImageList;

	/// <summary>
	/// Index of the next background to load. It starts at 1, so the first swap loads entry 1 and
	/// entry 0 is reached only after the index wraps.
	/// </summary>
	private int mBGChangeCount = 1;

	/// <summary>
	/// Time.time of the last background swap; CalcBg swaps 180 seconds after it.
	/// </summary>
	private float mBgChangeTime;

	/// <summary>
	/// Set while the fever state from UpdateEvent is active, that is, while extra slot rotations
	/// remain or 777, BAR or jackpot items are stocked.
	/// </summary>
	private bool flgSlotFiver;

	/// <summary>
	/// Time.time when the zero-coin alert appeared; a tap can close it only 5 seconds later.
	/// </summary>
	private float mCoinZeroAlartTime;

	/// <summary>
	/// Pending 2 second timer that starts a next hit; while it is non-null, CalcMAGI does not
	/// schedule another.
	/// </summary>
	private Timer timerNextHitStart;

	/// <summary>
	/// Set by SetShoot and cleared in each CalcCoin. On a frame with no new press it forces touch
	/// to false.
	/// </summary>
	private bool flgSetShoot;

	private SoundManager soundManager;

	private WitchController witchController;

	private KyubeController kyubeController;

	/// <summary>
	/// Running stand-swing timer. While it is non-null, UpdateForImpactCore ignores new shake
	/// requests until FinishForStandSwing clears it.
	/// </summary>
	private Timer timerLocal;

	public ItemObjectManager itemObjectManager;

	public CoinManager coinManager;

	public GunController gunController;

	public SlotManager slotManager;

	public SlotChargeManager slotChargeManager;

	public CoinChargeManager coinChargeManager;

	public LevelGauge levelGauge;

	public SideBlockController sideBlockController;

	public NewSideBlockController newSideBlockController;

	public StandController standController;

	public CameraFade cameraFade;

	public MainGame mainGame;

	public TimeManager timeManager;

	public EventManager eventManager;

	public StockCountController stockCountController;

	public KyubeTalkController kyubeTalkController;

	/// <summary>
	/// Turns true on a mouse press and stays true until a frame with flgSetShoot set or a
	/// ResetShoot call. In manual mode the gun fires once it goes false with lock-on ready.
	/// </summary>
	public bool touch;

	/// <summary>
	/// Screen scale factors from Global, used in CalcCoin to scale the margins of the tap area.
	/// </summary>
	public float ratioWidth;

	public float ratioHeight;

	/// <summary>
	/// Time.time of the last shot or magazine refill. CalcCoin refills ShootNumber when more than 1
	/// - mSpCoinShotTimeReduction seconds have passed since then.
	/// </summary>
	public float ShotTime;

	/// <summary>
	/// Delay in seconds before a pending next hit starts. CalcSlot counts it down and sets it back
	/// to 3 when it triggers the hit.
	/// </summary>
	private float mWaitNextHit = 3f;

	/// <summary>
	/// True while the zero-coin alert is on screen. While it is set, shots do not write the marker
	/// value into valCoinsBack.
	/// </summary>
	private bool alertFlag;

	/// <summary>
	/// Pattern to force at the next slot stop; NONE means a random stop. CalcSlot uses it once and
	/// then resets it to NONE.
	/// </summary>
	public SLOT_PTN_TYPE slotPtnTypeForStop = SLOT_PTN_TYPE.NONE;

	/// <summary>
	/// Set when fever starts and kept until the reels are idle with no extra rotations left. This
	/// keeps fever from ending mid-spin and makes SetSpBGM keep choosing SPECIAL2.
	/// </summary>
	private bool feverLastRotEnd;

	/// <summary>
	/// Next-hit pattern waiting to start, with -1 for none. CalcSlot sets it and StartForNextHit
	/// consumes it.
	/// </summary>
	public int patternIdForNextHit = -1;

	private NewNextHit mNewNextHit;

	private BonusSlotChargeManager mBonusCharge;

	private DailyBonus mDailyBonus;

	/// <summary>
	/// Set when a next hit starts, so CalcMAGI plays REACH_END and restores the BGM only once after
	/// the hit ends.
	/// </summary>
	private bool nextHitBgm;

	/// <summary>
	/// Set after ExStop is issued for a next hit. During the all-reel reach it lets CalcSlot start
	/// all reels together once they are idle.
	/// </summary>
	private bool isExStop;

	/// <summary>
	/// Set after StartAll. CalcSlot stops all reels once they reach standby and then clears it.
	/// </summary>
	private bool isAllStop;

	/// <summary>
	/// Set when a spin is paid for with a charge. When that spin finishes it costs one charge, even
	/// if exSlotRot became positive during the spin.
	/// </summary>
	private bool mBonusFirst;

	private ArrayList shakeLightOnArray;

	private ArrayList shakeLightOffArray;

	/// <summary>
	/// Becomes true on the first mouse release after all guides have ended; lock-on is not possible
	/// before that.
	/// </summary>
	private bool mInitTouch;

	private void Start()
	{
		// On the first entry, Global is set up and the main game setup is reloaded before anything
		// reads screen ratios or the item table.
		if (Global.IsInit())
		{
			Global.SetupForInit();
			Global.ReloadSetupForMainGame();
		}
		ratioWidth = Global.GetWidthOfScreenRatio();
		ratioHeight = Global.GetHeightOfScreenRatio();
		// Falls back to special item group 0 when no table is loaded, because SpcialItemRatio
		// iterates this list.
		if (Global.mSpecialItem == null)
		{
			Global.mSpecialItem = SpecialItemDrop.GetInfoFromGroup(0);
		}
		// Each component is found by its GameObject name. If an object is renamed or missing, Find
		// returns null and the GetComponent call throws a NullReferenceException.
		GameObject obj = GameObject.Find("Main Camera");
		mainGame = (MainGame)obj.GetComponent("MainGame");
		obj = GameObject.Find("Item Object Manager");
		itemObjectManager = (ItemObjectManager)obj.GetComponent("ItemObjectManager");
		obj = GameObject.Find("Event Manager");
		eventManager = (EventManager)obj.GetComponent("EventManager");
		obj = GameObject.Find("Main Camera");
		cameraFade = (CameraFade)obj.GetComponent("CameraFade");
		obj = GameObject.Find("Sound Manager");
		soundManager = (SoundManager)obj.GetComponent("SoundManager");
		obj = GameObject.Find("Stand Controller");
		standController = (StandController)obj.GetComponent("StandController");
		obj = GameObject.Find("Time Manager");
		timeManager = (TimeManager)obj.GetComponent("TimeManager");
		obj = GameObject.Find("Stock Count Controller");
		stockCountController = (StockCountController)obj.GetComponent("StockCountController");
		// Kyube is spawned from Resources at a fixed position. Its two controllers are used by
		// slot hits, shakes and the talk calls.
		obj = (GameObject)Resources.Load("Prefabs/Kyube");
		kyubeObj = (GameObject)UnityEngine.Object.Instantiate(obj, new Vector3(107.2632f, -0.7048588f, -8.007724f), Quaternion.identity);
		kyubeController = (KyubeController)kyubeObj.GetComponent("KyubeController");
		kyubeTalkController = (KyubeTalkController)kyubeObj.GetComponent("KyubeTalkController");
		PrepareShakeLight();
		// A witchId of -1 means no witch. Any other id rebuilds the saved witch from WitchInfo,
		// and TypeC is placed at a different height.
		if (Global.witchId != -1)
		{
			Hashtable info = WitchInfo.GetInfo(Global.witchId);
			GameObject witchPrefab = (GameObject)Resources.Load(info["fileName"] as string);
			string witchName = info["Name"] as string;
			float y = -2.981465f;
			if (witchName.Equals("TypeC"))
			{
				y = -0.6575151f;
			}
			witchObj = (GameObject)UnityEngine.Object.Instantiate(witchPrefab, new Vector3(100f, y, -14.47558f), Quaternion.AngleAxis(180f, Vector3.up));
			witchController = (WitchController)witchObj.GetComponent("WitchController");
			Global.mIsWitchModePlay = true;
		}
		// The Init order matters. These steps fill the component fields that the per-frame Calc
		// steps use, and InitDropItem, InitMagicState and InitBattleDrop need eventManager and
		// mainGame, which were found above.
		InitSlot();
		InitCoin();
		InitMAGI();
		InitLevel();
		InitStand();
		InitBG();
		InitDropItem();
		InitStockCount();
		InitCoinCount();
		InitMagicState();
		InitBattleDrop();
		InitBonusCharge();
		InitDailyBonus();
	}

	/// <summary>
	/// UpdateEvent runs before CalcSlot so the fever flags are current when the slot decides spins
	/// and stops, and LevelUpNeed sets the level item state before CalcLevel runs.
	/// </summary>
	private void Update()
	{
		UpdateEvent();
		UpdateStockCount();
		UpdateWitch();
		CalcSlot();
		CalcCoin();
		CalcMAGI();
		LevelUpNeed();
		CalcLevel();
		CalcStand();
		CalcBg();
		if (mBonusCharge != null)
		{
			mBonusCharge.Update();
		}
		SideTrollUpdate();
		CalcRoutineEvent();
		CalcJackPotCoin();
		TerminalShake();
		CalcDailyBonus();
		UpdateForShop();
	}

	private void InitBonusCharge()
	{
		mBonusCharge = new BonusSlotChargeManager(5);
	}

	private void InitDailyBonus()
	{
		mDailyBonus = new DailyBonus();
	}

	private void InitSlot()
	{
		GameObject obj = GameObject.Find("Slot Manager");
		slotManager = (SlotManager)obj.GetComponent("SlotManager");
		// Slot alpha starts at 0; CalcCoin sets it to 1 only while a next hit plays.
		slotManager.animeFinenessForAlpha = 20f;
		slotManager.alphaColor = 0f;
		obj = GameObject.Find("Slot Charge Manager");
		slotChargeManager = (SlotChargeManager)obj.GetComponent("SlotChargeManager");
		slotChargeManager.InitCharge(5f);
		slotChargeManager.InitAddCharge();
		slotManager.ResetAlignedNumber();
		slotManager.ResetSetPatternId();
		// Clears the current and previous-frame running flags for triple BAR and triple seven, so
		// the one-frame history kept in CalcSlot starts from false.
		Global.runningForSlotThreeBAR = false;
		Global.runningForSlotThreeBARBack = false;
		Global.runningForTelopThreeBAR = false;
		Global.runningForSlotThreeSeven = false;
		Global.runningForSlotThreeSevenBack = false;
		Global.runningForTelopThreeSeven = false;
	}

	private void InitCoinCount()
	{
		GameObject obj = GameObject.Find("Coin Charge Manager");
		coinChargeManager = (CoinChargeManager)obj.GetComponent("CoinChargeManager");
		coinChargeManager.InitCharge(5f);
	}

	private void InitCoin()
	{
		GameObject obj = GameObject.Find("Coin Manager");
		coinManager = (CoinManager)obj.GetComponent("CoinManager");
		coinManager.SetCoinForDefault();
		obj = GameObject.Find("Gun Controller");
		gunController = (GunController)obj.GetComponent("GunController");
		gunController.ResetAnimeForPos();
		// Reads the count of bought ADD_COIN items that are still pending, so UpdateForShop can
		// grant them as pool coin.
		Global.getCoinCount = SaveManager.GetItemCount(GL_ITEM_TYPE.ADD_COIN);
	}

	private void InitMAGI()
	{
		mNewNextHit = new NewNextHit();
	}

	private void InitLevel()
	{
		GameObject obj = GameObject.Find("Level Gauge");
		levelGauge = (LevelGauge)obj.GetComponent("LevelGauge");
		// Level bounds come from GameBalance. totalCoin is raised to the current level's base so
		// the gauge percent in CalcLevel cannot start below 0.
		valNeedCoinForBase = GameBalance.GetNeedCoin(Global.level);
		valNeedCoinForNext = GameBalance.GetNeedCoin(Global.level + 1);
		if (Global.totalCoin < valNeedCoinForBase)
		{
			Global.totalCoin = valNeedCoinForBase;
		}
	}

	private void InitStand()
	{
		GameObject obj = GameObject.Find("Side Block Controller");
		newSideBlockController = (NewSideBlockController)obj.GetComponent("NewSideBlockController");
		Global.levelUpFlag = false;
	}

	private void InitBG()
	{
		objBgForFloor = GameObject.Find("BG Floor");
		objBgForFloor.transform.position = new Vector3(100f, -8.665228f, 9.90176f);
		// The background timer starts at scene start, so the first swap comes 180 seconds later.
		mBgChangeTime = Time.time;
	}

	private void InitDropItem()
	{
		eventManager.LoadStateForDropItem();
	}

	private void InitStockCount()
	{
		stockCountController.show = false;
	}

	private void InitBattleDrop()
	{
		// Resumes a battle drop that was stored in the save.
		if (SaveManager.BattleDropHasKey())
		{
			mainGame.BattleDropStart();
		}
	}

	/// <summary>
	/// Sets the start time of each timed bonus that is still active to the current Time.time. The
	/// elapsed-time checks in CalcSlot and LevelUpNeed then count from this point.
	/// </summary>
	private void InitMagicState()
	{
		if (Global.nextButtonUseWall)
		{
			Global.sideDelTime = Time.time;
		}
		if (Global.autoLaunch)
		{
			Global.autoLaunchTime = Time.time;
		}
		// A pusherSpeedTime of 3 marks the pusher speed bonus as active; CalcSlot restores the
		// normal value of 1 when it expires.
		if (Global.pusherSpeedTime == 3f)
		{
			Global.pusherTime = Time.time;
		}
		if (Global.itemLevel)
		{
			Global.levelItemTime = Time.time;
		}
		eventManager.LoadItemTimer();
	}

	private void CalcJackPotCoin()
	{
		// Starts a JACK_POT event on every frame while mJackPotTotalCoin is above 0.
		if (Global.mJackPotTotalCoin > 0)
		{
			UseItemForSlotPtnType(SLOT_PTN_TYPE.JACK_POT);
		}
	}

	private void CalcDailyBonus()
	{
		mDailyBonus.Update();
	}

	private void CalcRoutineEvent()
	{
		// Waits until the telop manager exists and all guides have ended. The event telops are
		// then queued once per connect, because mEventConnectInit is cleared after they are added.
		if (mainGame.telopManager == null || !Global.mAllGuideEnd)
		{
			return;
		}
		if (Global.mEventConnectInit)
		{
			string resName = string.Empty;
			string resNameSub = string.Empty;
			// Day numbers 1 to 4 get the weekday background with a sub image for that day, 5 and 6
			// get the weekend image, and 0 or any other value adds no day telop.
			int dayOfWeekNum = Global.GetDayOfWeekNum();
			switch (dayOfWeekNum)
			{
			case 0:
				resName = string.Empty;
				resNameSub = string.Empty;
				break;
			case 1:
				resName = "Texture/MainGame/EventTelop/evt_terop_weekday_bg";
				resNameSub = "Texture/MainGame/EventTelop/evt_terop_weekday_tue";
				break;
			case 2:
				resName = "Texture/MainGame/EventTelop/evt_terop_weekday_bg";
				resNameSub = "Texture/MainGame/EventTelop/evt_terop_weekday_wed";
				break;
			case 3:
				resName = "Texture/MainGame/EventTelop/evt_terop_weekday_bg";
				resNameSub = "Texture/MainGame/EventTelop/evt_terop_weekday_thu";
				break;
			case 4:
				resName = "Texture/MainGame/EventTelop/evt_terop_weekday_bg";
				resNameSub = "Texture/MainGame/EventTelop/evt_terop_weekday_fly";
				break;
			case 5:
			case 6:
				resName = "Texture/MainGame/EventTelop/evt_terop_weekend";
				resNameSub = string.Empty;
				break;
			default:
				resName = string.Empty;
				resNameSub = string.Empty;
				break;
			}
			if (!string.IsNullOrEmpty(resName))
			{
				Hashtable telop = new Hashtable();
				telop["resName"] = resName;
				telop["resNameSub"] = resNameSub;
				mainGame.telopManager.Add(TELOP_TYPE.EVENT, telop);
			}
			// The seven-day telop is queued on its own, after any day telop.
			if (Global.mSevenDay)
			{
				Hashtable sevenDayTelop = new Hashtable();
				sevenDayTelop["resName"] = "Texture/MainGame/EventTelop/evt_terop_7day-03";
				sevenDayTelop["resNameSub"] = string.Empty;
				mainGame.telopManager.Add(TELOP_TYPE.EVENT, sevenDayTelop);
			}
			Global.mEventConnectInit = false;
		}
	}

	public WitchController GetWitchController()
	{
		return witchController;
	}

	private void UpdateWitch()
	{
		// A new witch is spawned only after the witch card animation has ended and while no witch
		// object exists. The card info is released right after it is read, so each card is handled
		// once.
		if (WitchCardController.WitchCardAnimEnd() && witchObj == null)
		{
			Hashtable witchInfo = WitchCardController.GetWitchInfo();
			WitchCardController.ReleaseWitchHash();
			if (witchInfo != null)
			{
				string fileName = witchInfo["fileName"] as string;
				// witchId is parsed from the card's string id; an id that is not a number throws
				// FormatException.
				Global.witchId = int.Parse(witchInfo["id"] as string);
				GameObject witchPrefab = (GameObject)Resources.Load(fileName);
				string witchName = witchInfo["Name"] as string;
				float y = -2.981465f;
				if (witchName.Equals("TypeC"))
				{
					y = -0.6575151f;
				}
				witchObj = (GameObject)UnityEngine.Object.Instantiate(witchPrefab, new Vector3(100f, y, -14.47558f), Quaternion.AngleAxis(180f, Vector3.up));
				witchController = (WitchController)witchObj.GetComponent("WitchController");
			}
		}
		// Unity's overloaded != treats a destroyed controller as null, so without a live witch the
		// rest is skipped.
		if (!(witchController != null))
		{
			return;
		}
		// mainGame.WitchSubjugation is called on each Update while subjugation holds. The grief
		// seed drop and the witch removal wait until WitchIsEnd returns true.
		if (witchController.IsSubjugationCompletion())
		{
			mainGame.WitchSubjugation();
			Global.witchId = -1;
			if (mainGame.WitchIsEnd())
			{
				witchController.GriefSeedDrop();
				if (witchObj != null)
				{
					UnityEngine.Object.Destroy(witchObj);
				}
				UnityEngine.Object.Destroy(witchController);
				witchObj = null;
				witchController = null;
				// DeleteWitchMode runs before IsWitchMode. If another witch card is still queued,
				// witch mode restarts at once; otherwise a battle drop in progress resumes.
				WitchCardController.DeleteWitchMode();
				if (WitchCardController.IsWitchMode())
				{
					SetKyubeTalk(TALK_STATE.TALK_WITCH_RIGHT);
					Global.mIsWitchModePlay = true;
					mainGame.WitchStart();
				}
				else
				{
					Global.mIsWitchModePlay = false;
					if (Global.mIsBattleDropPlay)
					{
						mainGame.BattleDropStart();
					}
				}
			}
		}
		else if (witchController.IsTimeOver())
		{
			// On time-over the witch is removed with no grief seed, and WitchRelese is called
			// instead of WitchSubjugation.
			Global.witchId = -1;
			UnityEngine.Object.Destroy(witchObj);
			UnityEngine.Object.Destroy(witchController);
			witchObj = null;
			witchController = null;
			mainGame.WitchRelese();
			WitchCardController.DeleteWitchMode();
			if (WitchCardController.IsWitchMode())
			{
				SetKyubeTalk(TALK_STATE.TALK_WITCH_RIGHT);
				Global.mIsWitchModePlay = true;
				mainGame.WitchStart();
			}
			else
			{
				Global.mIsWitchModePlay = false;
				if (Global.mIsBattleDropPlay)
				{
					mainGame.BattleDropStart();
				}
			}
		}
	}

	private void UpdateEvent()
	{
		int itemCount = eventManager.GetItemCount(SLOT_PTN_TYPE.THREE_SEVEN);
		itemCount += eventManager.GetItemCount(SLOT_PTN_TYPE.THREE_BAR);
		itemCount += eventManager.GetItemCount(SLOT_PTN_TYPE.JACK_POT);
		// Fever starts when extra rotations remain or any 777, BAR or jackpot item is stocked. It
		// starts only when no fever effect object exists, so it cannot restart while an earlier
		// effect still waits to be destroyed.
		if (Global.exSlotRot > 0 || itemCount > 0)
		{
			if (!flgSlotFiver && objEffectForSlotFiver == null)
			{
				flgSlotFiver = true;
				Global.isBonus = true;
				feverLastRotEnd = true;
				kyubeController.KyubeModeStart();
				valFlashTickForSlotFiver = valFlashTickMaxForSlotFiver;
				GameObject snowPrefab = (GameObject)Resources.Load("Effect/LightSnow/Particles/Misc/Light Snow_edit");
				objEffectForSlotFiver = (GameObject)UnityEngine.Object.Instantiate(snowPrefab, new Vector3(100f, 16f, -30f), Quaternion.identity);
				// The SP2 BGM is scheduled 3 seconds after fever starts.
				TimerManager.Add(new Timer(3f, TimerForStartSp2BGM, null, false, 0f, "effectFadeIn"));
			}
		}
		else if (itemCount == 0 && flgSlotFiver && objEffectForSlotFiver != null && Global.exSlotRot <= 0 && !feverLastRotEnd)
		{
			// Fever ends only after the stock and the extra rotations are both gone and CalcSlot
			// has cleared feverLastRotEnd. The snow effect is moved out of view, destroyed 3
			// seconds later, and the BGM is chosen again from the current state.
			flgSlotFiver = false;
			feverLastRotEnd = false;
			Global.hitBonus = false;
			Global.slotHitUpCnt = 0;
			Global.isBonus = false;
			objEffectForSlotFiver.transform.position = new Vector3(100f, -10f, -30f);
			TimerManager.Add(new Timer(3f, DestroyForSlotFiverEffect, null, false, 0f, "effectFadeOut"));
			UpdateBGM();
		}
		if (flgSlotFiver)
		{
			valFlashTickForSlotFiver -= Time.deltaTime;
			if (valFlashTickForSlotFiver <= 0f)
			{
				valFlashTickForSlotFiver = valFlashTickMaxForSlotFiver;
				mainGame.screenFlash.Add(20f);
			}
		}
	}

	private void UpdateStockCount()
	{
		long stockCount = eventManager.GetItemCount(SLOT_PTN_TYPE.THREE_SEVEN);
		stockCount += eventManager.GetItemCount(SLOT_PTN_TYPE.THREE_BAR);
		stockCount += eventManager.GetItemCount(SLOT_PTN_TYPE.JACK_POT);
		// The stock counter is shown only while the combined 777, BAR and jackpot stock is
		// positive.
		stockCountController.show = ((stockCount > 0) ? true : false);
		stockCountController.number = stockCount;
	}

	private bool TimerForStartSp2BGM(float param, Timer timer)
	{
		// StartSp2BGM queues one more timer, which runs SetSpBGM with param 2.
		StartSp2BGM();
		return true;
	}

	private bool DestroyForSlotFiverEffect(float param, Timer timer)
	{
		// Clearing the field lets UpdateEvent create a new effect and start fever again.
		UnityEngine.Object.Destroy(objEffectForSlotFiver);
		objEffectForSlotFiver = null;
		return true;
	}

	public void UseItemForSlotPtnType(SLOT_PTN_TYPE type, float param = 0f)
	{
		eventManager.StartEvent(type, param);
	}

	public void UseItemForItemType(GL_ITEM_BUTTON type, float param = 0f)
	{
		eventManager.StartEventForItem(type, param);
	}

	private void CalcSlot()
	{
		// A new spin is only started near the end of the method, after all hit handling is done.
		bool startSpin = false;
		if (mainGame.telopManager == null)
		{
			return;
		}
		// Aligned results are handled only while the slot is idle, the all-reel reach is off, no
		// telop is running and Nervousbreakdown is not playing.
		if (slotManager.IsIdle() && !Global.mAllRotReatch && !mainGame.telopManager.IsAction() && !Global.mIsPlayNervousbreakdown)
		{
			// GetAlignedNumber is read as a SLOT_PTN_TYPE. Each hit case starts its event and
			// resets the aligned number, so a result is handled only once.
			SLOT_PTN_TYPE alignedNumber = (SLOT_PTN_TYPE)slotManager.GetAlignedNumber();
			switch (alignedNumber)
			{
			case SLOT_PTN_TYPE.THREE_SEVEN:
				UseItemForSlotPtnType(alignedNumber);
				slotManager.ResetAlignedNumber();
				slotManager.ResetSetPatternId();
				// A 777 hit counts toward both slot777Count and slotCount; a BAR hit counts only
				// toward slotCount.
				Global.slot777Count++;
				Global.slotCount++;
				kyubeController.KyubeModeStart();
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.Hit777CubeDown);
				break;
			case SLOT_PTN_TYPE.THREE_BAR:
				UseItemForSlotPtnType(alignedNumber);
				slotManager.ResetAlignedNumber();
				Global.slotCount++;
				slotManager.ResetSetPatternId();
				kyubeController.KyubeModeStart();
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.HitBarCube);
				break;
			case SLOT_PTN_TYPE.WITCH:
				// Witch mode starts here only when none is active. In both cases the card is
				// queued with AddWitchMode, which UpdateWitch later checks through IsWitchMode.
				if (!WitchCardController.IsWitchMode())
				{
					Debug.LogError("SLOT_PTN_TYPE.WITCH:WitchCardController.IsWitchMode");
					SetKyubeTalk(TALK_STATE.TALK_WITCH_RIGHT);
					Global.mIsWitchModePlay = true;
					mainGame.WitchStart();
				}
				else
				{
					Debug.LogError("SLOT_PTN_TYPE.WITCH:");
				}
				WitchCardController.AddWitchMode();
				UseItemForSlotPtnType(alignedNumber);
				slotManager.ResetAlignedNumber();
				break;
			case SLOT_PTN_TYPE.COIN_10:
			case SLOT_PTN_TYPE.KYOKO:
			case SLOT_PTN_TYPE.SAYAKA:
			case SLOT_PTN_TYPE.MAMI:
			case SLOT_PTN_TYPE.HOMURA:
			case SLOT_PTN_TYPE.MADOKA:
				UseItemForSlotPtnType(alignedNumber);
				slotManager.ResetAlignedNumber();
				soundManager.PlayOneShotForSE(SE_PTN_TYPE.SLOT_HIT);
				break;
			case SLOT_PTN_TYPE.KYUBE:
				UseItemForSlotPtnType(alignedNumber);
				kyubeController.KyubeModeStart();
				slotManager.ResetAlignedNumber();
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.DropSpecialItemCube);
				soundManager.PlayOneShotForSE(SE_PTN_TYPE.SLOT_HIT);
				break;
			default:
				// No hit. When a spin has just finished, the stored slot indexes are cleared and
				// the spin is paid for with either one charge or one extra rotation.
				if (slotManager.finished)
				{
					slotManager.finished = false;
					for (int i = 0; i < 3; i++)
					{
						Global.mSlotIndex[i] = -1;
					}
					// Example: with exSlotRot 3 and mBonusFirst false, the spin uses a rotation
					// and exSlotRot goes from 3 to 2. With mBonusFirst true, a spin that was
					// started on a charge costs one charge instead.
					if (Global.exSlotRot <= 0 || (mBonusFirst && Global.exSlotRot > 0))
					{
						slotChargeManager.DelCharge(1);
						mBonusFirst = false;
					}
					else
					{
						Global.exSlotRot--;
					}
				}
				// A new spin needs no frame animation to be running. With no extra rotations left
				// it needs a positive charge, so with a charge of 0 nothing spins.
				if (slotManager.IsFrameAnim() == FRAME_ANIM.ANIM_NONE)
				{
					if (Global.exSlotRot <= 0)
					{
						startSpin = ((slotChargeManager.chargeValue <= 0) ? false : true);
						if (startSpin)
						{
							mBonusFirst = true;
						}
					}
					else
					{
						startSpin = true;
					}
				}
				break;
			}
		}
		if (startSpin)
		{
			slotManager.Start(0.2f);
		}
		// Reels in standby stop at random unless a forced pattern is set; a forced pattern is used
		// once.
		if (!Global.mAllRotReatch && slotManager.IsStandby())
		{
			if (slotPtnTypeForStop == SLOT_PTN_TYPE.NONE)
			{
				slotManager.StopForRandom();
			}
			else
			{
				slotManager.StopForPattern((int)slotPtnTypeForStop);
				slotPtnTypeForStop = SLOT_PTN_TYPE.NONE;
			}
		}
		// The next hit waits while reel 1 spins. mWaitNextHit counts down from 3 seconds, then
		// nextHitId is passed to CalcMAGI through patternIdForNextHit.
		if (Global.exNextHit && !Global.nextHitIsAnim && Global.nextHitId != -1 && !slotManager.IsReelRot(1) && !mNewNextHit.IsPlayNextHit())
		{
			if (mWaitNextHit > 0f)
			{
				mWaitNextHit -= Time.deltaTime;
			}
			else
			{
				patternIdForNextHit = Global.nextHitId;
				Global.nextHitIsAnim = true;
				mWaitNextHit = 3f;
			}
		}
		// ExStop is issued when the next hit asks for a slot stop, or when next hit is on with no
		// id and none playing. Standby framing is set only in the first case.
		if ((Global.exNextHit && mNewNextHit.IsSlotStop()) || (Global.exNextHit && !mNewNextHit.IsPlayNextHit() && Global.nextHitId == -1))
		{
			if (slotManager.IsFrameAnim() == FRAME_ANIM.ANIM_NONE)
			{
				slotManager.ExStop();
				if (mNewNextHit.IsSlotStop())
				{
					slotManager.FrameAnimSet(FRAME_ANIM.ANIM_STANBY);
				}
				mNewNextHit.SetStopSlot();
				if (!isExStop)
				{
					isExStop = true;
				}
			}
		}
		// All-reel reach: after ExStop the reels restart together once all are idle, then stop
		// together at standby. A BGM fade timer is queued on each frame that IsAllRot(2) holds.
		if (Global.mAllRotReatch)
		{
			if (isExStop && slotManager.IsAllIdle())
			{
				isExStop = false;
				isAllStop = true;
				slotManager.StartAll(0f);
			}
			if (isAllStop && slotManager.IsAllStandby())
			{
				isAllStop = false;
				slotManager.AllStop();
				slotManager.FrameAnimSet(FRAME_ANIM.ANIM_NONE);
			}
			if (slotManager.IsAllRot(2))
			{
				TimerManager.Add(new Timer(1f, SetSpBGM, null, false, 0f, "magiStartForBGMFadeOut"));
			}
		}
		else
		{
			isExStop = false;
		}
		// The frame animation moves from STANBY to START when a spin finishes, and to END when the
		// next hit asks for the slot reset.
		if (slotManager.finished && slotManager.IsFrameAnim() == FRAME_ANIM.ANIM_STANBY)
		{
			slotManager.FrameAnimSet(FRAME_ANIM.ANIM_START);
		}
		if (mNewNextHit.IsInitSlot())
		{
			slotManager.FrameAnimSet(FRAME_ANIM.ANIM_END);
			mNewNextHit.SetInitSlot();
		}
		// Flash and gem effects stop whenever reel 2 is not spinning. During fever,
		// feverLastRotEnd is cleared only once extra rotations are used up and the slot is idle
		// outside the all-reel reach.
		if (feverLastRotEnd)
		{
			if (Global.exSlotRot <= 0 && slotManager.IsIdle() && !Global.mAllRotReatch)
			{
				if (!slotManager.IsReelRot(2))
				{
					feverLastRotEnd = false;
					slotManager.FlashStop();
					slotManager.JemStop();
				}
			}
			else if (!slotManager.IsReelRot(2))
			{
				slotManager.FlashStop();
				slotManager.JemStop();
			}
		}
		else if (!slotManager.IsReelRot(2))
		{
			slotManager.FlashStop();
			slotManager.JemStop();
		}
		// The previous frame's value is stored before the new one is computed, which keeps a
		// one-frame history of the running flags for patterns 8 and 9 or their telops.
		Global.runningForSlotThreeBARBack = Global.runningForSlotThreeBAR;
		Global.runningForSlotThreeBAR = ((slotManager.CheckPatternId(8) || Global.runningForTelopThreeBAR) ? true : false);
		Global.runningForSlotThreeSevenBack = Global.runningForSlotThreeSeven;
		Global.runningForSlotThreeSeven = ((slotManager.CheckPatternId(9) || Global.runningForTelopThreeSeven) ? true : false);
		// The timed bonus checks below are skipped while Nervousbreakdown plays.
		if (Global.mIsPlayNervousbreakdown)
		{
			return;
		}
		// The side wall expires once the elapsed time reaches its total plus the extra time.
		// Example: with a total of 60, an extra of 15 and a start at Time.time 100, it expires at
		// 175; the total is then reset to 60.
		if (Time.time - Global.sideDelTime >= Global.mSideBlockTotalTime + Global.mSpSiteWallTimeAdd)
		{
			mainGame.gameController.DelSideBlockCnt();
			Global.sideDelTime = 0f;
			Global.mSideBlockTotalTime = 60f;
		}
		// The pusher speed returns to 1 after pusherTotalTime seconds, and the total resets to 60.
		if (Time.time - Global.pusherTime >= Global.pusherTotalTime)
		{
			Global.pusherSpeedTime = 1f;
			Global.pusherTime = 0f;
			Global.pusherTotalTime = 60f;
		}
		// Auto launch turns off after autoShotTotalTime seconds, and the total resets to 60.
		if (Time.time - Global.autoLaunchTime >= Global.autoShotTotalTime)
		{
			Global.autoLaunchTime = 0f;
			Global.autoLaunch = false;
			Global.autoShotTotalTime = 60f;
		}
	}

	private void SideTrollDecision()
	{
		if (!Global.mTrollSide)
		{
			Global.mTrollSide = true;
		}
	}

	/// <summary>
	/// Draw hook for the next-hit and witch overlays; either one may be null and is then skipped.
	/// </summary>
	public void DispGUI()
	{
		if (mNewNextHit != null)
		{
			mNewNextHit.Disp();
		}
		if (witchController != null)
		{
			witchController.Disp();
		}
	}

	/// <summary>
	/// Returns IsPlayNextHit, which is true while a next hit plays; it returns false before
	/// InitMAGI has created mNewNextHit.
	/// </summary>
	public bool NextHitAnimEnd()
	{
		if (mNewNextHit == null)
		{
			return false;
		}
		return mNewNextHit.IsPlayNextHit();
	}

	private void SideTrollUpdate()
	{
		// mTrollSide flips on each frame. On every second frame Inflame is switched on; once 20
		// side falls are counted it is switched off and the count resets to 0.
		if (!Global.mTrollSide)
		{
			Global.mTrollSide = true;
		}
		else
		{
			if (!newSideBlockController.Inflame)
			{
				newSideBlockController.Inflame = true;
			}
			Global.mTrollSide = false;
		}
		if (Global.mCountSideFall >= 20 && newSideBlockController.Inflame)
		{
			newSideBlockController.Inflame = false;
			Global.mCountSideFall = 0;
		}
	}

	/// <summary>
	/// Public entry for a stand shake. A param of 100 also logs the magic_yurasu analytics message.
	/// </summary>
	public void StandSwingStart(float param = 0f)
	{
		UpdateForImpactCore(param);
	}

	private void DestoryStandSwing()
	{
		UnityEngine.Object.Destroy(objStandSwing);
	}

	private void UpdateForImpactCore(float param = 0f)
	{
		// Only one shake runs at a time: timerLocal stays set until FinishForStandSwing clears it
		// 1 second later.
		if (timerLocal == null)
		{
			impactTelop();
			if (objStandSwing == null)
			{
				GameObject swingPrefab = (GameObject)Resources.Load("Prefabs/IMCoreCollider 1");
				objStandSwing = (GameObject)UnityEngine.Object.Instantiate(swingPrefab);
			}
			if (objInitBonusCollider == null)
			{
				GameObject bonusColliderPrefab = (GameObject)Resources.Load("Prefabs/InitBonusCollider");
				objInitBonusCollider = (GameObject)UnityEngine.Object.Instantiate(bonusColliderPrefab);
			}
			if (param == 100f)
			{
				mainGame.AddAnalyticsMessage("magic_yurasu");
			}
			timerLocal = new Timer(1f, FinishForStandSwing, null, false, 0f, "No Name");
			TimerManager.Add(timerLocal);
			// Looks StandController up again by name into a local variable that hides the field of
			// the same name.
			GameObject obj = GameObject.Find("Stand Controller");
			StandController standController = (StandController)obj.GetComponent("StandController");
			standController.StartAnimeForBaseShake();
			soundManager.PlayOneShotForSE(SE_PTN_TYPE.FALLEN_IMPACT_CORE);
		}
	}

	private bool FinishForStandSwing(float param, Timer timer)
	{
		// Ends the shake. It clears timerLocal and shakeEnd so another shake can start, applies
		// swing damage to the witch and Kyube, and destroys both colliders.
		timerLocal = null;
		Global.shakeEnd = false;
		if (witchController != null)
		{
			witchController.StandSwingDamage();
		}
		if (kyubeController != null)
		{
			kyubeController.StandSwingDamage();
		}
		if (objStandSwing != null)
		{
			UnityEngine.Object.Destroy(objStandSwing);
			objStandSwing = null;
		}
		if (objInitBonusCollider != null)
		{
			UnityEngine.Object.Destroy(objInitBonusCollider);
			objInitBonusCollider = null;
		}
		return true;
	}

	public void StartSp2BGM()
	{
		// Passes param 2, so SetSpBGM picks SPECIAL2. UpdateBGM below passes 0, so the BGM is
		// chosen from the current state.
		TimerManager.Add(new Timer(1f, SetSpBGM, null, false, 2f, "startSp2BGM"));
	}

	public void UpdateBGM()
	{
		TimerManager.Add(new Timer(1f, SetSpBGM, null, false, 0f, "updateBGM"));
	}

	private void CalcMAGI()
	{
		// When a pattern is pending, a 2 second start timer is created once, with the MAGI_START
		// sound and a fade to SPECIAL. After the hit ends and nothing is pending, REACH_END plays
		// once and the BGM returns to the state-based choice unless the all-reel reach is on.
		mNewNextHit.UpdateNextHit();
		if (patternIdForNextHit != -1 && timerNextHitStart == null)
		{
			timerNextHitStart = new Timer(2f, StartForNextHit, null, false, 0f, "magiStart");
			TimerManager.Add(timerNextHitStart);
			nextHitBgm = true;
			soundManager.PlayOneShotForSE(SE_PTN_TYPE.MAGI_START);
			TimerManager.Add(new Timer(1f, SetSpBGM, null, false, 1f, "magiStartForBGMFadeIn"));
		}
		if (patternIdForNextHit == -1 && timerNextHitStart == null && !mNewNextHit.IsPlayNextHit() && nextHitBgm)
		{
			nextHitBgm = false;
			soundManager.PlayOneShotForSE(SE_PTN_TYPE.REACH_END);
			if (!Global.mAllRotReatch)
			{
				TimerManager.Add(new Timer(1f, SetSpBGM, null, false, 0f, "magiStartForBGMFadeOut"));
			}
		}
	}

	private bool SetSpBGM(float param, Timer timer)
	{
		// param picks the BGM. With 0 it depends on state: SPECIAL2 with 777 or BAR stock or
		// fever, SPECIAL during a next hit, otherwise NORMAL. 1 gives SPECIAL, and any other value
		// gives SPECIAL2.
		if (param == 0f)
		{
			if (eventManager.GetItemCount(SLOT_PTN_TYPE.THREE_SEVEN) + eventManager.GetItemCount(SLOT_PTN_TYPE.THREE_BAR) > 0 || feverLastRotEnd)
			{
				cameraFade.AddQueueForBGM(BGM_PLAY.SPECIAL2);
			}
			else if (mNewNextHit.IsPlayNextHit())
			{
				cameraFade.AddQueueForBGM(BGM_PLAY.SPECIAL);
			}
			else
			{
				cameraFade.AddQueueForBGM(BGM_PLAY.NORMAL);
			}
		}
		else if (param == 1f)
		{
			cameraFade.AddQueueForBGM(BGM_PLAY.SPECIAL);
		}
		else
		{
			cameraFade.AddQueueForBGM(BGM_PLAY.SPECIAL2);
		}
		return true;
	}

	private bool StartForNextHit(float param, Timer timer)
	{
		// The timer field is cleared first so CalcMAGI can schedule again; then the pending
		// pattern is started and cleared.
		timerNextHitStart = null;
		if (patternIdForNextHit != -1)
		{
			mNewNextHit.SetNextHit(patternIdForNextHit);
		}
		patternIdForNextHit = -1;
		return true;
	}

	private Hashtable SpcialItemRatio()
	{
		// Weighted pick over Global.mSpecialItem with a roll from 0 to 100. Each item's band is
		// its ratio plus an equal share of mSpSpecialItemRatio. Example: two items of ratio 10
		// with an extra of 4 give bands [0,12) and [12,24); a roll of 30 falls in neither and
		// returns null, which CalcCoin turns into a normal coin drop.
		float upper = 0f;
		float lower = 0f;
		float roll = UnityEngine.Random.value * 100f;
		float bonusShare = Global.mSpSpecialItemRatio / Global.mSpecialItem.Count;
		foreach (Hashtable item in Global.mSpecialItem)
		{
			upper += float.Parse(item["ratio"] as string) + bonusShare;
			// lower is the lower edge of the current band and upper the upper edge; the roll wins
			// when it lands in [lower, upper).
			if (roll < lower || roll >= upper)
			{
				lower = upper;
				continue;
			}
			return item;
		}
		return null;
	}

	private int SpecialItemSubType(ITEM_OBJ_TYPE itemType, int subTypeMax)
	{
		// A sub-type counts as listed when its saved get state is above the current ability level.
		// The listed count selects the row from SpecialItemTypeRatio.
		int specialAbilityLevel = Global.GetSpecialAbilityLevel(itemType);
		ArrayList listed = new ArrayList();
		for (int i = 0; i < subTypeMax; i++)
		{
			int specialItemGetState = SaveManager.GetSpecialItemGetState(0, itemType, i);
			if (specialAbilityLevel + 1 <= specialItemGetState)
			{
				listed.Add(i);
			}
		}
		int listedCount = listed.Count;
		// At the max ability level with every sub-type counted, listedCount is forced to 0 so the
		// row for zero entries is used and all sub-types get the same weight.
		if (specialAbilityLevel >= Global.MAGICAL_PRIZE_MAX_LEVEL && listed.Count >= subTypeMax)
		{
			listedCount = 0;
		}
		Hashtable info = SpecialItemTypeRatio.GetInfo(listedCount);
		float ratioMax = float.Parse(info["ratioMax"] as string);
		ArrayList weights = new ArrayList();
		if (listedCount > 0)
		{
			for (int j = 0; j < subTypeMax; j++)
			{
				// For each sub-type, listed ones get "ratioMax" and the rest share what is left of
				// 100. Example: subTypeMax 4, listedCount 1, ratioMax 40 gives the listed one 40 and
				// each other (100-40)/3 = 20.
				for (int k = 0; k < listedCount; k++)
				{
					int listedIndex = (int)listed[k];
					if (j == listedIndex)
					{
						weights.Add(ratioMax);
						break;
					}
					if (k == listed.Count - 1)
					{
						weights.Add((100f - ratioMax * listedCount) / (subTypeMax - listedCount));
					}
				}
			}
		}
		// With no listed sub-types, each one gets ratioMax. The roll still covers 0 to 100, so a
		// roll past the last band returns 0. Example: 4 sub-types at 20 each cover 0 to 80, and a
		// roll of 90 gives 0.
		if (weights.Count == 0)
		{
			for (int l = 0; l < subTypeMax; l++)
			{
				weights.Add(ratioMax);
			}
		}
		float upper = 0f;
		float lower = 0f;
		float roll = UnityEngine.Random.value * 100f;
		for (int m = 0; m < weights.Count; m++)
		{
			upper += (float)weights[m];
			if (roll >= lower && roll < upper)
			{
				return m;
			}
			lower = upper;
		}
		return 0;
	}

	private void CalcCoin()
	{
		Vector3 mousePosition = Input.mousePosition;
		// Lock-on taps must avoid margins of 88 at each side, 230 at the bottom and 250 at the
		// top, all scaled by the screen ratios. Unity measures Input.mousePosition.y from the
		// bottom of the screen.
		float minY = 230f * ratioHeight;
		float maxY = Screen.height - 250f * ratioHeight;
		float maxX = Screen.width - 88f * ratioWidth;
		float minX = 88f * ratioWidth;
		int count = itemObjectManager.Count;
		Global.itemCount = count;
		// Each unit of slotChargeAdd adds slot charge and one drop: a special item with its
		// sub-type when SpcialItemRatio picks one, otherwise a normal coin. Each unit also starts
		// a battle drop when a roll of 0 to 100 comes out at 1 or less.
		if (Global.slotChargeAdd > 0)
		{
			mainGame.TipsStart(5);
			if (mTipsSlotInCnt < 20)
			{
				mTipsSlotInCnt++;
			}
			else
			{
				mainGame.TipsStart(11);
			}
			slotChargeManager.AddCharge(Global.slotChargeAdd);
			for (int i = 0; i < Global.slotChargeAdd; i++)
			{
				Hashtable specialItem = SpcialItemRatio();
				if (specialItem == null)
				{
					Global.dropItem.dropCoinS();
				}
				else
				{
					ITEM_OBJ_TYPE itemType = (ITEM_OBJ_TYPE)int.Parse(specialItem["itemType"] as string);
					int subTypeMax = int.Parse(specialItem["subTypeMax"] as string);
					Global.dropItem.DropSpcialItem(itemType, SpecialItemSubType(itemType, subTypeMax));
				}
				float battleRoll = UnityEngine.Random.value * 100f;
				if (battleRoll <= 1f)
				{
					mainGame.BattleDropStart();
				}
			}
			// Cleared after use so the same charge is not added again on the next frame.
			Global.slotChargeAdd = 0;
		}
		slotManager.alphaColor = ((!mNewNextHit.IsPlayNextHit()) ? 0 : 1);
		// A new press sets touch. Without one, a SetShoot call on this frame clears it; otherwise
		// it keeps its previous value.
		touch = ((!Input.GetMouseButtonDown(0)) ? ((!flgSetShoot) ? touch : false) : true);
		if (!mInitTouch && Global.mAllGuideEnd && Input.GetMouseButtonUp(0))
		{
			mInitTouch = true;
		}
		// flgSetShoot lasts for a single frame.
		flgSetShoot = false;
		// Shooting needs ammo in ShootNumber. Lock-on also needs a tap inside the play area with
		// no witch screen, dialog, push lock, loading screen or Nervousbreakdown.
		if (Global.ShootNumber > 0)
		{
			if (mInitTouch && mainGame.telopManager != null && !mainGame.IsShowWitchMode() && !mainGame.telopManager.IsPushLockForCloseShow() && !mainGame.IsShowDialog() && !Global.mIsPlayNervousbreakdown && !Global.showLoading && touch && !(mousePosition.y <= minY) && !(mousePosition.y >= maxY) && !(mousePosition.x <= minX) && !(mousePosition.x >= maxX))
			{
				gunController.LockOn();
			}
			// In auto launch the gun fires while touch is held and lock-on is ready. In manual
			// mode it fires once touch has gone false with lock-on ready.
			if (Global.autoLaunch)
			{
				if (touch && gunController.standbyForLockOn)
				{
					mainGame.AddCoinShotNum();
					gunController.Shoot();
					ShotTime = Time.time;
					// Writes the marker value 10 so the zero-coin check below can fire on this
					// same frame.
					if (!alertFlag && valTickForAlertCoin == 0f)
					{
						valCoinsBack = 10L;
					}
				}
			}
			else if (!touch && gunController.standbyForLockOn)
			{
				mainGame.AddCoinShotNum();
				gunController.Shoot();
				ShotTime = Time.time;
				if (!alertFlag && valTickForAlertCoin == 0f)
				{
					valCoinsBack = 10L;
				}
				if (mTipsShotCnt < 10)
				{
					mTipsShotCnt++;
				}
				else
				{
					mainGame.TipsStart(4);
				}
			}
		}
		// Refill: once more than 1 - mSpCoinShotTimeReduction seconds have passed since the last
		// shot or refill, ShootNumber goes back to 5. Example: a reduction of 0.3 refills after
		// 0.7 seconds.
		if (Time.time - ShotTime > 1f - Global.mSpCoinShotTimeReduction)
		{
			Global.ShootNumber = 5;
			ShotTime = Time.time;
			if (Global.ShootNumber > 5)
			{
				Global.ShootNumber = 5;
			}
		}
		if (valInitCoinConvex > 0)
		{
			valInitCoinConvex--;
			if (valInitCoinConvex == 0)
			{
				coinManager.SetConvexForAll(true);
			}
		}
		long coins = Global.haveCoin + Global.poolCoin;
		// The zero-coin alert fires when held plus pooled coin is 0, the marker 10 is in
		// valCoinsBack and the cooldown is at 0. It plays the voice and the alert sound and shows
		// the alert.
		if (coins != valCoinsBack && valTickForAlertCoin == 0f && coins == 0L && valCoinsBack == 10)
		{
			valTickForAlertCoin = valTickForAlertCoinMax;
			VoiceMan.GetInstance().PlaySound(VoiceData.Situation.CoinAlertCube);
			mainGame.ShowAlertForCoinZero(true);
			soundManager.PlayOneShotForSE(SE_PTN_TYPE.ALERT);
			alertFlag = true;
			mCoinZeroAlartTime = Time.time;
		}
		// A tap closes the alert only if at least 5 seconds have passed since it appeared.
		if (alertFlag && Input.GetMouseButtonUp(0) && Time.time - mCoinZeroAlartTime >= 5f)
		{
			mainGame.ShowAlertForCoinZero(false);
			alertFlag = false;
			mCoinZeroAlartTime = 0f;
		}
		// Stored only after the check, so a marker written by a shot on this frame is seen first.
		valCoinsBack = coins;
		// The cooldown counts down by frame time and is clamped at 0 so it matches the exact-zero
		// test above.
		if (valTickForAlertCoin > 0f)
		{
			valTickForAlertCoin -= Time.deltaTime;
			if (valTickForAlertCoin < 0f)
			{
				valTickForAlertCoin = 0f;
			}
		}
	}

	private bool HideAlertCoin(float param, Timer timer)
	{
		mainGame.ShowAlertForCoinZero(false);
		alertFlag = false;
		return true;
	}

	private void CalcLevel()
	{
		// Level-up is checked only when totalCoin has changed, fade-in is not locking, and
		// CheckAction(LEVEL_UP) is false. The bounds then move up one level. If coin already
		// passes the new upper bound, valTotalCoinBack is zeroed so the next frame checks again,
		// one level per frame.
		if (valTotalCoinBack != Global.totalCoin && !Global.fadeInLock)
		{
			valTotalCoinBack = Global.totalCoin;
			if (Global.totalCoin >= valNeedCoinForNext && !mainGame.telopManager.CheckAction(TELOP_TYPE.LEVEL_UP))
			{
				int level = Global.level + 1;
				Global.levelUpFlag = true;
				Global.countLevelUp++;
				if (level > 999)
				{
					level = 999;
				}
				mainGame.telopManager.Add(TELOP_TYPE.LEVEL_UP, null);
				valNeedCoinForBase = GameBalance.GetNeedCoin(level);
				valNeedCoinForNext = GameBalance.GetNeedCoin(level + 1);
				levelGauge.percent = 0f;
				levelGauge.ResetAnime();
				if (Global.totalCoin >= valNeedCoinForNext)
				{
					valTotalCoinBack = 0L;
				}
			}
		}
		// The gauge is linear between the two bounds. Example: base 100, next 300 and total 250
		// give 100 * (150 / 200) = 75.
		levelGauge.percent = 100f * (((float)Global.totalCoin - (float)valNeedCoinForBase) / ((float)valNeedCoinForNext - (float)valNeedCoinForBase));
	}

	private void LevelUpNeed()
	{
		// While the level item is active, levelUpTotalCoin is 2. After expUpTime seconds from
		// levelItemTime it falls back to 1 and expUpTime resets to 90. The check is skipped during
		// Nervousbreakdown.
		if (Global.itemLevel && !Global.mIsPlayNervousbreakdown)
		{
			if (Time.time - Global.levelItemTime < Global.expUpTime)
			{
				Global.levelUpTotalCoin = 2;
				return;
			}
			Global.itemLevel = false;
			Global.levelUpTotalCoin = 1;
			Global.levelItemTime = 0f;
			Global.expUpTime = 90f;
		}
	}

	public void SetKyubeTalk(TALK_STATE state)
	{
		kyubeTalkController.SetTalkState(state);
	}

	public bool IsTalk()
	{
		return kyubeTalkController.IsTalk();
	}

	/// <summary>
	/// Starts a shake from code instead of from the accelerometer, with the same daily limit as
	/// TerminalShake. Once shakeNum reaches standSwing on the same timeManager day, Kyube talks and
	/// a voice plays instead; on a new day the count resets.
	/// </summary>
	public void ShakeText()
	{
		if (Global.shakeEnd)
		{
			return;
		}
		int day = timeManager.Day;
		if (Global.shakeNum >= Global.standSwing)
		{
			if (Global.shakeDay == day)
			{
				if (!IsTalk())
				{
					SetKyubeTalk(TALK_STATE.TALK_STAND_SWING_RIGHT);
				}
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.ShakeAlert);
				return;
			}
			Global.shakeNum = 0;
		}
		Global.shakeDay = day;
		StandSwingStart();
		soundManager.PlayOneShotForSE(SE_PTN_TYPE.FALLEN_IMPACT_CORE);
		Global.shakeNum++;
		// shakeEnd blocks further shakes until FinishForStandSwing clears it when the 1 second
		// swing timer ends.
		Global.shakeEnd = true;
		mainGame.TipsStart(1);
		UpdateShakeLight();
	}

	private void TerminalShake()
	{
		// Triggers a shake when the device acceleration magnitude exceeds 2.5; Unity reports
		// Input.acceleration in units of g.
		if (!(Input.acceleration.magnitude > 2.5f) || Global.shakeEnd)
		{
			return;
		}
		int day = timeManager.Day;
		if (Global.shakeNum >= Global.standSwing)
		{
			if (Global.shakeDay == day)
			{
				if (!IsTalk())
				{
					SetKyubeTalk(TALK_STATE.TALK_STAND_SWING_RIGHT);
				}
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.ShakeAlert);
				return;
			}
			Global.shakeNum = 0;
		}
		Global.shakeDay = day;
		StandSwingStart();
		soundManager.PlayOneShotForSE(SE_PTN_TYPE.FALLEN_IMPACT_CORE);
		Global.shakeNum++;
		Global.shakeEnd = true;
		mainGame.TipsStart(1);
		UpdateShakeLight();
	}

	private void impactTelop()
	{
		Hashtable hashtable = new Hashtable();
		string text = "Texture/MainGame/UseMagic/terop_mg_shake";
		hashtable["resName"] = text;
		mainGame.telopManager.Add(TELOP_TYPE.USE_MAGIC, hashtable);
	}

	private void CalcStand()
	{
		newSideBlockController.Show = ((Global.sideBlockLifeCnt > 0) ? true : false);
	}

	private void CalcBg()
	{
		// The floor texture changes 180 seconds after the last change, stepping through the path
		// list and wrapping to 0 after the last entry.
		if (Time.time - mBgChangeTime >= 180f)
		{
			objBgForFloor.renderer.material.mainTexture = (Resources.Load(GetBgImagePath(mBGChangeCount)) as Texture);
			mBgChangeTime = Time.time;
			mBGChangeCount++;
			// GetBgImagePath must run before GetBgImageCount, because only GetBgImagePath builds
			// the list.
			if (mBGChangeCount >= GetBgImageCount())
			{
				mBGChangeCount = 0;
			}
		}
	}

	private string GetBgImagePath(int index)
	{
		if (mBGImageList == null)
		{
			mBGImageList = new ArrayList();
			mBGImageList.Add("Texture/MainGame/01main_bg");
			mBGImageList.Add("Texture/MainGame/01main_bg02");
			mBGImageList.Add("Texture/MainGame/01main_bg03");
			mBGImageList.Add("Texture/MainGame/01main_bg04");
			mBGImageList.Add("Texture/MainGame/01main_bg05");
			mBGImageList.Add("Texture/MainGame/01main_bg06");
			mBGImageList.Add("Texture/MainGame/01main_bg07");
			mBGImageList.Add("Texture/MainGame/01main_bg08");
		}
		return mBGImageList[index] as string;
	}

	private int GetBgImageCount()
	{
		return mBGImageList.Count;
	}

	public void AddSideBlockCnt(int addValue)
	{
		Global.sideBlockLifeCnt += addValue;
	}

	public void DelSideBlockCnt()
	{
		// Clears all side wall life. nextButtonUseWall is cleared in both branches.
		if (Global.sideBlockLifeCnt > 0)
		{
			Global.sideBlockLifeCnt = 0;
			Global.nextButtonUseWall = false;
		}
		else
		{
			Global.nextButtonUseWall = false;
		}
	}

	public void SaveGameScene(int index = 0)
	{
		// Copies Global and manager state into SaveManager, then has each manager save its own
		// part.
		SaveManager.level = Global.level;
		SaveManager.haveCoinMax = Global.haveCoinMax;
		SaveManager.haveCoin = Global.haveCoin;
		SaveManager.haveCoinTime = Global.haveCoinTime;
		SaveManager.haveCoinTimeTotal = Global.haveCoinTimeTotal;
		SaveManager.poolCoin = Global.poolCoin;
		SaveManager.totalCoin = Global.totalCoin;
		SaveManager.nextHitCount = Global.nextHitCount;
		SaveManager.slotChargeMax = Global.slotChargeMax;
		SaveManager.bonusHit = Global.hitBonus;
		SaveManager.countBonus = Global.slotCount;
		SaveManager.hitCountBonus = Global.slotHitUpCnt;
		SaveManager.haveCoinAddWait = Global.haveCoinAddWait;
		SaveManager.slotChargeNum = slotChargeManager.chargeValue;
		SaveManager.shakeNum = Global.shakeNum;
		SaveManager.shakeDay = Global.shakeDay;
		SaveManager.magicPoint = Global.magicPoint;
		SaveManager.exSlotRot = Global.exSlotRot;
		SaveManager.pusherSpeedTime = Global.pusherSpeedTime;
		SaveManager.autoShot = Global.autoLaunch;
		SaveManager.witchId = Global.witchId;
		SaveManager.itemLevelUp = Global.itemLevel;
		// Timed bonuses are saved as seconds remaining while active, or as their full total when
		// inactive. Example: a side wall total of 60 with extra 0, started 20 seconds ago, saves
		// 40. During Nervousbreakdown the full totals are stored instead.
		if (!Global.mIsPlayNervousbreakdown)
		{
			SaveManager.sideBlockTime = ((!Global.nextButtonUseWall) ? (Global.mSideBlockTotalTime + Global.mSpSiteWallTimeAdd) : (Global.mSideBlockTotalTime + Global.mSpSiteWallTimeAdd - (Time.time - Global.sideDelTime)));
			SaveManager.pusherTime = ((!(Global.pusherSpeedTime == 3f)) ? Global.pusherTotalTime : (Global.pusherTotalTime - (Time.time - Global.pusherTime)));
			SaveManager.autoShotTime = ((!Global.autoLaunch) ? Global.autoShotTotalTime : (Global.autoShotTotalTime - (Time.time - Global.autoLaunchTime)));
			SaveManager.levelUpTime = ((!Global.itemLevel) ? Global.expUpTime : (Global.expUpTime - (Time.time - Global.levelItemTime)));
		}
		else
		{
			SaveManager.sideBlockTime = Global.mSideBlockTotalTime + Global.mSpSiteWallTimeAdd;
			SaveManager.pusherTime = Global.pusherTotalTime;
			SaveManager.autoShotTime = Global.autoShotTotalTime;
			SaveManager.levelUpTime = Global.expUpTime;
		}
		SaveManager.isInitBonus = Global.isInitBonus;
		SaveManager.nextButtonUseWall = Global.nextButtonUseWall;
		SaveManager.eventConnectInit = Global.mEventConnectInit;
		SaveManager.jackPotTotal = Global.mJackPotTotalCoin;
		SaveManager.coin10000Comp = Global.mCoin10000Comp;
		SaveManager.slotIndex = Global.mSlotIndex;
		SaveManager.nextHitIndex = Global.mNextHitIndex;
		SaveManager.bgmState = Global.enabledSoundForSetup;
		SaveManager.bonus777 = Global.mBonus777;
		SaveManager.SetTipsState(Global.GetTipsState());
		mainGame.SaveBattleDrop();
		kyubeController.SaveKyubeState();
		if (witchController != null)
		{
			witchController.SaveWithcState();
		}
		else
		{
			// With no witch present, a placeholder state is saved with playWitch set to false and
			// playTime -1.
			Hashtable hashtable = new Hashtable();
			hashtable["playWitch"] = "false";
			hashtable["playTime"] = -1f;
			SaveManager.SetWitchState(hashtable);
		}
		WitchCardController.SaveWitchNum();
		SaveManager.sideFallItem = Global.mCountSideFall;
		newSideBlockController.SaveSideStateForTroll();
		SaveManager.SetSlotHitCount(SLOT_PTN_TYPE.THREE_SEVEN, Global.slot777Count);
		SaveManager.SetValueFromStage(Global.stage, "sideBlock", Global.sideBlockLifeCnt);
		itemObjectManager.SaveForPosition();
		standController.SaveStateForPusher();
		SaveManager.SetFirstPlayForGame(false);
		eventManager.SaveStateForDropItem(false);
	}

	private void OnDestroy()
	{
		// Clears the static shakeEnd flag, so a shake cut off mid-timer does not block shakes in
		// the next scene.
		Global.shakeEnd = false;
	}

	public void AutoSave()
	{
		// Saves only when Global.autoSave is on.
		if (Global.autoSave)
		{
			SaveGameScene();
		}
	}

	private void UpdateForShop()
	{
		if (Global.fadeInLock)
		{
			return;
		}
		// Grants bought ADD_COIN items. The count is used up in SaveManager now and added to pool
		// coin by a timer 1 second later; the count is then read again in case items remain.
		if (Global.getCoinCount > 0)
		{
			long getCoinCount = Global.getCoinCount;
			SaveManager.UseItem(GL_ITEM_TYPE.ADD_COIN, (int)getCoinCount);
			TimerManager.Add(new Timer(1f, AddPoolCoin, null, false, getCoinCount, "addCoin"));
			Global.getCoinCount = SaveManager.GetItemCount(GL_ITEM_TYPE.ADD_COIN);
		}
	}

	private bool AddPoolCoin(float param, Timer timer)
	{
		// The timer param carries the coin count as a float, which is cast back to int here.
		int num = (int)param;
		SaveManager.poolCoin += num;
		Global.poolCoin += num;
		return true;
	}

	public void SetShoot()
	{
		flgSetShoot = true;
	}

	public void ResetShoot()
	{
		// Cancels the current touch and lock-on, so no shot fires until lock-on is ready again.
		touch = false;
		gunController.standbyForLockOn = false;
	}
}
