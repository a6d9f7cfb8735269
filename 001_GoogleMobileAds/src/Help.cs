/*
 * Shows the help page as a web view and, once it closes, moves to the title or main game scene.
 * Start opens the view. Update polls it every frame and, on the first frame it reports closed,
 * schedules NextMessage one second later. OnGUI runs the shared setup and clears and renders the
 * sprite list. The card members build a HelpList from HelpInfo entries and share cardList with the
 * page dots, footer button and back confirmation, keeping the selected page and the lock flags in
 * step between them.
 */
using System.Collections;
using UnityEngine;

public class Help : CommonObject {

	/****************************************/
	/* メンバ変数							*/
	/*--------------------------------------*/
	// ボタンへのアクセス用
	public Texture			texBtnRightNormal;
	public Texture			texBtnRightHighlight;
	public Texture			texBtnRightSelect;
	public Texture			texBtnRightDisable;
				
	public Texture			texBtnLeftNormal;
	public Texture			texBtnLeftHighlight;
	public Texture			texBtnLeftSelect;
	public Texture			texBtnLeftDisable;
	
	// 参照サウンド
	public AudioClip		audioButtonPushed;			//!< オーディオ：ボタン押下時
	public AudioClip		audioButtonCancel;			//!< オーディオ：ボタンキャンセル時
	public AudioClip		audioSlide;			//!< オーディオ：スライド時
			
	//  ボタン
	private FooterButtons	btnFooter;
	private CustomButton	btnArrowRight;
	private CustomButton	btnArrowLeft;

	//  カード
	private HelpList		cardList;
	private int				valItemMax;
	private TenTenTen		pageIndex;

	// 確認メニュー
	private ConfirmMenu		confirmMenuBack;
	private bool			flgShowConfirmForBack;
	
	/// <summary>
	/// Set once the web view is seen closed, so only one return timer is ever scheduled.
	/// </summary>
	private bool mIsShowWebView = false;

	//-------------------------------------------------------------------------
	// コンストラクタ
	//-------------------------------------------------------------------------
	public Help() {
		// Initial page count; DispCards replaces it with HelpInfo.Count.
		valItemMax	= 11;
	}

	//-------------------------------------------------------------------------
	// メインルーチン
	//-------------------------------------------------------------------------
	void Start() {
		AdBannerObserver.SetIsShowWebView( true );
		// Update watches AdBannerObserver.IsShowWebView and leaves the scene once it turns false.
		AdBannerObserver.ShowWebView( "http://helpapp.example/help/index.html" );
	}

	//-------------------------------------------------------------------------
	// メインルーチン
	//-------------------------------------------------------------------------
	void Update() {
		
		bool result = AdBannerObserver.IsShowWebView();
		// Runs once: the flag blocks further timers while the one-second delay before NextMessage
		// passes.
		if ( !result && !mIsShowWebView ) {			
			TimerManager.Add( new Timer(1 ,new Timer.TimerCallBackFunc( NextMessage ), null) );
			mIsShowWebView = true;
		}
	}

	//-------------------------------------------------------------------------
	// 表示更新
	//-------------------------------------------------------------------------
	void OnGUI() {

		// 初期化設定
		if( Global.IsInit() ) {
			Global.SetupForInit();
		}
			
		// 初期化完了後	
		if ( IsInit() ) {
			
			GC_Memory();
	
			SetScreenRatioForShare();
			SetFontForShare();
		}	

		// スプライトの表示リストクリア
		SpriteRender.Clear();

		// スプライトの表示
		SpriteRender.Render();

	}

	//-------------------------------------------------------------------------
	// フッターボタンの表示
	//-------------------------------------------------------------------------
	void DispFooterButtons() {

		// Nothing is drawn until DispCards has built the list, because the lock state below reads
		// cardList.IsFrick.
		if ( cardList == null ) {
			return;
		}
		
		//  左下ボタン生成
		if ( btnFooter == null ) {
			btnFooter	= new FooterButtons();
			btnFooter.SetLeftButton( texBtnLeftNormal, texBtnLeftHighlight, texBtnLeftSelect, texBtnLeftDisable, string.Empty );
			// The footer's left button also answers the hardware back key.
			btnFooter.btnLeft.hardKeyType	= GL_HARD_KEY_TYPE.BACK;
			btnFooter.btnLeft.delegateFirstPushedFunc = new CommonBase.CallBackFunc( FirstPushedForExitButton );
		}
		
		//  左下ボタンの表示更新
		if ( btnFooter != null ) {
			// Locked while loading or while the cards sit off their resting offset, so a drag in
			// progress cannot also press the button.
			btnFooter.selectLocked		= Global.showLoading || cardList.IsFrick ? true : false;
			btnFooter.Disp();

			//  左下ボタンがアクション
			if ( btnFooter.btnLeft.IsAction() ) {
				// Pressing toggles the back confirmation flag rather than leaving at once.
				ShowConfirmForBack();
				
			}
		}

	}

	//-------------------------------------------------------------------------
	// 退出ボタンの効果音を再生
	//-------------------------------------------------------------------------
	void FirstPushedForExitButton( int index ) {
		// Index 0 plays the push sound; any other index plays the cancel sound.
		if( index == 0 ) {
			Global.SePlayOneShot( "AudioSe", audioButtonPushed );
		} else {
			Global.SePlayOneShot( "AudioSe", audioButtonCancel );
		}			
	}

	//-------------------------------------------------------------------------
	// 合図通知受信
	//-------------------------------------------------------------------------
	void SceneChangeNotification() {
		
	}
	
	//-------------------------------------------------------------------------
	// 右矢印が押されたときの処理
	//-------------------------------------------------------------------------
	public void RightArrowPushed( int index ) {
		// The selectIndex setter clamps, so stepping past the last or first card stays on it,
		// while the slide sound still plays.
		cardList.selectIndex++;
		AudioPlaySeForSlide( 1 );
		return;
	}
	
	//-------------------------------------------------------------------------
	// 左矢印が押されたときの処理
	//-------------------------------------------------------------------------
	public void LeftArrowPushed( int index ) {
		cardList.selectIndex--;
		AudioPlaySeForSlide( -1 );
		return;
	}
	
	//-------------------------------------------------------------------------
	// 矢印を押したときの効果音を再生をするための仲介関数
	//-------------------------------------------------------------------------
	public void AudioPlaySeForSlide( int index ) {
		Global.SePlayOneShot( "AudioSe", audioSlide );
	}

	//-------------------------------------------------------------------------
	// カードの表示（カードを生成したらtrue）
	//-------------------------------------------------------------------------
	bool DispCards() {

		if ( cardList == null ) {

			float ratioWidth	= Global.GetWidthOfScreenRatio();
			float ratioHeight	= Global.GetHeightOfScreenRatio();										

			// Card size is 480 x 530 reference units scaled to the screen. Pages are spaced by
			// card width plus 140, so at ratio 1 the next card starts 620 pixels to the right. The
			// list is centred horizontally, 74 units above the vertical centre (-130 + 56).
			float ww	= 480f * ratioWidth;			
			float hh	= 530f * ratioHeight;			

			float space	= 140f * ratioWidth + ww;
			float offy = -130f * ratioHeight;

			// 1ページ数、ページとページの間にあるスペース
			cardList = new HelpList( 
								new Rect( 
									Screen.width / 2f, 
									Screen.height / 2f + offy + 56f * ratioHeight, 
									ww,
									hh
								), 
								space ); 
			cardList.depth					= 100L;

			cardList.animeFineness					= 10f;
			cardList.animeFinenessForAlpha			= 20f;
			cardList.animeFinenessForScale			= 40f;
			cardList.animeEarlyFinishForAlpha			= 10f;

			// Drag page changes play the slide sound through this delegate; the direction argument
			// is ignored.
			cardList.delegatePageChangeFunc			= AudioPlaySeForSlide;
			
			// Entries are numbered from 1. A null entry is skipped, so the list can hold fewer
			// cards than valItemMax.
			valItemMax = HelpInfo.Count;
			for ( int iIndex = 1; iIndex <= valItemMax; iIndex++ ) {

				Hashtable table = HelpInfo.GetHelpInfo( iIndex );
				
				if ( table != null ) {
				

					string value1  = table["resNameMain"] as string;
					string value2  = table["resNameTitle"] as string;
					string value3  = table["message"] as string;


					string mainW  = table["sizeMainW"] as string;
					string mainH  = table["sizeMainH"] as string;

					string titleW  = table["sizeTitleW"] as string;
					string titleH  = table["sizeTitleH"] as string;

					// Sizes arrive as strings, and float.Parse throws if a key is missing or not
					// numeric. Each size is scaled to the screen and shrunk to 88%; for example,
					// width "400" at ratio 1 gives 352.
					float mainW2 = float.Parse( mainW ) * ratioWidth * 0.88f;
					float mainH2 = float.Parse( mainH ) * ratioHeight * 0.88f;
					float titleW2 = float.Parse( titleW ) * ratioWidth * 0.88f;
					float titleH2 = float.Parse( titleH ) * ratioHeight * 0.88f;

					Rect rectMain		= new Rect( 0, 0, mainW2, mainH2 );
					Rect rectTitle		= new Rect( 0, 0, titleW2 ,titleH2 );
					cardList.AddCard( value1, rectMain, value2, rectTitle, value3 );
				}			

			}
			cardList.Disp();
			
			// Returns true only on the call that creates the list; later calls refresh the lock,
			// draw, and return false.
			return true;
		} else if ( cardList != null ) {
			// Card dragging is locked while the footer or either arrow is pressed, or while the
			// back confirmation is shown.
			cardList.selectLocked		= btnFooter.IsPush() || btnArrowLeft.IsPush() || btnArrowRight.IsPush() || flgShowConfirmForBack ? true : false;
			cardList.Disp();
		}
		
		return false;

	}
	
	//-------------------------------------------------------------------------
	// ページインジケータの表示
	//-------------------------------------------------------------------------
	void DispTenTenTen() {
		
		if ( btnArrowRight == null || btnArrowLeft == null ) {
			return;
		}
		
		if ( pageIndex == null ) {
			// The indicator grows by 20 scaled units per card, so 11 cards at ratio 1 give 220
			// pixels, centred on the screen. Its top sits 10 units above the left arrow's bottom,
			// and it extends down to the right arrow's bottom.
			float ww	= 20f * ratioWidth * cardList.Count;
			float aL	= btnArrowLeft.rect.y + btnArrowLeft.rect.height - 10f * ratioHeight;
			float hh	= btnArrowRight.rect.y + btnArrowRight.rect.height;
			float hh2	= hh - aL;
			pageIndex	= new TenTenTen( 
				new Rect( Screen.width / 2f - ww / 2f, 
					aL, 
					ww,
					hh2
				), 
				valItemMax, 
				new CommonBase.CallBackFunc( SetPageSkip ), 
				40f );
		}

		if ( pageIndex != null ) {
			// Follows the list's page every frame, so a drag or arrow change shows in the dots;
			// tapping a dot calls SetPageSkip.
			pageIndex.selectIndex	= cardList.selectIndex;
			pageIndex.selectLocked	= Global.showLoading || flgShowConfirmForBack ? true : false;
			pageIndex.Disp();
		}
		
	}
	
	//-------------------------------------------------------------------------
	// ページスキップ
	//-------------------------------------------------------------------------
	void SetPageSkip( int index ) {
		// Goes through the clamping setter, which also moves the list offset to the chosen page.
		cardList.selectIndex	= index;
	}
	
	//-------------------------------------------------------------------------
	// 前の画面に行くときに表示する確認メニューを表示
	//-------------------------------------------------------------------------
	void ShowConfirmForBack() {	

		// Toggles: the first call shows the confirmation and the next hides it.
		flgShowConfirmForBack	= flgShowConfirmForBack ? false : true;

		if ( confirmMenuBack != null ) {
			confirmMenuBack.selectLocked		= false;
		}
		
	}	

	//-------------------------------------------------------------------------
	// 次の画面へ移動
	//-------------------------------------------------------------------------
	private bool NextMessage( float interval, Timer timer ) {

		Global.showLoading	= true;

		// 戻る先がタイトル以外ならメインゲームへ
		if ( Global.sceneTypeOfBack != GL_SCENE_TYPE.TITLE ) {
			// Any back target other than the title is replaced by the main game scene.
			Global.sceneTypeOfBack	= GL_SCENE_TYPE.MAIN_GAME;
		}

		// ロード
		string str	= Global.GetSceneName( Global.sceneTypeOfBack );
		NextScreen( str, GL_FADE_TYPE.NORMAL, Global.fadeDuration, false );
		
		return true;
		
	}	
	
	//-------------------------------------------------------------------------
	// フォーカスを失った時の動き
	//-------------------------------------------------------------------------
    void OnApplicationPause( bool paused ) {

		if ( !paused ) {
		}
    }
}
