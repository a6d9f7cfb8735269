/*
 * Checks the server's CSV version when the scene starts and, if it differs from the saved one,
 * downloads two settings files one after the other. It then leaves for the next scene. Requests
 * are queued with AddConnect and carried out by the base class's ConnectServer coroutine. Each
 * callback queues the next request, so FriendVisible.txt is read before LockAppVer.txt, and the ad
 * flag sees the fresh friend setting. A failed connection goes through RetryDownload, which either
 * restarts the coroutine or flags an error, so that NextMessage returns to Title instead of
 * Privilege.
 */
using UnityEngine;

public class DownloadBonus : DownloadBase {

	/****************************************/
	/* メンバ変数							*/
	/*--------------------------------------*/
	/* エラで終了するかどうか				*/
	private bool mError;

	/* 接続先URL */
	private string CONNECT_URL = "http://coinapp.example/api/index.php";

	/* CSVアップロード先 */
	private string CSV_URL = "http://coinapp.example/item/csv/";

	//-------------------------------------------------------------------------
	// コンストラクタ
	//-------------------------------------------------------------------------
	public DownloadBonus() {

	}

	//-------------------------------------------------------------------------
	// メインルーチン
	//-------------------------------------------------------------------------
	protected override void Start() {

		base.Start();

		// 確認テキストの表示設定
		SetDialogText( ResList_Download.Message_Download_Errer, ResList_Download.Message_Download_Cancel, ResList_Download.Message_Download_More );
		// Asks the server for the current CSV version, and CsvVersionCallBack receives the reply
		// text.
		AddConnect( 
			CONNECT_URL + "?mode=CheckCsv", 
			null,
			new ConnectCallBack( CsvVersionCallBack ),
			false
		);			

		// サーバへの接続開始
		StartCoroutine( "ConnectServer" );

	}

	//-------------------------------------------------------------------------
	// メインルーチン
	//-------------------------------------------------------------------------
	protected override void Update() {
		
		base.Update();

	}

	//-------------------------------------------------------------------------
	// その他更新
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

		// コネクト中画面の表示
		DispKyubeConnect();
		
		// 確認テキストの表示
		DispConfirmText();		

		// エラー確認テキストの表示
		DispConfirmDownloadError();

		// スプライトの表示
		SpriteRender.Render();

	}

	//-------------------------------------------------------------------------
	// 合図通知受信
	//-------------------------------------------------------------------------
	private void SceneChangeNotification() {

	}
	
	//-------------------------------------------------------------------------
	// リトライダウンロード用の通知用
	//-------------------------------------------------------------------------	
	protected override void RetryDownload( int index ) {

		// Clears the connection state before either ending or retrying.
		ConnectState = CONNECT_STATE.STATE_NONE;

		// リトライしない場合はエラー終了
		if ( index == 0 ) {
			// Index 0 means no retry: the error flag makes NextMessage go to Title, and the
			// 3-second timer delays that scene change.
			mError = true;
			
			TimerManager.Reset();
			TimerManager.Add( new Timer( 3, new Timer.TimerCallBackFunc( NextMessage ), null) );			
			
			return;
		}

		StartCoroutine( "ConnectServer" );

	}

	/********************************************/
	/* CSVバージョン番号返却						*/

	// CSVに返却してきた値のコールバック
	private void CsvVersionCallBack( string text ) {
		// float.Parse throws on a reply that is not a number, so a malformed reply stops the chain
		// here. An equal version queues nothing more.
		float ver = float.Parse( text );
		if ( SaveManager.csvVersion != ver ) {

			AddConnect( CSV_URL + "FriendVisible.txt", null,
				new ConnectCallBack( CsvCallBackForFriendVisible ),
				true
			);			

		}
	}

	// csvをダウンロードできたときの処理
	private void CsvCallBackForFriendVisible( string text ) {
			
		// Only the exact strings "true" or "false" change the saved setting. Any other reply keeps
		// the earlier value, and the next file is still requested.
		if ( text.Equals( "true" ) || text.Equals( "false" ) ) {
			SaveManager.friendBonusVisible = bool.Parse( text );
		}

		AddConnect( CSV_URL + "LockAppVer.txt", null,
			new ConnectCallBack( CsvCallBackForLockAppVer ),
			true
		);			

	}

	// csvをダウンロードできたときの処理
	public void CsvCallBackForLockAppVer( string text ) {
				
		SaveManager.lockAppVer = text;

		// Ads show only when the locked version differs from this app's version and the friend
		// bonus is visible. For example, lock "1.2" with app "1.3" and the bonus on gives true,
		// while matching versions give false.
		if ( !SaveManager.lockAppVer.Equals( Title.mAppVer ) && SaveManager.friendBonusVisible ) {
			Global.mAdVisible			= true;
		} else {
			Global.mAdVisible			= false;
		}
	}

	//-------------------------------------------------------------------------
	// 次のメッセージに行く
	//-------------------------------------------------------------------------	
	protected override bool NextMessage( float interval, Timer timer ) {

		Global.showLoading	= true;

		// エラー表示で終わった場合
		if ( mError ) {
			// The flag set by RetryDownload picks Title; otherwise the CSV fetch finished and
			// Privilege follows.
			NextScreen( "Title", GL_FADE_TYPE.NORMAL, Global.fadeDuration, false );
			
		// 正常にCSVの取得が終わった場合
		} else {
			NextScreen( "Privilege", GL_FADE_TYPE.NORMAL, Global.fadeDuration, false );
		}
		
		return true;
	}

}
