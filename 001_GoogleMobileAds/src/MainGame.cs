/*
 * Runs the main coin-game screen as a Unity behaviour that draws everything through OnGUI. Update
 * advances telops, the witch card, item timers and battle mode. Each OnGUI pass clears the sprite
 * renderer, lazily builds and draws every button, counter and dialog, renders, and then carries
 * out any queued scene change. Dialogs are a boolean flag plus a lazily built ConfirmMenu: setting
 * the flag shows the dialog on the next pass, and clearing it makes the matching Disp method drop
 * the object so it is rebuilt fresh next time. Button callbacks set these flags, queue a scene
 * name for ChangeScene, or apply an item through GameController once the player confirms and magic
 * points are deducted. Ad spots are registered in Start, toggled by the coin-empty alert, and
 * stopped when the scene is left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;

public class MainGame : CommonObject {

    private const int MAGIC_MAX = 9;

    //----------------------------------------------
    //----------------------------------------------
    // オーディオクリップ
    public AudioClip audioButtonPushed;
    public AudioClip audioButtonCancel;
    public AudioClip audioSutter;

    //----------------------------------------------
    //----------------------------------------------
    // テロップ管理
    public TelopManager telopManager;

    //----------------------------------------------
    //----------------------------------------------
    // カウンター群
    private HaveCount haveCount;
    private MagicNumber magicNumber;
    private StoryNumber storyNumber;

    //----------------------------------------------
    //----------------------------------------------
    // スクリーンフラッシュ管理
    public ScreenFlash screenFlash;

    //----------------------------------------------
    //----------------------------------------------
    // ダイアログ表示フラグ群
    private bool flgShowConfirmForMain = false;
    private bool flgShowConfirmForSub = false;
    private bool flgShowConfirmBigSizeForSub = false;
    private bool flgShowItemSelect = false;
    private bool flgShowConfirmForHint2 = false;
    private bool flgShowSetup = false;
    private bool flgShowConfirmForWasUsedItem = false;
    private bool flgShowConfirmForUseItem = false;
    private bool flgShowConfirmForVoiceMode = false;
    /// <summary>
    /// Set only when a reset queues a reload through SetNextScreenAndInit; SceneChangeNotification
    /// then clears the main game setup as the scene is left.
    /// </summary>
    private bool flgGameErase = false;
    /// <summary>
    /// Last server error state that has been acted on. UpdateForTimeServer compares it with
    /// Global.connectErrorServer, and OnApplicationPause resets it to false so an error that is
    /// still present is reported again after the app returns.
    /// </summary>
    private bool flgTimeServerConnectError = false;
    /// <summary>
    /// Requested visibility of the coin-empty alert. flgShowCoinAlertBack holds the state whose
    /// animation was last started, and DispCoinAlert starts a new animation whenever the two
    /// differ.
    /// </summary>
    private bool flgShowCoinAlert = false;
    private bool flgShowCoinAlertBack = false;
    /// <summary>
    /// Set when the store page is opened from the COIN_0 prompt; OnApplicationPause reads it on
    /// resume to grant the 200-coin reward once and then clears it.
    /// </summary>
    private bool backGuround = false;
    /// <summary>
    /// True while the coin-empty alert is shown; DispAdWallBtn and DispMagicBuyBtn build their
    /// buttons only while it is set and drop them as soon as it clears.
    /// </summary>
    private bool dispAd = false;
    /// <summary>
    /// Mirrors whether the realization button is being held; the overlay panel, bat sprites, counts
    /// and level digits are built and drawn only while it is true.
    /// </summary>
    private bool mIsRealizationDisp = false;
    /// <summary>
    /// Marks the was-used dialog as a magic shortage notice, so its OK button goes to the shop
    /// instead of applying an item, and its text leaves out the current points line.
    /// </summary>
    private bool mIsGoShop = false;
    /// <summary>
    /// Set for half a second after a tap outside the main menu closes it, so that the same touch
    /// reaching the menu button does not reopen the menu straight away.
    /// </summary>
    private bool mOutPush = false;

    //----------------------------------------------
    //----------------------------------------------
    // 枠表示オフセット超変数群
    private float valShowConfirmTextYOfsForSub = 0f;
    /// <summary>
    /// Phase in radians for the pulsing story badge alpha, wrapped back below 2π;
    /// valRotAddForStoryBoard is its rate per second and stays zero for badges that do not pulse.
    /// </summary>
    private float valRotForStoryBoard = 0f;
    private float valRotAddForStoryBoard = 0f;

    /// <summary>
    /// Index of the last item button reported as pushed in ItemUseButton; PushItemUseButton passes
    /// it to UesItem, which casts it to GL_ITEM_BUTTON, so the button order must match that enum.
    /// </summary>
    private int selectId;
    /// <summary>
    /// Counters raised by AddCoinShotNum and AddGetCoinNum; nothing in this class lowers or resets
    /// them.
    /// </summary>
    private long mShotCoinNum;
    private long mGetCoinNum;

    //----------------------------------------------
    //----------------------------------------------
    // ダイアログ表示文字列群
    private string strConfirmMenuMessageForSub;
    /// <summary>
    /// Text for the item dialogs, built in UesItem or AskBuyVoiceMode from a resource string, the
    /// item's magic cost and ")"; a shortage suffix is appended when the item cannot be afforded.
    /// </summary>
    private string messageId;
    private string strShowConfirmForHint2 = string.Empty;
    /// <summary>
    /// Pending scene names. A non-empty value is picked up by ChangeScene at the end of the next
    /// OnGUI pass and then cleared; the save variant saves the game first, the init variant erases
    /// the setup instead.
    /// </summary>
    private string strNextSceneAndSave = string.Empty;
    private string strNextSceneAndInit = string.Empty;

    //----------------------------------------------
    //----------------------------------------------
    // ダイアログメッセージ表示枠オフセット位置変数群
    private Vector2 vecSizeFrameOfsForHint2 = new Vector2(0f, 0f);
    private Vector2 vecSizeButtonOfsForHint2 = new Vector2(0f, 0f);
    private Vector2 vecPosTextOfsForHint2 = new Vector2(0f, 0f);

    /// <summary>
    /// Play state passed with the current hint dialog; SelectConfirmMenuForHint2 switches on it
    /// when the dialog is closed.
    /// </summary>
    private GL_PLAY_STATE_TYPE enumPlayStateTypeForHint2;
    /// <summary>
    /// Which main-menu entry opened the sub dialog; PushConfirmBtnForSub switches on it when the
    /// first button is chosen, and HideConfirmMenuForAll resets it to NONE.
    /// </summary>
    private MG_MENU_SEL_TYPE enumMenuSelType = MG_MENU_SEL_TYPE.NONE;

    private SetupSelect setupSelect;
    private ItemSelect itemSelect;
    private WitchCardController witchCard;
    private BattleMode mBattleMode;
    public GameController gameController;
    /// <summary>
    /// Active item timers, created lazily by AddTime together with mItemTimeRemoveList, which
    /// collects finished timers during Update because entries cannot be removed from a list while
    /// foreach is walking it.
    /// </summary>
    private List<ItemTimeController> mItemTimeList;
    private List<ItemTimeController> mItemTimeRemoveList;
    /// <summary>
    /// Analytics messages queued by AddAnalyticsMessage and flushed by SendAnalyticsMessage; the
    /// list is created in Start, so messages can only be queued after Start has run.
    /// </summary>
    private List<string> mAnalyticsMessageList;

    private Sprite sptBGM;
    private Sprite sptBGMButton;
    /// <summary>
    /// Rect of the BGM label, set when the main menu is first built; BGMButton places its on/off
    /// switch relative to it, so the menu must be built earlier in the same pass.
    /// </summary>
    private Rect rectBGM;

    //----------------------------------------------
    //----------------------------------------------
    // 広告
    private BannerView mBannerView;
    /// <summary>
    /// Whether the next scene change should show a splash ad; chosen per destination by
    /// GetImobileAdSplash in SetNextScreenAndSave and passed to NextScreen by ChangeScene.
    /// </summary>
    private bool mImobileAdSplash;
    /// <summary>
    /// Result of the coin flip in IMobileStart: true shows the bottom banner, false shows the
    /// bottom icon row with the white backing strip drawn by DispWhiteBackForAd.
    /// </summary>
    private bool mIsDispBannerAd;
    private AndroidJavaClass plugin;
    private AndroidJavaClass unityPlayer;
    private AndroidJavaObject activity;
    /// <summary>
    /// Backing strip behind the bottom icon row, built on first draw and kept for the life of this
    /// object.
    /// </summary>
    private Sprite whiteBackForAdDSprite;
    /// <summary>
    /// Spot handles returned by IMobileSdkAdsUnityPlugin.show. -1 means the spots are not
    /// registered yet, which IMobileStart checks on mImobileId so registration happens only once
    /// per instance.
    /// </summary>
    private int mImobileId = -1;
    private int mImobileIconId = -1;
    private int mImobileIconId2 = -1;

    private ArrayList arrayDebugButton;
    private ArrayList arrayDebugButtonForLeft;
    private ArrayList mArrayDebugWitchAndBattle;
    private ArrayList arrayItemButton;
    private ArrayList arrayItemCountrBack;
    private ArrayList arrayItemCountr;
    private ArrayList arrayItemCountrSub;
    private List<Sprite> mSprSpLevel;
    private List<SpItemNumber> mSprSpItemCntList;
    private List<Sprite> mSpBat;

    private Sprite sprMenuMainBG;
    private Sprite spriteCollectionStateForStoryBoard;
    private Sprite spriteCoinAlert;
    private Sprite spriteCoinAlertFront;
    private Sprite mSprRealizationState;
    private Sprite sprSutter;
    private Sprite mSprComp;

    /// <summary>
    /// Each ConfirmMenu is built by its Disp method while its flag is set and set to null when the
    /// flag clears, so reopening a dialog always builds it again with current text and sizes.
    /// </summary>
    private ConfirmMenu confirmMenuMain;
    private ConfirmMenu confirmMenuSub;
    private ConfirmMenu confirmMenuHint2;
    private ConfirmMenu confirmMenuWasUsedItem;
    private ConfirmMenu confirmMenuVoiceMode;
    private ConfirmMenu mConfirmMenuTips;

    private CustomButton buttonMenu;
    private CustomButton buttonItem;
    private CustomButton buttonItemEnd;
    /// <summary>
    /// Holds the last item button created; ItemUseButton uses its being non-null to tell that the
    /// button and badge lists are already built for the open panel.
    /// </summary>
    private CustomButton itemUseButton;
    private CustomButton wallAdBtn;
    private CustomButton magicBuyBtn;
    private CustomButton mRealization;
    private CustomButton mVoiceMode;

    /// <summary>
    /// -2 means the story collection state has not been computed for the current main-menu opening;
    /// DispCollectionStateForStoryBoard replaces it with GetCollectionState's -1, 0 or 1.
    /// </summary>
    private int valCollectionState = -2;
    /// <summary>
    /// Index of the tip on screen, or -1 when none; TipsStart sets it, SelectConfirmMenuForTips
    /// clears it, and any value other than -1 counts as an open dialog in IsShowDialog.
    /// </summary>
    private int mTipsNumber = -1;

    public MainGame ()
    {

    }

    /// <summary>
    /// Runs both when the app goes to the background and when it comes back. Each time it saves
    /// witch, QB and game data and, when the time manager exists, clears the error latch and
    /// reconnects to the time server so a server error that is still present is shown again by
    /// UpdateForTimeServer.
    /// </summary>
    private void OnApplicationPause(bool paused)
    {
        //ゲームデータ更新
		WitchController.SaveWinWitch();
        KyubeController.SaveQBDown();		
        if(gameController!=null)
        {
            gameController.AutoSave();
        }

		//ゲーム開始からの時刻を取得するために起動したサーバーとの通信 
		if (gameController != null && gameController.timeManager != null) {
			flgTimeServerConnectError = false;
			gameController.timeManager.RestartConnect ();
		}

        // On resume only: a store visit started from the COIN_0 prompt is rewarded with 200 coins
        // in both Global and SaveManager, and changeStor is stored as the saved state; once it is
        // true DispCoinAlert stops offering the store prompt.
        if (!paused)
        {
            if (backGuround)
            {
                Global.poolCoin += 200;
                backGuround = false;
                Global.changeStor = true;
                SaveManager.poolCoin += 200;
                SaveManager.reviewState = Global.changeStor;
            }
            // When Global.mConnect is set on resume the game leaves for the Download scene with
            // the normal fade and no splash ad.
            if (Global.mConnect)
            {
                NextScreen("Download", GL_FADE_TYPE.NORMAL, Global.fadeDuration, false);
            }
        }
        else
        {
            // Going to the background flushes queued analytics and, if not already done, sends the
            // one-time distribution report.
            SendAnilytics();
        }
    }

    //***************************************************
    // MonoBehavior
    //***************************************************
    private void Awake()
    {
    }

    private void OnDisable()
    {
    }

    /// <summary>
    /// Draws a half-transparent white strip across the bottom 124 design pixels, behind the icon ad
    /// row. It is skipped when ads are hidden, when the coin flip chose the banner, or after an ad
    /// spot failure. Example: with ratioHeight 1.5 the strip is 186 pixels tall and starts at
    /// Screen.height - 186. The sprite is built once and then drawn and hit-tested on every pass.
    /// </summary>
    private void DispWhiteBackForAd()
    {
        if (Global.hideAds)
        {
            return;
        }
        if (mIsDispBannerAd)
        {
            return;
        }
        if (mImobileFail)
        {
            return;
        }

        if (whiteBackForAdDSprite == null)
        {
            float assayWidth = Screen.width;
			float assayHeight = 124 * ratioHeight;
            float x=0;
            float y = Screen.height - 124 * ratioHeight;
            whiteBackForAdDSprite = new Sprite("Texture/Common/Fade/fadeWhite");
            whiteBackForAdDSprite.alphaColor = 0.5f;
            whiteBackForAdDSprite.rect = new Rect(x,y, assayWidth, assayHeight);
            whiteBackForAdDSprite.scaleMode = ScaleMode.StretchToFill;
        }

        if (whiteBackForAdDSprite != null)
        {
            whiteBackForAdDSprite.Disp();
            whiteBackForAdDSprite.UpdatePush(whiteBackForAdDSprite.rect);
        }
    }
    /// <summary>
    /// Flips a coin with Random.Range(0, 2), which returns 0 or 1, to choose between the bottom
    /// banner and the bottom icon row. The first call on this instance registers four spots: a
    /// 4-icon row against the bottom edge, a bottom-centred banner, a 3-icon set near the vertical
    /// middle that stays hidden until the coin alert shows it, and a full-screen wall spot used by
    /// the wall button. Later calls only switch visibility.
    /// </summary>
    private void IMobileStart()
    {
        int br = Random.Range (0, 2);
        if (br == 1)
        {
    		mIsDispBannerAd = true;
        }
        else
        {
    		mIsDispBannerAd = false;
        }
        if (!Global.hideAds)
        {
            if (mImobileId == -1)
			{
                IMobileSdkAdsUnityPlugin.registerInline (ResList_Common.IMobile_PublisherId, ResList_Common.IMobile_MediaId, ResList_Common.IMobile_SoptId_Icon);
                IMobileSdkAdsUnityPlugin.start (ResList_Common.IMobile_SoptId_Icon);
                IMobileIconParams imobile_ad_iconParams2 = new IMobileIconParams ();
                imobile_ad_iconParams2.iconNumber          = 4;
                imobile_ad_iconParams2.iconTitleFontColor  = "#000000";
                imobile_ad_iconParams2.iconTitleShadowEnable = false;
                Debug.Log("ICON HEIGHT:"+IMobileAdExtension.getScreenSize(Screen.height)+":"+Screen.height+":"+IMobileAdExtension.getAdHeight (IMobileSdkAdsUnityPlugin.AdType.Icon, imobile_ad_iconParams2));
                // The icon row's top is the SDK's screen height minus the ad height, plus one, so
                // the row sits flush against the bottom edge.
                float imobile_y2 = IMobileAdExtension.getScreenSize (Screen.height) - IMobileAdExtension.getAdHeight (IMobileSdkAdsUnityPlugin.AdType.Icon, imobile_ad_iconParams2);
                int imobile_ypos2 = (int)imobile_y2+1;
                mImobileIconId2 = IMobileSdkAdsUnityPlugin.show(ResList_Common.IMobile_SoptId_Icon,
                                                              IMobileSdkAdsUnityPlugin.AdType.Icon,
                                                              IMobileSdkAdsUnityPlugin.AdAlignPosition.Center,
                                                              imobile_ypos2,
                                                              imobile_ad_iconParams2);



                IMobileSdkAdsUnityPlugin.registerInline (ResList_Common.IMobile_PublisherId, ResList_Common.IMobile_MediaId, ResList_Common.IMobile_SoptId_Banner);
                IMobileSdkAdsUnityPlugin.start (ResList_Common.IMobile_SoptId_Banner);
                mImobileId = IMobileSdkAdsUnityPlugin.show(ResList_Common.IMobile_SoptId_Banner,
                                                           IMobileSdkAdsUnityPlugin.AdType.Banner,
                                                           IMobileSdkAdsUnityPlugin.AdAlignPosition.Center,
                                                           IMobileSdkAdsUnityPlugin.AdValignPosition.Bottom);

                IMobileSdkAdsUnityPlugin.registerInline (ResList_Common.IMobile_PublisherId, ResList_Common.IMobile_MediaId, ResList_Common.IMobile_SoptId_Icon);
                IMobileSdkAdsUnityPlugin.start (ResList_Common.IMobile_SoptId_Icon);
                IMobileIconParams imobile_ad_iconParams = new IMobileIconParams ();
                imobile_ad_iconParams.iconNumber          = 3;
                imobile_ad_iconParams.iconTitleFontColor  = "#000000";
                imobile_ad_iconParams.iconTitleShadowEnable = false;
                // The 3-icon set is centred vertically and then pushed down by 230 design pixels,
                // scaled by the screen ratio and converted through AdBannerObserver.GetDpi.
                float imobile_y = IMobileAdExtension.getScreenSize (Screen.height)/2 - IMobileAdExtension.getAdHeight (IMobileSdkAdsUnityPlugin.AdType.Icon, imobile_ad_iconParams)/2 ;
                int imobile_ypos = (int)imobile_y + AdBannerObserver.GetDpi(230 * Global.GetHeightOfScreenRatio(true));
                mImobileIconId = IMobileSdkAdsUnityPlugin.show(ResList_Common.IMobile_SoptId_Icon,
                                                              IMobileSdkAdsUnityPlugin.AdType.Icon,
                                                              IMobileSdkAdsUnityPlugin.AdAlignPosition.Center,
                                                              imobile_ypos,
                                                              imobile_ad_iconParams);
                // Hidden right away; visibleIconAd and invisibleIconAd switch it with the coin
                // alert.
                IMobileSdkAdsUnityPlugin.setVisibility(mImobileIconId, false);

                IMobileSdkAdsUnityPlugin.registerFullScreen(ResList_Common.IMobile_PublisherId,ResList_Common.IMobile_MediaId,ResList_Common.IMobile_SoptId_Wall);
                IMobileSdkAdsUnityPlugin.start (ResList_Common.IMobile_SoptId_Wall);
			}
            // Exactly one of the two bottom spots is made visible and the other hidden, according
            // to the coin flip.
            if (!mIsDispBannerAd)
            {
                IMobileSdkAdsUnityPlugin.setVisibility(mImobileIconId2, true);
                IMobileSdkAdsUnityPlugin.setVisibility(mImobileId, false);
            }
            else
            {
                IMobileSdkAdsUnityPlugin.setVisibility(mImobileIconId2, false);
                IMobileSdkAdsUnityPlugin.setVisibility(mImobileId, true);
            }
        }
    }

    /// <summary>
    /// Records an ad spot failure. Once set, DispWhiteBackForAd draws nothing, the icon visibility
    /// helpers do nothing and IMobileStop skips the plugin's stop call.
    /// </summary>
    void imobileSdkAdsSpotDidFail(string value)
    {
        UnityEngine.Debug.LogError("imobileSdkAdsSpotDidFail");
        mImobileFail = true;
    }
    void imobileSdkAdsSpotIsNotReady(string value)
    {
    }

    /// <summary>
    /// Hides whichever bottom spot the coin flip made visible (only when ads are not hidden),
    /// always hides the centre icon set, and stops the plugin unless a failure was recorded.
    /// </summary>
    private void IMobileStop()
    {
        if (!Global.hideAds)
        {
            if (!mIsDispBannerAd)
            {
                IMobileSdkAdsUnityPlugin.setVisibility(mImobileIconId2, false);
            }
            else
            {
                IMobileSdkAdsUnityPlugin.setVisibility(mImobileId, false);
            }
        }
        IMobileSdkAdsUnityPlugin.setVisibility(mImobileIconId, false);
        if (!mImobileFail)
        {
            IMobileSdkAdsUnityPlugin.stop ();
        }
    }

    // 機能．開始関数
    private void Start()
    {
		// Restores the witch and QB records and resets the per-round flags before anything else
		// reads them.
		WitchController.LoadWinWitch();
        KyubeController.LoadQBDown();
        Global.mAllRotReatch = false;
		Global.nextHitIsAnim = false;

        // GameObject.Find returns null when no object has that name, so the scene must contain
        // objects named "Game Controller" and "Drop Item" or the GetComponent calls that follow
        // throw.
        GameObject gameControllerObject = GameObject.Find("Game Controller");
        gameController = (GameController)gameControllerObject.GetComponent("GameController");

        bool flgGuid = false;
        bool flgKyuubei = false;

		// A pending game guide spawns the guide prefab once and clears its flag; mAllGuideEnd
		// becomes true only when neither this guide nor the collection guide below is spawned.
		if (Global.gameGuide) {
            flgGuid = true;
			Global.gameGuide = false;
			Global.mAllGuideEnd = false;
			GameObject guideObject = (GameObject)Resources.Load("Prefabs/"
			                                                    + "GameGuide");
			Instantiate(guideObject, new Vector3(100.0f, 10.90f, -43.20f), Quaternion.identity);
		}
        
        GameObject schemaObject = GameObject.Find("Drop Item");
        Global.dropItem = (DropItem)schemaObject.GetComponent("DropItem");

        // The initial coin drop and its collection guide run only when Global asks for them and
        // the saved state shows they have not yet been done.
        if (Global.initCherCoin && !SaveManager.initCoinState)
        {
            Global.dropItem.InitCherCoin ();
            flgKyuubei = true;
            Global.initCherCoin = false;
            Global.mCollectionGuid = true;
            GameObject guideObject = (GameObject)Resources.Load("Prefabs/" + "Collection");
            Instantiate(guideObject, new Vector3(100.0f, 2.90f, -32.20f), Quaternion.identity);
        }

        if (!flgGuid && !flgKyuubei)
        {
            Global.mAllGuideEnd = true;
        }

		// ウィッチカード
		witchCard = new WitchCardController();
		WITCHCARD_ANIM  anim = WitchCardController.GetWitchCardAnim ();
		if ((int)anim > 0 && (int)anim <= 4) {
			witchCard.WitchModeStart ();
		}
		if (Global.witchId != -1) {
			Global.mIsWitchModePlay = true;
			witchCard.Already();
		}
		// The analytics list is created here, before the ad setup and before any
		// AddAnalyticsMessage call can arrive.
		mAnalyticsMessageList = new List<string> ();
        IMobileStart();
    }

    /// <summary>
    /// Hides the centre 3-icon set, doing nothing once an ad spot failure has been recorded.
    /// </summary>
    private void invisibleIconAd()
    {
        if (!mImobileFail)
        {
			IMobileSdkAdsUnityPlugin.setVisibility(mImobileIconId, false);
        }
    }

    /// <summary>
    /// Shows the centre 3-icon set for the coin alert, again only while no ad spot failure has been
    /// recorded.
    /// </summary>
    private void visibleIconAd()
    {
        if (!mImobileFail)
        {
				UnityEngine.Debug.LogError("Show Icon Upper Part ");
			IMobileSdkAdsUnityPlugin.setVisibility(mImobileIconId, true);
        }
    }

    private void OnApplicationFocus( bool focus )
    {
    }
    
    /// <summary>
    /// Per-frame logic. Item timers are updated first, and finished ones are collected and removed
    /// in a second loop. When battle mode reports its end it is discarded and, if witch mode was in
    /// play, the witch card starts again. The magic point counter is then synced and time server
    /// errors are checked.
    /// </summary>
    private void Update ()
    {
        if (telopManager != null)
        {
            telopManager.Calc();
        }

		if(witchCard != null)
		{
			witchCard.Update();
		}
        if (mItemTimeList != null)
        {
            foreach (ItemTimeController control in mItemTimeList)
            {
                control.Update();
                if (control.IsTimerEnd()==true)
                {
                    mItemTimeRemoveList.Add(control);
                }
            }
            // The removal loop runs only when the timer list is not empty, and the collected list
            // is emptied after each pass so no timer is removed twice.
            if (mItemTimeList.Count > 0)
            {
                foreach (ItemTimeController control in mItemTimeRemoveList)
                {
                    mItemTimeList.Remove(control);
                }
                mItemTimeRemoveList.Clear();
            }
        }
        if (mBattleMode != null)
        {
            mBattleMode.Update();
            // Battle mode and witch mode take turns: BattleDropStart does not create a battle
            // during witch play, and a finished battle hands back to the witch card here.
            if (mBattleMode.GetEnd() == true)
            {
                mBattleMode = null;
				if (Global.mIsWitchModePlay) {
					witchCard.WitchModeStart ();
				}
            }
        }
        ItemCountDelete();
		UpdateForTimeServer ();
    }

    /// <summary>
    /// Global setup runs when Global.IsInit reports true, and this screen's ratios, fonts, flash,
    /// telops and saved next-hit pattern are set up when this object's IsInit reports true. Drawing
    /// then happens on every OnGUI call, and the pending scene change is handled last so the
    /// callbacks fired during drawing have already run.
    /// </summary>
    private void OnGUI()
    {
        if (Global.IsInit(true) == true)
        {
            Global.SetupForInit();
            Global.ReloadSetupForMainGame();    // デバイストークンを取得する為に移動.
        }
        if (IsInit(true) == true)
        {
            GC_Memory();
            SetScreenRatioForShare();

			SetFontForShare();
            InitCommon();
            // The next-hit count and drop pattern come from saved data; SetDefinitionForNextHit
            // also clears nextButtonUse so items can be used again.
            Global.nextHitCount = SaveManager.nextHitCount;
            SetDefinitionForNextHit(SaveManager.nextHitNum);	// ドロップ処理開始
        }

        DispAll();

        ChangeScene();
    }

    /// <summary>
    /// Everything is queued between SpriteRender.Clear and SpriteRender.Render, so anything drawn
    /// must be drawn from here. The order matters: the main menu must run before BGMButton because
    /// it sets rectBGM, and RealizationStateDisp, SpBatDisp and RealizationItemCntDisp must run in
    /// that order because each lays out from the sprites of the one before.
    /// </summary>
    private void DispAll()
    {
        SpriteRender.Clear();
		DispCoinAlert();
        DispConfirmMenuForMain();
        BGMButton();
        DispConfirmMenuForSub();
        DispConfirmMenuForWasUsedItem();
        DispConfirmMenuForHint2();
        DispConfirmMenuForTips();
        DispConfirmMenuForVoiceMode();
        DispItemSelect();
        DispSetupSelect();
        DispMenuButton();
        ItemDispButton();
        DispMagicPoint();
        ItemUseButton();
		DispSutterButton();
        UseMagicNum();
        UseMagicNumSub();
        // While the item panel is closed every timer is disabled before drawing; PushButtonForItem
        // enables them again when the panel opens.
        if (mItemTimeList != null)
        {
            foreach (ItemTimeController control in mItemTimeList)
            {
                if (Global.dispItemButton == false)
                {
                    control.Enable = false;
                }
                control.Disp();
                
            }
        }
		DispAdWallBtn ();
		DispMagicBuyBtn ();
        RealizationButton();
        VoiceModeButton();
        RealizationStateDisp();
        SpBatDisp();
        RealizationItemCntDisp();
        SpLevelDisp();
		DispStoryComp ();
		DispStoryNumber ();
        if (mBattleMode != null)
        {
            mBattleMode.Disp();
        }

        // A released click is forwarded to GameController as a shot only when DispTelop did not
        // consume it; when DispTelop consumes it the shot state is reset instead.
        if (DispTelop () == true) {
            if (Input.GetMouseButtonUp (0) == true) {
                gameController.SetShoot ();
            }
        } else {
            gameController.ResetShoot ();		// リセットシュート
        }
		DispDebug ();
		DispDebagWitchModeAndBattleMode ();


        if (gameController != null)
        {
            gameController.DispGUI();
        }
        DispWhiteBackForAd ();
        DispScreenFlash();
		witchCard.Disp();
        SpriteRender.Render();
    }
	/// <summary>
	/// Reacts to a change in Global.connectErrorServer only when no fade, telop or dialog is
	/// active, so the change is deferred rather than lost. Only a change into the error state opens
	/// the hint dialog; a change back just updates the latch. Example: the server fails during a
	/// telop, the latch stays false, and the dialog opens on the first frame after the telop ends.
	/// </summary>
	private void UpdateForTimeServer()
	{

		if (flgTimeServerConnectError != Global.connectErrorServer
            && Global.fadeInLock==false
			&& telopManager.IsAction() == false && IsShowDialog()==false
			)
		{
			flgTimeServerConnectError = Global.connectErrorServer;
			if (flgTimeServerConnectError) {
				// The offsets enlarge the hint frame by 50 design pixels each way, move the button
				// down by 5 and the text down by 10.
				ShowConfirmMenuHint2 (ResList_Game.Message_Dialog_Hint_TimeServer, new Vector2 (50f, 50f) , new Vector2 (0f, 5f) , new Vector2 (0f, 10f) , GL_PLAY_STATE_TYPE.FIRST_AUTO_SAVE);
			}
		}

	}
    /// <summary>
    /// Leaving the scene saves witch and QB data, clears all timers, erases the main game setup
    /// only when a reset was chosen, and hides and stops the ad spots.
    /// </summary>
    private void SceneChangeNotification()
    {
		WitchController.SaveWinWitch();
        KyubeController.SaveQBDown();
		TimerManager.Reset ();
		if (flgGameErase == true)
		{
			Global.ClearSetupForMainGame ();
		}

        IMobileStop();

    }

    // 機能．現在表示中かどうか
    public bool IsShowDialog()
    {
        // True when any dialog flag is set or a tip is open; the coin alert counts here although
        // HideConfirmMenuForAll does not clear it.
        return (mTipsNumber != -1
            || flgShowConfirmForVoiceMode == true
            || flgShowCoinAlert == true
            || flgShowConfirmForMain == true
            || flgShowConfirmForWasUsedItem == true
            || flgShowConfirmForUseItem == true
            || flgShowConfirmForSub == true
            || flgShowConfirmBigSizeForSub == true
            || flgShowItemSelect == true
            || flgShowConfirmForHint2 == true
            || flgShowSetup == true) ? true : false;
    }


	//ウィッチモード中か判定用
	public bool IsShowWitchMode()
	{
		if (witchCard == null)
		{
			return false;
		}
		else
		{
			return witchCard.IsCoinShotNotLock ();
		}
	}

    // 機能．ヒント２メッセージ表示
    private void ShowConfirmMenuHint2(string message,
                                      Vector2 sizeFrameOfs,
                                      Vector2 sizeButtonOfs,
                                      Vector2 posTextOfs,
                                      GL_PLAY_STATE_TYPE stateType=GL_PLAY_STATE_TYPE.ERROR)
    {
        // Only records the request; DispConfirmMenuForHint2 builds the dialog on the next pass.
        // While a hint dialog is already on screen its ConfirmMenu is kept, so it goes on showing
        // the text it was built with.
        strShowConfirmForHint2 = message;
        flgShowConfirmForHint2 = true;
        vecSizeFrameOfsForHint2 = sizeFrameOfs;
        vecSizeButtonOfsForHint2 = sizeButtonOfs;
        vecPosTextOfsForHint2 = posTextOfs;
        enumPlayStateTypeForHint2 = stateType;
    }

    // 機能．ヒント２メッセージ表示
    private void ShowConfirmMenuHint2(string message, GL_PLAY_STATE_TYPE stateType = GL_PLAY_STATE_TYPE.ERROR)
    {
        // Same request with zero frame, button and text offsets, so the dialog uses its default
        // resource size.
        strShowConfirmForHint2 = message;
        flgShowConfirmForHint2 = true;
        vecSizeFrameOfsForHint2 = new Vector2(0f, 0f);
        vecSizeButtonOfsForHint2 = new Vector2(0f, 0f);
        vecPosTextOfsForHint2 = new Vector2(0f, 0f);
        enumPlayStateTypeForHint2 = stateType;
    }
    public void ShowAlertForCoinZero(bool show)
    {
        // DispCoinAlert compares this flag with its last applied value and starts the open or
        // close animation when they differ.
        flgShowCoinAlert = show;
    }

    // 機能．ItemSelectインスタンス再取得
    private void ResetForItemSelect()
    {
        // Dropping the ItemSelect means the next UesItem, AskBuyVoiceMode or DispItemSelect call
        // creates a new one with both callbacks wired again.
        itemSelect = null;
    }


    // 機能．SetupSelectインスタンス再取得
    private void ResetForSetupSelect()
    {
        setupSelect = null;
    }
    public void UpdateStoryNumber()
    {
        // Recomputes the collection percentage and truncates it to an int for the counter; does
        // nothing until DispStoryNumber has created the counter.
        if (storyNumber == null)
        {
            return;
        }

        int number;
        number = (int)GetCollectionPercent();
        storyNumber.number = number;
    }

    // 機能．シーン変更
    private void ChangeScene()
    {
        // Pending scenes wait while Global.runningForEvent is set. The save path shows the loading
        // screen unless the target is "Exit", saves the game scene with argument 0 and starts the
        // fade with the chosen splash flag; clearing the string afterwards makes each request run
        // once.
        if (strNextSceneAndSave.Length > 0 && !Global.runningForEvent)
        {
            //セーバーロードが始まってしまうのでタイトルに戻る時はさける
            if (strNextSceneAndSave.CompareTo("Exit") != 0)
            {
                Global.showLoading = true;
            }
            gameController.SaveGameScene(0);
            NextScreen(strNextSceneAndSave, GL_FADE_TYPE.NORMAL, Global.fadeDuration,mImobileAdSplash);
            strNextSceneAndSave = string.Empty;
        }
        if (strNextSceneAndInit.Length > 0 && !Global.runningForEvent)
        {
            // flgGameErase tells SceneChangeNotification to clear the main game setup when this
            // scene is left; nothing is saved on this path.
            flgGameErase = true;
            NextScreen(strNextSceneAndInit, GL_FADE_TYPE.NORMAL, Global.fadeDuration,mImobileAdSplash);
            strNextSceneAndInit = string.Empty;
        }
    }


    //***************************************************
    // ゲーム関数群
    //***************************************************

    #region ゲーム関数．共通

    // 機能．共通項目初期化
    private void InitCommon()
    {
        // Update and DispAll both use the telop manager, so it exists only after the first
        // initialising OnGUI pass; Update checks it for null until then.
        screenFlash = new ScreenFlash();
        // テロップ作成
        telopManager = new TelopManager();

    }

    /// <summary>
    /// Draws the telop and returns whether a click is still free for the game. It returns false
    /// only when no dialog is open, the mouse was just released, the telop is in its close state
    /// and is not locked; it then marks the telop closed and the click is consumed. A locked telop
    /// lets the click through.
    /// </summary>
    private bool DispTelop()
    {
        telopManager.Disp();
        if (!IsShowDialog() && Input.GetMouseButtonUp(0) && telopManager.IsCloseShow())
        {
            if (telopManager.IsLock())
            {
                return true;
            }
            telopManager.closeShow = true;
            return false;
        }

        return true;
    }

    #endregion


    #region ゲーム関数．アイテム　（未実装分）

    // 機能．スロットパターン番号指定 キークやんスロット用に作ったメソッド
    private void SetDefinitionForSlot(int index)
    {
        // Maps a 1-based debug button index to a slot pattern, so index 1 selects pattern 0 and
        // index 10 pattern 9, and adds one slot charge so the pattern is used.
        gameController.slotPtnTypeForStop = (SLOT_PTN_TYPE)(index - 1);
		gameController.slotChargeManager.AddCharge (1);
    }

    public void AddTime(Rect rect,
                         float maxTime,
                         float saveTime,
                         float defTaime,
                         string tag = "",
                         bool eneble = true)
    {
        // The timer list pair is created on first use; each call appends a new timer and
        // duplicates are not checked.
        if (mItemTimeList == null)
        {
            mItemTimeList = new List<ItemTimeController>();
            mItemTimeRemoveList = new List<ItemTimeController>();
        }

        ItemTimeController control = new ItemTimeController(rect,
                                                            maxTime,
                                                            saveTime,
                                                            defTaime,
                                                            tag,
                                                            eneble);
        mItemTimeList.Add(control);
    }


    // 機能．アイテム使用
    public void UesItem(int index)
    {
        
        // Ignored while an item is already pending or the main menu is open. The index is cast to
        // GL_ITEM_BUTTON, the push sound plays, and the message is built from the item's resource
        // text and magic cost. Items already in effect return early: auto shoot running, exp-up
        // active, or pusher speed time at 3. Affordability is checked by ItemSelect.UseMagic,
        // whose callbacks open the confirm dialogs.
        if (Global.nextButtonUse==true || flgShowConfirmForMain == true)
        {
            return;
        }
        GL_ITEM_BUTTON select = (GL_ITEM_BUTTON)index;
        Global.SePlayOneShot("SoundPlayerSeMenu", audioButtonPushed, false, 1f);
        switch (select)
        {
                
            case GL_ITEM_BUTTON.SLOT_777:
                // Each case ends the message with the cost and ")"; a cost of 30 adds "30)". For
                // an index outside these cases messageId keeps whatever text it held from the
                // previous item.
                messageId = ResList_Game.Message_Use_777 + Global.ConsumptionMagicPoint(select)+")";
                break;
            case GL_ITEM_BUTTON.SLOT_BARBARBAR:
				messageId = ResList_Game.Message_Use_Bar + Global.ConsumptionMagicPoint(select) + ")";
				break;
            case GL_ITEM_BUTTON.ADD_COIN_100:
                messageId = ResList_Game.Message_Use_Coin100 + Global.ConsumptionMagicPoint(select) + ")";
                break;
            case GL_ITEM_BUTTON.ADD_COIN_1000:
                messageId = ResList_Game.Message_Use_Coin1000 + Global.ConsumptionMagicPoint(select) + ")";
                break;
            case GL_ITEM_BUTTON.AUTO_SHOOT:
                if (Global.autoLaunch == true)
                {
                    return;
                }
                messageId = ResList_Game.Message_Use_AutoShoot + Global.ConsumptionMagicPoint(select) + ")";
                break;
            case GL_ITEM_BUTTON.SIDE_BLOCK:
                flgShowCoinAlert = false;
                if (Global.nextButtonUseWall == true || flgShowCoinAlert == true)
                {
                    return;
                }
                messageId = ResList_Game.Message_Use_SideBlock + Global.ConsumptionMagicPoint(select) + ")";
                break;
            case GL_ITEM_BUTTON.IMPACT_CORE:
                messageId = ResList_Game.Message_Use_StandSwing + Global.ConsumptionMagicPoint(select)+")";
                break;
            case GL_ITEM_BUTTON.EXP_UP:
                if (Global.itemLevel == true)
                {
                    return;
                }
                messageId = ResList_Game.Message_Use_ExpUp + Global.ConsumptionMagicPoint(select) + ")";
                break;
            case GL_ITEM_BUTTON.PUSHER_SPEED_UP:
                if (Global.pusherSpeedTime == 3f)
                {
                    return;
                }
                messageId = ResList_Game.Message_Use_PusherSpeed + Global.ConsumptionMagicPoint(select) + ")";
                break;
            default:
                break;
        }

        // The ItemSelect is created lazily and keeps its callbacks until ResetForItemSelect drops
        // it after an item has been applied.
        if (itemSelect == null)
        {
            itemSelect = new ItemSelect();
            itemSelect.pushedCallBackFunc = ShowConfirmMenuForUseItem;
            itemSelect.wasusedCallBackFunc = ShowConfirmMenuForWasUsedItem;
        }

        mIsGoShop = false;
        bool usable = itemSelect.UseMagic(index);
        // When the item cannot be afforded the shortage text is appended and the was-used dialog
        // opens in shop mode, so its OK leads to the shop; nextButtonUse is cleared so another
        // item can be tried.
        if (usable == false)
        {
            messageId += ResList_Game.Message_ItemUse_Shortage;
            ShowConfirmMenuForWasUsedItem(-1);
            mIsGoShop = true;
            Global.nextButtonUse = false;
        }
    }

    /// <summary>
    /// Moves the initial coin state from DISP to DISP_NOW and, unless the player has already seen
    /// it, opens the sub dialog with the init coin message. No menu type is set here, so when none
    /// is pending the first button falls to the default branch of PushConfirmBtnForSub, which marks
    /// the dialog as seen.
    /// </summary>
    private void ShowInitCollection()
    {
        if (Global.initCherCoinCount == GL_INTI_CHERCOIN.DISP)
        {
            if (!SaveManager.initDialog)
            {
                SetShowConfirmMenuForSub(ResList_Game.Message_InitCoinDive,false,5);
            }
            Global.initCherCoinCount = GL_INTI_CHERCOIN.DISP_NOW;
        }
    }

    // 機能．ドロップパターン番号指定 キークやんスロット用に作ったメソッド
    private void SetDefinitionForNextHit(int index)
    {
        // Sets the drop pattern for the next hit and clears nextButtonUse, which lets UesItem
        // accept item presses again.
        gameController.patternIdForNextHit = index;
        Global.nextButtonUse = false;
    }

    #endregion


    #region ゲーム関数．スクリーンフラッシュ
    private void DispScreenFlash()
    {
        screenFlash.Disp();
    }

    #endregion


    #region ゲーム関数．FirstPushed
    /// <summary>
    /// The confirm sounds all go through the same sound player; for select dialogs the first button
    /// (index 0) plays the push sound and any other button the cancel sound.
    /// </summary>
    private void FirstPushedForCommon(int index)
    {
        Global.SePlayOneShot("SoundPlayerSeMenu", audioButtonPushed, false, 1f);
    }
    // 機能．初回ロード
    public void FirstPushedForSelect(int index)
    {
        if (index == 0)
        {
            Global.SePlayOneShot("SoundPlayerSeMenu", audioButtonPushed, false,1f);
        }
        else
        {
            Global.SePlayOneShot("SoundPlayerSeMenu", audioButtonCancel, false,1f);
        }
    }

    // 機能．初回ロード
    private void FirstPushedForMenu(int index)
    {
        Global.SePlayOneShot("SoundPlayerSeMenu", audioButtonPushed, false,1f);
    }
    #endregion


    #region ゲーム関数．PushedCallBack

    /// <summary>
    /// Opens the main menu and saves the game at the same moment.
    /// </summary>
    private void ShowConfirmMenuForMain()
    {

        flgShowConfirmForMain = true;
        gameController.AutoSave();
    }

    /// <summary>
    /// Counts which of nine dialog flags were set, clears them all and the menu type, and returns
    /// true if at least one was open; the coin alert and tips are left alone. Example: with only
    /// the sub dialog open the count is 1, so true is returned and PushButtonForMenu plays the
    /// cancel sound instead of opening the menu.
    /// </summary>
    private bool HideConfirmMenuForAll()
    {
        int boolToInt = 0;
        boolToInt += System.Convert.ToInt32(flgShowConfirmForMain);
        boolToInt += System.Convert.ToInt32(flgShowConfirmForSub);
        boolToInt += System.Convert.ToInt32(flgShowConfirmBigSizeForSub);
        boolToInt += System.Convert.ToInt32(flgShowConfirmForUseItem);
        boolToInt += System.Convert.ToInt32(flgShowConfirmForVoiceMode);
        boolToInt += System.Convert.ToInt32(flgShowConfirmForWasUsedItem);
        boolToInt += System.Convert.ToInt32(flgShowItemSelect);
        boolToInt += System.Convert.ToInt32(flgShowSetup);
        boolToInt += System.Convert.ToInt32(flgShowConfirmForHint2);

        flgShowConfirmForMain = false;
        flgShowConfirmForSub = false;
        flgShowConfirmBigSizeForSub = false;
        flgShowItemSelect = false;
        flgShowSetup = false;
        flgShowConfirmForUseItem = false;
        flgShowConfirmForVoiceMode = false;
        flgShowConfirmForWasUsedItem = false;
        flgShowConfirmForHint2 = false;
        enumMenuSelType = MG_MENU_SEL_TYPE.NONE;
        return boolToInt>0 ? true : false;
    }

    #endregion

    /// <summary>
    /// Does nothing while a battle is already running. It always marks battle drop play, but
    /// creates BattleMode only when no witch mode is in play; Update discards it once it reports
    /// its end.
    /// </summary>
    public void BattleDropStart()
    {
        if (mBattleMode != null)
        {
            return;
        }
        Global.mIsBattleDropPlay = true;
		if (Global.mIsWitchModePlay==false) {
			mBattleMode = new BattleMode ();
		}
    }
    /// <summary>
    /// Persists the running battle's state; does nothing when no battle is running.
    /// </summary>
    public void SaveBattleDrop()
    {
        if (mBattleMode == null)
        {
            return;
        }
        mBattleMode.SaveBattleModeState();
    }
	public void WitchRelese()
	{
		if (witchCard != null)
		{
			witchCard.Relese();
		}
	}
	public void WitchSubjugation()
	{
		if (witchCard != null)
		{
			witchCard.SubjugationCompletion();
		}
	}
	/// <summary>
	/// witchCard is created in Start and these two methods read it without a null check, so they
	/// can only be called after Start has run.
	/// </summary>
	public bool WitchIsEnd()
	{
		return witchCard.IsEnd();
	}
	public bool WitchCardEnable()
	{
		return witchCard.GetCardEnable();
	}
	/// <summary>
	/// Refused while a battle drop is in play; Update restarts witch mode itself when the battle
	/// ends.
	/// </summary>
	public void WitchStart()
	{
		if (Global.mIsBattleDropPlay) {
			return;
		}
		if(witchCard != null)
		{
			witchCard.WitchModeStart();
		}
	}


	/*
	 * 説明．ストーリーのコンプリート状態を返す.完了させたら-1, 完了中 0, 完全に未完了:1で返す.
	 */
	public int GetCollectionState()
	{
		// Walks every entry of item groups 2 to 6 in the ENGLISH save slot. Positive values are
		// summed, -10 values are counted, and every entry adds one to the total. It returns 1 when
		// every entry is -10 (including when there are no entries at all), 0 when any entry is
		// positive, and -1 otherwise. Example: 12 entries with 3 positive and 9 at -10 give 0.
		ArrayList itemGroupArray = new ArrayList ();
		itemGroupArray.Add (2);
		itemGroupArray.Add (3);
		itemGroupArray.Add (4);
		itemGroupArray.Add (5);
		itemGroupArray.Add (6);
		int sumCntMax = 0;
		int sumCnt = 0;
		int sumCompZanteiXX = 0;
		foreach (int group in itemGroupArray) {
			ITEM_OBJ_TYPE objType = (ITEM_OBJ_TYPE)group;
			int count = StoryCastInfo.GetCountFromItemGroup (group);
			for (int subIndex = 0; subIndex < count; ++subIndex) {
				int valCnt = SaveManager.GetItemGetState (GL_LANGUAGE_TYPE.ENGLISH, objType, subIndex);
				if (valCnt > 0) {
					sumCnt = sumCnt+valCnt;
				} else if (valCnt == -10) {
						sumCompZanteiXX = sumCompZanteiXX + 1;
				}
				sumCntMax = sumCntMax + 1;
			}
		}

		if (sumCompZanteiXX == sumCntMax) {
			return 1;
		}
		if (sumCnt>0) {
			return 0;
		}
		return -1;

	}



    //***************************************************
    // サブメニュー関数群
    //***************************************************

    #region サブメニュー関数．共通関数群

    // 機能．選択メニュー選択時処理
    private void ShowConfirmMenuForSub(MG_MENU_SEL_TYPE type)
    {
        // Records the choice and closes the main menu, sub dialog, item and setup views before
        // acting. Setup opens the setup view; story board, shop and help queue a saved scene
        // change; reset, title and exit open a confirm dialog, reset asking twice through
        // RESET_CONFIRM and then a large RESET dialog; COIN_0 opens the store page and sets
        // backGuround so the reward is paid on resume. Other values only set placeholder text
        // without showing anything.
        enumMenuSelType = type;

        flgShowConfirmForMain = false;
        flgShowConfirmForSub = false;
        flgShowItemSelect = false;
        flgShowSetup = false;

        switch (enumMenuSelType)
        {
            case MG_MENU_SEL_TYPE.SETUP:
                flgShowSetup = true;
                break;
            case MG_MENU_SEL_TYPE.STORY_BOARD:
                Global.showLoading = true;
                SetNextScreenAndSave("StoryBoard");
                break;
            case MG_MENU_SEL_TYPE.SHOP:
                Global.showLoading = true;
                // The shop always opens on its first page from the menu.
                Global.defaultPageForShop = 0;
                SetNextScreenAndSave(Global.GetShopNameOfScene());
                break;
            case MG_MENU_SEL_TYPE.HELP:
                Global.showLoading = true;
                SetNextScreenAndSave("Help");
                break;
            case MG_MENU_SEL_TYPE.RESET_CONFIRM:
                SetShowConfirmMenuForSub(ResList_Game.Message_Reset_Confirm,false,5);
                break;
            case MG_MENU_SEL_TYPE.RESET:
                SetShowConfirmMenuForSub(ResList_Game.Message_Reset, true, 30);
                break;
            case MG_MENU_SEL_TYPE.TITLE:
                SetShowConfirmMenuForSub( ResList_Game.Message_Back_Title,false,5);
                break;
            case MG_MENU_SEL_TYPE.EXIT:
                SetShowConfirmMenuForSub(ResList_Game.Message_Exit,false,5);
                break;
            case MG_MENU_SEL_TYPE.COIN_0:
                backGuround = true;
                string htmlText = string.Empty;
                htmlText = "https://play.google.com/store/apps/details?id=jp.co.talbelia.magicalcoin&hl=ja";
                Application.OpenURL (htmlText);
                break;
            default:
                strConfirmMenuMessageForSub = "？";
                break;
        }
    }

    /// <summary>
    /// Dropping confirmMenuSub forces DispConfirmMenuForSub to rebuild it with the new size and
    /// text offset, even when a sub dialog is already open. The offset is in design pixels and is
    /// scaled by ratioHeight when the dialog is built.
    /// </summary>
    private void SetShowConfirmMenuForSub(string message, bool bigSize = false, float textYOfs = 5f)
    {
        flgShowConfirmForSub = true;
        flgShowConfirmBigSizeForSub = bigSize;
        strConfirmMenuMessageForSub = message;
        valShowConfirmTextYOfsForSub = textYOfs;
        confirmMenuSub = null;
    }

    #endregion


    #region サブメニュー関数．次シーン

    /// <summary>
    /// Ends the game round, hides the item buttons, decides the splash ad for the destination,
    /// sends analytics and hides the centre icons; ChangeScene then saves and performs the actual
    /// transition.
    /// </summary>
    private void SetNextScreenAndSave(string scene)
    {
		Global.finishForGame = true;
        strNextSceneAndSave = scene;
        Global.dispItemButton = false;
        Global.buttonItem = false;
        mImobileAdSplash = GetImobileAdSplash(Global.GetSceneType(scene));
        SendAnilytics();
        invisibleIconAd();
    }

    /// <summary>
    /// No splash when ads are hidden. Title and exit always get one; help gets one when
    /// Random.Range(0, 4) returns 0, a 1 in 4 chance; story board when Random.Range(0, 2) returns
    /// 0, a 1 in 2 chance; every other scene gets none.
    /// </summary>
    private bool GetImobileAdSplash(GL_SCENE_TYPE type)
    {
        if (Global.hideAds)
        {
            return false;
        }
        int br;
        bool ret;
        switch (type)
        {
            case GL_SCENE_TYPE.TITLE:
            case GL_SCENE_TYPE.EXIT:
                ret = true;
                break;
            case GL_SCENE_TYPE.HELP:
                br = Random.Range (0, 4);
                ret = br==0?true:false;
                break;
            case GL_SCENE_TYPE.STORY_BOARD:
                br = Random.Range (0, 2);
                ret = br==0?true:false;
                break;
            default:
                ret = false;
                break;
        }
        return ret;


    }

	/// <summary>
	/// Queues a message that goes out on the next flush, at a scene change or when the app is
	/// paused.
	/// </summary>
	public void AddAnalyticsMessage(string message)
	{
		mAnalyticsMessageList.Add (message);
	}
	/// <summary>
	/// Sends every non-empty queued message and then empties the queue, so each message is sent
	/// once.
	/// </summary>
	private void SendAnalyticsMessage()
	{
		if (mAnalyticsMessageList == null)
		{
			return;
		}
		if (mAnalyticsMessageList.Count <= 0)
		{
			return;
		}
		foreach (string message in mAnalyticsMessageList)
		{
			if (string.IsNullOrEmpty (message)) {
				continue;
			}
			GoogleAnalystics.SendMessageToGoogle (message);
		}
        mAnalyticsMessageList.Clear ();
	}
	/// <summary>
	/// Queued messages are always flushed, but the distribution report goes out only once, guarded
	/// by SaveManager.analyticsSend which is set at the end. It reports level, rounded coins and
	/// magic points, story completion and the level of each of the ten special abilities.
	/// </summary>
	private void SendAnilytics()
	{
		// googleanilytics
		SendAnalyticsMessage ();
        if (SaveManager.analyticsSend==true)
        {
            return;
        }

        GoogleAnalystics.SendDistributionToGoogle(1, Global.level.ToString());

		// Rounds to the nearest hundred with integer division: 1249 becomes 1299/100*100 = 1200,
		// while 1250 becomes 1300.
		long coin = (Global.poolCoin+50)/100*100;
        GoogleAnalystics.SendDistributionToGoogle(2, coin.ToString());

		// Rounds to the nearest ten in the same way: 34 becomes 30 and 35 becomes 40.
		int magicPoint = (Global.magicPoint+5)/10*10;
        GoogleAnalystics.SendDistributionToGoogle(3, magicPoint.ToString());

        // The completion figure is read from the story counter, which DispStoryNumber creates on
        // the first drawn pass.
        int complete = (int)storyNumber.number;
        GoogleAnalystics.SendDistributionToGoogle(5, complete.ToString());

		//キークやんスペック状態
		for (int i=50;i<=59;++i)
		{
			// Item types 50 to 59 are the ten special item types; each is sent as its label
			// followed directly by its level number.
			int level  = Global.GetSpecialAbilityLevel((ITEM_OBJ_TYPE)i);
			string nameType = GetGoogleAnilyticsSpName((ITEM_OBJ_TYPE)i);
			GoogleAnalystics.SendDistributionToGoogle(8, nameType + level);
		}

        SaveManager.analyticsSend = true;

    }

	/// <summary>
	/// Returns a fixed label for each of the ten special item types, each ending in a space so the
	/// level appended by SendAnilytics stays separate; any other type gives an empty string.
	/// </summary>
	private string GetGoogleAnilyticsSpName(ITEM_OBJ_TYPE type)
	{
		string ret = string.Empty;
		switch (type) {
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_1: ret = "prize_madoka_jem ";break;
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_2: ret = "prize_madoka_buki ";break;
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_3: ret = "prize_homura_jem ";break;
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_4: ret = "prize_homura_buki ";break;
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_5: ret = "prize_sayaka_jem ";break;
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_6: ret = "prize_sayaka_buki ";break;
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_7: ret = "prize_mami_jem ";break;
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_8: ret = "prize_mami_buki ";break;
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_9: ret = "prize_kyoko_jem ";break;
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_10: ret = "prize_kyoko_buki ";break;
		default:break;
		}
		return ret;
	}


	/// <summary>
	/// Shows a tip only once and only one at a time: it returns if the tip is already marked seen
	/// or another tip is open. DispConfirmMenuForTips marks it seen when it builds the dialog.
	/// </summary>
	public void TipsStart(int index){


		if (Global.GetTipsListState(index) == true) {
			return;
		}

		if (mTipsNumber != -1) {
			return;
		}
		mTipsNumber = index;


	}
	public void AddCoinShotNum()
	{
		mShotCoinNum++;
	}
    public void AddGetCoinNum(int addNum=1)
    {
        mGetCoinNum += addNum;
    }
    /// <summary>
    /// Public route to the shop, opened on its first page with the loading screen, through the same
    /// save-and-change path as the menu.
    /// </summary>
    public void SaveShopNext()
    {
        Global.showLoading = true;
        Global.defaultPageForShop = 0;
        SetNextScreenAndSave(Global.GetShopNameOfScene());

    }

    #endregion


    #region サブメニュー関数．次にインストール

    /// <summary>
    /// Queues a scene that is entered without saving; ChangeScene then sets flgGameErase so the
    /// setup is cleared on leaving.
    /// </summary>
    private void SetNextScreenAndInit(string scene)
    {
        strNextSceneAndInit = scene;
        invisibleIconAd();
    }

    #endregion


    #region サブメニュー関数．PushedCallbacks

    private void SelectConfirmMenuForTips(int index)
    {
        // Closing a tip only clears the index; DispConfirmMenuForTips drops the dialog on the next
        // pass.
        mTipsNumber = -1;
    }

    #endregion


    #region コインアラート

    #endregion


    #region アドウォール ボタン

    /// <summary>
    /// Ignored while the coin alert is still scaling in or out. Saves the game first, then shows
    /// the full-screen wall spot registered in IMobileStart.
    /// </summary>
    private void AdWallBtnCallBack(int index)
    {
        if (spriteCoinAlert != null && spriteCoinAlert.IsAnimeForScale())
        {
            return;
        }
		if (gameController != null)
		{
			gameController.AutoSave();
		}
        IMobileSdkAdsUnityPlugin.show(ResList_Common.IMobile_SoptId_Wall);
    }

    /// <summary>
    /// Also ignored during the alert's scale animation; goes to the shop with the loading screen
    /// but, unlike SaveShopNext, leaves the shop's default page as it was.
    /// </summary>
    private void MagicBuyBtnCallBack(int index)
    {
        if (spriteCoinAlert != null && spriteCoinAlert.IsAnimeForScale())
        {
            return;
        }
        Global.showLoading = true;
        SetNextScreenAndSave(Global.GetShopNameOfScene());

    }

	/// <summary>
	/// Ignored while the main menu or coin alert is open. Toggles Global.sutterMove and drops the
	/// sprite so DispSutterButton rebuilds it with the matching open or close texture.
	/// </summary>
	private void PushButtonForSutter(int index) {
		if (flgShowConfirmForMain || flgShowCoinAlert) {
			return;
		}
		Global.SePlayOneShot("SoundPlayerSeMenu", audioSutter, false, 1f);
		Global.sutterMove = Global.sutterMove ? false : true;
		sprSutter = null;
	}

	/// <summary>
	/// A press goes to the Realization scene unless the main menu is open; holding the button is
	/// handled separately through nowPush in RealizationButton.
	/// </summary>
	private void PushRealization(int index) {
		if (flgShowConfirmForMain) {
			return;
		}
		SetNextScreenAndSave("Realization");
	}

    /// <summary>
    /// Follows the same path as UesItem for the voice mode item: builds the cost message, lets
    /// ItemSelect check affordability, and on shortage opens the was-used dialog in shop mode.
    /// Unlike UesItem it does not check nextButtonUse or the main menu flag itself.
    /// </summary>
    private void AskBuyVoiceMode()
    {
        GL_ITEM_BUTTON select = GL_ITEM_BUTTON.VOICE_MODE;
        Global.SePlayOneShot("SoundPlayerSeMenu", audioButtonPushed, false, 1f);
        messageId = ResList_Game.Message_Use_VoiceMode + Global.ConsumptionMagicPoint(select) + ")";

        if (itemSelect == null)
        {
            itemSelect = new ItemSelect();
            itemSelect.pushedCallBackFunc = ShowConfirmMenuForUseItem;
            itemSelect.wasusedCallBackFunc = ShowConfirmMenuForWasUsedItem;
        }

        mIsGoShop = false;
        bool usable = itemSelect.UseMagic((int)select);
        if (usable == false)
        {
            messageId += ResList_Game.Message_ItemUse_Shortage;
            ShowConfirmMenuForWasUsedItem(-1);
            mIsGoShop = true;
            Global.nextButtonUse = false;
        }



    }

    /// <summary>
    /// Goes to the VoiceQuest scene when voice mode is already enabled and offers to buy it
    /// otherwise; ignored while the main menu is open.
    /// </summary>
    private void PushVoiceMode(int index)
    {
        if (flgShowConfirmForMain)
        {
            return;
        }
        if (!VoiceMan.GetInstance().IsEnable())
        {
            AskBuyVoiceMode();
        }
        else
        {
            SetNextScreenAndSave("VoiceQuest");
        }

    }

    #endregion
    /// <summary>
    /// Toggles the sound setting and drops the switch sprite so BGMButton rebuilds it with the
    /// texture for the new state.
    /// </summary>
    private void PushBgmButton(int index)
    {
        sptBGMButton = null;
        if (Global.enabledSoundForSetup)
        {
            Global.enabledSoundForSetup = false;
        }
        else
        {
            Global.enabledSoundForSetup = true;
        }
    }
    #region アイテムボタン

    // 機能．アイテムボタン処理
    private void PushButtonForItem(int index)
    {
        // Ignored while the main menu is open. Opening the item panel enables every item timer,
        // requests tip 3 (shown only once) and sets dispItemButton, which makes ItemUseButton and
        // the cost digit methods build their sprites.
        if (flgShowConfirmForMain)
        {
            return;
        }
        if (mItemTimeList != null)
        {
            foreach (ItemTimeController control in mItemTimeList)
            {

                control.Enable = true;
            }
        }

        TipsStart(3);
        Global.dispItemButton = true;
        Global.SePlayOneShot("SoundPlayerSeMenu", audioButtonPushed, false, 1f);
    }
    // 機能．アイテムボタン処理
    private void PushButtonForItemEnd(int index)
    {
        // Closing the panel disables the timers and clears dispItemButton, which makes the panel
        // methods drop their sprite lists on the next pass.
        if (mItemTimeList != null)
        {
            foreach (ItemTimeController control in mItemTimeList)
            {
                control.Enable = false;
            }
        }
        
        Global.dispItemButton = false;
        Global.SePlayOneShot("SoundPlayerSeMenu", audioButtonCancel, false, 1f);
    }

    /// <summary>
    /// Uses the item whose index ItemUseButton stored in selectId; ignored while the main menu is
    /// open.
    /// </summary>
    private void PushItemUseButton(int index)
    {
        if (flgShowConfirmForMain)
        {
            return;
        }

        UesItem(selectId);
    }

    
    #endregion

    /// <summary>
    /// Keeps the magic point counter in step with Global.magicPoint, writing only when the values
    /// differ; does nothing until DispMagicPoint has created the counter.
    /// </summary>
    public void ItemCountDelete()
    {
        if(magicNumber==null)
        {
            return;
        }
        if (magicNumber.number != Global.magicPoint)
        {
            magicNumber.number = Global.magicPoint;
        }
    }

    #region メニュー

    // 機能．メニュー処理
    private void PushButtonForMenu(int index)
    {
        // A press within half a second of a tap outside the menu is swallowed and clears the
        // guard. Otherwise it dismisses the coin alert, marks the initial coin dialog seen if it
        // was in the DELETE state, and then either closes every open dialog with the cancel sound
        // or, if none was open, opens the main menu.
        if (mOutPush == true)
        {
            mOutPush = false;
            return;
        }
        flgShowCoinAlert = false;
        if (Global.initCherCoinCount == GL_INTI_CHERCOIN.DELETE)
        {
            Global.initCherCoinCount = GL_INTI_CHERCOIN.DISP_END;
            SaveManager.initDialog = true;
        }
        if ( HideConfirmMenuForAll() == true)
        {
            Global.SePlayOneShot("SoundPlayerSeMenu", audioButtonCancel, false, 1f);
            return;
        }
        ShowConfirmMenuForMain();

        Global.SePlayOneShot("SoundPlayerSeMenu", audioButtonPushed, false, 1f);
    }
    /// <summary>
    /// Runs when a tap lands outside the main menu background; closes the menu, arms mOutPush, and
    /// registers a 0.5 second timer whose callback clears it again.
    /// </summary>
    private void ShowConfirmMenuOutPush(int index)
    {

        flgShowConfirmForMain = false;
        mOutPush = true;
        TimerManager.Add(new Timer(0.5f, TimeOutPushInit));
    }
    private bool TimeOutPushInit(float param, Timer timer)
    {
        mOutPush = false;
        return true;
    }
    public void DummyCallBack(int index)
    {
        
    }
    #endregion


    #region ダイアログ制御 選択メニュー

    #endregion


    #region ダイアログ制御 選択メニュー2


    //***********************************************
    // サブメニュー
    //***********************************************
    private void PushedForSetupSelect(int index)
    {
        Global.SePlayOneShot("SoundPlayerSeMenu", audioButtonPushed, false, 1f);
    }

    /// <summary>
    /// Called back by ItemSelect; the flag counts as an open dialog in IsShowDialog and locks the
    /// ItemSelect buttons in DispItemSelect.
    /// </summary>
    private void ShowConfirmMenuForUseItem(int index)
    {
        Debug.LogError("ShowConfirmMenuForUseItem:" + messageId);
        flgShowConfirmForUseItem = true;
        Global.SePlayOneShot("SoundPlayerSeMenu", audioButtonPushed, false , 1f);
    }


    #endregion


    #region ダイアログ制御 メインメニュー


    //***********************************************
    // サブメニュー
    //***********************************************
    private void PushConfirmBtnForMain(int index)
    {
        // Main menu button ids are cast straight to MG_MENU_SEL_TYPE, so the ids given to
        // AddButton in DispConfirmMenuForMain must equal that enum's values.
        ShowConfirmMenuForSub((MG_MENU_SEL_TYPE)index);
    }


    #endregion

    #region ダイアログ制御 使用時メッセージ
    // 機能．使用時メッセージダイアログ表示
    private void ShowConfirmMenuForWasUsedItem(int index)
    {
        // With an empty message no dialog is shown and the choice is applied at once, as if the
        // given button had been pressed. Otherwise the old dialog is dropped so its text, built
        // from messageId and the current magic points, is rebuilt on the next pass.
        Debug.LogError("ShowConfirmMenuForWasUsedItem:" + messageId);
        string msg = messageId;
        if (msg == null || msg.Length == 0)
        {
            SelectConfirmMenuForWasUsedItem(index);
            return;
        }
        flgShowConfirmForWasUsedItem = true;
        confirmMenuWasUsedItem = null;

    }

    #endregion

    private void NextShop()
    {
        SetNextScreenAndSave(Global.GetShopNameOfScene());
    }


    #region ダイアログ制御 選択メニュー

    // 機能．サブ項目メニュー選択時コールバック．選択時処理
    private void PushConfirmBtnForSub(int index)
    {
        // Locks the dialog's buttons so a second tap cannot fire before it closes. Button 0 is the
        // first button and acts on enumMenuSelType; any other button only closes. RESET_CONFIRM
        // returns before HideConfirmMenuForAll, so the RESET dialog it opens stays on screen.
        confirmMenuSub.selectLocked = true;

        if (index == 0)
        {
            switch (enumMenuSelType)
            {
                case MG_MENU_SEL_TYPE.STORY_BOARD:
                    SetNextScreenAndSave("StoryBoard");
                    break;
                case MG_MENU_SEL_TYPE.SHOP:
                    SetNextScreenAndSave(Global.GetShopNameOfScene());
                    break;
                case MG_MENU_SEL_TYPE.RESET_CONFIRM:
                    ShowConfirmMenuForSub(MG_MENU_SEL_TYPE.RESET);
                    return;
                case MG_MENU_SEL_TYPE.RESET:
                    // Reset reloads MainGame without saving and clears the pass state and both
                    // use-lock flags, so no item stays blocked in the new game.
                    SetNextScreenAndInit("MainGame");
                    SaveManager.passState = false;
                    Global.nextButtonUseWall = false;
                    Global.nextButtonUse = false;
                    break;
                case MG_MENU_SEL_TYPE.TITLE:
                    SetNextScreenAndSave("Title");
                    break;
                case MG_MENU_SEL_TYPE.EXIT:
                    SetNextScreenAndSave("Exit");
                    break;
				case MG_MENU_SEL_TYPE.COIN_0:
					backGuround = true;
					string htmlText = string.Empty;
					htmlText = "https://play.google.com/store/apps/details?id=jp.co.talbelia.magicalcoin&hl=ja";
					Application.OpenURL (htmlText);
					break;
                default:
                    // Dialogs opened without a menu type land here, which marks the initial coin
                    // dialog as seen.
                    SaveManager.initDialog = true;
                    break;
            }
        }
        HideConfirmMenuForAll();
    }
    private void PushOutSideForSub(int index)
    {

    }


    #endregion

    /// <summary>
    /// A long press only plays the push sound; the overlay itself follows nowPush in
    /// RealizationButton.
    /// </summary>
    private void LongPushRealization(int index)
    {
        Global.SePlayOneShot("SoundPlayerSeMenu", audioButtonPushed, false, 1f);

    }
    #region ダイアログ制御 使用時メッセージ

    // 機能．使用時メッセージアイテム選択時処理
    private void SelectConfirmMenuForWasUsedItem(int index)
    {
        // Any button other than OK closes the dialog and clears shop mode. In shop mode OK goes to
        // the shop. Otherwise OK blocks further item use with nextButtonUse, applies the item
        // ItemSelect recorded, subtracts its magic cost from Global.magicPoint, drops both
        // selectors and sets localTime to -10.
        Debug.LogError("SelectConfirmMenuForWasUsedItem:" + index);
        flgShowConfirmForWasUsedItem = false;

        if (index != 0)
        {
            mIsGoShop = false;
            return;
        }

        
        if (mIsGoShop == true)
        {
            NextShop();
            mIsGoShop = false;
            return;
        }

        // nextButtonUse stays set until SetDefinitionForNextHit or a reset clears it, so UesItem
        // ignores presses in the meantime.
        Global.nextButtonUse = true;
        
        switch (itemSelect.itemTypeForCurrent)
        {
            // The two slot items play a voice line and force a three-of-a-kind slot pattern; the
            // other item types go to GameController by type, and the impact core starts the stand
            // swing.
            case GL_ITEM_BUTTON.SLOT_BARBARBAR:
                VoiceMan.GetInstance().PlaySound(VoiceData.Situation.UseItemBar, true);
                gameController.UseItemForSlotPtnType(SLOT_PTN_TYPE.THREE_BAR, 100f);
                break;
            case GL_ITEM_BUTTON.SLOT_777:
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.UseItem777, true);
                gameController.UseItemForSlotPtnType(SLOT_PTN_TYPE.THREE_SEVEN, 100f);
                break;
            case GL_ITEM_BUTTON.ADD_COIN_100:
                gameController.UseItemForItemType(itemSelect.itemTypeForCurrent, 0f);
                break;
            case GL_ITEM_BUTTON.ADD_COIN_1000:
                gameController.UseItemForItemType(itemSelect.itemTypeForCurrent, 0f);
                break;
            case GL_ITEM_BUTTON.AUTO_SHOOT:
                gameController.UseItemForItemType(itemSelect.itemTypeForCurrent, 0f);
                break;
            case GL_ITEM_BUTTON.EXP_UP:
                gameController.UseItemForItemType(itemSelect.itemTypeForCurrent, 0f);
                break;
            case GL_ITEM_BUTTON.PUSHER_SPEED_UP:
                gameController.UseItemForItemType(itemSelect.itemTypeForCurrent, 0f);
                break;
            case GL_ITEM_BUTTON.IMPACT_CORE:
                gameController.StandSwingStart(100f);
                break;
            case GL_ITEM_BUTTON.SIDE_BLOCK:
                gameController.UseItemForItemType(itemSelect.itemTypeForCurrent, 100f);
                break;
            case GL_ITEM_BUTTON.VOICE_MODE:
                
                VoiceMan.GetInstance().SetEnable();
                SetNextScreenAndSave("VoiceQuest");
                break;
            default:
                break;
        }
		// The cost is subtracted after the effect; for a voice mode purchase the scene change has
		// been queued but only runs at the end of the OnGUI pass, so the subtraction still happens
		// first.
		Global.magicPoint -= Global.ConsumptionMagicPoint (itemSelect.itemTypeForCurrent);
        ResetForItemSelect();
        ResetForSetupSelect();
	    Global.localTime = -10;
    }


    #endregion


    #region ダイアログ制御 ヒント２

    // 機能．ヒント２メッセージ選択時処理
    private void SelectConfirmMenuForHint2(int index)
    {
        // Closes the hint dialog; no play state currently needs any extra handling after it.
        flgShowConfirmForHint2 = false;

        switch (enumPlayStateTypeForHint2)
        {
            case GL_PLAY_STATE_TYPE.FIRST_AUTO_SAVE:
                break;
            default:
                break;
        }
    }


    #endregion

    #region ダイアログ制御 おまけコンテンツ




    #endregion




    //***************************************************
    // カウントアイテム再構成
    //***************************************************


    public float GetCollectionPercent()
    {
        // Adds up two kinds of progress. For item groups 2 to 6 each entry's saved count in the
        // JAPANESE slot, with negatives treated as 0, is added against the number of episodes in
        // its episode group. For groups 100 to 102 each episode whose release level is at or below
        // Global.level adds 3. The result is sumVal/sumMax*100 divided by Global.fallItemMax; 30
        // of 60 with fallItemMax 1 gives 50.
        ArrayList itemGroupArray = new ArrayList();
        itemGroupArray.Add(2);
        itemGroupArray.Add(3);
        itemGroupArray.Add(4);
        itemGroupArray.Add(5);
        itemGroupArray.Add(6);
        int sumVal = 0;
        int sumMax = 0;

        foreach (int group in itemGroupArray)
        {
            ITEM_OBJ_TYPE objType = (ITEM_OBJ_TYPE)group;
            int count = StoryCastInfo.GetCountFromItemGroup(group);
            for (int subIndex = 0; subIndex < count; ++subIndex)
            {

                GetItemState getItemState = new GetItemState();
                getItemState.itemObjType = objType;
                getItemState.cnt = SaveManager.GetItemGetState(GL_LANGUAGE_TYPE.JAPANESE, objType, subIndex);
                if (getItemState.cnt < 0)
                {
                    getItemState.cnt = 0;
                }
                Hashtable castInfo = StoryCastInfo.GetInfoFromItemGroupAndSubIndex(group, subIndex);
                // The cast info must hold "episodeGroup" as a numeric string, because int.Parse
                // throws on null or non-numeric text.
                int episodeGroup = int.Parse(castInfo["episodeGroup"] as string);
                ArrayList array = StoryEpisodeInfo.GetInfoFromGroup(episodeGroup);
                getItemState.cntMax = array.Count;
                getItemState.complete = getItemState.cnt >= getItemState.cntMax ? true : false;
                sumVal += getItemState.cnt;
                sumMax += getItemState.cntMax;
            }
        }
        itemGroupArray = null;
        itemGroupArray = new ArrayList();
        itemGroupArray.Add(100);
        itemGroupArray.Add(101);
        itemGroupArray.Add(102);

        foreach (int group in itemGroupArray)
        {
            ITEM_OBJ_TYPE objType = (ITEM_OBJ_TYPE)group;
            int count = StoryCastInfo.GetCountFromItemGroup(group);
            for (int subIndex = 0; subIndex < count; ++subIndex)
            {
                int val = 0;
                GetItemState getItemState = new GetItemState();
                getItemState.itemObjType = objType;
                Hashtable castInfo = StoryCastInfo.GetInfoFromItemGroupAndSubIndex(group, subIndex);
                int episodeGroup = int.Parse(castInfo["episodeGroup"] as string);
                ArrayList array = StoryEpisodeInfo.GetInfoFromGroup(episodeGroup);
                getItemState.cntMax = array.Count;
                foreach (Hashtable table in array)
                {
                    int releaseLevel = int.Parse(table["releaseLevel"] as string);
                    if (Global.level >= releaseLevel)
                    {
                        // Each released episode adds 3 while the maximum counts it once; for 4
                        // episodes with 2 released the entry counts 6 against a maximum of 4.
                        val = val + 3;
                    }

                }
                getItemState.cnt = val;
                getItemState.complete = getItemState.cnt >= getItemState.cntMax ? true : false;
                sumVal += getItemState.cnt;
                sumMax += getItemState.cntMax;
            }
        }

        return (((float)sumVal / (float)sumMax) * 100f) / Global.fallItemMax;
    }

	/// <summary>
	/// Debug builds only. Builds once four small buttons near the bottom, offset from the centre by
	/// -150, 150, 230 and 280 design pixels, that add 1000 magic points, start a battle, add 1000
	/// total coins or start witch mode. Each is hit-tested and drawn on every pass.
	/// </summary>
	private void DispDebagWitchModeAndBattleMode()
	{
		if(Debug.isDebugBuild) {
            
			if (mArrayDebugWitchAndBattle == null)
			{
				mArrayDebugWitchAndBattle = new ArrayList();
				float width;
				float height;


				width = 60.0f * ratioWidth;
				height = 60.0f * ratioHeight;
				float x = (Screen.width - width) / 2.0f +  150.0f * ratioWidth;
				float y = Screen.height- 200.0f * ratioHeight;  
			    Sprite sprite = new Sprite("Texture/MainGame/SlotCharge_f");
				sprite.rect = new Rect(x,y,width,height);
				sprite.scaleMode = ScaleMode.StretchToFill;
				sprite.pushedCallBackFunc = DebugBattleMode;
				sprite.text = "BattleMode";
				mArrayDebugWitchAndBattle.Add(sprite);
				
				x = (Screen.width - width) / 2.0f + 230.0f * ratioWidth;
				sprite = new Sprite("Texture/MainGame/SlotCharge_f");
				sprite.rect = new Rect(x,y,width,height);
				sprite.scaleMode = ScaleMode.StretchToFill;
				sprite.pushedCallBackFunc = DebugLeve;
				sprite.text = "Level";
				mArrayDebugWitchAndBattle.Add(sprite);
				
				x = (Screen.width - width) / 2.0f + 280.0f * ratioWidth;
				sprite = new Sprite("Texture/MainGame/SlotCharge_f");
				sprite.rect = new Rect(x,y,width,height);
				sprite.scaleMode = ScaleMode.StretchToFill;
				sprite.pushedCallBackFunc = DebugWitchMode;
				sprite.text = "Witch";
				mArrayDebugWitchAndBattle.Add(sprite);
				
				x = (Screen.width - width) / 2.0f -  150.0f * ratioWidth;
				sprite = new Sprite("Texture/MainGame/SlotCharge_f");
				sprite.rect = new Rect(x,y,width,height);
				sprite.scaleMode = ScaleMode.StretchToFill;
				sprite.pushedCallBackFunc = DebugMagic;
				sprite.text ="Magic";
				mArrayDebugWitchAndBattle.Add(sprite);
			}
			if (mArrayDebugWitchAndBattle != null)
			{
				foreach (Sprite sprite in mArrayDebugWitchAndBattle)
				{
					sprite.UpdatePush(sprite.rect,1);
					sprite.Disp();
				}
			}
		}
	}
	/// <summary>
	/// Each debug handler checks Debug.isDebugBuild again before acting, so it does nothing in a
	/// release build even if called.
	/// </summary>
	private void DebugBattleMode(int index)
	{
		if (Debug.isDebugBuild) { 
			BattleDropStart ();
		}
	}
	private void DebugWitchMode(int index)
	{
		if (Debug.isDebugBuild) { 
			WitchStart ();
		}
	}
    private void DebugLeve(int index)
    {
        if (Debug.isDebugBuild)
        {
            Global.totalCoin += 1000;
        }
    }
    private void DebugMagic(int index)
    {
        if (Debug.isDebugBuild)
        {
            Global.magicPoint += 1000;
        }
    }

    /// <summary>
    /// Debug handler that asks GameController for its shake test.
    /// </summary>
    private void ShakeTest(int index)
    {
        gameController.ShakeText();
        
    }


    #region  デバッグビルド時のみ表示
	/// <summary>
	/// Debug builds only. Builds once a column of ten slot buttons and 22 next-hit buttons laid out
	/// from the right edge in columns of seven, then draws and hit-tests them all on every pass.
	/// </summary>
	private void  DispDebug()
	{
		if(Debug.isDebugBuild) {
			if(arrayDebugButton == null){
				arrayDebugButton = new ArrayList();
				
				float viewWidth = Global.GetWidthOfScreenRatio(true);
				float viewHeight = Global.GetHeightOfScreenRatio(true);
				// ボタン
				float width = 60.0f * viewWidth;
				float height = 40.0f * viewHeight;

                float x = width * 5.5f;
                float y = 100.0f*viewHeight;
				float space = 40.0f * viewHeight;
                ArrayList arrangement = new ArrayList();
                arrangement.Add("kyube");
                arrangement.Add("10coin");
                arrangement.Add("kyoko");
                arrangement.Add("sayaka");
                arrangement.Add("mami");
                arrangement.Add("homura");
                arrangement.Add("madoka");
                arrangement.Add("witch");
                arrangement.Add("bar");
                arrangement.Add("777");
                
                // Button labels follow the arrangement list order, and each button calls
                // SetDefinitionForSlot when pushed.
                for (int i = 0; i < 10; ++i)
				{
                
					Sprite sprite = new Sprite("Texture/MainGame/SlotCharge_f");
	
					sprite.rect = new Rect(x,
					                       y + space + (height + space) * i,
					                       width,
					                       height);
					sprite.scaleMode = ScaleMode.StretchToFill;
					sprite.pushedCallBackFunc = SetDefinitionForSlot;
					sprite.text = arrangement[i] as string;
					arrayDebugButton.Add(sprite);
				}

			}
			if(arrayDebugButtonForLeft == null){
				arrayDebugButtonForLeft = new ArrayList();
				float viewWidth = Global.GetWidthOfScreenRatio(true);
				float viewHeight = Global.GetHeightOfScreenRatio(true);
				// ボタン
				float width = 60.0f * viewWidth;
				float height = 40.0f * viewHeight;

				float x = Screen.width - width * 1.5f ;
				float y = 100.0f*viewHeight;
				float space = 40.0f * viewHeight;
				int c = 0;
				for(int i=0;i<22;++i)
				{
					// Every seventh button starts a new column 1.5 button widths further left and
					// back at the top row; button 7 is the top of the second column.
					if(i%7==0 && i!=0)
					{
						x-=width*1.5f;
						c=0;
					}
					Sprite sprite = new Sprite("Texture/MainGame/SlotCharge_n");
					
					sprite.rect = new Rect(x,
					                       y + space + (height + space) * c,
					                       width,
					                       height);
					sprite.scaleMode = ScaleMode.StretchToFill;
					// The last button (i = 21) runs the shake test; buttons 0 to 20 pick next-hit
					// patterns by their number.
					if(i==21)
					{
						sprite.pushedCallBackFunc = ShakeTest;
						sprite.text="Shake Test";
					}
					else{
						sprite.pushedCallBackFunc = SetDefinitionForNextHit;
						sprite.text=i.ToString();
					}
					arrayDebugButtonForLeft.Add(sprite);
					c++;
				}
				
			}

			//ボタン処理
			if (arrayDebugButton != null)
			{
				// Slot buttons are numbered from 1, matching the 1-based index
				// SetDefinitionForSlot turns into a pattern; the next-hit buttons below are
				// numbered from 0.
				int i = 1;
				foreach (Sprite sprite in arrayDebugButton)
				{
					sprite.Disp();
					sprite.UpdatePush(sprite.rect, i);
					i++;
				}
			}
			if (arrayDebugButtonForLeft != null)
			{
				int i = 0;
				foreach (Sprite sprite in arrayDebugButtonForLeft)
				{
					sprite.Disp();
					sprite.UpdatePush(sprite.rect,i);
					i++;
				}
			}
			
			
		}
	}
    #endregion


    #region  ストーリー数表示
    /// <summary>
    /// Builds once the completion label image 220 design pixels right of centre near the bottom,
    /// drawn at depth 100.
    /// </summary>
    private void DispStoryComp()
    {
		if (mSprComp == null)
		{
			float objectWidth = 180.0f * ratioWidth;
			float objectHeight = 54.0f * ratioHeight;
			//ずれを直す
			float offsetX = 220.0f * ratioWidth;
			float x = Screen.width / 2 - objectWidth / 2.0f + offsetX;
			float y = Screen.height - 224 * ratioHeight;
			mSprComp = new Sprite ("Texture/MainGame/01main_complete");
			mSprComp.rect = new Rect (x,
			                       y,
			                       objectWidth,
			                       objectHeight);
			mSprComp.scaleMode = ScaleMode.StretchToFill;
			mSprComp.depth = 100;
		}
		if (mSprComp != null)
		{
			mSprComp.Disp ();
		}
    }
    /// <summary>
    /// Creates the percentage counter just below the completion label on first use and fills it
    /// from GetCollectionPercent; UpdateStoryNumber refreshes it later.
    /// </summary>
    private void DispStoryNumber()
    {
        if (storyNumber == null)
        {
            float width = 150.0f * ratioWidth;
            float height = 46.0f * ratioHeight;
            //ずれを直す
            float offsetX = 220.0f * ratioWidth;
            float x = Screen.width / 2 - width / 2.0f + offsetX;
            float y = Screen.height - 190 * ratioHeight;
            storyNumber = new StoryNumber(new Rect(x,
                                                 y,
                                                 width,
                                                 height));
            int number;
            number = (int)GetCollectionPercent();
            storyNumber.number = number;
            storyNumber.depth = 100;
        }
        if (storyNumber != null)
        {
            storyNumber.Disp();
        }
    }
    #endregion


    #region ダイアログ制御 ダイアログ表示群

    // 機能．セットアップ選択
    private void DispSetupSelect()
    {
        // Builds the setup view on first use while flgShowSetup is set; ResetForSetupSelect lets
        // it be built again with fresh state.
        if (!flgShowSetup)
        {
            return;
        }

        if (setupSelect == null)
        {
            setupSelect = new SetupSelect();
            setupSelect.pushedCallBackFunc = PushedForSetupSelect;
        }

        if (setupSelect != null)
        {
            setupSelect.Disp();
        }
    }

    // 機能．アイテム選択
    private void DispItemSelect()
    {
        // Does not draw the ItemSelect; it only makes sure it exists with both callbacks and locks
        // it while the use-item confirmation is open.
        if (!flgShowItemSelect)
        {
            return;
        }

        if (itemSelect == null)
        {
            itemSelect = new ItemSelect();
            itemSelect.pushedCallBackFunc = ShowConfirmMenuForUseItem;
            itemSelect.wasusedCallBackFunc = ShowConfirmMenuForWasUsedItem;
        }

        if (itemSelect != null)
        {
            itemSelect.selectLocked = flgShowConfirmForUseItem ? true : false;
        }
    }

    #endregion

	/// <summary>
	/// Builds once two sprites at depth 100000 with alpha 0: the alert picture and a white flash of
	/// the same size. When flgShowCoinAlert differs from the last applied value and neither sprite
	/// is animating, the open or close animation starts and the latch is updated; a change made
	/// during an animation is picked up on a later pass.
	/// </summary>
	private void DispCoinAlert()
	{
		if (spriteCoinAlert == null)
		{
			float objectWidth = 454.0f * ratioWidth;
			float objectHeight = 878.0f * ratioHeight;
			spriteCoinAlert = new Sprite("Texture/MainGame/01main_empcoin");
			spriteCoinAlert.rect = new Rect((Screen.width - objectWidth) / 2.0f,
			                       (Screen.height - objectHeight) / 2.0f-50*ratioHeight,
			                       objectWidth,
			                       objectHeight);
			spriteCoinAlert.scaleMode = ScaleMode.StretchToFill;
			spriteCoinAlert.alphaColor = 0;
			spriteCoinAlert.ResetAnimeForAlpha();
            spriteCoinAlert.depth = 100000;

            spriteCoinAlertFront = new Sprite("Texture/Common/Bg/dot_white");
            spriteCoinAlertFront.rect = spriteCoinAlert.rect;
            spriteCoinAlertFront.scaleMode = ScaleMode.StretchToFill;
            spriteCoinAlertFront.alphaColor = 0;
            spriteCoinAlertFront.ResetAnimeForAlpha();
            spriteCoinAlertFront.depth = 100000;

		}
		if (spriteCoinAlert != null)
		{
			if (flgShowCoinAlert != flgShowCoinAlertBack)
			{
                float fineness = 10f;
                //背景設定
                bool isAction = false;
				if (!spriteCoinAlert.IsAnimeForAlpha() && !spriteCoinAlert.IsAnimeForScale() &&
                    !spriteCoinAlertFront.IsAnimeForAlpha() && !spriteCoinAlertFront.IsAnimeForScale())
				{
					// Opening: both sprites start at almost zero height and are set to full height
					// with fineness 10; the picture goes to alpha 1 while the flash goes from 1 to
					// 0. dispAd brings up the wall and buy buttons, and the centre icon ads are
					// shown.
					if (flgShowCoinAlert)
					{
                        spriteCoinAlert.scaleHeight = 0.001f;
						spriteCoinAlert.alphaColor = 0;
                        spriteCoinAlert.ResetAnimeForAlpha();
                        spriteCoinAlert.ResetAnimeForScale();
                        spriteCoinAlert.animeFinenessForAlpha = fineness;
                        spriteCoinAlert.animeFinenessForScale = fineness;
                        spriteCoinAlert.scaleHeight = 1f;
						spriteCoinAlert.alphaColor = 1;

                        spriteCoinAlertFront.scaleHeight = 0.001f;
                        spriteCoinAlertFront.alphaColor = 1;
                        spriteCoinAlertFront.ResetAnimeForAlpha();
                        spriteCoinAlertFront.ResetAnimeForScale();
                        spriteCoinAlertFront.animeFinenessForAlpha = fineness;
                        spriteCoinAlertFront.animeFinenessForScale = fineness;
                        spriteCoinAlertFront.scaleHeight = 1;
                        spriteCoinAlertFront.alphaColor = 0;
                        dispAd = true;
                        isAction = true;
                        visibleIconAd();
                    }
					else
					{
                        // Closing: both shrink to almost zero height, the flash a little slower
                        // (fineness 11), the picture going to alpha 0 and the flash to 1; the
                        // buttons and icons are hidden. While Global.changeStor is false the
                        // COIN_0 sub dialog opens to offer the store visit.
                        spriteCoinAlert.scaleHeight = 1f;
						spriteCoinAlert.alphaColor = 1;
                        spriteCoinAlert.ResetAnimeForAlpha();
                        spriteCoinAlert.ResetAnimeForScale();
                        spriteCoinAlert.animeFinenessForAlpha = fineness;
                        spriteCoinAlert.animeFinenessForScale = fineness;
                        spriteCoinAlert.scaleHeight = 0.001f;
						spriteCoinAlert.alphaColor = 0;

                        
                        spriteCoinAlertFront.scaleHeight = 1;
                        spriteCoinAlertFront.alphaColor = 0;
                        spriteCoinAlertFront.ResetAnimeForAlpha();
                        spriteCoinAlertFront.ResetAnimeForScale();
                        spriteCoinAlertFront.animeFinenessForAlpha = fineness;
                        spriteCoinAlertFront.animeFinenessForScale = fineness * 1.1f;
                        spriteCoinAlertFront.scaleHeight = 0.001f;
                        spriteCoinAlertFront.alphaColor = 1;
                        dispAd = false;
                        isAction = true;
                        invisibleIconAd();
						if (Global.changeStor == false)
						{
							enumMenuSelType = MG_MENU_SEL_TYPE.COIN_0;
							SetShowConfirmMenuForSub(ResList_Game.Messge_Stor, false, 5);
						}
                    }
				}
                if (isAction)
                {
                    flgShowCoinAlertBack = flgShowCoinAlert;
                }
			}
			spriteCoinAlert.Disp();
            spriteCoinAlertFront.Disp();

            // Once closed and the flash has come to rest at full white, it is faded out with
            // fineness 15 so it does not stay on screen.
            if(flgShowCoinAlert == false
                && spriteCoinAlertFront.alphaColor==1f
                && !spriteCoinAlertFront.IsAnimeForScale()
                && !spriteCoinAlertFront.IsAnimeForAlpha())
            {
                spriteCoinAlertFront.animeFinenessForAlpha = 15f;
                spriteCoinAlertFront.alphaColor = 0f;
            }
		}
	}

    /// <summary>
    /// AdMagicBuyを表示
    /// </summary>
    private void DispMagicBuyBtn()
	{
		// Exists only while dispAd is set; the button is centred 10 design pixels below the screen
		// middle at depth 100000, above the alert.
		if (!dispAd)
		{
			magicBuyBtn = null;
			return;
		}
		if (magicBuyBtn == null)
		{
			
			string image = "Texture/Common/Button/01main_empcoin_botton_buy_n";
			string select = "Texture/Common/Button/01main_empcoin_botton_buy_f";
			float width = 248.0f * ratioWidth;
			float height = 62.0f * ratioHeight;
			float x = Screen.width / 2 - width / 2;
            float y = Screen.height / 2+10 * ratioHeight;
			// ボタンオブジェクト作成
			magicBuyBtn = new CustomButton(new Rect(x, y, width, height));
			magicBuyBtn.LoadRes(image, select, select, image);
			magicBuyBtn.pushedCallBackFunc = MagicBuyBtnCallBack;
			magicBuyBtn.hardKeyType = GL_HARD_KEY_TYPE.NONE;
            magicBuyBtn.depth = 100000;
        }
		if (magicBuyBtn != null)
		{
			magicBuyBtn.Disp();
		}
	}

    // 機能．AdWallボタン表示
    /// <summary>
    /// Adwallを表示
    /// </summary>
    private void DispAdWallBtn()
	{
		// Same lifetime as the buy button; placed 310 design pixels below the screen middle.
		if (!dispAd)
		{
			wallAdBtn = null;
			return;
		}
		if (wallAdBtn == null)
		{
			
			string image = "Texture/Common/Button/01main_empcoin_botton_more_n";
			string select = "Texture/Common/Button/01main_empcoin_botton_more_f";
			float width = 248.0f * ratioWidth;
			float height = 62.0f * ratioHeight;
			float x = Screen.width / 2 - width / 2;
            float y = Screen.height / 2+310 * ratioHeight;
			// ボタンオブジェクト作成
			wallAdBtn = new CustomButton(new Rect(x, y, width, height));
			wallAdBtn.LoadRes(image, select, select, image);
			wallAdBtn.pushedCallBackFunc = AdWallBtnCallBack;
			wallAdBtn.hardKeyType = GL_HARD_KEY_TYPE.NONE;
            wallAdBtn.depth = 100000;
        }
		if (wallAdBtn != null)
		{
			wallAdBtn.Disp();
		}
	}

    // 機能．初回ロードおすすめ確認メニュー表示
    private void DispConfirmMenuForMain()
    {
        // A closed menu drops its ConfirmMenu. On first build the frame height is just one button,
        // seven buttons are added, and the menu is centred from its bounding box. The background,
        // story badge and collection state are reset too so they match this opening, and the
        // background's outside-tap handler closes the menu.
        if (!flgShowConfirmForMain)
        {
            confirmMenuMain = null;
            return;
        }
        
        if (confirmMenuMain == null)
        {

            //背景大きさを決定
			float objWidth = 380.0f * ratioWidth;
			float objHeight = 0.0f * ratioHeight;


            // 各ボタンサイズ取得で後の座標として利用
            float button_w = ResList_Game.Path_Menu_BtnSel_w * ratioWidth;
            float button_h = ResList_Game.Path_Menu_BtnSel_h * ratioHeight;


            // 背景ボタン大きさと座標作成
            float bg_button_x = 0.0f;
            float bg_button_y = objHeight;

            Rect objRect = new Rect(0,
                                    0,
                                    objWidth,
                                    objHeight + button_h);
            Rect bgButtonRect = new Rect(bg_button_x,
                                         bg_button_y + button_h,
                                         button_w,
                                         button_h);


            confirmMenuMain = new ConfirmMenu(null,
                                              objRect      ,
                                              bgButtonRect  ,
                                              false,
                                              string.Empty);
            confirmMenuMain.delegateFirstPushedFunc = FirstPushedForMenu;
            confirmMenuMain.pushedCallBackFunc     = PushConfirmBtnForMain;
            confirmMenuMain.scaleWidthForText      = ratioWidth;
            confirmMenuMain.scaleHeightForText     = ratioHeight;

            // The BGM label sprite is built only once per instance, and rectBGM keeps its rect for
            // BGMButton; without a loaded message font the label falls back to size 12.
            if (sptBGM == null)
            {
                GUIStyle textStyle = new GUIStyle();
                GUIStyleState state = new GUIStyleState();

                state.textColor = new Color(1, 1, 1, 1);
                textStyle.normal = state;
                textStyle.alignment = TextAnchor.MiddleRight;
                if (Global.fontForMessage != null)
                {
                    textStyle.font = Global.fontForMessage;
                }
                else
                {
                    textStyle.fontSize = 12;
                }
                
                float x = Screen.width / 2 - bgButtonRect.width - 100.0f * ratioWidth;
                float y = Screen.height / 2 - bgButtonRect.height - 255.0f * ratioHeight;
                
                sptBGM = new Sprite(null);
                sptBGM.animeFineness = 0.0f;
                

                sptBGM.rect = new Rect(x,
                                                     y,
					                                 bgButtonRect.width,
					                                 bgButtonRect.height);
                rectBGM = sptBGM.rect;
                sptBGM.text = ResList_Game.Message_Menu_BGM;
                sptBGM.textStyle = textStyle;
                sptBGM.scaleWidthForText = ratioWidth;
                sptBGM.scaleHeightForText = ratioHeight;
                sptBGM.depth = 15000;
            }

			string sprNorm;
			string sprSel;
			string sprDis;
			
			sprNorm = ResList_Game.Path_Menu_BtnSel_Normal_1;
			sprSel = ResList_Game.Path_Menu_BtnSel_Select_1;
			sprDis = ResList_Game.Path_Menu_BtnSel_Disabled_1;
			// The ids passed here (7, 0, 1, 2, 3, 5, 6) are what PushConfirmBtnForMain casts to
			// MG_MENU_SEL_TYPE, so the button order on screen and the menu type are set
			// independently.
			confirmMenuMain.AddButton(7,
											sprNorm,
											sprSel,
											sprSel,
											sprDis,
											new Vector2(0, 0),
                                            ResList_Game.Message_Menu_Setup);

			sprNorm = ResList_Game.Path_Menu_BtnSel_Normal_2;
			sprSel = ResList_Game.Path_Menu_BtnSel_Select_2;
			sprDis = ResList_Game.Path_Menu_BtnSel_Disabled_2;
			confirmMenuMain.AddButton(0,
											sprNorm,
											sprSel,
											sprSel,
											sprDis,
											new Vector2(0, 0),
                                            ResList_Game.Message_Menu_StoryBoard);

			sprNorm = ResList_Game.Path_Menu_BtnSel_Normal_3;
			sprSel = ResList_Game.Path_Menu_BtnSel_Select_3;
			sprDis = ResList_Game.Path_Menu_BtnSel_Disabled_3;
			confirmMenuMain.AddButton(1,
											sprNorm,
											sprSel,
											sprSel,
											sprDis,
											new Vector2(0, 0),
                                            ResList_Game.Message_Menu_Shop);

			sprNorm = ResList_Game.Path_Menu_BtnSel_Normal_4;
			sprSel = ResList_Game.Path_Menu_BtnSel_Select_4;
			sprDis = ResList_Game.Path_Menu_BtnSel_Disabled_4;
			confirmMenuMain.AddButton(2,
											sprNorm,
											sprSel,
											sprSel,
											sprDis,
											new Vector2(0, 0),
                                            ResList_Game.Message_Menu_Help);

			sprNorm = ResList_Game.Path_Menu_BtnSel_Normal_5;
			sprSel = ResList_Game.Path_Menu_BtnSel_Select_5;
			sprDis = ResList_Game.Path_Menu_BtnSel_Disabled_5;
			confirmMenuMain.AddButton(3,
											sprNorm,
											sprSel,
											sprSel,
											sprDis,
											new Vector2(0, 0),
                                            ResList_Game.Message_Menu_Reset);

			sprNorm = ResList_Game.Path_Menu_BtnSel_Normal_6;
			sprSel = ResList_Game.Path_Menu_BtnSel_Select_6;
			sprDis = ResList_Game.Path_Menu_BtnSel_Disabled_6;
			confirmMenuMain.AddButton(5,
											sprNorm,
											sprSel,
											sprSel,
											sprDis,
											new Vector2(0, 0),
                                            ResList_Game.Message_Menu_Title);

			sprNorm = ResList_Game.Path_Menu_BtnSel_Normal_7;
			sprSel = ResList_Game.Path_Menu_BtnSel_Select_7;
			sprDis = ResList_Game.Path_Menu_BtnSel_Disabled_7;
			confirmMenuMain.AddButton(6,
											sprNorm,
											sprSel,
											sprSel,
											sprDis,
											new Vector2(0, 0),
                                            ResList_Game.Message_Menu_Exit);

            confirmMenuMain.offsetPosX = (Screen.width - confirmMenuMain.boundingBoxWidth) / 2.0f;
			confirmMenuMain.offsetPosY = (Screen.height - confirmMenuMain.boundingBoxHeight) / 2.0f;

            // 外側枠を作成
            sprMenuMainBG = null;
            spriteCollectionStateForStoryBoard = null;
            valCollectionState = -2;
        }
        
        // 背景作成
        if (sprMenuMainBG == null)
        {
            // The background is 20 design pixels wider and 28 taller than the buttons' bounding
            // box, both scaled by ratioWidth, centred, and fades in with fineness 5.
            float width = confirmMenuMain.boundingBoxWidth + 20.0f * ratioWidth;
            float height = confirmMenuMain.boundingBoxHeight + 28.0f * ratioWidth;
            sprMenuMainBG = new Sprite(ResList_Game.Path_Menu_Bg);
            sprMenuMainBG.rect = new Rect((Screen.width - width) / 2.0f,
                                        (Screen.height - height) / 2.0f,
                                        width,
                                        height);
            sprMenuMainBG.scaleMode = ScaleMode.StretchToFill;
            sprMenuMainBG.depth = 15000;
            sprMenuMainBG.animeFinenessForAlpha = 5;
            sprMenuMainBG.alphaColor = 0;
            sprMenuMainBG.pushedCallBackFunc = DummyCallBack;
            sprMenuMainBG.outPushedCallBackFunc = ShowConfirmMenuOutPush;
            sprMenuMainBG.ResetAnimeForAlpha();
            sprMenuMainBG.alphaColor = 1;
        }
        if (sprMenuMainBG != null)
        {

            sprMenuMainBG.UpdatePush(sprMenuMainBG.rect,1);
            sprMenuMainBG.Disp();
        }
        // 選択メニュー表示
        if (confirmMenuMain != null)
        {
            // Buttons lock while a sub dialog is on top and are disabled during events or once the
            // game is complete.
            confirmMenuMain.selectLocked = flgShowConfirmForSub ? true : false;
            confirmMenuMain.disabled = Global.runningForAllEvent==true || Global.IsGameComplete() ? true : false;
            confirmMenuMain.Disp();
            if (sptBGM != null)
            {
                sptBGM.Disp();
            }
        }
    }

    // 機能．サブ項目確認メニュー表示
    private void DispConfirmMenuForSub()
    {
        
        // Built on the first pass after SetShowConfirmMenuForSub. The big or small frame and
        // background come from resource sizes, and two buttons are added: the first with its
        // COIN_0 label or OK, the second cancel. The text is reassigned every pass so a changed
        // message shows without a rebuild.
        if (!flgShowConfirmForSub)
        {
            confirmMenuSub = null;
            return;
        }


        // 小さい枠大きい枠サイズ調整
        if (confirmMenuSub == null)
        {

            string bg=null;
            
            float objWidth = 0.0f;
            float objHeight = 0.0f;

            float button_w = ResList_Game.Path_SubMenu_SelBtn_w * ratioWidth;
            float button_h = ResList_Game.Path_SubMenu_SelBtn_h * ratioHeight;
            
            float bg_button_x = 0.0f;
            float bg_button_y = 0.0f;


            // 背景画像選択
            // 背景大きさを決定
            if (flgShowConfirmBigSizeForSub)
            {
                objWidth = ResList_Game.Path_SubMenu_Bg2_w * ratioWidth;
                objHeight = ResList_Game.Path_SubMenu_Bg2_h * ratioHeight;
                bg = ResList_Game.Path_SubMenu_Bg2;

                bg_button_x = 0.0f * ratioWidth;
                bg_button_y = objHeight + 0.0f * ratioHeight;
            }
            else
            {
                objWidth = ResList_Game.Path_SubMenu_Bg_w * ratioWidth;
                objHeight = ResList_Game.Path_SubMenu_Bg_h * ratioHeight;
                bg = ResList_Game.Path_SubMenu_Bg;
    
                bg_button_x = 0.0f* ratioWidth;
                bg_button_y = objHeight + 0.0f* ratioHeight;
            }

            Rect objRect = new Rect(0.0f, 0.0f, objWidth, objHeight);
            Rect bgButtonRect = new Rect(bg_button_x, bg_button_y, button_w, button_h);

            
            confirmMenuSub = new ConfirmMenu(bg,
                                             objRect,
                                             bgButtonRect,
                                             true
                                             ,null);
            confirmMenuSub.delegateFirstPushedFunc = FirstPushedForSelect;
            confirmMenuSub.pushedCallBackFunc     = PushConfirmBtnForSub;
            confirmMenuSub.delegatePushOutFrameFunc = PushOutSideForSub;
            confirmMenuSub.scaleWidthForText      = ratioWidth;
            confirmMenuSub.scaleHeightForText     = ratioHeight;
            // Example: a frame 400 wide with buttons 120 wide gives (200 - 120) / 2 = 40, and the
            // second button is then placed 80 to the right of the first.
            confirmMenuSub.offsetPosForWidth       = (objWidth/2.0f - button_w) / 2.0f;
            confirmMenuSub.offsetPosForHeight      = -(objHeight/2.0f) + (objHeight/2.0f - button_h) / 2.0f;
			// The text sits a quarter of the frame height above centre, moved down by the
			// requested offset in design pixels.
			confirmMenuSub.textOffsetPosition = new Vector2(0, -(objHeight / 4.0f)+ valShowConfirmTextYOfsForSub* ratioHeight);

			string sprNorm;
			string sprSel;
			string sprDis;

			sprNorm = ResList_Game.Path_SubMenu_SelBtn_Normal;
			sprSel = ResList_Game.Path_SubMenu_SelBtn_Select;
			sprDis = ResList_Game.Path_SubMenu_SelBtn_Disabled;
			if (enumMenuSelType == MG_MENU_SEL_TYPE.COIN_0)
			{
                confirmMenuSub.AddButton (0, 
                                          sprNorm,
                                          sprSel,
                                          sprSel,
                                          sprDis,
                                          new Vector2 (0f, 0f),
                                          ResList_Game.Message_ActivReview);
                confirmMenuSub.AddButton (1, sprNorm,
                                          sprSel,
                                          sprSel,
                                          sprDis,
                                          new Vector2 (confirmMenuSub.offsetPosForWidth * 2.0f, 0f),
                                          ResList_Game.Message_SubMenu_SelBtn_Cancel);
			}
			else
			{
                confirmMenuSub.AddButton (0, 
                                          sprNorm,
                                          sprSel,
                                          sprSel,
                                          sprDis,
                                          new Vector2 (0f, 0f),
                                          ResList_Game.Message_SubMenu_SelBtn_Ok);
                confirmMenuSub.AddButton (1, sprNorm,
                                          sprSel,
                                          sprSel,
                                          sprDis,
                                          new Vector2 (confirmMenuSub.offsetPosForWidth * 2.0f, 0f),
                                          ResList_Game.Message_SubMenu_SelBtn_Cancel);
			}
				
				
            confirmMenuSub.offsetPosX = (Screen.width - confirmMenuSub.boundingBoxWidth) / 2.0f;
            confirmMenuSub.offsetPosY = (Screen.height - confirmMenuSub.boundingBoxHeight) / 2.0f;





        }
        if (confirmMenuSub != null)
        {
            confirmMenuSub.text = strConfirmMenuMessageForSub;
            confirmMenuSub.disabled = Global.runningForAllEvent==true || Global.IsGameComplete() ? true : false;

            confirmMenuSub.Disp();
        }
    }

    private void DispConfirmMenuForVoiceMode()
    {
        
    }

    /// <summary>
    /// Built once per showing. In shop mode the text is just messageId; otherwise the current magic
    /// points are appended on a new line, read when the dialog is built. OK is button 0 and No is
    /// button 1, both handled by SelectConfirmMenuForWasUsedItem.
    /// </summary>
    private void DispConfirmMenuForWasUsedItem()
    {
        if (!flgShowConfirmForWasUsedItem)
        {
            confirmMenuWasUsedItem = null;
            return;
        }

        if (confirmMenuWasUsedItem == null)
        {

            //背景大きさを決定
            float objWidth = ResList_Game.Path_Dialog_ItemWasUsed_w * ratioWidth;
            float objHeight = ResList_Game.Path_Dialog_ItemWasUsed_h * ratioHeight;


            // 各ボタンサイズ取得で後の座標として利用
            float button_w = ResList_Game.Path_Dialog_ItemWasUsed_SelBtn_w * ratioWidth;
            float button_h = ResList_Game.Path_Dialog_ItemWasUsed_SelBtn_h * ratioHeight;


            // 背景ボタン大きさと座標作成
            float bg_button_x = 0.0f * ratioWidth;
            float bg_button_y = objHeight + 0.0f * ratioHeight;


            // The frame is centred and raised by half a button height so the frame and its buttons
            // together sit in the middle.
            Rect objRect = new Rect((Screen.width - objWidth) / 2,
                                    (Screen.height - objHeight) / 2 - button_h * 1.0f / 2.0f,
                                     objWidth,
                                    objHeight );
            Rect bgButtonRect = new Rect(bg_button_x,
                                         bg_button_y,
                                         button_w,
                                         button_h);

            string text = string.Empty;
            if (mIsGoShop == true) {
				text = messageId;
			} else {
				text = messageId + ResList_Game.Message_Use_HavePoint+"\n"+Global.magicPoint;
			}
                               
            confirmMenuWasUsedItem = new ConfirmMenu(ResList_Game.Path_Dialog_ItemWasUsed,
                                                     objRect,
                                                     bgButtonRect,
                                                     true,
                                                     text);
            confirmMenuWasUsedItem.delegateFirstPushedFunc = FirstPushedForSelect;
            confirmMenuWasUsedItem.pushedCallBackFunc     = SelectConfirmMenuForWasUsedItem;
            confirmMenuWasUsedItem.scaleWidthForText      = ratioWidth;
            confirmMenuWasUsedItem.scaleHeightForText     = ratioHeight;
            confirmMenuWasUsedItem.offsetPosForWidth       = (objWidth/2.0f - button_w) / 2.0f;
            confirmMenuWasUsedItem.offsetPosForHeight      = -(objHeight/2.0f) + (objHeight/2.0f - button_h) / 2.0f;
			confirmMenuWasUsedItem.textOffsetPosition = new Vector2(0, -(objHeight / 4.0f)+30*ratioHeight);

			string sprNorm;
			string sprSel;
			string sprDis;

			sprNorm = ResList_Game.Path_Dialog_ItemWasUsed_SelBtn_Normal;
			sprSel = ResList_Game.Path_Dialog_ItemWasUsed_SelBtn_Select;
			sprDis = ResList_Game.Path_Dialog_ItemWasUsed_SelBtn_Disabled;
            confirmMenuWasUsedItem.AddButton(0, 
                                              sprNorm,
                                              sprSel,
                                              sprSel,
                                              sprDis,
                                              new Vector2(0f,0f),
                                              ResList_Game.Message_Dialog_ItemWasUsed_Ok);
            confirmMenuWasUsedItem.AddButton(1, 
                                              sprNorm,
                                              sprSel,
                                              sprSel,
                                              sprDis,
                                              new Vector2(confirmMenuWasUsedItem.offsetPosForWidth * 2.0f,0f),
                                              ResList_Game.Message_Dialog_ItemWasUsed_No);
        }
        if (confirmMenuWasUsedItem != null)
        {
            confirmMenuWasUsedItem.Disp();
        }
    }

    /// <summary>
    /// The base frame from resources is grown by the requested frame offsets, centred and raised by
    /// half a button, with one OK button. Example: the time server hint's (50, 50) enlarges the
    /// frame by 50 design pixels in each direction.
    /// </summary>
    private void DispConfirmMenuForHint2()
    {
        if (!flgShowConfirmForHint2)
        {
            confirmMenuHint2 = null;
            return;
        }

        // 小さい枠大きい枠サイズ調整
        if (confirmMenuHint2 == null)
        {

            //全メッセージの座標=========================================
            //表示文章選択
            //メッセージ座標に利用する変数群
            float objWidth = ResList_Game.Path_Dialog_Hint_General_w * ratioWidth;
            float objHeight = ResList_Game.Path_Dialog_Hint_General_h * ratioHeight;

            // 大きさ調整値も加算		    
            float objFrameSizeWidth = objWidth + vecSizeFrameOfsForHint2.x*ratioWidth;
            float objFrameSizeHeight = objHeight + vecSizeFrameOfsForHint2.y*ratioHeight;

            // 各ボタンサイズ取得で後の座標として利用
            float button_w = ResList_Game.Path_Dialog_Hint_General_SelBtn_w * ratioWidth;
            float button_h = ResList_Game.Path_Dialog_Hint_General_SelBtn_h * ratioHeight;

            // 背景ボタン大きさと座標作成
            // 大きさ調整値:背景選択ボタンの高さ調整
            float bg_button_x = 0f+ vecSizeButtonOfsForHint2.x*ratioWidth;
            float bg_button_y = objFrameSizeHeight + (0f + vecSizeButtonOfsForHint2.y) * ratioHeight;

            // ダイアログメッセージ表示枠矩形を作成
            Rect objRect = new Rect((Screen.width - objFrameSizeWidth) / 2,
                                    (Screen.height - objFrameSizeHeight) / 2  - button_h * 1.0f / 2.0f,
                                    objFrameSizeWidth,
                                    objFrameSizeHeight); 
            Rect bgButtonRect = new Rect(bg_button_x,
                                         bg_button_y,
                                         button_w,
                                         button_h);


            string message = strShowConfirmForHint2;


            confirmMenuHint2 = new ConfirmMenu(ResList_Game.Path_Dialog_Hint_General,
                                               objRect,
                                               bgButtonRect,
                                               false,
                                               message);
            confirmMenuHint2.delegateFirstPushedFunc = FirstPushedForCommon;
            confirmMenuHint2.pushedCallBackFunc     = SelectConfirmMenuForHint2;
            confirmMenuHint2.scaleWidthForText      = ratioWidth;
            confirmMenuHint2.scaleHeightForText     = ratioHeight;
            confirmMenuHint2.offsetPosForWidth       = (objFrameSizeWidth - button_w) / 2.0f;
            confirmMenuHint2.offsetPosForHeight      = -(objFrameSizeHeight/2.0f) + (objFrameSizeHeight/2.0f - button_h) / 2.0f;
            // The text offset adds a fixed 5 design pixels to the requested y offset.
            confirmMenuHint2.textOffsetPosition = new Vector2(vecPosTextOfsForHint2.x * ratioWidth, -(objFrameSizeHeight / 4.0f) + (5f+vecPosTextOfsForHint2.y) * ratioHeight);

			string sprNorm;
			string sprSel;
			string sprDis;

			sprNorm = ResList_Game.Path_Dialog_Hint_General_SelBtn_Normal;
			sprSel = ResList_Game.Path_Dialog_Hint_General_SelBtn_Select;
			sprDis = ResList_Game.Path_Dialog_Hint_General_SelBtn_Disabled;

            confirmMenuHint2.AddButton(0, 
                                        sprNorm,
                                        sprSel,
                                        sprSel,
                                        sprDis,
                                        new Vector2(0f, 0f),
                                        ResList_Game.Message_Dialog_Hint_General_Ok);
        }
        if (confirmMenuHint2 != null)
        {
            confirmMenuHint2.Disp();
        }

    }

    // 機能．ティップス版 初回ロードおすすめ確認メニュー表示
    private void DispConfirmMenuForTips()
    {

        // Built once per tip with its text from Global.GetFirstTips and a single OK button, then
        // centred. The tip is marked seen when the dialog is built, so it is not shown again even
        // if the game closes before OK is pressed.
        if (mTipsNumber < 0)
        {
            mConfirmMenuTips = null;
            return;
        }
        if (mConfirmMenuTips == null)
        {

            //背景大きさを決定
            float objWidth = ResList_Realization.Path_Realization_w * ratioWidth;
            float objHeight = ResList_Realization.Path_Realization_h * ratioHeight;


            // 各ボタンサイズ取得で後の座標として利用
            float button_w = ResList_Realization.Path_SelBtn_Select_w * ratioWidth;
            float button_h = ResList_Realization.Path_SelBtn_Select_h * ratioHeight;


            // 背景ボタン大きさと座標作成
            float bg_button_x = 0.0f * ratioWidth;
            float bg_button_y = objHeight + 0.0f * ratioHeight;

			float x = 0.0f;
			float y = 0.0f;
			Rect objRect = new Rect(x,
                                    y,
                                    objWidth,
                                    objHeight);
            Rect bgButtonRect = new Rect(bg_button_x,
                                         bg_button_y,
                                         button_w,
                                         button_h);

            string text = Global.GetFirstTips((GL_FIRST_TIPS)mTipsNumber);

            mConfirmMenuTips = new ConfirmMenu(ResList_Realization.Path_Realization,
                                              objRect,
                                              bgButtonRect,
                                              true,
                                              text);
			mConfirmMenuTips.pushedCallBackFunc     = SelectConfirmMenuForTips;
			mConfirmMenuTips.scaleWidthForText      = ratioWidth;
			mConfirmMenuTips.scaleHeightForText     = ratioHeight;
			mConfirmMenuTips.offsetPosForWidth       = (objWidth - button_w) / 2.0f;
			mConfirmMenuTips.offsetPosForHeight      = -(objHeight/2.0f) + (objHeight/2.0f - button_h) / 2.0f;
			mConfirmMenuTips.textOffsetPosition = new Vector2(0, -(objHeight / 4.0f)+30*ratioHeight);

			string sprNorm;
			string sprSel;

			sprNorm = ResList_Download.Path_SelBtn_Normal;
			sprSel = ResList_Download.Path_SelBtn_Select;
			mConfirmMenuTips.AddButton(0,
			                            sprNorm,
                                        sprSel,
                                        sprSel,
			                            sprNorm,
			                            (new Vector2(0f, 0f)),
                                        ResList_Realization.Message_Realization_Ok);
			mConfirmMenuTips.offsetPosX = (Screen.width - mConfirmMenuTips.boundingBoxWidth) / 2.0f;
			mConfirmMenuTips.offsetPosY = (Screen.height - mConfirmMenuTips.boundingBoxHeight) / 2.0f;
			Global.SetTipsListState (mTipsNumber, true);
        }
		if (mConfirmMenuTips != null)
        {

			mConfirmMenuTips.Disp();
        }
    }

    /// <summary>
    /// Computes the collection state once per menu opening, while valCollectionState is -2. State 0
    /// puts a "new" badge at the top-right corner of the given button that pulses: the phase grows
    /// 2 rad per second and alpha = cos(phase) * 0.5 + 0.5, one full cycle about 3.14 seconds.
    /// State 1 shows a static complete badge; -1 shows nothing and is not recomputed until the menu
    /// reopens.
    /// </summary>
    private void DispCollectionStateForStoryBoard(CustomButton button)
    {
        if (spriteCollectionStateForStoryBoard == null && valCollectionState == -2)
        {
            float width = 0.0f;
            float height = 0.0f;
            float offsetX = 0.0f;
            float offsetY = 0.0f;
            float resX = 0.0f;
            float resY = 0.0f;

            valRotForStoryBoard = 0.0f;
            valRotAddForStoryBoard = 0.0f;

            valCollectionState = GetCollectionState();
            if (valCollectionState == 0)
            {
				width = 54.0f * ratioWidth;
				height = 26.0f * ratioHeight;
                offsetX = 8.0f * ratioWidth;
                offsetY = -2.0f * ratioWidth;
				resX = button.rect.x + button.offsetPosX + button.rect.width - width + offsetX;
				resY = button.rect.y + button.offsetPosY + offsetY;

                spriteCollectionStateForStoryBoard = new Sprite("Texture/StoryBoard/03_story_new");
                spriteCollectionStateForStoryBoard.rect = new Rect(resX,
                                                     resY,
                                                     width,
                                                     height);
                spriteCollectionStateForStoryBoard.depth = 15110;
                valRotAddForStoryBoard = 2.0f;
            }
            else if (valCollectionState == 1)
            {
				width = 100.0f * ratioWidth;
				height = 26.0f * ratioHeight;
                offsetX = 8.0f * ratioWidth;
                offsetY = -2.0f * ratioWidth;
				resX = button.rect.x + button.offsetPosX + button.rect.width - width + offsetX;
				resY = button.rect.y + button.offsetPosY + offsetY;
                spriteCollectionStateForStoryBoard = new Sprite("Texture/StoryBoard/03_story_comp");
                spriteCollectionStateForStoryBoard.rect = new Rect(resX,
                                                     resY,
                                                     width,
                                                     height);
                spriteCollectionStateForStoryBoard.depth = 15110;
            }
        }
        if (spriteCollectionStateForStoryBoard != null)
        {
            if(valRotAddForStoryBoard>0.0f)
            {
                valRotForStoryBoard += valRotAddForStoryBoard * Time.deltaTime;
                if(valRotForStoryBoard>2.0f*Mathf.PI)
                {
                    valRotForStoryBoard -= 2.0f * Mathf.PI;
                }
                spriteCollectionStateForStoryBoard.alphaColor = Mathf.Cos(valRotForStoryBoard) * 0.5f + 0.5f;
            }
            spriteCollectionStateForStoryBoard.Disp();
        }
        
    }

    // 機能．コイン枚数表示
    private void DispCounter()
    {
        // Builds the coin counter in the top-left corner once and refreshes it from
        // Global.haveCoin each time it is drawn.
        if(haveCount==null)
        {
            haveCount = new HaveCount(new Rect (10*ratioWidth,10*ratioHeight,114*ratioWidth,112*ratioHeight));
        }
        if (haveCount != null)
        {
            haveCount.number = Global.haveCoin;
            haveCount.Disp();
        }
    }

	private void DispSutterButton() {
		// Builds the button centred near the bottom with the close texture when sutterMove is true
		// and the open texture otherwise; PushButtonForSutter drops it so the texture switches.
		if (sprSutter == null && Global.sutterMove) {
			float width = 240.0f * ratioWidth;
			float height = 84.0f * ratioHeight;
			float x = Screen.width/2-width/2f;
			float y = Screen.height-height-130f*ratioHeight;
			sprSutter = new Sprite("Texture/Common/Button/01op_close_n");
			sprSutter.rect = new Rect(x,y,width,height);
			sprSutter.scaleMode = ScaleMode.StretchToFill;
			sprSutter.pushedCallBackFunc = PushButtonForSutter;
		} else if(sprSutter == null && !Global.sutterMove){
			float width1 = 240.0f * ratioWidth;
			float height1 = 84.0f * ratioHeight;
			float x1 = Screen.width/2-width1/2f;
			float y1 = Screen.height-height1-130f*ratioHeight;
			sprSutter = new Sprite("Texture/Common/Button/01op_open_n");
			sprSutter.rect = new Rect(x1,y1,width1,height1);
			sprSutter.scaleMode = ScaleMode.StretchToFill;
			sprSutter.pushedCallBackFunc = PushButtonForSutter;
		}

		if (sprSutter != null) {
			sprSutter.Disp ();
			sprSutter.UpdatePush (sprSutter.rect);
		}
	}

    // 機能．メニューボタン表示
    private void DispMenuButton()
    {
        // Builds the menu button in the top-right corner once; its BACK hard key type ties the
        // device back key to PushButtonForMenu.
        if (buttonMenu == null)
        {
            string image;
            string select;
            float width;
            float height;
            float x;
            float y;

            image = "Texture/Common/Button/01menu_menu_n";
            select = "Texture/Common/Button/01menu_menu_f";
            width = 152.0f * ratioWidth;
            height = 96.0f * ratioHeight;
            x = Screen.width - width;
            y = 10.0f * ratioHeight;
            buttonMenu = new CustomButton(new Rect(x, y, width, height));
            buttonMenu.LoadRes(image, select, select, image);
            buttonMenu.pushedCallBackFunc = PushButtonForMenu;
            buttonMenu.hardKeyType = GL_HARD_KEY_TYPE.BACK;
        }
        if (buttonMenu != null)
        {
            buttonMenu.Disp();
        }
    }

    // 機能．アイテムボタン表示
    private void ItemDispButton()
    {
        // Two buttons with the same rect and texture are built; only one is drawn, chosen by
        // Global.buttonItem, and an action on it flips the flag so the other one is shown on the
        // next pass. Their push callbacks open or close the item panel.
        if (buttonItem == null)
        {
            string image;
            string select;
            float width;
            float height;
            float x;
            float y;

            image = "Texture/Common/Button/01menu_menu02close_n";
            select = "Texture/Common/Button/01menu_menu02close_f";
            width = 154.0f * ratioWidth;
            height = 126.0f * ratioHeight;
            x = Screen.width - width;
            y = 100.0f * ratioHeight;
            buttonItem = new CustomButton(new Rect(x, y, width, height));
            buttonItem.LoadRes(image, select, select, image);
            buttonItem.pushedCallBackFunc = PushButtonForItem;
            buttonItem.hardKeyType = GL_HARD_KEY_TYPE.NONE;
        }
        if (buttonItemEnd == null)
        {
            string image;
            string select;
            float width;
            float height;
            float x;
            float y;

            image = "Texture/Common/Button/01menu_menu02close_n";
            select = "Texture/Common/Button/01menu_menu02close_f";
            width = 154.0f * ratioWidth;
            height = 126.0f * ratioHeight;
            x = Screen.width - width;
            y = 100.0f * ratioHeight;
            buttonItemEnd = new CustomButton(new Rect(x, y, width, height));
            buttonItemEnd.LoadRes(image, select, select, image);
            buttonItemEnd.pushedCallBackFunc = PushButtonForItemEnd;
            buttonItemEnd.hardKeyType = GL_HARD_KEY_TYPE.NONE;
        }

        if (Global.buttonItem == false)
        {
            if (buttonItem != null)
            {
                buttonItem.Disp();

                if (buttonItem.IsAction(true) == true)
                {
                    Global.buttonItem = true;
                }

            }
        }
        else
        {
            if (buttonItemEnd != null)
            {
                buttonItemEnd.Disp();

                if (buttonItemEnd.IsAction(true) == true)
                {
                    Global.buttonItem = false;
                }

            }
        }
    }

    // 機能．マジックポイント表示
    private void DispMagicPoint()
    {
        // Creates the magic point counter below the item button on first use; ItemCountDelete
        // keeps its number in step afterwards.
        if (magicNumber == null)
        {
            float width = 210.0f * ratioWidth;
            float height = 46.0f * ratioHeight;

            float offsetX = 65*ratioWidth;
            float x = Screen.width - width + offsetX;
            float y = 170.0f * ratioHeight;
            magicNumber = new MagicNumber(new Rect(x,
                                                  y,
                                                  width,
                                                  height));
            magicNumber.number = Global.magicPoint;
        }
        if (magicNumber != null)
        {
            magicNumber.Disp();
        }
    }

    // 機能．アイテム使用ボタン群
    private void ItemUseButton()
    {
        // Closing the panel drops every list so it is rebuilt next time. Buttons 0 to 3 go down
        // the right edge and 4 to 8 down the left edge, each with a badge behind its cost digits.
        // Each pass records the index of any pushed button in selectId.
        if (Global.dispItemButton==false)
        {
            itemUseButton = null;
            arrayItemCountrBack = null;
            arrayItemCountr = null;
            arrayItemButton = null;
            return;
        }

        if (itemUseButton == null)
        {
            arrayItemButton = new ArrayList();

            if (arrayItemCountrBack == null)
            {
                arrayItemCountrBack = new ArrayList();
            }
            float width = 86 * ratioWidth;
            float height = 86 * ratioHeight;

            float x = Screen.width - width;
            float y = 330 * ratioHeight;
            float space = 10 * ratioHeight;

            for (int i = 0; i < 4; ++i)
            {
                string image = "Texture/Common/Button/" + "01menu_item_0"+(i+1)+"_n";
                string select = "Texture/Common/Button/" + "01menu_item_0" + (i + 1) + "_f";

                int equal;
                if (i == 0)
                {
                    equal = 2;
                }
                else
                {
                    equal = 1;
                }
                itemUseButton = new CustomButton(new Rect(x,
                                                          y + space + (height + space) * i*equal,
                                                          width,
                                                          height));
                itemUseButton.LoadRes(image, select, select, image);
                itemUseButton.pushedCallBackFunc = PushItemUseButton;
                itemUseButton.hardKeyType = GL_HARD_KEY_TYPE.NONE;
                arrayItemButton.Add(itemUseButton);

                float countX = x - 10 * ratioWidth;
                float countY = y - 15 * ratioHeight;

                Sprite sprite = new Sprite("Texture/Common/Button/01menu_item_badge");

                sprite.rect = new Rect(countX,
                                       countY + space + (height + space) * i,
                                       52 * ratioWidth,
                                       56 * ratioHeight);
                sprite.scaleMode = ScaleMode.StretchToFill;
                sprite.depth = 500;
                arrayItemCountrBack.Add(sprite);

            }


            for (int i = 4; i < 9; ++i)
            {
                string image = "Texture/Common/Button/" + "01menu_item_0" + (i + 1) + "_n";
                string select = "Texture/Common/Button/" + "01menu_item_0" + (i + 1) + "_f";

                
                // Left column rows use i - 5, so item 4 sits one row above y and item 8 three rows
                // below. With ratio 1, item 4 is at 330 + 10 - 96 = 244.
                itemUseButton = new CustomButton(new Rect(0,
                                                          y + space + (height + space) * (i - 5),
                                                          width,
                                                          height));
                itemUseButton.LoadRes(image, select, select, image);
                itemUseButton.pushedCallBackFunc = PushItemUseButton;
                itemUseButton.hardKeyType = GL_HARD_KEY_TYPE.NONE;
                arrayItemButton.Add(itemUseButton);

                float countX = width / 2 + 10 * ratioWidth;
                float countY = y - 15 * ratioHeight;

                Sprite sprite = new Sprite("Texture/Common/Button/01menu_item_badge");

                sprite.rect = new Rect(countX,
                                       countY + space + (height + space) * (i - 5),
                                       52 * ratioWidth,
                                       56 * ratioHeight);
                sprite.scaleMode = ScaleMode.StretchToFill;
                sprite.depth = 500;
                arrayItemCountrBack.Add(sprite);
            }
            
        }

        if (itemUseButton != null)
        {
            int i = 0;
            foreach (CustomButton button in arrayItemButton)
            {
                button.Disp();
                if (button.IsPush() == true)
                {
                    selectId = i;
                }
                ++i;
            }

            if (arrayItemCountrBack != null)
            {
                foreach (Sprite sprite in arrayItemCountrBack)
                {
                    sprite.Disp();

                }
            }
        }
    }

    // 機能．アイテム使用に必要なマジックポイント数表示
    private void UseMagicNum()
    {
        // Draws the ones digit of each item's cost as an image named by that digit; a cost of 25
        // gives the string "25" and the digit 5. Rows step 100 design pixels less 4 per row, in
        // the right column for items 0 to 3 and the left for 4 to 8, using the same i - 5 rows as
        // the buttons.
        if (Global.dispItemButton == false)
        {
            arrayItemCountr = null;
            return;
        }

        if (arrayItemCountr == null)
        {
            string[] str = new string[9];
            float width = 24 * ratioWidth;
            float height = 28 * ratioHeight;
            float x = Screen.width - 75 * ratioWidth;
            float y = 333 * ratioHeight;
            float space = 100 * ratioHeight;

            arrayItemCountr = new ArrayList();

            for (int i = 0; i < 4; i++)
            {
                int requireMagic = Global.ConsumptionMagicPoint((GL_ITEM_BUTTON)i);
                str[i] = requireMagic.ToString();
                string image = "Texture/Common/Number/" + "mp_number_" + int.Parse(str[i][str[i].Length - 1].ToString());
                Sprite sprite = new Sprite(image);

                sprite.rect = new Rect(x,
                                       y + space * i - i * 4 * ratioHeight,
                                       width,
                                       height);
                sprite.scaleMode = ScaleMode.StretchToFill;
                sprite.depth = 500;
                arrayItemCountr.Add(sprite);
            }

            for (int i = 4; i < 9; i++)
            {
                int requireMagic = Global.ConsumptionMagicPoint((GL_ITEM_BUTTON)i);
                str[i] = requireMagic.ToString();
                string image = "Texture/Common/Number/" + "mp_number_" + int.Parse(str[i][str[i].Length - 1].ToString());
                Sprite sprite = new Sprite(image);

                sprite.rect = new Rect(0 + 74 * ratioWidth,
                                       y + space * (i - 5) - (i - 5) * 4 * ratioHeight,
                                       width,
                                       height);
                sprite.scaleMode = ScaleMode.StretchToFill;
                sprite.depth = 500;
                arrayItemCountr.Add(sprite);
            }

            
        }

		if (arrayItemCountr != null)
		{
			foreach (Sprite sprite in arrayItemCountr)
			{
				sprite.Disp();
			}
		}
    }

    // 機能．アイテム使用に必要なマジックポイント数表示
    private void UseMagicNumSub()
    {
        // Draws the tens digit one digit width to the left of the ones digit; a one-digit cost
        // gives 0, so 7 shows as 0 and 7. Only the last two digits are read, so 125 shows 2 and 5.
        if (Global.dispItemButton == false)
        {
            arrayItemCountrSub = null;
            return;
        }

        if (arrayItemCountrSub == null)
        {
            string[] str = new string[9];
            float width = 24 * ratioWidth;
            float height = 28 * ratioHeight;
            float x = Screen.width - 68 * ratioWidth;
            float y = 333 * ratioHeight;
            float space = 100 * ratioHeight;

            arrayItemCountrSub = new ArrayList();

            for (int i = 0; i < 4; i++)
            {
                int requireMagic = Global.ConsumptionMagicPoint((GL_ITEM_BUTTON)i);
                str[i] = requireMagic.ToString();
                int count;
                if (str[i].Length == 1)
                {
                    count = 0;
                }
                else
                {
                    count = int.Parse(str[i][str[i].Length - 2].ToString());
                }
                string image = "Texture/Common/Number/" + "mp_number_" + count;
                Sprite sprite = new Sprite(image);

                sprite.rect = new Rect(x-width,
                                       y + space * i - i * 4 * ratioHeight,
                                       width,
                                       height);
                sprite.scaleMode = ScaleMode.StretchToFill;
                sprite.depth = 500;
                arrayItemCountrSub.Add(sprite);
            }

            for (int i = 4; i < 9; i++)
            {
                int requireMagic = Global.ConsumptionMagicPoint((GL_ITEM_BUTTON)i);
                str[i] = requireMagic.ToString();
                int count;
                if (str[i].Length == 1)
                {
                    count = 0;
                }
                else
                {
                    count = int.Parse(str[i][str[i].Length - 2].ToString());
                }
                string image = "Texture/Common/Number/" + "mp_number_" + count;
                Sprite sprite = new Sprite(image);

                sprite.rect = new Rect(0 + 80 * ratioWidth-width,
                                       y + space * (i - 5) - (i - 5) * 4 * ratioHeight,
                                       width,
                                       height);
                sprite.scaleMode = ScaleMode.StretchToFill;
                sprite.depth = 500;
                arrayItemCountrSub.Add(sprite);
            }


        }

        if (arrayItemCountrSub != null)
        {
            foreach (Sprite sprite in arrayItemCountrSub)
            {
                sprite.Disp();
            }
        }
    }

    /// <summary>
    /// The texture is chosen once, when the button is first built, from whether voice mode is
    /// enabled; it sits near the bottom-left corner.
    /// </summary>
    private void VoiceModeButton()
    {
        if (mVoiceMode == null)
        {
            string image;
            string select;

            if (VoiceMan.GetInstance().IsEnable())
            {
                image = "Texture/Common/Button/vq_charabtn_madoka";
                select = "Texture/Common/Button/vq_charabtn_madoka";
            }
            else
            {
                image = "Texture/Common/Button/vq_charabtn_none";
                select = "Texture/Common/Button/vq_charabtn_none";
            }

            float width = 80 * ratioWidth;
            float height = 88 * ratioHeight;

            float offsetX = 118*ratioHeight;
            float x = 0 + offsetX;
            float y = Screen.height - 210*ratioHeight;
            mVoiceMode = new CustomButton(new Rect(x, y, width, height));
            mVoiceMode.LoadRes(image, select, select, image);
            mVoiceMode.pushedCallBackFunc = PushVoiceMode;
            mVoiceMode.hardKeyType = GL_HARD_KEY_TYPE.NONE;
        }
        if (mVoiceMode != null)
        {
            mVoiceMode.Disp();
        }
    }

    // 機能．とりこみ速報表示
    private void RealizationButton()
    {
        // Bottom-left button; copying nowPush before Disp on each pass makes the overlay panel
        // follow a press and hold.
        if (mRealization == null)
        {

            string normal = "Texture/Common/Button/01main_mp_btn_n";
            string select = "Texture/Common/Button/01main_mp_btn_f";
            float width = 114f * ratioWidth;
            float height = 110f * ratioHeight;
            float x = 0f;
            float y = Screen.height - 230f * ratioHeight;
            mRealization = new CustomButton(new Rect(x,
                                                     y,
                                                     width,
                                                     height));
            mRealization.LoadRes(normal,
                                 select,
                                 select,
                                 normal);
            mRealization.pushedCallBackFunc            = PushRealization;
            mRealization.delegateFirstPushedFunc    = FirstPushedForMenu;
            mRealization.longPushedCallBackFunc        = LongPushRealization;
            mRealization.hardKeyType                = GL_HARD_KEY_TYPE.NONE;
        }
        if (mRealization != null)
        {
            mIsRealizationDisp = mRealization.nowPush;
            mRealization.Disp();
        }
    }

    // 機能．とりこみ速報表示
    private void RealizationStateDisp()
    {
        // Built while the realization button is held and the main menu is closed, centred
        // horizontally with its bottom 50 design pixels below the button's top, and dropped on
        // release.
        if (mIsRealizationDisp == false || flgShowConfirmForMain==true)
        {
            mSprRealizationState = null;
            return;
        }
        if (mSprRealizationState == null)
        {
            float width = 640f * ratioWidth;
            float height = 358f * ratioHeight;
            float x = Screen.width / 2 - width / 2.0f;
            float y = mRealization.rect.y - height + 50 * ratioHeight;
            mSprRealizationState = new Sprite("Texture/MainGame/MagicalPrise/mp_shortcut");
            mSprRealizationState.rect = new Rect(x,
                                                 y,
                                                 width,
                                                 height);
            mSprRealizationState.scaleMode = ScaleMode.StretchToFill;
        }
        if (mSprRealizationState != null)
        {
            mSprRealizationState.Disp();
        }
    }
    /// <summary>
    /// Builds 40 counters, four per special item type 50 to 59, each read from the JAPANESE save
    /// slot and centred on its bat sprite with a 3 pixel nudge. It indexes mSpBat in the same
    /// type-then-slot order SpBatDisp built it, so SpBatDisp must run first on the pass.
    /// </summary>
    private void RealizationItemCntDisp()
    {
        if (mIsRealizationDisp == false || flgShowConfirmForMain == true)
        {
            mSprSpItemCntList = null;
            return;
        }
        if (mSprSpItemCntList == null)
        {
            mSprSpItemCntList = new List<SpItemNumber>();
            float width = 30.0f * ratioWidth;
            float height = 22.0f * ratioHeight;
            int count = 0;
            for (int j = 0; j < 10; ++j)
            {
                for (int i = 0; i < 4; ++i)
                {
                    int getCount;
                    getCount = SaveManager.GetSpecialItemGetState(GL_LANGUAGE_TYPE.JAPANESE, (ITEM_OBJ_TYPE)(j + 50), i);
                    Sprite sprite;
                    sprite = mSpBat[count];
                    float x = sprite.rect.x+sprite.rect.width-sprite.rect.width*1/2.0f - width/2.0f+3*ratioWidth;
                    float y = sprite.rect.y+sprite.rect.height-sprite.rect.height*1/2.0f - height/2.0f+3*ratioWidth;
                    SpItemNumber itemNumber = new SpItemNumber(new Rect(x,
                                                      y,
                                                      width,
                                                      height),
                                             false,
                                             true);
                    itemNumber.number = getCount;
                    mSprSpItemCntList.Add(itemNumber);
                    count++;
                }
            }
        }
        if (mSprSpItemCntList != null)
        {
            foreach (SpItemNumber spItem in mSprSpItemCntList)
            {
                spItem.Disp();
            }
        }

    }
    // 機能．バトルドロップアイテム表示
    private void SpBatDisp()
    {
        // Lays out four sprites per special item type as a 2x2 block 205 design pixels below the
        // panel top: slots 0 and 1 on the top row 25 apart, 2 and 3 one sprite height below. The
        // next block starts 38 right of the last x; with ratio 1 the first block's columns are at
        // -295 and -270 from centre, the second's at -232 and -207.
        if (mIsRealizationDisp == false || flgShowConfirmForMain == true)
        {
            mSpBat = null;
            return;
        }
        if (mSpBat == null)
        {
            mSpBat = new List<Sprite>();
            float width = 32.0f * ratioWidth;
            float height = 30.0f * ratioHeight;
            float x = (Screen.width-width)/ 2;
            float y = mSprRealizationState.rect.y + 205 * ratioHeight;
            float offsetX = -295.0f * ratioWidth;
            float offsetY = 0.0f * ratioWidth;
            
            float frameX = offsetX; 
            for (int i = 0; i < 10; ++i)
            {
                for (int j = 0; j < 4; ++j)
                {
                    string bar = "Texture/Realization/" + "mp_bat_0" + j;
                    Sprite sprite = new Sprite(bar);

                    sprite.rect = new Rect(x + offsetX,
                                           y + offsetY,
                                           width,
                                           height);
                    sprite.scaleMode = ScaleMode.StretchToFill;
                    mSpBat.Add(sprite);
                    if (j == 0 || j == 2) 
                    {
                        offsetX += 25.0f * ratioWidth;
                    }
                    else if (j == 1)
                    {
                        offsetY += height;
                        offsetX = frameX;
                    }
                }
                offsetX += 38.0f * ratioWidth;
                frameX = offsetX;
                offsetY = 0.0f * ratioHeight;
            }
        }
        if (mSpBat != null)
        {
            foreach (Sprite sprite in mSpBat)
            {
                sprite.Disp();
            }
        }
    }
    // 機能．アイテムレベル表示
    private void SpLevelDisp()
    {
        // One level digit per special type, 263 design pixels below the panel top, with gaps
        // alternating 60 and 68; with ratio 1 the offsets from centre are -268, -208, -140, -80,
        // -12 and so on.
        if (mIsRealizationDisp == false || flgShowConfirmForMain == true)
        {
            mSprSpLevel = null;
            return;
        }
        if (mSprSpLevel == null)
        {
            mSprSpLevel = new List<Sprite>();
            float width = 22.0f * ratioWidth;
            float height = 34.0f * ratioHeight;
            float x = Screen.width / 2 - width/2.0f;
            float y = mSprRealizationState.rect.y + 263 * ratioHeight;
            float offsetX = -268.0f * ratioWidth;
            for (int i = 0; i < 10; ++i)
            {
                int level = Global.GetSpecialAbilityLevel((ITEM_OBJ_TYPE)(50 + i));
                string textureName = "Texture/Common/Number/" + "mp_level_no_" + level;
                Sprite sprite = new Sprite(textureName);
                sprite.rect = new Rect(x + offsetX,
                                       y,
                                       width,
                                       height);
                sprite.scaleMode = ScaleMode.StretchToFill;
                mSprSpLevel.Add(sprite);
                if (i % 2 == 0)
                {
                    offsetX += 60.0f * ratioWidth;
                }
                else
                {
                    offsetX += 68.0f * ratioWidth;
                }
            }
        }
        if (mSprSpLevel != null)
        {
            foreach (Sprite sprite in mSprSpLevel)
            {
                sprite.Disp();
            }
        }
    }

    // 機能．BGMボタン作成
    private void BGMButton()
    {
        // Exists only while the main menu is open. The texture is chosen from the sound setting
        // when the sprite is built, and it is placed 460 design pixels right and 15 down from the
        // BGM label at depth 100000, above the menu.
        if(flgShowConfirmForMain==false)
        {
            sptBGMButton = null;
            return;
        }

		string SprNorm = "Texture/Common/Button/01main_onoff_off";
		string SprSel = "Texture/Common/Button/01main_onoff_on";
		string SprDis;

        if (Global.enabledSoundForSetup == true)
        {
			SprDis = SprSel;
        }
        else
        {
			SprDis = SprNorm;
        }

		if (sptBGMButton == null)
		{
			sptBGMButton = new Sprite(SprDis);
			float width = 190f * ratioWidth;
			float height = 50f * ratioHeight;
			sptBGMButton.rect = new Rect(rectBGM.x + 460 * ratioWidth,
				rectBGM.y + 15f * ratioHeight, width,height);
			sptBGMButton.pushedCallBackFunc = PushBgmButton;
            sptBGMButton.scaleMode = ScaleMode.StretchToFill;
            sptBGMButton.depth = 100000;
		}
		if (sptBGMButton != null)
		{
			sptBGMButton.Disp ();
			sptBGMButton.UpdatePush(sptBGMButton.rect);
		}
    }
}
