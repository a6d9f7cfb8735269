/*
 * Shows the start logo as a frame sequence. Update advances the frame number by one per frame from
 * Path_Logo_Start to Path_Logo_End, and OnGUI loads the matching image only when the number
 * changes, then draws it centred. After the last frame it waits Next_Wait_Tick seconds and asks
 * NextScreen for the title. The first OnGUI also runs the Global setup and copies the screen ratio
 * and fonts.
 */
using UnityEngine;

/// <summary>
/// Startup logo: plays the logo frames one a frame, waits Next_Wait_Tick seconds on the last one,
/// then goes to the title.
/// </summary>
public class LogoTalbeLia : CommonObject {

	/****************************************/
	/* メンバ変数							*/
	/*--------------------------------------*/
	private Sprite		sprLogo;
	private int			valFrame;			// 表示するコマ
	private int			valFrameDisp;		// 読み込み済みのコマ
	private float		valWaitTick;		// 最後のコマの表示時間

	//-------------------------------------------------------------------------
	// メインルーチン
	//-------------------------------------------------------------------------
	void Start() {
		valFrame = ResList_LogoTalbeLia.Path_Logo_Start;
	}

	//-------------------------------------------------------------------------
	// コマ送り、最後のコマを待ってタイトルへ
	//-------------------------------------------------------------------------
	void Update() {
		// One frame per Update, so the logo's speed follows the frame rate; only the final wait is
		// measured in seconds.
		if ( valFrame < ResList_LogoTalbeLia.Path_Logo_End ) {
			valFrame++;
			return;
		}

		valWaitTick += Time.deltaTime;
		if ( valWaitTick >= ResList_LogoTalbeLia.Next_Wait_Tick ) {
			// Called on every frame after the wait; NextScreen acts on the first call only.
			NextScreen( "Title", GL_FADE_TYPE.NORMAL, Global.fadeDuration );
		}
	}

	//-------------------------------------------------------------------------
	// 表示更新
	//-------------------------------------------------------------------------
	void OnGUI() {

		// 初期化設定
		if( Global.IsInit(true) ) {
			// Global setup runs before this scene's own first-frame setup below.
			Global.SetupForInit();
		}

		// 初期化完了後
		if ( IsInit(true) ) {
			// Runs before the first DispLogo, so the logo is sized from the ratios already copied
			// here.
			GC_Memory();
			SetScreenRatioForShare();
			SetFontForShare();
		}

		SpriteRender.Clear();

		DispLogo();

		SpriteRender.Render();
	}

	//-------------------------------------------------------------------------
	// ロゴの表示（画面中央）
	//-------------------------------------------------------------------------
	private void DispLogo() {
		if ( sprLogo == null ) {
			float w = ResList_LogoTalbeLia.Path_Logo_w * ratioWidth;
			float h = ResList_LogoTalbeLia.Path_Logo_h * ratioHeight;

			sprLogo = new Sprite( null );
			// Centred: for example, a 400-wide logo on a 640 screen starts at x 120.
			sprLogo.rect = new Rect( (Screen.width - w) / 2, (Screen.height - h) / 2, w, h );
			sprLogo.scaleMode = ScaleMode.StretchToFill;
		}

		// The image path is Path_Logo followed by the frame number. Loading only on a change
		// avoids reloading the last frame during the wait.
		if ( valFrameDisp != valFrame ) {
			sprLogo.LoadRes( ResList_LogoTalbeLia.Path_Logo + valFrame );
			valFrameDisp = valFrame;
		}
		sprLogo.Disp();
	}

	//-------------------------------------------------------------------------
	// 合図通知受信
	//-------------------------------------------------------------------------
	void SceneChangeNotification() {

	}
}
