/*
 * A bonus screen that talks to a remote server by form posts to register the player, claim a
 * pending present at startup, redeem a friend code or redeem a special code, and credits the
 * reward as coins or magic points in both Global and SaveManager. Start picks the first request,
 * and the PostId coroutine parses each reply and, by its CONNECT_PARAM, either chains the next
 * request or sets a result flag. Each OnGUI pass lazily builds and draws the sprites, buttons,
 * user ID label and text fields. DispConfirmPrivilege turns the first set flag into a dialog, text
 * input is hidden while any flag is set, and Reslet clears all flags when the dialog's OK button
 * is pressed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Privilege : CommonObject
{
	/// <summary>
	/// 接続先URL
	/// </summary>
	private const string CONNECT_URL = "http://bonus-server.example/app/index.php";

	/// <summary>
	/// アプリケーションコード
	/// </summary>
	private const string APP_CODE = "YOUR_APP_CODE";

	/// <summary>
	/// 通信パラメータ
	/// </summary>
	private enum CONNECT_PARAM
	{
		/// <summary>
		/// Tells PostId how to read the reply: a registration reply, which stores the ID and token
		/// and then chains a present check.
		/// </summary>
		CONNECT_USER_ID = 0,
		/// <summary>
		/// Present check sent on screen start; an OK status chains an automatic claim tagged
		/// CONNECT_GET_PRESENT_INIT.
		/// </summary>
		CONNECT_CHECK,
		/// <summary>
		/// Special code request, whose reply is plain text rather than key=value lines.
		/// </summary>
		CONNECT_SPECIAL,
		/// <summary>
		/// Friend code check; only when both status and friends_status are OK does it chain a claim
		/// tagged CONNECT_GET_PRESENT.
		/// </summary>
		CONNECT_FRIEND,
		/// <summary>
		/// Claim that follows a friend code; only this claim increments the saved friend code input
		/// count.
		/// </summary>
		CONNECT_GET_PRESENT,
		/// <summary>
		/// Claim that follows the startup check; it credits the item but leaves the friend code
		/// count alone.
		/// </summary>
		CONNECT_GET_PRESENT_INIT,
	}

	/// <summary>
	/// 通信パラメータ
	/// </summary>
	private Hashtable mGetParam = null;
	
	/// <summary>
	/// 通信エラー
	/// </summary>
	private bool mErrorFlag = false;
	
	/// <summary>
	/// アイテム取得完了
	/// </summary>
	private bool mPresentFlag = false;
	
	/// <summary>
	/// アイテム取得済
	/// </summary>
	private bool mAlreadyFlag = false;
	
	/// <summary>
	/// アイテム存在しない
	/// </summary>
	private bool mNotFoundFlag = false;
	
	/// <summary>
	/// 起動時アイテム取得完了
	/// </summary>
	private bool mInitPresentFlag = false;
	
	/// <summary>
	/// 特典予備エラー
	/// </summary>
	private bool mSpErrorFlag = false;
	
	/// <summary>
	/// 特典予備取得完了
	/// </summary>
	private bool mSpSuccessFlag = false;
	
	/// <summary>
	/// 画面終了
	/// </summary>
	private bool mClose = false;
	
	/// <summary>
	/// フレンドコード入力上限超過
	/// </summary>
	private bool mFriendMaxOver = false;

	/// <summary>
	/// 取得アイテム数
	/// </summary>
	private int mGetNum = 0;
	
	/// <summary>
	/// 特典予備取得コイン数
	/// </summary>
	private int mSpGetCoinNum = 0;
	
	/// <summary>
	/// 特典予備取得魔力数
	/// </summary>
	private int mSpGetMagicNum = 0;
	
	/// <summary>
	/// アイテム単位
	/// </summary>
	private string mTypeName = string.Empty;
	
	/// <summary>
	/// アイテム名
	/// </summary>
	private string mItemName = string.Empty;
	
	/// <summary>
	/// フレンドコード入力
	/// </summary>
	private string mFriendId = string.Empty;

	/// <summary>
	/// Friend code as sent: APP_CODE followed by the typed text, rebuilt by TextFiledDisp on every
	/// frame the fields are shown; commas are removed before sending.
	/// </summary>
	string mFriendAllId = string.Empty;
	
	/// <summary>
	/// 特典予備コード入力
	/// </summary>
	private string mSpecialId = string.Empty;

	/// <summary>
	/// フレンドコード入力回数
	/// </summary>
	private int mFriendInput = 0;
	
    /// <summary>
    /// Played by FirstPushedForCommon on the first push of every button and of the dialog.
    /// </summary>
    public AudioClip audioButtonPushed;
    
    public AudioClip audioButtonCancel;
    
    public AudioClip audioSlide;
    
    /// <summary>
    /// フッター左ボタン通常状態
    /// </summary>
    public Texture texBtnLeftNormal;
    
    /// <summary>
    /// フッター左ボタン明示状態
    /// </summary>
    public Texture texBtnLeftHighlight;
    
    /// <summary>
    /// フッター左ボタン選択状態
    /// </summary>
    public Texture texBtnLeftSelect;
    
    /// <summary>
    /// フッター左ボタン使用不可状態
    /// </summary>
    public Texture texBtnLeftDisable;

    /// <summary>
    /// フッターボタン
    /// </summary>
    private FooterButtons mFooterBtn = null;
    
	/// <summary>
	/// 背景
	/// </summary>
	private Sprite mSprBg = null;

    /// <summary>
	/// タイトル枠
	/// </summary>
	private Sprite mSprTitleBg = null;

	/// <summary>
	/// タイトル
	/// </summary>
	private Sprite mSprTitle = null;
	
	/// <summary>
	/// 特典予備枠
	/// </summary>
	private Sprite mSprSpecialBg = null;
	
	/// <summary>
	/// フレンド枠
	/// </summary>
	private Sprite mSprFriendBg = null;
	
	/// <summary>
	/// 特典予備テキスト
	/// </summary>
	private Sprite mSprSpecialText = null;
	
	/// <summary>
	/// フレンドテキスト
	/// </summary>
	private Sprite mSprFriendText = null;
	
	/// <summary>
	/// きゅーべぇ枠
	/// </summary>
	private Sprite mSprKyubeText = null;

	/// <summary>
	/// フレンドボタン
	/// </summary>
	private CustomButton mFriendBtn = null;

	/// <summary>
	/// 特典予備ボタン
	/// </summary>
	private CustomButton mSpecialBtn = null;
	
	/// <summary>
	/// コピーボタン
	/// </summary>
	private CustomButton mCopyBtn = null;
	
	/// <summary>
	/// ユーザーID
	/// </summary>
	private Message mUseId = null;

	/// <summary>
	/// ユーザーID
	/// </summary>
	private string mUserViewId = string.Empty;

	/// ***************
	/// 表示関連
	/// ***************
    /// <summary>
    /// 通信結果メッセージ
    /// </summary>
    private ConfirmMenu confirmMenuPrivilege = null;
    

	/// <summary>
	/// Shows the external banner and starts exactly one request: registration when either the
	/// stored user ID or the access token is empty, otherwise a present check for the stored token.
	/// </summary>
	void Start()
    {
    	AdBannerObserver.StartExternalBanner();
    	
    	// Local copy of the saved count; PostId increments it after each friend claim and writes
    	// it back.
    	mFriendInput = SaveManager.friendCodeInput;
    	
    	WWWForm wwwForm = new WWWForm();
    	// ユーザーID取得されているかチェック
    	if( string.IsNullOrEmpty(SaveManager.userId) || string.IsNullOrEmpty(SaveManager.accessToken) )
    	{
	    	// The registration reply is handled by the CONNECT_USER_ID branch, which saves the new
	    	// ID and token and then sends the present check itself.
	    	wwwForm.AddField("proc", "create_user");
			wwwForm.AddField("app_code", APP_CODE);
			wwwForm.AddField("pw", "YOUR_API_PASSWORD");
    		StartCoroutine(PostId(CONNECT_URL, wwwForm, CONNECT_PARAM.CONNECT_USER_ID));
    	}
    	else
    	{
	    	// A registered player goes straight to the present check.
	    	wwwForm.AddField("proc", "remuneration_check");
			wwwForm.AddField("app_code", APP_CODE);
	    	wwwForm.AddField("access_token", SaveManager.accessToken);
			wwwForm.AddField("pw", "YOUR_API_PASSWORD");
    		StartCoroutine(PostId(CONNECT_URL, wwwForm, CONNECT_PARAM.CONNECT_CHECK));
    	}
	}

    private void Update()
    {
    }

	/// <summary>
	/// Runs every GUI event; all sprites and buttons are displayed between SpriteRender.Clear and
	/// SpriteRender.Render, and the text fields are drawn only after Render.
	/// </summary>
	private void OnGUI()
    {
		// 初期化処理
        if(Global.IsInit())
			Global.SetupForInit();
		// GUIのサイズをセット
		if(IsInit())
		{
			GC_Memory();

			// GUI描画開始
			SetScreenRatioForShare();
            SetFontForShare();
		}

		SpriteRender.Clear();
		
		BgDisp();
		TitleBgDisp();
		TitleDisp();
		SpecialBgDisp();
		FriendBgDisp();
		SpecialTextDisp();
		FriendText();
		KyubeTextDisp();
		
		DispFooterButtons();
		
		SpecialIdBtnDisp();
		FriendIdBtnDisp();
		
		UserIdDisp();
		CopyBtnDisp();
		
		DispConfirmPrivilege();

		SpriteRender.Render();
		
		TextFiledDisp();
		
		// Once the footer button sets mClose and ends the banner, banner updates stop.
		if(!mClose)
			AdBannerObserver.UpdateExternalBanner();
	}
	
	/// <summary>
	/// 特典の受け取りリクエスト
	/// </summary>
	/// <param name="url">接続先URL</param>
	/// <param name="wwwForm">POST内容</param>
	private IEnumerator PostId(string url, WWWForm wwwForm, CONNECT_PARAM param)
    {
      	// Sends a POST when a form is given and a plain request when it is null (the special code
      	// call puts its data in the query string), then waits up to 30 seconds.
      	WWW www = null;
      	
      	if( wwwForm != null )
		{
			www = new WWW(url,wwwForm);
		}
		else
		{
			www = new WWW(url);
		}
      	
		yield return StartCoroutine(ResponceCheckForTimeOutWWW(www, 30.0f));
		
		// A failed request is logged and sets mErrorFlag, which opens the error dialog.
		if( www.error == null )
		{
			if( www.text != null )
			{
				// A special code reply is either the literal "error" or "unset password." for
				// failure, or "coins,magic"; for example "100,0" adds 100 to poolCoin and 0 to
				// magicPoint in both Global and SaveManager, then plays a voice line.
				if( param == CONNECT_PARAM.CONNECT_SPECIAL )
				{
					if( www.text.Equals("error") || www.text.Equals("unset password.") )
					{
						mSpErrorFlag = true;
					}
					else
					{
						string[] spPresentResult = www.text.Split(',');
						mSpGetCoinNum = int.Parse(spPresentResult[0]);
						mSpGetMagicNum = int.Parse(spPresentResult[1]);
						// 数値反映
						Global.poolCoin += mSpGetCoinNum;
						Global.magicPoint += mSpGetMagicNum;
						SaveManager.poolCoin += mSpGetCoinNum;
						SaveManager.magicPoint += mSpGetMagicNum;
						mSpSuccessFlag = true;
						VoiceMan.GetInstance().PlaySound(VoiceData.Situation.BonusMadoka);
					}
				}
				else
				{
					// All other replies are key=value lines; "status" must be present, while a
					// missing "friends_status" counts as "NG".
					mGetParam = GetParam(www.text);
					
					string status = mGetParam["status"] as string;
					string friendStatus = mGetParam.ContainsKey("friends_status")? mGetParam["friends_status"] as string : "NG";
					
					WWWForm wwwFormMore = new WWWForm();
					
					if( status.Equals("OK") )
					{
						switch( param )
						{
							// Stores the new ID and token, and nulls mUseId so UserIdDisp rebuilds
							// the label with the new ID on the next frame before the chained check
							// runs.
							case CONNECT_PARAM.CONNECT_USER_ID:
								SaveManager.userId = mGetParam["app_uid"] as string;
								SaveManager.accessToken = mGetParam["access_token"] as string;
								mUseId = null;
								
								wwwForm.AddField("proc", "remuneration_check");
								wwwForm.AddField("app_code", APP_CODE);
								wwwForm.AddField("access_token", SaveManager.accessToken);
								wwwForm.AddField("pw", "YOUR_API_PASSWORD");
								StartCoroutine(PostId(CONNECT_URL, wwwForm, CONNECT_PARAM.CONNECT_CHECK));
								break;
							// An OK check means a present is waiting; it is claimed at once with
							// an empty friends_code, echoing present_code, item_no and item_cnt
							// from this reply.
							case CONNECT_PARAM.CONNECT_CHECK:
								wwwFormMore.AddField("proc", "update_present");
								wwwFormMore.AddField("app_code", APP_CODE);
								wwwFormMore.AddField("access_token", SaveManager.accessToken);
								wwwFormMore.AddField("friends_code", string.Empty);
								wwwFormMore.AddField("pw", "YOUR_API_PASSWORD");
								wwwFormMore.AddField("present_code", mGetParam["present_code"] as string);
								wwwFormMore.AddField("item_no", mGetParam["item_no"] as string);
								wwwFormMore.AddField("item_cnt", mGetParam["item_cnt"] as string);
								StartCoroutine(PostId(CONNECT_URL, wwwFormMore, CONNECT_PARAM.CONNECT_GET_PRESENT_INIT));
								break;
							case CONNECT_PARAM.CONNECT_SPECIAL:
								break;
							// The claim is sent only when friends_status is also OK; an OK status
							// with any other friends_status sets no flag and shows no dialog.
							case CONNECT_PARAM.CONNECT_FRIEND:
								if( friendStatus.Equals("OK") )
								{
									string fId = mFriendAllId.Replace(",", string.Empty);
									
									wwwFormMore.AddField("proc", "update_present");
									wwwFormMore.AddField("app_code", APP_CODE);
									wwwFormMore.AddField("access_token", SaveManager.accessToken);
									wwwFormMore.AddField("friends_code", fId);
									wwwFormMore.AddField("pw", "YOUR_API_PASSWORD");
									wwwFormMore.AddField("present_code", mGetParam["present_code"] as string);
									wwwFormMore.AddField("item_no", mGetParam["item_no"] as string);
									wwwFormMore.AddField("item_cnt", mGetParam["item_cnt"] as string);
									StartCoroutine(PostId(CONNECT_URL, wwwFormMore, CONNECT_PARAM.CONNECT_GET_PRESENT));
								}
								break;
							// Both claim kinds set mPresentFlag; mInitPresentFlag records which
							// kind so the dialog can pick its wording.
							case CONNECT_PARAM.CONNECT_GET_PRESENT:
							case CONNECT_PARAM.CONNECT_GET_PRESENT_INIT:
								mPresentFlag = true;
								mInitPresentFlag = param == CONNECT_PARAM.CONNECT_GET_PRESENT_INIT ? true : false; 
								if( param == CONNECT_PARAM.CONNECT_GET_PRESENT )
								{
									mFriendInput++;
									SaveManager.friendCodeInput = mFriendInput;
								}
								// item_no "m_coin" credits coins and any other value credits magic
								// points; for example item_no=m_coin, item_cnt=50 adds 50 to
								// poolCoin in both stores and names coins in the dialog.
								string type = mGetParam["item_no"] as string;
								mGetNum = int.Parse(mGetParam["item_cnt"] as string);
								if( type.Equals("m_coin") )
								{
									// 数値反映
									Global.poolCoin += mGetNum;
									SaveManager.poolCoin += mGetNum;
									
									mTypeName = ResList_Privilege.Message_Privilege_CoinUnit;
									mItemName = ResList_Privilege.Message_Privilege_Coin_Name;
								}
								else
								{
									// 数値反映
									Global.magicPoint += mGetNum;
									SaveManager.magicPoint += mGetNum;
									
									mTypeName = ResList_Privilege.Message_Privilege_MagicUnit;
									mItemName = ResList_Privilege.Message_Privilege_Magic_Name;
								}
								break;
						}
					}
					else
					{
						// Only "NG" is handled. For a status that is neither OK nor NG, no flag is
						// set and no dialog appears. With friends_status NG it means not found,
						// but it stays silent for the startup check and the startup claim, where
						// having no present is normal. With friends_status OK it means the present
						// was already received.
						if( status.Equals("NG") )
						{
							if( friendStatus.Equals("NG") )
							{
								if( param != CONNECT_PARAM.CONNECT_GET_PRESENT_INIT
									&& param != CONNECT_PARAM.CONNECT_CHECK )
								{
									mNotFoundFlag = true;
								}
							}
							if( friendStatus.Equals("OK") )
							{
								mAlreadyFlag = true;
							}
						}
					}
				}
			}
		}
		else
		{
     		Debug.Log(www.error.ToString());
     		mErrorFlag = true;
     	}
    }
    
    /// <summary>
	/// http通信時のタイムアウト
	/// </summary>
	/// <param name="www">接続先WWW情報</param>
	/// <param name="timeout">タイムアウト秒数</param>
	private IEnumerator ResponceCheckForTimeOutWWW(WWW www , float timeout){
		// Polls once per frame against Time.time; once timeout seconds have passed it sets
		// mErrorFlag and stops waiting, and the final yield delays the caller by one more frame.
		float requestTime = Time.time;
		while(false == www.isDone)
		{
			if (Time.time - requestTime < timeout)
			{
				yield return null;
			}
			else
			{
				// タイムアウト
				mErrorFlag = true;
				break;
			}
		}
		yield return null;
 	}
    
    /// <summary>
	/// パラメータ変換（keys値 =の前半の値、value値 =の後半の値でハッシュへの格納）
	/// </summary>
	/// <param name="text">パース文字列</param>
	/// <returns>パース後情報</returns>
	private Hashtable GetParam(string text){
		
		//改行文字/=で文字列を分解する
		//スペースを除去する
		string stripedText = text.Replace (" ", string.Empty).Replace ("\r\n", "\n");
		// Splits on CR, LF and '=' into one flat array where even indexes are keys and odd indexes
		// are values; for example "status=OK\napp_uid=123" gives {status: OK, app_uid: 123}.
		// Spaces are removed first. A value holding '=' or an empty line shifts the pairing, and a
		// repeated key makes Hashtable.Add throw.
		string[] charArray = stripedText.Split (new char[]{'\r','\n','='});
		
		//キーリスト取得
		List<string> keysArray = new List<string> ();
		
		//辞書に登録 0個目をKey,1つ目をValueと判別して格納
		Hashtable retTable = new Hashtable ();
		for (int i = 0; i < charArray.Length; i++) {
			if (i % 2 == 0) {
				keysArray.Add(charArray[i]);	
			} else {
				retTable.Add(charArray[i - 1], charArray[i]);
			}
		}
		
		return retTable;
	}

    /// <summary>
    /// シーン切り替え直前通知
    /// </summary>
    private void SceneChangeNotification()
    {
       
    }
    
    /// <summary>
    /// ボタンを押した時の処理
    /// </summary>
	private void FirstPushedForCommon(int index)
	{
		// 再生処理
		Global.SePlayOneShot("AudioSe", audioButtonPushed);
	}
	
	/// <summary>
	/// ボタンを押した時の処理
	/// </summary>
	private void SpecialBtnCallBack(int index)
	{
		// Needs a stored user ID; without one the button does nothing.
		if( string.IsNullOrEmpty(SaveManager.userId) )
    	{
    		return;
    	}
		
		// The typed code is URL-escaped into the query string, and the null form makes PostId send
		// a plain request.
		StartCoroutine(
				PostId("http://bonus-server.example/api/index.php?mode=SpecialPresent&user_id="
						+ SaveManager.userId + "&password=" + WWW.EscapeURL(mSpecialId), null,
						CONNECT_PARAM.CONNECT_SPECIAL));
	}
	
	/// <summary>
	/// ボタンを押した時の処理
	/// </summary>
	private void FriendBtnCallBack(int index)
	{
		// The limit is compared with the saved count, which rises after each successful friend
		// claim; reaching it shows the limit dialog instead of sending a request.
		if( SaveManager.friendCodeMax <= SaveManager.friendCodeInput )
		{
			mFriendMaxOver = true;
			return;
		}
		
		string fId = mFriendAllId.Replace(",", string.Empty);
		
		WWWForm wwwForm = new WWWForm();
		// This request only checks the code; the claim itself is sent from PostId when both
		// statuses come back OK.
		wwwForm.AddField("proc", "inp_check_present_friends");
		wwwForm.AddField("app_code", APP_CODE);
    	wwwForm.AddField("access_token", SaveManager.accessToken);
		wwwForm.AddField("friends_code", fId);
		wwwForm.AddField("pw", "YOUR_API_PASSWORD");
		StartCoroutine(PostId(CONNECT_URL, wwwForm, CONNECT_PARAM.CONNECT_FRIEND));
	}

    /// <summary>
	/// ボタンを押した時の処理
	/// </summary>
	private void OtherBtnCallBack(int index)
	{
		
	}

	/// <summary>
	/// タイトルへ遷移する
	/// </summary>
	private void FooterBtnCallBack(int index)
	{
		// mClose stops the banner updates in OnGUI, and showLoading locks the footer button
		// through selectLocked while the title scene loads.
		mClose = true;
		AdBannerObserver.EndExternalBanner();
		Global.showLoading = true;
		NextScreen("Title", GL_FADE_TYPE.NORMAL, Global.fadeDuration, false);
	}
	
	/// <summary>
	/// ボタンを押した時の処理
	/// </summary>
	private void CopyId(int index)
	{
		// The label inserts commas into the ID, so they are removed to copy only the ID
		// characters.
		string copyString = mUserViewId.Replace(",", string.Empty);
		
		AdBannerObserver.CopyText(copyString);
	}
	
	/// <summary>
	/// ボタンを押した時の処理
	/// </summary>
	private void Reslet(int index)
	{
		// OK callback of the result dialog. Once every flag is cleared, DispConfirmPrivilege drops
		// the dialog on the next frame and TextFiledDisp shows the input fields again. Counts and
		// names are left in place and are overwritten by the next result.
		mErrorFlag = false;
		mPresentFlag = false;
		mAlreadyFlag = false;
		mNotFoundFlag = false;
		mSpErrorFlag = false;
		mSpSuccessFlag = false;
		mInitPresentFlag = false;
		mFriendMaxOver = false;
	}

	/// <summary>
    ///　フッターボタン表示
    /// </summary>
    private void DispFooterButtons()
    {
    	// フッターボタン
		if(mFooterBtn == null)
		{
			// Built once; the left button is bound to the hardware back key so that it can trigger
			// the same action.
			mFooterBtn = new FooterButtons();
			mFooterBtn.SetLeftButton(texBtnLeftNormal, texBtnLeftHighlight, texBtnLeftSelect, texBtnLeftDisable, "");
			mFooterBtn.btnLeft.hardKeyType = GL_HARD_KEY_TYPE.BACK;
			mFooterBtn.btnLeft.delegateFirstPushedFunc = FirstPushedForCommon;
		}
		if(mFooterBtn != null)
		{
			// The button stays locked while loading is shown, so the title transition cannot be
			// started twice.
			mFooterBtn.selectLocked = Global.showLoading;
			mFooterBtn.Disp();
			
			// Polled every frame; an action leaves for the title screen.
			if(mFooterBtn.btnLeft.IsAction())
				FooterBtnCallBack(0);
		}
    }
    
    /// <summary>
	/// 背景表示
	/// </summary>
    private void BgDisp()
    {
    	// Each sprite in these Disp methods is built once with the screen size of the first frame
    	// and is not recomputed afterwards. The background is a 640x1280 base scaled by the
    	// reverse screen ratios and centred, so with both ratios at 1 on a 640x1280 screen it sits
    	// at 0,0.
    	if(mSprBg == null)
		{
			float w = 640.0f * Global.GetWidthOfScreenRatioRev();
        	float h = 1280.0f * Global.GetHeightOfScreenRatioRev();
        	float x = (Screen.width - w) / 2.0f;
        	float y = (Screen.height - h) / 2.0f;
        	
			mSprBg = new Sprite(ResList_StoryBoard.Path_Bg);
			mSprBg.rect = new Rect(x, y, w, h);
			mSprBg.scaleMode = ScaleMode.StretchToFill;
		}
		
		// 画像表示
		if (mSprBg != null) mSprBg.Disp();
    }

    /// <summary>
	/// タイトル枠表示
	/// </summary>
    private void TitleBgDisp()
    {
    	// The title frame is centred horizontally at the top edge.
    	if(mSprTitleBg == null)
		{
			float w = 586f * ratioWidth;
        	float h = 146f * ratioHeight;
			float x = (Screen.width - w) / 2.0f;
        	float y = 0.0f;
			
			mSprTitleBg = new Sprite("Texture/StoryBoard/01collection_title_long");
			mSprTitleBg.rect = new Rect(x, y, w, h);
			mSprTitleBg.scaleMode = ScaleMode.StretchToFill;
		}
		
		// 画像表示
		if (mSprTitleBg != null) mSprTitleBg.Disp();
    }
    
    /// <summary>
	/// タイトル表示
	/// </summary>
    private void TitleDisp()
    {
    	if(mSprTitle == null)
		{
			float w = 200f * ratioWidth;
        	float h = 70f * ratioHeight;
			float x = (Screen.width - w) / 2.0f;
        	float y = 35 * ratioHeight;
			
			mSprTitle = new Sprite("Texture/Privilege/bns_title");
			mSprTitle.rect = new Rect(x, y, w, h);
			mSprTitle.scaleMode = ScaleMode.StretchToFill;
		}
		
		// 画像表示
		if (mSprTitle != null) mSprTitle.Disp();
    }

	 /// <summary>
	/// 特典予備枠表示
	/// </summary>
    private void SpecialBgDisp()
    {
    	// In this and the following layout methods, the vertical offset is measured from the
    	// screen centre in scaled units: the special code box sits 245 above it and the friend box
    	// 70 above it.
    	if(mSprSpecialBg == null)
		{
			float w = 640f * ratioWidth;
        	float h = 152f * ratioHeight;
			float x = (Screen.width - w) / 2.0f;
        	float y = (Screen.height - h) / 2.0f - 245 * ratioHeight;
			
			mSprSpecialBg = new Sprite("Texture/Privilege/bns_window");
			mSprSpecialBg.rect = new Rect(x, y, w, h);
			mSprSpecialBg.scaleMode = ScaleMode.StretchToFill;
		}
		
		// 画像表示
		if (mSprSpecialBg != null) mSprSpecialBg.Disp();
    }
    
     /// <summary>
	/// フレンド枠表示
	/// </summary>
    private void FriendBgDisp()
    {
    	if(mSprFriendBg == null)
		{
			float w = 640f * ratioWidth;
        	float h = 152f * ratioHeight;
			float x = (Screen.width - w) / 2.0f;
        	float y = (Screen.height - h) / 2.0f - 70 * ratioHeight;
			
			mSprFriendBg = new Sprite("Texture/Privilege/bns_window");
			mSprFriendBg.rect = new Rect(x, y, w, h);
			mSprFriendBg.scaleMode = ScaleMode.StretchToFill;
		}
		
		// 画像表示
		if (mSprFriendBg != null) mSprFriendBg.Disp();
    }
    
	/// <summary>
	/// 特典予備表示
	/// </summary>
    private void SpecialTextDisp()
    {
    	if(mSprSpecialText == null)
		{
			float w = 560f * ratioWidth;
        	float h = 40f * ratioHeight;
			// Each label sits 20 right of centre and 40 above its box, for example at 285 against
			// the box's 245.
			float x = (Screen.width - w) / 2.0f + 20 * ratioWidth;
        	float y = (Screen.height - h) / 2.0f - 285 * ratioHeight;
			
			mSprSpecialText = new Sprite("Texture/Privilege/bns_bonuscode_txt");
			mSprSpecialText.rect = new Rect(x, y, w, h);
			mSprSpecialText.scaleMode = ScaleMode.StretchToFill;
		}
		
		// 画像表示
		if (mSprSpecialText != null) mSprSpecialText.Disp();
    }
    
	/// <summary>
	/// フレンド表示
	/// </summary>
    private void FriendText()
    {
    	if(mSprFriendText == null)
		{
			float w = 560f * ratioWidth;
        	float h = 40f * ratioHeight;
			float x = (Screen.width - w) / 2.0f + 20 * ratioWidth;
        	float y = (Screen.height - h) / 2.0f - 110 * ratioHeight;
			
			mSprFriendText = new Sprite("Texture/Privilege/bns_friendcode_txt");
			mSprFriendText.rect = new Rect(x, y, w, h);
			mSprFriendText.scaleMode = ScaleMode.StretchToFill;
		}
		
		// 画像表示
		if (mSprFriendText != null) mSprFriendText.Disp();
    }
    
    /// <summary>
	/// きゅーべぇ表示
	/// </summary>
    private void KyubeTextDisp()
    {
    	// The panel behind the user ID label and the copy button is centred 150 below the screen
    	// centre.
    	if(mSprKyubeText == null)
		{
			float w = 640f * ratioWidth;
        	float h = 276f * ratioHeight;
			float x = (Screen.width - w) / 2.0f;
        	float y = (Screen.height - h) / 2.0f + 150 * ratioHeight;
			
			mSprKyubeText = new Sprite("Texture/Privilege/bns_selfid_bg");
			mSprKyubeText.rect = new Rect(x, y, w, h);
			mSprKyubeText.scaleMode = ScaleMode.StretchToFill;
		}
		
		// 画像表示
		if (mSprKyubeText != null) mSprKyubeText.Disp();
    }

	/// <summary>
	/// ユーザーID表示
	/// </summary>
    private void UserIdDisp()
    {
    	// Built once; PostId nulls it after registration so that it is rebuilt with the new ID.
    	if(mUseId == null)
		{
			float w = 120f * ratioWidth;
        	float h = 30f * ratioHeight;
			float x = (Screen.width - w) / 2.0f;
        	float y = (Screen.height - h) / 2.0f;
        	
        	// With no stored ID the label shows whatever mUserViewId holds, which starts as an
        	// empty string.
        	if( ! string.IsNullOrEmpty(SaveManager.userId) )
			{
				// Drops the first three characters and then inserts commas after the 3rd and 6th
				// remaining characters; for example "ABC1234567890" becomes "123,456,7890". The ID
				// must be at least 9 characters long, or Insert throws.
				string userViewIdTemp = SaveManager.userId.Substring(3);
				userViewIdTemp = userViewIdTemp.Insert(3,",");
				mUserViewId = userViewIdTemp.Insert(7,",");
			}
			
			// The label is placed 225 left of centre and 90 below it.
			mUseId = new Message(
				new Rect(
					x - 225 * ratioWidth,
		        	y + 90 * ratioHeight,
		        	w,h), w, h, mUserViewId,
        		186.0f / 255.0f, 0.0f, 92.0f / 255.0f, 255.0f, 40);
		}
		
		if (mUseId != null) mUseId.Disp();
    }

	/// <summary>
	/// 特典予備ボタン表示
	/// </summary>
    private void SpecialIdBtnDisp()
    {
    	// The send button sits 220 right of centre and 225 above it, on the same row as the
    	// special code text field.
    	if(mSpecialBtn == null)
		{
			float w = 128f * ratioWidth;
        	float h = 66f * ratioHeight;
			float x = (Screen.width - w) / 2.0f + 220 * ratioWidth;
        	float y = (Screen.height - h) / 2.0f - 225 * ratioHeight;
			
			string p = "Texture/Privilege/bns_btn_send_n";
			string pp = "Texture/Privilege/bns_btn_send_f";

			mSpecialBtn = new CustomButton( new Rect(x, y, w, h) );
			mSpecialBtn.LoadRes(p, pp, pp, p);
			mSpecialBtn.pushedCallBackFunc = SpecialBtnCallBack;
			mSpecialBtn.delegateFirstPushedFunc = FirstPushedForCommon;
		}
		
		if(mSpecialBtn != null) mSpecialBtn.Disp();
    }
    
    /// <summary>
	/// フレンドボタン表示
	/// </summary>
    private void FriendIdBtnDisp()
    {
    	// The friend send button sits on the row of the friend text field, 50 above centre.
    	if(mFriendBtn == null)
		{
			float w = 128f * ratioWidth;
        	float h = 66f * ratioHeight;
			float x = (Screen.width - w) / 2.0f + 220 * ratioWidth;
        	float y = (Screen.height - h) / 2.0f - 50 * ratioHeight;
			
			string p = "Texture/Privilege/bns_btn_send_n";
			string pp = "Texture/Privilege/bns_btn_send_f";

			mFriendBtn = new CustomButton( new Rect(x, y, w, h) );
			mFriendBtn.LoadRes(p, pp, pp, p);
			mFriendBtn.pushedCallBackFunc = FriendBtnCallBack;
			mFriendBtn.delegateFirstPushedFunc = FirstPushedForCommon;
		}
		
		if(mFriendBtn != null) mFriendBtn.Disp();
    }

	/// <summary>
	/// コピーボタン表示
	/// </summary>
    private void CopyBtnDisp()
    {
    	if(mCopyBtn == null)
		{
			// The copy button is placed 160 left of centre and 210 below it, inside the user ID
			// panel.
			float w = ResList_Privilege.Path_BtnSel_Copy_Normal_w * ratioWidth;
        	float h = ResList_Privilege.Path_BtnSel_Copy_Normal_h * ratioHeight;
			float x = (Screen.width - w) / 2.0f;
        	float y = (Screen.height - h) / 2.0f;
			
			string p = "Texture/Privilege/bns_btn_n";
			string pp = "Texture/Privilege/bns_btn_f";
			
			GUIStyle style = new GUIStyle();
			GUIStyleState styleState = new GUIStyleState();
			styleState.textColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			style.normal = styleState;
			style.alignment = TextAnchor.MiddleCenter;
            if(Global.fontForMessage != null)
                style.font = Global.fontForSelect;
			else
                style.fontSize = 12;

			mCopyBtn = new CustomButton( new Rect(x - 160 * ratioWidth,
	        	y + 210 * ratioHeight, w, h) );
			mCopyBtn.LoadRes(p, pp, pp, p);
			mCopyBtn.text = ResList_Privilege.Message_CopyBtn;
			mCopyBtn.textStyle = style;
			mCopyBtn.scaleWidthForText = ratioWidth;
			mCopyBtn.scaleHeightForText = ratioHeight;
			mCopyBtn.delegateFirstPushedFunc = FirstPushedForCommon;
			mCopyBtn.pushedCallBackFunc = CopyId;
		}
		
		if(mCopyBtn != null) mCopyBtn.Disp();
    }

    /// <summary>
	/// テキスト入力
	/// </summary>
    private void TextFiledDisp()
    {
    	// 通信結果表示中はボタン入力が復活無効
    	if(mErrorFlag || mPresentFlag || mAlreadyFlag || mNotFoundFlag || mSpSuccessFlag || mSpErrorFlag || mFriendMaxOver)
    		return;
    	
    	// コード入力テキスト
		GUIStyle styleSearchId = new GUIStyle(GUI.skin.textField);
        // The style is rebuilt every frame, with a font size scaled by the width ratio; for
        // example, a ratio of 1.5 gives 36.
        styleSearchId.fontSize = (int)(24 * ratioWidth);
        styleSearchId.border = GUI.skin.button.border;
        styleSearchId.alignment = TextAnchor.MiddleLeft;

		float wSearchId = 400f * ratioWidth;
		float hSearchId = 40f * ratioHeight;
		float xSearchId = (Screen.width - wSearchId) / 2.0f;
        float ySearchId = (Screen.height - hSearchId) / 2.0f;
        float offsetXSearchId = -54 * ratioWidth;
        float offsetYSearchId = -225 * ratioHeight;
        // Each field accepts at most 16 characters and is drawn 54 left of centre, so its row
        // lines up with its send button.
        mSpecialId = GUI.TextField(new Rect(xSearchId + offsetXSearchId, ySearchId + offsetYSearchId, wSearchId, hSearchId), mSpecialId, 16, styleSearchId);
        
        offsetXSearchId = -54 * ratioWidth;
        offsetYSearchId = -50 * ratioHeight;
        mFriendId = GUI.TextField(new Rect(xSearchId + offsetXSearchId, ySearchId + offsetYSearchId, wSearchId, hSearchId), mFriendId, 16, styleSearchId);
		
		// Rebuilt only while the fields are shown; while a dialog is up it keeps its last value.
		mFriendAllId = APP_CODE + mFriendId;
    }
    
    /// <summary>
	/// 通信結果表示
	/// </summary>
    private void DispConfirmPrivilege()
    {
    	// With no flag set the dialog is discarded, so the next result builds a new one with its
    	// own message.
    	if( ! mErrorFlag && ! mPresentFlag && ! mAlreadyFlag && ! mNotFoundFlag && ! mSpSuccessFlag && ! mSpErrorFlag && ! mFriendMaxOver )
		{
    		confirmMenuPrivilege = null;
			return;
		}

		// The dialog and its message are fixed when it is built, once per result.
		if(confirmMenuPrivilege == null)
		{
			float wSearch = ResList_Privilege.Path_Privilege_w * ratioWidth;
			float hSearch = ResList_Privilege.Path_Privilege_h * ratioHeight;
	    	float wOk = ResList_Privilege.Path_SelBtn_Select_w * ratioWidth;
			float hOk = ResList_Privilege.Path_SelBtn_Select_h * ratioHeight;
	    	float xOk = 0 * ratioWidth;
			float yOk = hSearch + 0 * ratioHeight;

	        Rect recttConfirm = new Rect( 0, 0, wSearch, hSearch );
	        Rect recttOk = new Rect( xOk, yOk, wOk, hOk );
            string messaget = string.Empty;
            // Only the first set flag is reported, in this order: error, present, already
            // received, not found, special error, special success, limit reached. Reslet then
            // clears all of them.
            if( mErrorFlag )
            {
            	messaget = ResList_Privilege.Message_Privilege_Error;
            }
            else if( mPresentFlag )
            {
            	// A startup claim uses the game-start wording, and a friend claim starts with a
            	// line break; both give item name, count, unit and success text, such as the coin
            	// name followed by 50.
            	if( mInitPresentFlag )
            	{
	            	messaget = ResList_Privilege.Message_Privilege_FriendGameStart
	            	+ mItemName + mGetNum + mTypeName + ResList_Privilege.Message_Privilege_Success;
	            }
	            else
	            {
            		messaget = "\n" + ResList_Privilege.Message_Privilege_PresentType_F
            		+ mItemName + mGetNum + mTypeName + ResList_Privilege.Message_Privilege_Success;
            	}
            }
            else if( mAlreadyFlag )
            {
            	messaget = ResList_Privilege.Message_Privilege_Already;
            }
            else if( mNotFoundFlag )
            {
            	messaget = ResList_Privilege.Message_Privilege_NotFound;
            }
            else if( mSpErrorFlag )
            {
            	messaget = ResList_Privilege.Message_Privilege_SpError;
            }
            else if( mSpSuccessFlag )
            {
            	// A special reply of zero coins and zero magic is shown as already redeemed.
            	if( mSpGetCoinNum == 0 && mSpGetMagicNum == 0 )
            	{
            		messaget = ResList_Privilege.Message_Privilege_SpAlready;
            	}
            	else
            	{
	            	int num = 0;
	            	string typename = string.Empty;
	            	string itemname = string.Empty;
	            	// Only one reward is named: coins when more than zero, otherwise magic. A
	            	// reply of "100,20" credits both in PostId but shows only the 100 coins.
	            	if(mSpGetCoinNum > 0)
	            	{
	            		num = mSpGetCoinNum;
						typename = ResList_Privilege.Message_Privilege_CoinUnit;
						itemname = ResList_Privilege.Message_Privilege_Coin_Name;
	            	}
	            	else
	            	{
						num = mSpGetMagicNum;
						typename = ResList_Privilege.Message_Privilege_MagicUnit;
						itemname = ResList_Privilege.Message_Privilege_Magic_Name;
	            	}
            		messaget = "\n" + ResList_Privilege.Message_Privilege_PresentType_S
            		+ itemname + num + typename + ResList_Privilege.Message_Privilege_Success;
            	}
            }
            else if( mFriendMaxOver )
            {
            	// The saved limit is placed between the two message parts.
            	messaget = ResList_Privilege.Message_Privilege_FriendMax + SaveManager.friendCodeMax + ResList_Privilege.Message_Privilege_FriendMax2;
            }
	        confirmMenuPrivilege = new ConfirmMenu( ResList_Download.Path_Download, recttConfirm, recttOk, true, messaget );
	    	// Pressing OK runs Reslet, which clears the flags that keep this dialog open.
	    	confirmMenuPrivilege.pushedCallBackFunc = Reslet;
			confirmMenuPrivilege.scaleWidthForText = ratioWidth;
			confirmMenuPrivilege.scaleHeightForText = ratioHeight;
			confirmMenuPrivilege.delegateFirstPushedFunc = FirstPushedForCommon;
			
			// The OK button is centred horizontally in the dialog and placed in its lower half,
			// using offsets derived from the dialog and button sizes.
			confirmMenuPrivilege.offsetPosForWidth = (wSearch - wOk) / 2.0f;
			confirmMenuPrivilege.offsetPosForHeight = - (hSearch / 2.0f) + ((hSearch / 2.0f - hOk) / 2.0f);
			confirmMenuPrivilege.textOffsetPosition = new Vector2(0f, - (hSearch / 4.0f) + 30.0f * ratioHeight);

			string p = ResList_Download.Path_SelBtn_Normal;
			string pp = ResList_Download.Path_SelBtn_Select;
			confirmMenuPrivilege.AddButton(0, p, pp, pp, p, new Vector2(0f, 0f), ResList_Download.Message_Download_Ok, null, null);

		    // The dialog is centred on the screen by its bounding box once the button has been
		    // added.
		    confirmMenuPrivilege.offsetPosX = (Screen.width - confirmMenuPrivilege.boundingBoxWidth) / 2.0f;
		    confirmMenuPrivilege.offsetPosY = (Screen.height - confirmMenuPrivilege.boundingBoxHeight) / 2.0f;
		}
		if(confirmMenuPrivilege != null) confirmMenuPrivilege.Disp();
	}
}
