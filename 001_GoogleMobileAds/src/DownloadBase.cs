/*
 * Runs a queue of HTTP requests one at a time and draws the loading animation, the tip message and
 * the error dialog around them. Subclasses call AddConnect for each request and then NextConect to
 * start the queue. ConnectServer always sends the head entry. On success it hands the response
 * text to that entry's callback and moves on, and when the queue is empty NextMessage is
 * scheduled. A failure or timeout sets ConnectState, which hides the tip board, shows the error
 * dialog, and routes its buttons to RetryDownload.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// サーバー通信用の継承元になるクラスです
/// 複数の通信を順次処理する
/// </summary>
public class DownloadBase : CommonObject
{
	/// <summary>
	/// 接続状態
	/// </summary>
	public enum CONNECT_STATE
	{
		/// <summary>	通信が正常終了したか    </summary>
		STATE_NONE,
		/// <summary>	通信が異常終了したか    </summary>
		STATE_ERROE,
		/// <summary>	通信がタイムアウトしたか</summary>
		STATE_TIME_OUT
	}
	/// <summary>
	/// タイムアウト設定
	/// </summary>
	private const float TIME_OUT = 30.0f;			
	/// <summary>
	/// サーバーからのコールバックメソッドを格納する
	/// </summary>
	private ConnectCallBack mConnectCallBack;
	/// <summary>
	/// 通信状態を管理
	/// </summary>
	private CONNECT_STATE mConectState;				
	/// <summary>
	/// 通信する対象のリスト
	/// </summary>
	private List<Hashtable> mConnectList;			// 通信するリスト
	/// <summary>
	/// 通信画像リスト
	/// </summary>
	private List<Sprite> mKyubeConnectList;			
	/// <summary>
	/// 通信中に表示するメッセージ
	/// </summary>
	private ConfirmMenu mConfirmMenuForText;
	/// <summary>
	/// 通信エラー
	/// </summary>
	private ConfirmMenu confirmMenuDownloadError;
	/// <summary>
	/// Stays within 0–3 so it can index the four loading sprites built in DispKyubeConnect.
	/// </summary>
	private int mConnectKyubeCnt;					// 通信画像が動く間隔用変数
	private float mUpdateWait;						// Update()の更新間隔
	/// <summary>
	/// コールバックメソッドの型
	/// </summary>
	public delegate void ConnectCallBack(string text);
	/// <summary>
	/// Filled by SetDialogText; an empty second button text makes the error dialog show a single
	/// centred button.
	/// </summary>
	private string mErrorDialogText 	= string.Empty;		// エラー系ダイアログのメッセージテキスト
	private string mErrorDialogBtnText1 	= string.Empty;		// エラー系ダイアログのボタンテキスト1
	private string mErrorDialogBtnText2 	= string.Empty;		// エラー系ダイアログのボタンテキスト2
	
	/// <summary>
	/// 初期化する
	/// </summary>
	protected virtual void Start()
	{
		// Init creates the queue, so it must run before any AddConnect; calling it again replaces
		// the queue with an empty one.
		Init();
	}
 
	/// <summary>
	/// 通信画像のアニメーションをコントロールする
	/// </summary>
	protected virtual void Update()
	{
	
		// Advances the frame once every 0.3 s of elapsed time, e.g. 3 → 4 wraps to 0, giving a
		// four-frame loop.
		if( mUpdateWait > 0.0f )
		{
			mUpdateWait -= Time.deltaTime;
		}
		else
		{
			mConnectKyubeCnt ++;
			if( mConnectKyubeCnt >= 4 )
			{
				mConnectKyubeCnt = 0;
			}
			mUpdateWait = 0.3f;
		}
	}
	
	/// <summary>
	/// 通信を扱うメンバーを初期化する
	/// </summary>
	protected void Init()
	{
		mConnectList = new List<Hashtable>();
		mUpdateWait = 0.3f;
	}
	
	/// <summary>
	/// コールバックメソッドを開放する
	/// </summary>
	protected void Release()
	{
		mConnectCallBack = null;
	}
	
	/// <summary>
	/// リストの要素数を返却する
	/// </summary>
	/// <returns>リストの要素数</returns>
	protected int GetConnectCount()
	{
		return mConnectList.Count;
	}
	
	/// <summary>
	/// リストの要素を削除する
	/// </summary>
	protected void RemoveConnectList()
	{
		mConnectList.Clear();
	}
	
	/// <summary>
	/// エラー系ダイアログのダイアログのメッセージをセットする
	/// </summary>
	protected void SetDialogText(string mainText,string btnText1,string btnText2)
	{
		mErrorDialogText = mainText;
		mErrorDialogBtnText1 = btnText1;
		mErrorDialogBtnText2 = btnText2;
	}
	
	/// <summary>
	/// サーバーに通信する
	/// </summary>
	private IEnumerator ConnectServer()
	{
		// Always the head entry; NextConect starts this coroutine only while the queue is
		// non-empty.
		Hashtable hash 			= mConnectList[0];									// 取り出すデータ
		string url 				= hash["url"] as string;							// 接続URL
		WWWForm wwwForm 		= hash["wwwForm"] as WWWForm;						// 接続時データ
		// Kept in a field so NextConect can clear it before the next request begins.
		mConnectCallBack		= hash["callBack"] as ConnectCallBack;				// 終了時メソッド
		WWW www = null;
		
		// AddConnect stores the flag through bool.ToString, so Parse reads back "True" or "False".
		bool basic = bool.Parse(hash["basic"] as string);
		
		if(wwwForm == null)													// 接続時データ無
		{
			// With no form but Basic auth, a form with user and password fields is built so the
			// request carries a body and an Authorization header.
			if(basic == true)
			{
				wwwForm = new WWWForm();
				wwwForm.AddField("user","API_USER");
				wwwForm.AddField("password","API_PASSWORD");
				Hashtable header = wwwForm.headers;
				byte[] data = wwwForm.data;
				header["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes("API_USER:API_PASSWORD"));
				www = new WWW(url,data,header);
			}
			else
			{
				www = new WWW(url);
			}
		}
		else																// 接続時データ有
		{
			if(basic == true)
			{
				// The Authorization header is added to the form's own header table and passed with
				// its raw data.
				Hashtable header = wwwForm.headers;
				header["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes("API_USER:API_PASSWORD"));
				www = new WWW(url,wwwForm.data,header);
			}
			else
			{
				www = new WWW(url,wwwForm);
			}
		}
		// Resumes once the request finishes or the 30 s limit in ResponceCheckForTimeOutWWW is
		// reached.
		yield return StartCoroutine(ResponceCheckForTimeOutWWW(www,TIME_OUT));
		// On error the entry stays at the head and nothing new is started, so the queue waits
		// until the state changes and a subclass acts, for example in RetryDownload.
		if(www.error == null)
		{
			if(www.text != null)
			{
				if(mConnectCallBack != null)
				{
					mConnectCallBack(www.text);									// コールバックメソッドを呼ぶ
				}
				mConnectList.Remove(hash);										// リストから自分自身を削除する
			}
			NextConect();
		}
		else
		{
			Debug.Log("ConnectErrorUrl : " + url);
			mConectState = CONNECT_STATE.STATE_ERROE;
		}
	}
	
	private IEnumerator ResponceCheckForTimeOutWWW(WWW www,float timeout)
	{
			
		// Elapsed time is measured with Time.time from the moment polling begins, once per frame.
		float requestTime = Time.time;
		
		while(!www.isDone)
		{
			if((Time.time - requestTime) < timeout)
			{
				yield return null;
			}
			else
			{
				Debug.Log("TimeOut");
				// ConnectServer was started by name in NextConect, so stopping it by name ends it;
				// the TIME_OUT state then makes DispConfirmDownloadError show.
				StopCoroutine("ConnectServer");
				mConectState = CONNECT_STATE.STATE_TIME_OUT;
				break;
			}
		}
		yield return null;
	}
	/// <summary>
	/// リストにクラス型の変数を登録する
	/// </summary>
	/// <param name="url">リクエストを送るURL</param>
	/// <param name="wwwForm">リクエストの引数</param>
	/// <param name="connectCallBack">終了した時のメソッド</param>
	/// <param name="basic">Basic認証を使うか</param>
	protected void AddConnect(string url,WWWForm wwwForm,ConnectCallBack connectCallBack,bool basic = false)
	{
		Hashtable hash 			= new Hashtable();
		hash["url"] 			= url;
		hash["wwwForm"] 		= wwwForm;
		hash["callBack"] 		= connectCallBack;
		hash["basic"]			= basic.ToString();
		mConnectList.Add(hash);
	}

	/// <summary>
	/// 次の通信に進む
	/// </summary>
	protected virtual void NextConect()
	{
		// Clears the finished entry's callback so it is not held after its request is done.
		mConnectCallBack = null;
		if(mConnectList.Count > 0)
		{
			StartCoroutine("ConnectServer");
		}
		else
		{
			// Queue drained: existing timers are cleared and NextMessage runs 3 seconds later.
			TimerManager.Reset();
			TimerManager.Add(new Timer(3.0f,NextMessage));
		}
	}

	/// <summary>
	/// 次のスクリーンを遷移する
	/// </summary>
	/// <param name="interval">経過時間</param>
	/// <param name="timer">タイマー</param>
	/// <returns>常にtrueを返す</returns>
	protected virtual bool NextMessage(float interval,Timer timer)
	{
		// The base version does nothing else; subclasses override it to move to the next screen.
		return true;
	}
	
	/// <summary>
	/// リトライ処理
	/// </summary>
	/// <param name="index">押されたボタンの番号</param>
	protected virtual void RetryDownload(int index)
	{
	}
	
	/// <summary> 
	/// 通信画像を表示
	/// </summary>
	protected void DispKyubeConnect()
	{
		// The four frames are created once, on first display, and then reused.
		if(mKyubeConnectList == null)
		{
			mKyubeConnectList = new List<Sprite>();
			float rectWidth = 230 * ratioWidth;
			float rectHeight = 160 * ratioHeight;
			// Centres the frame, e.g. a 1080-wide screen at ratio 1 gives (1080 − 230) / 2 = 425.
			float offsetX = (Screen.width - rectWidth) / 2;
			float offsetY = (Screen.height - rectHeight) / 2;
			for(int i = 0; i < 4; i++)
			{
				Sprite sprite = new Sprite(
									"Texture/Download/load_0"+i
								);
				sprite.rect = new Rect(offsetX,offsetY,rectWidth,rectHeight);
				sprite.scaleMode = ScaleMode.StretchToFill;
				mKyubeConnectList.Add(sprite);
			}
		}
		if(mKyubeConnectList != null)
		{
			// The frame index comes from the counter advanced in Update.
			mKyubeConnectList[mConnectKyubeCnt].Disp();
		}
	}
	
	/// <summary>
	/// 接続状態を他のオブジェクトに依頼する
	/// </summary>
	protected CONNECT_STATE ConnectState
	{
		get{return mConectState;}
		set{mConectState = value;}
	}
	
	/// <summary>
	/// 通信が終わる間のメッセージを表示する
	/// </summary>
	protected void DispConfirmText()
	{
		// The tip board shows only while no error is set; it is dropped otherwise, so a new random
		// tip is chosen when it comes back.
		if(ConnectState != CONNECT_STATE.STATE_NONE)
		{
			mConfirmMenuForText = null;
			return;
		}
		if(mConfirmMenuForText == null)
		{
			
			float sizeWidth = ResList_Download.Path_Download_w * ratioWidth;
			float sizeHeight = 350 * ratioHeight;			// downloadの画像サイズが１KByte必要なため定数に置き換えている
			float btnWidth = ResList_Download.Path_SelBtn_Select_w * ratioWidth;
			float btnHeight = ResList_Download.Path_SelBtn_Select_h * ratioHeight;
			float OffsetBtnX = 0 * ratioWidth;
			float OffsetBtnY = sizeHeight + 0 * ratioHeight;
			float offsetX = 0;
			float offsetY = 0;
			Rect rect = new Rect(offsetX,offsetY,sizeWidth,sizeHeight);
			Rect rectBtn = new Rect(OffsetBtnX,OffsetBtnY,btnWidth,btnHeight);
			// Picks a random tip index from 0 up to, but not including, Global.TIPS_MAX.
			int index = UnityEngine.Random.Range(0,Global.TIPS_MAX);
			string hintText = Global.GetHintText(index);
			mConfirmMenuForText = new ConfirmMenu(ResList_Download.Path_Download,rect,rectBtn,true,hintText);
			mConfirmMenuForText.pushedCallBackFunc = RetryDownload;
			mConfirmMenuForText.scaleWidthForText = ratioWidth; 
			mConfirmMenuForText.scaleHeightForText = ratioHeight; 
			// With sizeHeight 350 and ratioHeight 1 the text sits at −87.5 + 30 = −57.5, since
			// TIME_OUT is reused as the scaled offset.
			mConfirmMenuForText.textOffsetPosition = new Vector2(0,-sizeHeight/4 + TIME_OUT * ratioHeight);
			/*btn_offset*/
			mConfirmMenuForText.offsetPosForWidth = (sizeWidth - btnWidth) / 2;
			// Equals −h/4 − btnHeight/2, e.g. h 350 and button 50 give −175 + 62.5 = −112.5.
			mConfirmMenuForText.offsetPosForHeight = -(sizeHeight / 2) + (sizeHeight / 2 - btnHeight) / 2;
			mConfirmMenuForText.offsetPosX = (Screen.width - mConfirmMenuForText.boundingBoxWidth) / 2;
			mConfirmMenuForText.offsetPosY = (Screen.height - mConfirmMenuForText.boundingBoxHeight) / 2 + 300 * ratioHeight;
			
		}
		if(mConfirmMenuForText != null)
		{
			mConfirmMenuForText.DispBoard();
		}
	}
	
	/// <summary>
	/// エラーが起きた時の表示関数。
	/// </summary>
	protected void DispConfirmDownloadError()
	{
		// Reset to null when the state returns to STATE_NONE, so the next failure rebuilds the
		// dialog with the latest SetDialogText values.
		if(ConnectState == CONNECT_STATE.STATE_NONE)
		{
			confirmMenuDownloadError = null;
			return;
		}
		if(confirmMenuDownloadError == null)
		{
			
			float sizeWidth = ResList_Download.Path_Download_w * ratioWidth;
			float sizeHeight = ResList_Download.Path_Download_h * ratioHeight;
			float btnWidth = ResList_Download.Path_SelBtn_Select_w * ratioWidth;
			float btnHeight = ResList_Download.Path_SelBtn_Select_h * ratioHeight;
			float OffsetBtnX = 0 * ratioWidth;
			float OffsetBtnY = sizeHeight + 0 * ratioHeight;
			float offsetX = 0;
			float offsetY = 0;
			Rect rect = new Rect(offsetX,offsetY,sizeWidth,sizeHeight);
			Rect rectBtn = new Rect(OffsetBtnX,OffsetBtnY,btnWidth,btnHeight);
			string errorText = mErrorDialogText;
			confirmMenuDownloadError = new ConfirmMenu(ResList_Download.Path_Download,rect,rectBtn,true,errorText);
			confirmMenuDownloadError.pushedCallBackFunc = RetryDownload;
			confirmMenuDownloadError.scaleWidthForText = ratioWidth; 
			confirmMenuDownloadError.scaleHeightForText = ratioHeight; 
			confirmMenuDownloadError.textOffsetPosition = new Vector2(0,-sizeHeight/4 + TIME_OUT * ratioHeight);
			/*btn_offset*/
			confirmMenuDownloadError.offsetPosForWidth = (sizeWidth - btnWidth) / 2;
			confirmMenuDownloadError.offsetPosForHeight = -(sizeHeight / 2) + (sizeHeight / 2 - btnHeight) / 2;
			
			//	ボタンを作成する時に使用するスプライト元
			string normalSpritePath = ResList_Download.Path_SelBtn_Normal;
			string pushedSpritePath = ResList_Download.Path_SelBtn_Select;
			bool buttonLineFlg = false;
			// ダウンロードリトライの様に、２つボタンが必要な場合のボタン位置の指定
			if(string.IsNullOrEmpty(mErrorDialogBtnText2))
			{
				buttonLineFlg = true;
			}
			
			// ボタンの配置場所を２つか、１つか切り替える
			if(!buttonLineFlg)
			{
				// With two labels the buttons are shifted left by btnWidth/1.5 and btnWidth/4;
				// their indices 0 and 1 are passed to RetryDownload when pressed.
				confirmMenuDownloadError.AddButton(0,normalSpritePath,pushedSpritePath,pushedSpritePath,normalSpritePath,new Vector2(-btnWidth / 1.5f,0),mErrorDialogBtnText1);
				confirmMenuDownloadError.AddButton(1,normalSpritePath,pushedSpritePath,pushedSpritePath,normalSpritePath,new Vector2(-btnWidth / 4,0),mErrorDialogBtnText2);
			}
			else
			{
				confirmMenuDownloadError.AddButton(0,normalSpritePath,pushedSpritePath,pushedSpritePath,normalSpritePath,new Vector2(0,0),mErrorDialogBtnText1);
			}
			// Centres the dialog by its bounding box, unlike the tip board, which is pushed down
			// by 300 scaled units.
			confirmMenuDownloadError.offsetPosX = (Screen.width - confirmMenuDownloadError.boundingBoxWidth) / 2;
			confirmMenuDownloadError.offsetPosY = (Screen.height - confirmMenuDownloadError.boundingBoxHeight) / 2;
		}
		if(confirmMenuDownloadError != null)
		{
			confirmMenuDownloadError.Disp();
		}
	}
}
