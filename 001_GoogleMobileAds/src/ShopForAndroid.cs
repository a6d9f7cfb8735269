/*
 * Runs the Android in-app shop screen as a Unity immediate-mode GUI component: each OnGUI pass
 * clears the sprite renderer, draws the background, page arrows, footer buttons, item list, titles
 * and whichever confirmation dialogs their flags enable, then renders. A purchase starts from the
 * buy dialog, which locks input and asks the item shop to buy; results arrive either by polling
 * IabService in Update or through the public purchase event callbacks, and recvBoughtEvent funnels
 * them into one result dialog. Restore goes from the restore dialog through a short coroutine to
 * IabService.Verify, whose verify results credit the remove-ads item and end in FinishedRestore.
 * The dialog flags, flgBoughtDisp and enumProc are the shared state: each dialog is built lazily
 * while its flag is set and discarded when the flag clears. At start it randomly shows either an
 * icon ad or a rectangle ad, and hides the shown one once the remove-ads item is owned.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Ad;
using User;
using User.Iab;

using MiniJSON;
using GoogleMobileAds.Api;

public class ShopForAndroid : CommonObject {
    // リクエスト待ち時間
    private const float REQ_TIME = 10.0f;
    private const float REQ_RESTORE_TIME = 20.0f;

    private const int REQ_COUNT = 5;
    
    /// <summary>
    /// Compared against an incoming payload in recvBoughtEvent; a match is only logged and does not
    /// change how the result is handled.
    /// </summary>
    private const string PAYLOAD_TIMEOUT = "TIMEOUT";

	/// <summary>
	/// Four textures per footer button, in the order SetRightButton and SetLeftButton expect them:
	/// normal, highlight, select, disable.
	/// </summary>
	public Texture texBtnRightNormal;
	public Texture texBtnRightHighlight;
	public Texture texBtnRightSelect;
	public Texture texBtnRightDisable;

	public Texture texBtnLeftNormal;
	public Texture texBtnLeftHighlight;
	public Texture texBtnLeftSelect;
	public Texture texBtnLeftDisable;

	/// <summary>
	/// Sound effects played through Global.SePlayOneShot; a null clip is passed through as is.
	/// </summary>
	public AudioClip audioButtonPushed = null;
	public AudioClip audioButtonCancel = null;
	public AudioClip audioSlide = null;

	// フッターボタン
	private FooterButtons btnFooter;

	/// <summary>
	/// Declared but not touched anywhere in this class.
	/// </summary>
	private AdLIne adLine;

	private ItemShop itemShop;

    private Sprite sprTitle = null;
	private Sprite sprBG = null;

	/// <summary>
	/// Supplies every texture path, base size and message string used to lay out this screen; sizes
	/// are multiplied by ratioWidth or ratioHeight before use.
	/// </summary>
	private ResList_ShopForAndroid resList = new ResList_ShopForAndroid();

	/// <summary>
	/// One menu per dialog; each is null while its matching flgShowConfirmFor flag is false and is
	/// rebuilt on the first draw after the flag turns true.
	/// </summary>
	private ConfirmMenu confirmMenuBuy;
	private ConfirmMenu confirmMenuBought;
	private ConfirmMenu confirmMenuNotSupport;
	private ConfirmMenu confirmMenuBuying;
	private ConfirmMenu confirmMenuRestore;

	/// <summary>
	/// Visibility flags for the dialogs; CloseConfirmMenuForAll clears all six at once.
	/// </summary>
	private bool flgShowConfirmForBuy;
	private bool flgShowConfirmForBought;
	private bool flgShowConfirmForNotSupport;
	/// <summary>
	/// True from the moment the user confirms a purchase until the result arrives; while set,
	/// recvBoughtEvent accepts results and the item list and arrows stay locked.
	/// </summary>
	private bool flgBoughtDisp;
	private bool flgShowConfirmForBuying;
	private bool flgShowConfirmForRestore;

	/// <summary>
	/// Result type to show in the result dialog, cast from the int passed to
	/// ShowConfirmMenuForBought.
	/// </summary>
	private GL_BOUGHT_TYPE enumCurrentTypeForBought;
	/// <summary>
	/// Last result type handled by recvBoughtEvent during the current purchase; MAX means none yet,
	/// and a repeat of the same type is ignored.
	/// </summary>
	private GL_BOUGHT_TYPE enumLastCurrentTypeForBought = GL_BOUGHT_TYPE.MAX;

	private GL_ITEM_USE_TYPE enumCurrentItemUseTypeForBought;

	/// <summary>
	/// Which flow is running: BUY after the buy dialog, RESTORE after the restore dialog, IDLE once
	/// the result dialog has been built.
	/// </summary>
	private SHOP_PAYMENT_PROC enumProc;
	
	private ConfirmMenu confirmMenuBack;
    private bool flgShowConfirmForBack = false;
	
	private bool flgRecvPaymentItemList;
	
	private CustomButton btnArrowRight;
	private CustomButton btnArrowLeft;
	
	/// <summary>
	/// Page indicator built only by DispTenTenTen.
	/// </summary>
	private TenTenTen pageIndex;
	
	/// <summary>
	/// Timestamp string sent with the last purchase request as its developer payload.
	/// </summary>
	private string lastPayload;
	
	/// <summary>
	/// Optional timer; every path that ends a buy or restore resets it and sets it to null so it
	/// cannot fire afterwards.
	/// </summary>
	private Timer timebought;
    
    private bool marketNotSupport;
    
	/// <summary>
	/// Ad view ids returned by the plugin's show call; -1 until Start has shown the ads.
	/// </summary>
	private int mImobileId = -1;
	private int mImobileIconId = -1;
    
    private Sprite mWindow;
    private Sprite sprTitleBunde;
    
    /// <summary>
    /// Item index from the item shop, stored when the buy dialog opens and used to look up the
    /// item's name and count.
    /// </summary>
    private int mSelectIndex;

    private BannerView mBannerView;
    /// <summary>
    /// Chooses which single ad is visible: true shows the rectangle ad, false shows the icon ad.
    /// </summary>
    private bool mIsDispBannerAd = false;

	/// <summary>
	/// Resets the billing service before anything else so no result left over from an earlier
	/// screen is picked up by Update.
	/// </summary>
	void Start() {
		IabService.Init();
		IabService.ClearResult();

        marketNotSupport = false;
        
        if (marketNotSupport) {
            ShowConfirmMenuForNotSupport(0);
        }

		// Ads are set up only when they are not already hidden; DispAd and SceneChangeNotification
		// later hide whichever one this picked.
		if (!Global.hideAds) { 
			// ads flag
			int rand = UnityEngine.Random.Range(0, 2);
			// Random.Range with int arguments excludes the upper bound, so rand is 0 or 1 and each
			// ad kind is chosen about half the time.
			if (rand == 1) {
				mIsDispBannerAd = true;
			} else {
				mIsDispBannerAd = false;
			}

			// インクリビトデータ登録
			IMobileSdkAdsUnityPlugin.registerInline(ResList_Common.IMobile_PublisherId, ResList_Common.IMobile_MediaId, ResList_Common.IMobile_SoptId_Icon);

			// 広告の取得を開始
			IMobileSdkAdsUnityPlugin.start(ResList_Common.IMobile_SoptId_Icon);

			// 表示設定
			IMobileIconParams iconParam = new IMobileIconParams();
			// Icon row layout: four icons of size 47 with black titles and no shadow.
			iconParam.iconNumber = 4;	// アイコン横個数
			iconParam.iconSize = 47;	// アイコンサイズ
			iconParam.iconTitleFontColor = "#000000"; // テキスト色
			iconParam.iconTitleShadowEnable = false; // テキストシャドー

			// Screen size minus the ad's height gives the y at which the ad would sit flush with
			// the bottom of the screen.
			float iconHeight = IMobileAdExtension.getScreenSize(UnityEngine.Screen.height) - IMobileAdExtension.getAdHeight(IMobileSdkAdsUnityPlugin.AdType.Banner, iconParam);
			// The first assignment is overwritten right away; the second lifts the ad by 75 units
			// scaled by the screen height ratio and converted by GetDpi.
			int resultPosY = (int)iconHeight;
            resultPosY 
                =   (int)iconHeight
                -   AdBannerObserver.GetDpi(75.0f * Global.GetHeightOfScreenRatio());

			// パブリッシャーデータと重ならないようにYを指定して広告表示
			mImobileIconId = IMobileSdkAdsUnityPlugin.show(ResList_Common.IMobile_SoptId_Icon, 
			                                               IMobileSdkAdsUnityPlugin.AdType.Banner,
			                                               IMobileSdkAdsUnityPlugin.AdAlignPosition.Center,
			                                               resultPosY, 
			                                               iconParam);


			// インクリビトデータ登録
			IMobileSdkAdsUnityPlugin.registerInline(ResList_Common.IMobile_PublisherId, ResList_Common.IMobile_MediaId, ResList_Common.IMobile_SoptId_Banner);

			// 広告の取得を開始
			IMobileSdkAdsUnityPlugin.start(ResList_Common.IMobile_SoptId_Banner);

			// Same placement for the rectangle ad, which has no icon parameters, lifted by 80
			// scaled units instead.
			iconHeight = IMobileAdExtension.getScreenSize(UnityEngine.Screen.height) - IMobileAdExtension.getAdHeight(IMobileSdkAdsUnityPlugin.AdType.Rectangle, null);
			int resultPosY2 = (int)iconHeight - 
                AdBannerObserver.GetDpi(80.0f * Global.GetHeightOfScreenRatio());

			// パブリッシャーデータと重ならないようにYを指定して広告表示
			mImobileId = IMobileSdkAdsUnityPlugin.show(ResList_Common.IMobile_SoptId_Banner, 
			                                           IMobileSdkAdsUnityPlugin.AdType.Rectangle,
			                                           IMobileSdkAdsUnityPlugin.AdAlignPosition.Center,
			                                           resultPosY2, null);

			// 一時的に非表示にしておく
			if (!mIsDispBannerAd) {
				// Both ads are shown and loaded, then one is made invisible, so only the ad chosen
				// by mIsDispBannerAd is on screen.
				IMobileSdkAdsUnityPlugin.setVisibility(mImobileIconId, true);
				IMobileSdkAdsUnityPlugin.setVisibility(mImobileId, false);
			} else {
				IMobileSdkAdsUnityPlugin.setVisibility(mImobileIconId, false);
				IMobileSdkAdsUnityPlugin.setVisibility(mImobileId, true);
			}
        } 
	}
    
    void imobileSdkAdsSpotDidFail(string value) {
        mImobileFail = true;
    }

	/// <summary>
	/// Polls the billing service once per frame and turns its result into a buy or restore outcome;
	/// ClearResult runs before each handler so the same result is not handled again on the next
	/// frame.
	/// </summary>
	void Update() {
		IabService.IabUpdate();
		
		// debugResult and debugStatus only mirror the service's last result and state; nothing
		// else reads them.
		if (debugResult != (int)IabService.GetResult()) {
			debugResult = (int)IabService.GetResult();
		}
		
		// Ordinary purchase results go through recvBoughtEvent, which drops them unless a purchase
		// is in progress.
		if (IabService.GetResult() == IabService.IAP_RESULT.IAP_RESULT_OK) {
			IabService.ClearResult();
            recvBoughtEvent(GL_BOUGHT_TYPE.SUCCESS, string.Empty);
		}
		else if (IabService.GetResult() == IabService.IAP_RESULT.IAP_RESULT_ERROR) {
			IabService.ClearResult();
            recvBoughtEvent(GL_BOUGHT_TYPE.FAILED, string.Empty);
		}
		else if (IabService.GetResult() == IabService.IAP_RESULT.IAP_RESULT_CANCEL) {
			IabService.ClearResult();
            recvBoughtEvent(GL_BOUGHT_TYPE.CANCEL, string.Empty);
		}
        else if (IabService.GetResult() == IabService.IAP_RESULT.IAP_RESULT_VERIFY_EXIST) {
			IabService.ClearResult();
            
            string productId = "jp.co.talbelia.magicalcoin.bunner_del0001";
            
            recvRestoreEvent(productId);
            
            FinishedRestore(GL_BOUGHT_TYPE.SUCCESS);
		}
        else if (IabService.GetResult() == IabService.IAP_RESULT.IAP_RESULT_VERIFY_NONE) {
			IabService.ClearResult();
            
            FinishedRestore(GL_BOUGHT_TYPE.SUCCESS);
		}
        else if (IabService.GetResult() == IabService.IAP_RESULT.IAP_RESULT_VERIFY_ERROR) {
			IabService.ClearResult();
            
            FinishedRestore(GL_BOUGHT_TYPE.FAILED);
		}

		if (debugStatus != (int)IabService.GetState()) {
			debugStatus = (int)IabService.GetState();
		}
		
	}
	
    int debugStatus;
    int debugResult;
    
    void OnApplicationFocus(bool focus) {
		Debug.Log("######--------------OnApplicationFocus:" + focus);
        
        // When the app regains focus while a purchase is in progress, the buying dialog is shown
        // again so input stays blocked until the result arrives.
        if (flgBoughtDisp && focus) {
            flgShowConfirmForBuying = true;
        }
    }

	void OnApplicationPause(bool pause) {
        Debug.Log("######--------------OnApplicationPause" + pause);

        if (!pause && Global.pushLock) {
            return;
        }
	}

	void OnApplicationQuit() {
		Debug.Log ("######--------------OnApplicationQuit");
	}

    /// <summary>
    /// Draws the whole screen every GUI pass. Sprites are queued between SpriteRender.Clear and
    /// SpriteRender.Render, and the dialogs are queued after the list and titles; the timer is
    /// updated once per pass, so its timeout is checked at GUI frequency.
    /// </summary>
    void OnGUI() {
        if (Global.IsInit(true)) {
            Global.SetupForInit();
        }

		// On the pass where IsInit(true) reports true, memory is collected, shared screen ratios
		// and fonts are set, and the item list is allowed to build.
		if (IsInit(true)) {
            GC_Memory();
            
            SetScreenRatioForShare();
            SetFontForShare();

            flgRecvPaymentItemList = true;
		}
		
        SpriteRender.Clear();
		
		DispBG();
        
        DispWindow();
		
		DispArrow();
		
		DispFooterButtons();

		DispItemList();

        DispTitleBunde();

		DispTitle();

		DispConfirmMenuForBuy();
		DispConfirmMenuForBought();
		DispConfirmMenuForNotSupport();
		DispConfirmMenuForBack();
		DispConfirmMenuForBuying();
		DispConfirmMenuForRestore();
		
		DispAd();

        if (timebought != null) {
            timebought.Update();
        }

        SpriteRender.Render();
    }
	
	/// <summary>
	/// Built on the first call only; later calls just draw. The background uses the reverse screen
	/// ratios and is centred: for a width of 1080 and w of 1000, x is (1080 - 1000) / 2 = 40.
	/// </summary>
	private void DispBG() {
        if (sprBG == null) {
            float fRatioWidth = Global.GetWidthOfScreenRatioRev();
            float fRatioHeight = Global.GetHeightOfScreenRatioRev();
        
            float w = resList.Path_Bg_w * fRatioWidth;
            float h = resList.Path_Bg_h * fRatioHeight;
            
            sprBG = new Sprite(resList.Path_Bg);
            sprBG.rect = new Rect((Screen.width - w) / 2.0f, (Screen.height - h) / 2.0f, w, h);
            sprBG.scaleMode = ScaleMode.StretchToFill;
        }
        
        if (sprBG != null) {
            sprBG.Disp();
        }
	}

    /// <summary>
    /// The footer is built lazily; the left button is bound to the hardware back key, and both play
    /// the common press sound on first push.
    /// </summary>
    private void DispFooterButtons() {
        if (btnFooter == null) {
            btnFooter = new FooterButtons();
            btnFooter.SetLeftButton(texBtnLeftNormal, texBtnLeftHighlight, texBtnLeftSelect, texBtnLeftDisable, string.Empty);
            btnFooter.btnLeft.hardKeyType = GL_HARD_KEY_TYPE.BACK;
            btnFooter.btnLeft.delegateFirstPushedFunc = FirstPushedForCommon;
            
            btnFooter.SetRightButton(texBtnRightNormal, texBtnRightHighlight, texBtnRightSelect, texBtnRightDisable, string.Empty);
            
            btnFooter.btnRight.delegateFirstPushedFunc = FirstPushedForCommon;
            btnFooter.btnRight.animeFinenessForAlpha = 20.0f;
            btnFooter.alphaColor = 0.0f;
        }
        
        if (btnFooter != null) {
            btnFooter.selectLocked = Global.showLoading || flgBoughtDisp ? true : false;
			btnFooter.selectLocked = false;

            btnFooter.Disp();
            
            // Back closes every other dialog first. Since flgShowConfirmForBuying was just
            // cleared, the test only checks the back dialog: it opens when closed and closes when
            // open.
            if (btnFooter.btnLeft.IsAction(true)) {
                flgShowConfirmForBuy = false;
                flgShowConfirmForBought = false;
                flgShowConfirmForNotSupport = false;
                flgShowConfirmForRestore = false;
                flgShowConfirmForBuying = false;
                
                if (!flgShowConfirmForBuying && !flgShowConfirmForBack) {
                    ShowConfirmForBack();
                }
                else {
                    flgShowConfirmForBack = false;
                }
            }
            
            // The right button toggles the restore dialog the same way after closing the other
            // dialogs.
            if (btnFooter.btnRight.IsAction(true)) {
                flgShowConfirmForBuy = false;
                flgShowConfirmForBought = false;
                flgShowConfirmForNotSupport = false;
                flgShowConfirmForBuying = false;
                flgShowConfirmForBack = false;
                
                if (!flgShowConfirmForRestore) {
                    ShowConfirmMenuForRestore();
                }
                else {
                    flgShowConfirmForRestore = false;
                }
            }
        }
    }

	/// <summary>
	/// Runs every frame, but the hideAds test makes the body run once: when the remove-ads item
	/// count becomes positive, the ad that Start left visible is hidden and the plugin is stopped.
	/// </summary>
	private void DispAd() {
		if (!Global.hideAds && SaveManager.GetItemCount(GL_ITEM_TYPE.REMOVE_ADS) > 0) {
			Global.hideAds = true;
            
            // 全ての広告を非表示
			if (!mIsDispBannerAd) {
				IMobileSdkAdsUnityPlugin.setVisibility(mImobileIconId, false);
				IMobileSdkAdsUnityPlugin.stop();
			} else {
				IMobileSdkAdsUnityPlugin.setVisibility(mImobileId, false);
				IMobileSdkAdsUnityPlugin.stop();
			}
		}
	}

	/// <summary>
	/// Nothing is drawn until OnGUI has set flgRecvPaymentItemList on its init pass.
	/// </summary>
	private void DispItemList() {
		if (!flgRecvPaymentItemList) {
			return;
		}
		
		// The shop is built once and wired to this class: a press opens the buy dialog, a finished
		// purchase opens the result dialog, and page changes play the slide sound.
		if (itemShop == null) {
			itemShop = new ItemShop();
            itemShop.pushedCallBackFunc = 
                new CallBackFunc(ShowConfirmMenuForBuy);
            itemShop.boughtCallBackFunc = 
                new ItemShop.CallBackFuncEx(ShowConfirmMenuForBought);
            itemShop.delegateFirstPushedFunc = 
                FirstPushedForSelectItem;
			itemShop.delegatePageChangeFunc = 
				new CallBackFunc(AudioPlaySeForSlide);
                
            itemShop.animeFineness = REQ_TIME;
            itemShop.Setup();
			// Opens on the page stored in Global.defaultPageForShop.
			itemShop.selectPage = Global.defaultPageForShop;

			registBoughtEventForAndroid();
		}
		
		if (itemShop != null) {
            // The list ignores input while any dialog is open, a purchase is pending, or the
            // market is flagged as unsupported.
            itemShop.selectLocked = 
				flgShowConfirmForBought ||
				flgShowConfirmForBuy ||
				flgShowConfirmForNotSupport ||
				flgShowConfirmForBack ||
				flgShowConfirmForRestore ||
				flgBoughtDisp ||
				marketNotSupport ||
				flgShowConfirmForBuying
				? true : false;
			
			itemShop.Disp();
		}
	}
    
    /// <summary>
    /// Title band sized from a 586 by 146 base and pinned to the top edge. Screen.width / 2 is
    /// integer division, so a width of 1081 centres on 540.
    /// </summary>
    private void DispTitleBunde() {
        if (sprTitleBunde == null) {
            float w = 586.0f * ratioWidth;
            float h = 146.0f * ratioHeight;
            float x = Screen.width / 2 - w / 2.0f;
            float y = 0.0f;
            
            sprTitleBunde = new Sprite("Texture/Shop/03shop_title_long");
            sprTitleBunde.rect = new Rect(x, y, w, h);
            sprTitleBunde.scaleMode = ScaleMode.StretchToFill;
        }
        
        if (sprTitleBunde != null) {
            sprTitleBunde.Disp();
        }
    }
    
	/// <summary>
	/// Title image sits 30 scaled units below the top and is centred horizontally the same way as
	/// the title band.
	/// </summary>
	private void DispTitle() {
        if (sprTitle == null) {
            float w = resList.Path_Title_w * ratioWidth;
            float h = resList.Path_Title_h * ratioHeight;
            float y = 30.0f * ratioHeight;
            float x = Screen.width / 2 - w / 2.0f;
            
            sprTitle = new Sprite(resList.Path_Title);
            sprTitle.rect = new Rect(x, y, w, h);
            sprTitle.scaleMode = ScaleMode.StretchToFill;
        }
        
        if (sprTitle != null) {
            sprTitle.Disp();
        }
	}

    /// <summary>
    /// Shop window sized from a 640 by 628 base and centred on both axes: with ratios of 1.5 on
    /// 1080 by 1920, w is 960, h is 942, x is 60 and y is 489.
    /// </summary>
    private void DispWindow() {
        if (mWindow == null) {
            float w = 640.0f * ratioWidth;
            float h = 628.0f * ratioHeight;
            float x = Screen.width / 2 - w / 2.0f;
            float y = Screen.height / 2 - h / 2.0f;
            
            mWindow = new Sprite("Texture/Shop/03shop_bg");
            mWindow.rect = new Rect(x, y, w, h);
            mWindow.scaleMode = ScaleMode.StretchToFill;
        }
        
        if (mWindow != null) {
            mWindow.Disp();
        }
    }
    
	/// <summary>
	/// Called by the item shop with the pressed item's index; the index is kept for
	/// DispConfirmMenuForBuy, which looks up the item's text.
	/// </summary>
	private void ShowConfirmMenuForBuy(int index) {
		flgShowConfirmForBuy = true;
        mSelectIndex = index;
        
        // A menu still alive from an earlier open is unlocked so its buttons work again.
        if (confirmMenuBuy != null) {
            confirmMenuBuy.selectLocked = false;
        }
	}
	
	/// <summary>
	/// Clearing the flag drops the menu, so each reopening rebuilds it with the newly selected
	/// item's name.
	/// </summary>
	private void DispConfirmMenuForBuy() {
		if (!flgShowConfirmForBuy) {
			confirmMenuBuy = null;
			return;
		}
		
		if (confirmMenuBuy == null) {
			float w = resList.Path_Confirm_Buy_w * ratioWidth;
			float h = resList.Path_Confirm_Buy_h * ratioHeight;
			float msgW = resList.Path_Confirm_Buy_SelBtn_Select_w * ratioWidth;
			float msgH = resList.Path_Confirm_Buy_SelBtn_Select_h * ratioHeight;
			float yesW = 0.0f * ratioWidth;
			float yesH = h + 0.0f * ratioHeight;
			float x = (Screen.width - w) / 2.0f;
			// The dialog is centred, then raised by half a button height: with a screen height of
			// 1920, h of 400 and msgH of 100, y is 760 - 50 = 710.
			float y = (Screen.height - h) / 2.0f - msgH * 1.0f / 2.0f;
			Rect rect = new Rect(x, y, w, h);
			Rect yesRect = new Rect(yesW, yesH, msgW, msgH);
		
            // itemInfoId must hold an integer string that maps onto GL_ITEM_TYPE; int.Parse throws
            // otherwise.
            Hashtable ht = ItemShopListInfo.GetInfo(mSelectIndex);
            string itemId = ht["itemInfoId"] as string;
            string cnt = ht["cnt"] as string;

            GL_ITEM_TYPE type = (GL_ITEM_TYPE) int.Parse(itemId);
            // Remove-ads is a single item, so its count is left out and only the name is shown.
            if (type == GL_ITEM_TYPE.REMOVE_ADS) {
                cnt = string.Empty;
            }
            
            string message = "\n\n" + ItemManager.GetItemName(type) + cnt;

			message += resList.Message_Confirm_Buy;
            
			confirmMenuBuy = new ConfirmMenu(resList.Path_Confirm_Buy, rect, yesRect, true, message, null);
			confirmMenuBuy.delegateFirstPushedFunc = FirstPushedForSelect;
			confirmMenuBuy.pushedCallBackFunc = SelectConfirmMenuForBuy;
			confirmMenuBuy.scaleWidthForText = ratioWidth;
			confirmMenuBuy.scaleHeightForText = ratioHeight;
			// (w / 2 - msgW) / 2 centres a button inside one half of the dialog: w 400 and msgW
			// 150 give 25. The cancel button is shifted by twice that, 50.
			confirmMenuBuy.offsetPosForWidth = (w / 2.0f - msgW) / 2.0f;
			// Places the buttons in the lower half: with h 400 and msgH 100 this is -200 + 50 =
			// -150.
			confirmMenuBuy.offsetPosForHeight = -(h / 2.0f) + (h / 2.0f - msgH) / 2.0f;
            confirmMenuBuy.textOffsetPosition = new Vector2(0.0f, -(h / 4.0f) + 30.0f * ratioHeight);
			
			string btnNormal = resList.Path_Confirm_Buy_SelBtn_Normal;
			string btnSelect = resList.Path_Confirm_Buy_SelBtn_Select;
			confirmMenuBuy.AddButton(0, btnNormal, btnSelect, btnSelect, btnNormal,
					new Vector2(0.0f, 0.0f),
					resList.Message_Confirm_Buy_Ok);
			confirmMenuBuy.AddButton(1, btnNormal, btnSelect, btnSelect, btnNormal,
					new Vector2(confirmMenuBuy.offsetPosForWidth * 2.0f, 0.0f),
					resList.Message_Confirm_Buy_Cancel);
		}
		
		if (confirmMenuBuy != null) {
			confirmMenuBuy.Disp();
		}
	}
	
	/// <summary>
	/// The menu is locked before anything else so a second press cannot start another purchase;
	/// only index 0, the first button, buys.
	/// </summary>
	private void SelectConfirmMenuForBuy(int index) {
		flgShowConfirmForBuy = false;
        
        confirmMenuBuy.selectLocked = true;

		if (index == 0) { // Yesボタンが押された
			// Sets the in-progress state that recvBoughtEvent requires, and resets the last result
			// type so the first result of this purchase is accepted.
			flgBoughtDisp = true;
            Global.pushLock = true;
			
			enumProc = SHOP_PAYMENT_PROC.BUY;
			enumLastCurrentTypeForBought = GL_BOUGHT_TYPE.MAX;
			
            DateTime dt = DateTime.Now;
			// The payload is the current local time to the millisecond, 17 digits, passed to
			// BuyCurrentItem.
			lastPayload = dt.ToString("yyyyMMddHHmmssfff");
            
            itemShop.BuyCurrentItem(lastPayload);
		}
	}
	
	/// <summary>
	/// Entry point for every result dialog, wired as the item shop's bought callback and also
	/// called by restore and offline paths. It ends the in-progress state, unlocks input and hides
	/// the buying dialog before showing the result.
	/// </summary>
	private void ShowConfirmMenuForBought(int index, GL_ITEM_USE_TYPE useType = GL_ITEM_USE_TYPE.CONSUMABLE) {
		enumCurrentTypeForBought = (GL_BOUGHT_TYPE) index;
		enumCurrentItemUseTypeForBought = useType;
        
		flgBoughtDisp = false;
		enumLastCurrentTypeForBought = GL_BOUGHT_TYPE.MAX;
		flgShowConfirmForBuying = false;
        Global.pushLock = false;

		flgShowConfirmForBought = true;
        
        Debug.Log("-------------ShowConfirmMenuForBought: " + enumCurrentTypeForBought + " useItem:" + enumCurrentItemUseTypeForBought);
	}
	
	/// <summary>
	/// The message is chosen by result type: CANCEL, OFFLINE, SUCCESS and RETRY have their own
	/// text, and every other type, FAILED included, uses the timeout text.
	/// </summary>
	private void DispConfirmMenuForBought() {
		if (!flgShowConfirmForBought) {
			confirmMenuBought = null;
			return;
		}
		
		if (confirmMenuBought == null) {
			// Read before enumProc is reset at the end of this block, so the wording says restore
			// or purchase as the flow was at build time.
			string switchMessage = enumProc == SHOP_PAYMENT_PROC.RESTORE ? resList.Message_Result_Switch_Restore : resList.Message_Result_Switch_Buy;
			
			string message = string.Empty;
            
            string miniLabel = string.Empty;

            switch (enumCurrentTypeForBought) {
            case GL_BOUGHT_TYPE.CANCEL:
                message = resList.Message_Result_Cancel;
                break;
            case GL_BOUGHT_TYPE.OFFLINE:
                message = resList.Message_Result_Offline_Start + switchMessage + resList.Message_Result_Offline_End;
                break;
			case GL_BOUGHT_TYPE.SUCCESS: {
				if (enumCurrentItemUseTypeForBought == GL_ITEM_USE_TYPE.CONSUMABLE) {
					message = resList.Message_Result_Success_Start_C + switchMessage + resList.Message_Result_Success_End_C;
                    // For consumables the note depends on the type last stored by
                    // SaveManager.SetItemType: coins get the coin note, anything else the general
                    // note.
                    if (SaveManager.GetItemType() == GL_ITEM_TYPE.ADD_COIN) {
                        miniLabel = resList.Message_Result_Success_Coin_C;
                    }
                    else {
                        miniLabel = resList.Message_Result_Success_Note_C;
                    }
				}
				else {
					message = resList.Message_Result_Success_Start_NC + switchMessage + resList.Message_Result_Success_End_NC;
					miniLabel = resList.Message_Result_Success_Note_NC;
				}
				break;
            }
            case GL_BOUGHT_TYPE.RETRY: {
				message = resList.Message_Result_ReTry_Title;
				miniLabel = resList.Message_Result_ReTry_Note;
				break;
            }
            default:
                message = resList.Message_Result_Timeout_Start + switchMessage + resList.Message_Result_Timeout_End;
                break;
			}
            
			Rect rect;
			Rect yesRect;
            
            // SUCCESS and RETRY use the success frame; every other result uses the not-success
            // frame. Both have a single OK button centred by (w - msgW) / 2.
            switch (enumCurrentTypeForBought) {
            case GL_BOUGHT_TYPE.SUCCESS:
            case GL_BOUGHT_TYPE.RETRY: {
                float w = resList.Path_Result_Success_w * ratioWidth;
                float h = resList.Path_Result_Success_h * ratioHeight;
                float msgW = resList.Path_Result_Success_SelBtn_w * ratioWidth;
                float msgH = resList.Path_Result_Success_SelBtn_h * ratioHeight;
                float yesW = 0.0f * ratioWidth;
                float yesH = h + 0.0f * ratioHeight;
                float x = (Screen.width - w) / 2.0f;
                float y = (Screen.height - h) / 2.0f - msgH * 1.0f / 2.0f;
                rect = new Rect(x, y, w, h);
                yesRect = new Rect(yesW, yesH, msgW, msgH);
                
                string addMessage = message + miniLabel;
                
                confirmMenuBought 
                    = new ConfirmMenu(resList.Path_Result_Success, rect, yesRect, false, addMessage, null);
                confirmMenuBought.delegateFirstPushedFunc = FirstPushedForSelect;
                confirmMenuBought.pushedCallBackFunc = SelectConfirmMenuForBought;
                confirmMenuBought.scaleWidthForText = ratioWidth;
                confirmMenuBought.scaleHeightForText = ratioHeight;
                confirmMenuBought.offsetPosForWidth = (w - msgW) / 2.0f;
                confirmMenuBought.offsetPosForHeight = -(h / 2.0f) + (h / 2.0f - msgH) / 2.0f;
                confirmMenuBought.textOffsetPosition = new Vector2(0.0f, -(h / 4.0f) + 30.0f * ratioHeight);
                
                string btnNormal = resList.Path_Result_Success_SelBtn_Normal;
                string btnSelect = resList.Path_Result_Success_SelBtn_Select;
                confirmMenuBought.AddButton(0, btnNormal, btnSelect, btnSelect, btnNormal,
                        new Vector2(0.0f, 0.0f),
                        resList.Message_Result_Success_Btn_Ok);
                break;
            }
            default: {
                float w = resList.Path_Result_NotSuccess_w * ratioWidth;
                float h = resList.Path_Result_NotSuccess_h * ratioHeight;
                float msgW = resList.Path_Result_NotSuccess_SelBtn_w * ratioWidth;
                float msgH = resList.Path_Result_NotSuccess_SelBtn_h * ratioHeight;
                float yesW = 0.0f * ratioWidth;
                float yesH = h + 0.0f * ratioHeight;
                float x = (Screen.width - w) / 2.0f;
                float y = (Screen.height - h) / 2.0f - msgH * 1.0f / 2.0f;
                rect = new Rect(x, y, w, h);
                yesRect = new Rect(yesW, yesH, msgW, msgH);
                
                string addMessage = message + miniLabel;
                
                confirmMenuBought 
                    = new ConfirmMenu(resList.Path_Result_NotSuccess, rect, yesRect, false, addMessage, null);
                confirmMenuBought.delegateFirstPushedFunc = FirstPushedForSelect;
                confirmMenuBought.pushedCallBackFunc = SelectConfirmMenuForBought;
                confirmMenuBought.scaleWidthForText = ratioWidth;
                confirmMenuBought.scaleHeightForText = ratioHeight;
                confirmMenuBought.offsetPosForWidth = (w - msgW) / 2.0f;
                confirmMenuBought.offsetPosForHeight = -(h / 2.0f) + (h / 2.0f - msgH) / 2.0f;
                confirmMenuBought.textOffsetPosition = new Vector2(0.0f, -(h / 4.0f) + 30.0f * ratioHeight);
                
                string btnNormal = resList.Path_Result_NotSuccess_SelBtn_Normal;
                string btnSelect = resList.Path_Result_NotSuccess_SelBtn_Select;
                confirmMenuBought.AddButton(0, btnNormal, btnSelect, btnSelect, btnNormal,
                        new Vector2(0.0f, 0.0f),
                        resList.Message_Result_NotSuccess_Btn_Ok);
                break;
            }
            }
			
			// Building the result dialog ends the flow; a later FinishedRestore call then returns
			// early because enumProc is no longer RESTORE.
			enumProc = SHOP_PAYMENT_PROC.IDLE;
		}
		
		if (confirmMenuBought != null) {
			confirmMenuBought.Disp();
		}
	}
	
	/// <summary>
	/// Closing the result refreshes the item shop so any new purchase is reflected in the list.
	/// </summary>
	private void SelectConfirmMenuForBought(int index) {
		flgShowConfirmForBought = false;
        
        if (itemShop != null) {
            itemShop.Update();
        }
        
        confirmMenuBought = null;
	}

    private void FirstPushedForCommon(int index) {
        Global.SePlayOneShot("AudioSe", audioButtonPushed, false, 1.0f);
    }

	/// <summary>
	/// Button 0 is the accept button and gets the press sound; any other index gets the cancel
	/// sound.
	/// </summary>
	private void FirstPushedForSelect(int index) {
        if (index == 0) {
            Global.SePlayOneShot("AudioSe", audioButtonPushed, false, 1.0f);
        }
        else {
            Global.SePlayOneShot("AudioSe", audioButtonCancel, false, 1.0f);
        }
	}

    private void FirstPushedForSelectItem(int index) {
        Global.SePlayOneShot("AudioSe", audioButtonPushed, false, 1.0f);
    }
	
	private void ShowConfirmMenuForNotSupport(int index) {
		flgShowConfirmForNotSupport = true;
	}
	
	/// <summary>
	/// Same lazy build and centring as the buy dialog, with one OK button centred by (w - msgW) /
	/// 2.
	/// </summary>
	private void DispConfirmMenuForNotSupport() {
		if (!flgShowConfirmForNotSupport) {
			confirmMenuNotSupport = null;
			return;
		}
		
		if (confirmMenuNotSupport == null) {
			float w = resList.Path_MarketUp_w * ratioWidth;
			float h = resList.Path_MarketUp_h * ratioHeight;
			float msgW = resList.Path_MarketUp_SelBtn_w * ratioWidth;
			float msgH = resList.Path_MarketUp_SelBtn_h * ratioHeight;
			float yesW = 0.0f * ratioWidth;
			float yesH = h + 0.0f * ratioHeight;
			float x = (Screen.width - w) / 2.0f;
			float y = (Screen.height - h) / 2.0f - msgH * 1.0f / 2.0f;
			Rect rect = new Rect(x, y, w, h);
			Rect yesRect = new Rect(yesW, yesH, msgW, msgH);
			
			confirmMenuNotSupport 
				= new ConfirmMenu(resList.Path_MarketUp, rect, yesRect, 
						false, resList.Message_MarketUp, null);
			confirmMenuNotSupport.pushedCallBackFunc = SelectConfirmMenuForNotSupport;
			confirmMenuNotSupport.scaleWidthForText = ratioWidth;
			confirmMenuNotSupport.scaleHeightForText = ratioHeight;
			confirmMenuNotSupport.offsetPosForWidth = (w - msgW) / 2.0f;
			confirmMenuNotSupport.offsetPosForHeight = -(h / 2.0f) + (h / 2.0f - msgH) / 2.0f;
            confirmMenuNotSupport.textOffsetPosition = new Vector2(0.0f, -(h / 4.0f) + 30.0f * ratioHeight);
			
			string btnNormal = resList.Path_MarketUp_SelBtn_Normal;
			string btnSelect = resList.Path_MarketUp_SelBtn_Select;
			confirmMenuNotSupport.AddButton(0, btnNormal, btnSelect, btnSelect, btnNormal,
					new Vector2(0.0f, 0.0f),
					resList.Message_MarketUp_Ok);
		}
		
		if (confirmMenuNotSupport != null) {
			confirmMenuNotSupport.Disp();
		}
	}
	
	/// <summary>
	/// The menu is locked as it is dismissed; the flag clear drops it on the next draw.
	/// </summary>
	private void SelectConfirmMenuForNotSupport(int index) {
		flgShowConfirmForNotSupport = false;
        
        confirmMenuNotSupport.selectLocked = true;
	}
	
	// Androidのみ
	private void registBoughtEventForAndroid() {
		if (itemShop == null) {
			return;
		}
	}
	
	private void RemoveStore() {
		unregistBoughtEventForAndroid();
	}
	
	// Androidのみ
	private void unregistBoughtEventForAndroid() {
		if (itemShop == null) {
			return;
		}
	}

	/// <summary>
	/// Before leaving the screen: timers are reset, the billing service is released, store hooks
	/// are removed, and the visible ad is hidden and the plugin stopped.
	/// </summary>
	private void SceneChangeNotification() {
		Debug.Log ("## SceneChangeNotification. ##");
        
        TimerManager.Reset();
        
        IabService.Release();
        
        RemoveStore();
        
		if (!mIsDispBannerAd) {
			IMobileSdkAdsUnityPlugin.setVisibility(mImobileIconId, false);
			IMobileSdkAdsUnityPlugin.stop();
		} else {
			IMobileSdkAdsUnityPlugin.setVisibility(mImobileId, false);
			IMobileSdkAdsUnityPlugin.stop();
		}
	}
    
    // グーグルプレイ Service イベント処理
	public void purchaseSignatureVerifiedEvent(Hashtable payload) {
		// signedData must be JSON with an "orders" list whose entries carry "productId"; a missing
		// key or a wrong shape throws from the casts.
		string signedData = payload["signedData"].ToString();
		IDictionary jsonData = (IDictionary)Json.Deserialize(signedData);
		IList orders = (IList)jsonData["orders"];
 		Debug.Log ("----------purchaseSignatureVerifiedEvent. signedData: " + signedData);
        
        // During a restore only remove-ads orders are credited, then the restore is finished as a
        // success; in any other flow only coin orders are credited and no dialog is opened here.
        if (enumProc == SHOP_PAYMENT_PROC.RESTORE) {
            foreach (IDictionary order in orders) {
		  	    Debug.Log (string.Format("---------------------order: {0} : {1}", order["productId"], order["packageName"]));
            
                string productId = order["productId"].ToString().Trim();
                
                GL_ITEM_TYPE type = GL_ITEM_TYPE.MAX;
                int cnt = 0;
                Global.GetItemType(productId, out type, out cnt);

                if (type == GL_ITEM_TYPE.REMOVE_ADS) {
                    recvRestoreEvent(productId);
                }
            }
            
            FinishedRestore(GL_BOUGHT_TYPE.SUCCESS);
        }
        else {
            foreach (IDictionary order in orders) {
		  	    Debug.Log (string.Format("---------------------order: {0} : {1}", order["productId"], order["packageName"]));
            
                string productId = order["productId"].ToString().Trim();
                
                GL_ITEM_TYPE type = GL_ITEM_TYPE.MAX;
                int cnt = 0;
                Global.GetItemType(productId, out type, out cnt);

                if (type == GL_ITEM_TYPE.ADD_COIN) {
                    recvRestoreEvent(productId);
                }
            }
        }
	}
    
    /// <summary>
    /// Coroutine that finishes a restore with the given result after waiting the given number of
    /// seconds.
    /// </summary>
    private IEnumerator recvFinRestoreForWait(float time, GL_BOUGHT_TYPE type) {
        yield return new WaitForSeconds(time);

        FinishedRestore(type);
    }
    
	private void purchaseSignatureVerificationFailedEvent(Hashtable payload) {
		string signedData = payload["signedData"].ToString();
		string signature = payload["signature"].ToString();
 		Debug.Log ("----------purchaseSignatureVerificationFailedEvent. signedData: " + signedData + ", signature: " + signature);		
	}

    public void purchaseSucceededEvent(string productId, string developerPayload) {
        Debug.Log ("----------purchaseSucceededEvent: " + productId + ", payload: " + developerPayload);
        // A success is forwarded only for a buy; during a restore the verify results in Update end
        // the flow instead.
        switch (enumProc) {
        case SHOP_PAYMENT_PROC.BUY:
            recvBoughtEvent(GL_BOUGHT_TYPE.SUCCESS, developerPayload);
            break;
        case SHOP_PAYMENT_PROC.RESTORE:
            break;
        }
    }


    public void purchaseCancelledEvent(string productId, string developerPayload)
    {
        Debug.Log ("-----------purchaseCancelledEvent: " + productId + ", payload: " + developerPayload);
        // Cancel, confirmation failure, refund and failure all go through recvBoughtEvent, which
        // drops them unless a purchase is in progress. A refund is reported as OTHER and so shows
        // the timeout text.
        recvBoughtEvent(GL_BOUGHT_TYPE.CANCEL, developerPayload);
    }


    public void confirmationFailedEvent(string productId, string developerPayload) {
        Debug.Log ("----------confirmationFailedEvent: " + productId + ", payload: " + developerPayload);
        recvBoughtEvent(GL_BOUGHT_TYPE.FAILED, developerPayload);
        
    }


    public void purchaseRefundedEvent(string productId, string developerPayload)
    {
		Debug.Log ("----------purchaseRefundedEvent: " + productId + ", payload: " + developerPayload);
        recvBoughtEvent(GL_BOUGHT_TYPE.OTHER, developerPayload);
        
    }


    public void purchaseFailedEvent(string productId, string developerPayload)
    {
		Debug.Log ("------------purchaseFailedEvent: " + productId + ", payload: " + developerPayload);
        recvBoughtEvent(GL_BOUGHT_TYPE.FAILED, developerPayload);
    }

	public void transactionsRestoredEvent() {
		Debug.Log ("--------transactionsRestoredEvent");
	}

	/// <summary>
	/// A failed restore opens the failed result dialog if enumProc is still RESTORE.
	/// </summary>
	public void transactionRestoreFailedEvent(string error) {
		Debug.Log ("-----------transactionRestoreFailedEvent: " + error);

		FinishedRestore(GL_BOUGHT_TYPE.FAILED);
	}
	
	/// <summary>
	/// Expects timebought to be set, as it dereferences it at once. A timed-out restore ends as
	/// failed; a timed-out buy only drops the timer. Always returns true.
	/// </summary>
	public bool timeoutEvent(float param, Timer timer = null) {
	
		Debug.Log("#######----------timeoutEvent");
        
        timebought.Reset();
        timebought = null;
        
        switch (enumProc) {
		case SHOP_PAYMENT_PROC.BUY:
			break;
		case SHOP_PAYMENT_PROC.RESTORE:
            FinishedRestore(GL_BOUGHT_TYPE.FAILED);
			break;
		}
		
		return true;
	}
	
	/// <summary>
	/// Single sink for buy results. The first check drops results when no purchase is pending and
	/// drops a repeat of the last type: if Update and purchaseCancelledEvent both report CANCEL,
	/// only the first is handled.
	/// </summary>
	private void recvBoughtEvent(GL_BOUGHT_TYPE type, string payload) {
		Debug.Log("#######----------recvBoughtEvent 1");
		
		if (!flgBoughtDisp || enumLastCurrentTypeForBought == type) {
			return;
		}
		
		Debug.Log("#######----------recvBoughtEvent 2");
		
		if (payload == PAYLOAD_TIMEOUT) {
			Debug.Log("##### ##---------- TimeOut Payload");
		}
		
		Debug.Log("#######----------recvBoughtEvent 3");
		
		// The item shop ends the purchase with this type; recording it right after blocks
		// duplicates of this type until the next purchase resets it to MAX.
		itemShop.EndBoughtItem(type);
		enumLastCurrentTypeForBought = type;
		
        if (timebought != null) {
            timebought.Reset();
            timebought = null;
        }
        
		// Unlocks input and hides the buying dialog. flgBoughtDisp stays set here;
		// ShowConfirmMenuForBought clears it when the result dialog opens.
		Global.pushLock = false;
		flgShowConfirmForBuying = false;
		
		Debug.Log("#######----------recvBoughtEvent 4");
	}
	
	/// <summary>
	/// CloseConfirmMenuForAll clears flgShowConfirmForBack first, so the toggle that follows always
	/// opens the back dialog.
	/// </summary>
	private void ShowConfirmForBack () {
		CloseConfirmMenuForAll();
        flgShowConfirmForBack = flgShowConfirmForBack ? false : true;
        
        if (confirmMenuBack != null) {
            confirmMenuBack.selectLocked = false;
        }
	}
	
	// 戻るに関する
	private void DispConfirmMenuForBack() {
		if (!flgShowConfirmForBack) {
			confirmMenuBack = null;
			return;
		}
		
        if (confirmMenuBack == null) {
            float w = resList.Path_Back_w * ratioWidth;
            float h = resList.Path_Back_h * ratioHeight;
            float msgW = resList.Path_SelBtn_Select_w * ratioWidth;
            float msgH = resList.Path_SelBtn_Select_h * ratioHeight;
            float yesW = 0.0f * ratioWidth; // 左上からの位置
            float yesH = h + 0.0f * ratioHeight; // 左上からの位置
            
            float x = (Screen.width - w) / 2.0f;
            float y = (Screen.height - h) / 2.0f - msgH * 1.0f / 2.0f;
            Rect rect = new Rect(x, y, w, h);
            Rect yesRect = new Rect(yesW, yesH, msgW, msgH);
            
            string addMessage = null;

            // Back targets that are game-related scenes get the game wording; every other scene
            // gets the default wording.
            switch (Global.sceneTypeOfBack) {
            case GL_SCENE_TYPE.AD_SPLASH:
            case GL_SCENE_TYPE.LOGIN_BONUS:
            case GL_SCENE_TYPE.JACK_POT:
            case GL_SCENE_TYPE.MAIN_GAME:
                addMessage = resList.Message_Back_Game;
                break;
            default:
                addMessage = resList.Message_Back_Def;
                break;
            }
            
            confirmMenuBack = new ConfirmMenu(resList.Path_Back, rect, yesRect, true, addMessage, null);
            confirmMenuBack.delegateFirstPushedFunc = FirstPushedForSelect;
            confirmMenuBack.pushedCallBackFunc = SelectConfirmForBack;
            confirmMenuBack.scaleWidthForText = ratioWidth;
            confirmMenuBack.scaleHeightForText = ratioHeight;
            confirmMenuBack.offsetPosForWidth = (w / 2.0f - msgW) / 2.0f;
            confirmMenuBack.offsetPosForHeight = -(h / 2.0f) + (h / 2.0f - msgH) / 2.0f;
            confirmMenuBack.textOffsetPosition = new Vector2(0.0f, -(h / 4.0f) + 30.0f * ratioHeight);
            
            string btnNormal = resList.Path_SelBtn_Normal;
            string btnSelect = resList.Path_SelBtn_Select;
            confirmMenuBack.AddButton(0, btnNormal, btnSelect, btnSelect, btnNormal,
                    new Vector2(0.0f, 0.0f),
                    resList.Message_Back_Ok);
            confirmMenuBack.AddButton(1, btnNormal, btnSelect, btnSelect, btnNormal,
                    new Vector2(confirmMenuBack.offsetPosForWidth * 2.0f, 0.0f),
                    resList.Message_Back_Cancel);
        }
        
        if (confirmMenuBack != null) {
            confirmMenuBack.Disp();
        }
	}
	
	// 機種別の戻るに関する
	private void SelectConfirmForBack(int index) {
        // Locked immediately so the choice cannot be made twice while the scene fade runs.
        confirmMenuBack.selectLocked = true;
		if (index == 0) {
			Global.showLoading = true;
			// Splash, login bonus and jackpot are never returned to; these targets go to the main
			// game instead.
			if (Global.sceneTypeOfBack == GL_SCENE_TYPE.JACK_POT
				|| Global.sceneTypeOfBack == GL_SCENE_TYPE.LOGIN_BONUS
				|| Global.sceneTypeOfBack == GL_SCENE_TYPE.AD_SPLASH) {
				Global.sceneTypeOfBack = GL_SCENE_TYPE.MAIN_GAME;
			}
			string fileName = Global.GetSceneName(Global.sceneTypeOfBack);
			NextScreen(fileName, GL_FADE_TYPE.NORMAL, Global.fadeDuration);
		}
		else {
			flgShowConfirmForBack = false;
		}
	}
	
	private void ShowRestoreDialogForButton(int index) {
		ShowConfirmMenuForRestore();
	}
	
	/// <summary>
	/// As with the back dialog, clearing all flags first means this always opens the restore
	/// dialog.
	/// </summary>
	private void ShowConfirmMenuForRestore() {
		CloseConfirmMenuForAll();
        flgShowConfirmForRestore = flgShowConfirmForRestore ? false : true;
        
        if (confirmMenuRestore != null) {
            confirmMenuRestore.selectLocked = false;
        }
	}
	
	private void DispConfirmMenuForRestore() {
		if (!flgShowConfirmForRestore) {
			confirmMenuRestore = null;
			return;
		}
		
		if (confirmMenuRestore == null) {
			float w = resList.Path_Restore_w * ratioWidth;
			float h = resList.Path_Restore_h * ratioHeight;
			float msgW = resList.Path_Restore_SelBtn_w * ratioWidth;
			float msgH = resList.Path_Restore_SelBtn_h * ratioHeight;
			float yesW = 0.0f * ratioWidth; // 左上からの位置
			// The buttons of this dialog sit 30 scaled units lower than in the other dialogs.
			float yesH = h + 30.0f * ratioHeight; // 左上からの位置
			
			float x = (Screen.width - w) / 2.0f;
			float y = (Screen.height - h) / 2.0f - msgH * 1.0f / 2.0f;
			Rect rect = new Rect(x, y, w, h);
			Rect yesRect = new Rect(yesW, yesH, msgW, msgH);
            
            // The restore text gets its own style: white, left-aligned, using the shared message
            // font when there is one and a 12-point size otherwise.
            GUIStyle style = new GUIStyle();
            GUIStyleState styleState = new GUIStyleState();
            styleState.textColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            style.normal = styleState;
            style.alignment = TextAnchor.MiddleLeft;
            
            if (Global.fontForMessage != null) {
                style.font = Global.fontForMessage;
            }
            else {
                style.fontSize = 12;
            }
			
			confirmMenuRestore 
				= new ConfirmMenu(resList.Path_Restore, rect, yesRect, true, 
						resList.Message_Restore, style);
			confirmMenuRestore.delegateFirstPushedFunc = FirstPushedForSelect;
			confirmMenuRestore.pushedCallBackFunc = SelectConfirmMenuForRestore;
			confirmMenuRestore.scaleWidthForText = ratioWidth;
			confirmMenuRestore.scaleHeightForText = ratioHeight;
			confirmMenuRestore.offsetPosForWidth = (w / 2.0f - msgW) / 2.0f;
			confirmMenuRestore.offsetPosForHeight = -(h / 2.0f) + (h / 2.0f - msgH) / 2.0f;
            confirmMenuRestore.textOffsetPosition = new Vector2(0.0f, -(h / 4.0f) + 30.0f * ratioHeight);
			
			string btnNormal = resList.Path_Restore_SelBtn_Normal;
			string btnSelect = resList.Path_Restore_SelBtn_Select;
			confirmMenuRestore.AddButton(0, btnNormal, btnSelect, btnSelect, btnNormal,
					new Vector2(0.0f, 0.0f),
					resList.Message_Restore_Ok);
			confirmMenuRestore.AddButton(1, btnNormal, btnSelect, btnSelect, btnNormal,
					new Vector2(confirmMenuRestore.offsetPosForWidth * 2.0f, 0.0f),
					resList.Message_Restore_Cancel);
		}
		
		if (confirmMenuRestore != null) {
			confirmMenuRestore.Disp();
		}
	}
	
	/// <summary>
	/// Confirming a restore marks the flow as RESTORE before anything else, so even the offline
	/// result dialog uses the restore wording.
	/// </summary>
	private void SelectConfirmMenuForRestore(int index) {
		flgShowConfirmForRestore = false;
        
        confirmMenuRestore.selectLocked = true;
		if (index == 0) { // Yesボタンが押された

			enumProc = SHOP_PAYMENT_PROC.RESTORE;
			
			// With no network the restore ends at once with the OFFLINE result dialog, and no
			// verify call is made.
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				ShowConfirmMenuForBought((int)GL_BOUGHT_TYPE.OFFLINE, GL_ITEM_USE_TYPE.CONSUMABLE);
                
				return;
			}

			// The buying dialog is shown and input locked; the verify call runs 0.05 seconds later
			// from a coroutine, and its result comes back through Update.
			ShowConfirmMenuForBuying(0);
			
            StartCoroutine(ShowRestoreForWait(0.05f));
            
			Global.pushLock = true;
		}
	}
	
	private IEnumerator ShowRestoreForWait(float time) {
        yield return new WaitForSeconds(time);

        execRestore();
	}
	
	/// <summary>
	/// Asks the billing service to verify ownership of one fixed product; Update maps the verify
	/// result to a credit and FinishedRestore.
	/// </summary>
	void execRestore() {
		Debug.Log ("######execRestore");

		IabService.SetProductId("jp.co.talbelia.magicalcoin.bunner_del0001", false);
		IabService.Verify();

	}
	
	/// <summary>
	/// Maps the product id to an item type and count; ids that Global.GetItemType does not know are
	/// only logged.
	/// </summary>
	void recvRestoreEvent(string productID) {
		
		GL_ITEM_TYPE type;
		int itemNum;
		bool isExists = Global.GetItemType(productID, out type, out itemNum);

		if (isExists) {
            // Remove-ads is always credited as one unit, whatever count the mapping gives.
            if (type == GL_ITEM_TYPE.REMOVE_ADS) {
                itemNum = 1;
            }
			SaveManager.BuyItem(type, itemNum);
            
			// Storing the type lets the result dialog choose the coin note or the general note.
			SaveManager.SetItemType(type);
			Debug.Log ("######RestoreFromPaymentPlugin>>>>>>" + productID + " item:" + type + " cnt:" + itemNum + " >> ok.");
		}
		else {
			Debug.Log ("######RestoreFromPaymentPlugin>>>>>>" + productID + " >> void");
		}
	}

	/// <summary>
	/// Only acts during a restore, so success, failure and timeout paths can all call it safely
	/// after the flow has ended. It drops the timer, opens the result dialog, unlocks input and, on
	/// success, refreshes the item list.
	/// </summary>
	void FinishedRestore(GL_BOUGHT_TYPE typeBought) {
		Debug.Log ("######FinishedRestore>>>>>>");
        if (enumProc != SHOP_PAYMENT_PROC.RESTORE) {
            Debug.Log ("######FinishedRestore enumProc = " + enumProc);
            return;
        }
		
        if (timebought != null) {
            timebought.Reset();
            timebought = null;
        }
        
		ShowConfirmMenuForBought((int)typeBought, GL_ITEM_USE_TYPE.CONSUMABLE);
        
        Global.pushLock = false;
        
        switch (typeBought) {
        case GL_BOUGHT_TYPE.SUCCESS:
            itemShop.Update();
            break;
        case GL_BOUGHT_TYPE.FAILED:
            break;
        }
	}
	
	private void ShowConfirmMenuForBuying(int index) {
		CloseConfirmMenuForAll();
		flgShowConfirmForBuying = true;
	}
	
	/// <summary>
	/// Progress dialog with no buttons; its text is built once when it opens, using the restore or
	/// purchase wording from enumProc at that moment.
	/// </summary>
	private void DispConfirmMenuForBuying() {
		if (!flgShowConfirmForBuying) {
			confirmMenuBuying = null;
			return;
		}
		
		if (confirmMenuBuying == null) {
			float w = resList.Path_Buying_w * ratioWidth;
			float h = resList.Path_Buying_h * ratioHeight;
			float msgW = 0.0f * ratioWidth;
			float msgH = 0.0f * ratioHeight;
			float yesW = 0.0f * ratioWidth;
			float yesH = h + 0.0f * ratioHeight;
			float x = (Screen.width - w) / 2.0f;
			float y = (Screen.height - h) / 2.0f - msgH * 1.0f / 2.0f;
			Rect rect = new Rect(x, y, w, h);
			Rect yesRect = new Rect(yesW, yesH, msgW, msgH);
			
            string message = resList.Message_Buying_Switch_Start;
            message += enumProc == SHOP_PAYMENT_PROC.RESTORE ? resList.Message_Buying_Switch_Restore : resList.Message_Buying_Switch_Buy;
            message += resList.Message_Buying_Switch_End;
            
			confirmMenuBuying = new ConfirmMenu(resList.Path_Buying, rect, yesRect, false, message, null);
			confirmMenuBuying.scaleWidthForText = ratioWidth;
			confirmMenuBuying.scaleHeightForText = ratioHeight;
			confirmMenuBuying.offsetPosForWidth = (w - msgW) / 2.0f;
			confirmMenuBuying.offsetPosForHeight = -(h / 2.0f) + (h / 2.0f - msgH) / 2.0f;
            // The text sits higher than in the other dialogs: -(h / 11) + 12 scaled units, so with
            // h 330 it is -30 + 12 = -18.
            confirmMenuBuying.textOffsetPosition = new Vector2(0.0f, -(h / 11.0f) + 12.0f * ratioHeight);
		}
		
		if (confirmMenuBuying != null) {
			confirmMenuBuying.Disp();
		}
	}
	
	private void SelectConfirmMenuForBuying(int index) {
		flgShowConfirmForBuying = false;
	}
	
	/// <summary>
	/// Hides every dialog but leaves flgBoughtDisp, so a pending purchase keeps the list and arrows
	/// locked.
	/// </summary>
	private void CloseConfirmMenuForAll() {
		flgShowConfirmForBuy = false;
		flgShowConfirmForBuying = false;
		flgShowConfirmForBought = false;
		flgShowConfirmForNotSupport = false;
		flgShowConfirmForBack = false;
		flgShowConfirmForRestore = false;
	}
	
	/// <summary>
	/// Arrows need both the item list and the footer, because their height comes from the gap
	/// between them.
	/// </summary>
	private void DispArrow() {
		if (itemShop == null || itemShop == null || btnFooter == null) {
			return;
		}
		
		// 移動ボタン
		float arrowBtnW = resList.Path_Arrow_BtnSel_w * ratioWidth;
		float arrowBtnH = resList.Path_Arrow_BtnSel_h * ratioHeight;
		float top = itemShop.rect.y + itemShop.rect.height;
		float bottom = btnFooter.btnLeft.rect.y;
		// The arrows are centred vertically in that gap: with the list bottom at 1200, the footer
		// at 1600 and an arrow height of 100, y is 200 + 1200 - 50 = 1350.
		float arrowBtnY = (bottom - top) / 2.0f + top - arrowBtnH / 2.0f;
		if (btnArrowRight == null) { // 右
			Texture arrowBtnNormalTex = Resources.Load(resList.Path_Arrow_BtnSel_Next_Normal) as Texture;
			Texture arrowBtnActiveTex = Resources.Load(resList.Path_Arrow_BtnSel_Next_Select) as Texture;
            btnArrowRight 
                = new CustomButton(new Rect(Screen.width - 20.0f * ratioWidth - arrowBtnW, arrowBtnY, arrowBtnW, arrowBtnH));
            btnArrowRight.SetRes(arrowBtnNormalTex, arrowBtnActiveTex, arrowBtnActiveTex, arrowBtnNormalTex);
			btnArrowRight.pushedCallBackFunc = RightArrowPushed;
			btnArrowRight.animeFinenessForAlpha = 20.0f;
			btnArrowRight.depth = 1100L;
			// The right arrow is fully visible only when a later page exists; on the last page its
			// alpha is 0.
			btnArrowRight.alphaColor = itemShop.selectPage < itemShop.Count - 1 ? 1.0f : 0.0f;
			btnArrowRight.animeFineness = 3.0f;
			btnArrowRight.Disp();
			// On creation the button is drawn once and its alpha animation reset, so it starts at
			// the target alpha instead of fading in.
			btnArrowRight.ResetAnimeForAlpha();
		}
		
		if (btnArrowRight != null) {
			btnArrowRight.alphaColor = itemShop.selectPage < itemShop.Count - 1 ? 1.0f : 0.0f;
            // Arrows ignore presses while the list is being flicked, any dialog is open or a
            // purchase is pending.
            btnArrowRight.selectLocked = 
				itemShop.IsFrick ||
				flgShowConfirmForBought ||
				flgShowConfirmForBuy ||
				flgShowConfirmForNotSupport ||
				flgShowConfirmForBack ||
				flgShowConfirmForRestore ||
				flgBoughtDisp ||
				flgShowConfirmForBuying
				? true : false;
			btnArrowRight.Disp();
		}
		
		if (btnArrowLeft == null) { // 左
			Texture arrowBtnNormalTex = Resources.Load(resList.Path_Arrow_BtnSel_Back_Normal) as Texture;
			Texture arrowBtnActiveTex = Resources.Load(resList.Path_Arrow_BtnSel_Back_Select) as Texture;
			btnArrowLeft = new CustomButton(new Rect(20.0f * ratioWidth, arrowBtnY, arrowBtnW, arrowBtnH));
            
            btnArrowLeft.SetRes(arrowBtnNormalTex, arrowBtnActiveTex, arrowBtnActiveTex, arrowBtnNormalTex);
			btnArrowLeft.pushedCallBackFunc = LeftArrowPushed;
			btnArrowLeft.animeFinenessForAlpha = 20.0f;
			btnArrowLeft.depth = 1100L;
			// The left arrow appears only past the first page and uses the same texture as the
			// right one, rotated 180 degrees.
			btnArrowLeft.alphaColor = itemShop.selectPage > 0 ? 1.0f : 0.0f;
			btnArrowLeft.animeFineness = 3.0f;
            btnArrowLeft.rotAngle = 180.0f;
			btnArrowLeft.Disp();
			btnArrowLeft.ResetAnimeForAlpha();
		}
		
		if (btnArrowLeft != null) {
			btnArrowLeft.alphaColor = itemShop.selectPage > 0 ? 1.0f : 0.0f;
            btnArrowLeft.selectLocked = 
				itemShop.IsFrick ||
				flgShowConfirmForBought ||
				flgShowConfirmForBuy ||
				flgShowConfirmForNotSupport ||
				flgShowConfirmForBack ||
				flgShowConfirmForRestore ||
				flgBoughtDisp ||
				flgShowConfirmForBuying
				? true : false;
			btnArrowLeft.Disp();
		}
	}
	
	/// <summary>
	/// Moves one page and plays the slide sound; the index argument is not used.
	/// </summary>
	public void RightArrowPushed(int index) {
		itemShop.selectPage ++;
		AudioPlaySeForSlide(1);
	}
	
	public void LeftArrowPushed(int index) {
		itemShop.selectPage --;
		AudioPlaySeForSlide(-1);
	}
	
	public void AudioPlaySeForSlide(int index) {
        Global.SePlayOneShot("AudioSe", audioSlide, false, 1.0f);
    }
	
	/// <summary>
	/// Page indicator with 20 scaled units per page, so 5 pages at a ratio of 1 give a width of
	/// 100. It is aligned with the bottom of the left arrow and needs that arrow to exist first.
	/// </summary>
	private void DispTenTenTen() {
		if (btnArrowLeft == null) {
			return;
		}
		
		if (pageIndex == null) {
			float w = 20.0f * ratioWidth * itemShop.Count;
			float h = 30.0f * ratioHeight;
			float y = btnArrowLeft.rect.y + btnArrowLeft.rect.height - h;
			pageIndex = new TenTenTen (new Rect(Screen.width / 2.0f - w / 2.0f, y, w, h), 
					itemShop.Count, SetPageSkip, 40.0f);
		}
		
		if (pageIndex != null) {
			// The selected dot follows the shop's current page every frame; a tap on a dot calls
			// SetPageSkip to jump to that page.
			pageIndex.selectIndex = itemShop.selectPage;
			pageIndex.selectLocked = Global.showLoading
					|| flgShowConfirmForBack
					|| flgShowConfirmForBought
					|| flgShowConfirmForBuy
					|| flgShowConfirmForNotSupport
					|| flgShowConfirmForRestore
					|| flgBoughtDisp
					|| flgShowConfirmForBuying
					? true : false;
			pageIndex.Disp();
		}
	}
	
	private void SetPageSkip(int index) {
		itemShop.selectPage = index;
	}
}
