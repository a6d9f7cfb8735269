/*
 * Runs the title screen from OnGUI. Each call does the one-time setup, clears the sprite list,
 * queues the background and buttons, renders, and then checks input to leave. The sprites and
 * buttons are built on the first call from the screen size and ratio values and reused after that.
 * Button actions are checked in the order Help, presents, then the full-screen start area, so a
 * small button takes the tap before the game can start, and at most one screen change is requested
 * per call.
 */
using UnityEngine;

/// <summary>
/// Title screen: the title call on entry, a tap anywhere starts the game (to Download, through
/// the ad splash while ads are on), the buttons go to Help and to the presents, the back key to
/// Exit.
/// </summary>
public class Title : CommonObject {

	/****************************************/
	/* メンバ変数							*/
	/*--------------------------------------*/
	// アプリのバージョン（サーバーのLockAppVerと比べる。Global.appVersionと同じ）
	public static string	mAppVer			= "1.0";

	private Sprite			sprBG;
	private Sprite			sprStart;

	//  ボタン
	private CustomButton	btnStart;			// 画面全体
	private CustomButton	btnHelp;
	private CustomButton	btnPresent;

	//-------------------------------------------------------------------------
	// メインルーチン
	//-------------------------------------------------------------------------
	void Start() {
		// タイトルコール（スタートコールはこのキャラクターになる）
		VoiceMan.GetInstance().PlaySound( VoiceData.Situation.TitleCall );
	}

	//-------------------------------------------------------------------------
	// 表示更新
	//-------------------------------------------------------------------------
	void OnGUI() {

		// 初期化設定
		if( Global.IsInit(true) ) {
			Global.SetupForInit();
		}

		// 初期化完了後
		if ( IsInit(true) ) {
			GC_Memory();
			SetScreenRatioForShare();
			SetFontForShare();
		}

		// Clearing first keeps the list to what this call queues, and Render has to come after all
		// the Disp calls.
		SpriteRender.Clear();

		DispBG();
		DispButtons();

		SpriteRender.Render();

		// 戻るキーで終了へ
		if ( Input.GetKeyDown( KeyCode.Escape ) ) {
			// Escape is checked after drawing, so this call's screen is still rendered.
			NextScreen( "Exit", GL_FADE_TYPE.NORMAL, Global.fadeDuration, true );
		}
	}

	//-------------------------------------------------------------------------
	// 背景
	//-------------------------------------------------------------------------
	private void DispBG() {
		if ( sprBG == null ) {
			// The background is sized with Global's reversed ratios, not the
			// ratioWidth/ratioHeight used for the buttons, and is then centred on screen.
			float widthA = Global.GetWidthOfScreenRatioRev(true);
			float heightA = Global.GetHeightOfScreenRatioRev(true);

			float sizeWidth = ResList_Title.Path_Bg_w * widthA;
			float sizeHeight = ResList_Title.Path_Bg_h * heightA;

			sprBG = new Sprite( ResList_Title.Path_Bg );
			sprBG.rect = new Rect( (Screen.width - sizeWidth) / 2, (Screen.height - sizeHeight) / 2, sizeWidth, sizeHeight );
			sprBG.scaleMode = ScaleMode.StretchToFill;
		}
		sprBG.Disp();
	}

	//-------------------------------------------------------------------------
	// ボタン：ヘルプ・プレゼントを押していなければ画面のタップでスタート
	//-------------------------------------------------------------------------
	private void DispButtons() {
		if ( btnStart == null ) {
			float w = ResList_Title.Path_Start_w * ratioWidth;
			float h = ResList_Title.Path_Start_h * ratioHeight;
			sprStart = new Sprite( ResList_Title.Path_Start );
			// The start image is centred horizontally, with its top 300 scaled units above the
			// bottom edge.
			sprStart.rect = new Rect( (Screen.width - w) / 2, Screen.height - 300 * ratioHeight, w, h );
			sprStart.scaleMode = ScaleMode.StretchToFill;
			btnStart = new CustomButton( new Rect( 0, 0, Screen.width, Screen.height ) );

			w = ResList_Title.Path_SelBtn_w * ratioWidth;
			h = ResList_Title.Path_SelBtn_h * ratioHeight;
			float y = Screen.height - h - 40 * ratioHeight;
			// Example: width 1080, button w 300 and ratio 1 place Help at x 40 and Present at x
			// 740, both 40 units above the bottom.
			btnHelp = new CustomButton( new Rect( 40 * ratioWidth, y, w, h ) );
			btnHelp.LoadRes( ResList_Title.Path_Help_SelBtn_Normal, ResList_Title.Path_Help_SelBtn_Select,
			                 ResList_Title.Path_Help_SelBtn_Select, ResList_Title.Path_Help_SelBtn_Normal );
			// Depth 100 queues the buttons after any lower-depth sprites in SpriteRender, so they
			// draw on top of them.
			btnHelp.depth = 100L;
			btnPresent = new CustomButton( new Rect( Screen.width - w - 40 * ratioWidth, y, w, h ) );
			btnPresent.LoadRes( ResList_Title.Path_Present_SelBtn_Normal, ResList_Title.Path_Present_SelBtn_Select,
			                    ResList_Title.Path_Present_SelBtn_Select, ResList_Title.Path_Present_SelBtn_Normal );
			btnPresent.depth = 100L;
		}

		sprStart.Disp();
		btnStart.Disp();
		btnHelp.Disp();
		btnPresent.Disp();

		if ( btnHelp.IsAction() ) {
			NextScreen( "Help", GL_FADE_TYPE.NORMAL, Global.fadeDuration );
		}
		else if ( btnPresent.IsAction() ) {
			NextScreen( "DownloadBonus", GL_FADE_TYPE.NORMAL, Global.fadeDuration );
		}
		else if ( btnStart.IsAction() ) {
			// スタートコール
			VoiceMan.GetInstance().PlaySound( VoiceData.Situation.Start );
			NextScreen( "Download", GL_FADE_TYPE.NORMAL, Global.fadeDuration, true );
		}
	}

	//-------------------------------------------------------------------------
	// 合図通知受信
	//-------------------------------------------------------------------------
	void SceneChangeNotification() {

	}
}
