/*
 * Runs the login bonus screen. Start reads the stored bonus record, adds its coin and magic point
 * amounts to both the Global and SaveManager totals, and sorts the day into one of four voice
 * cases. Update then drives a timed sequence: a stamp presses onto the card, shines flash, and a
 * bonus banner slides in, pauses and slides out. OnGUI rebuilds the draw list every frame, and its
 * Disp methods create their sprites lazily and read the flags and positions that Update changes.
 * The OK button appears once the banner has gone, or when the stored day is "-1"; pressing it
 * shows the first-time tip or moves to the JackPot scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ログインボーナス画面
/// </summary>
public class LoginBonus : CommonObject
{
	// スタンプの数
	private const int MAX_STANP_X = 5;
	private const int MAX_STANP_Y = 3;
	// キラキラの数
	private const int MAX_SHINE = 8;
	
	/// <summary>
	/// Current scale of the pressing stamp. It starts at double size, shrinks to 1 as the stamp
	/// lands, then grows back to 2 as it lifts. DispStanpPush copies it to the sprite every frame.
	/// </summary>
	private	float mStanpScale = 2.0f;
	
	// オーディオクリップ
	public AudioClip mAudioSelect;
	public AudioClip mAudioCansel;
	public AudioClip mAudioStamp;
	public AudioClip mAudioGet;

	private Sprite mSprBg;
	private Sprite mSprWindow;
	private Sprite mSprStanpBg;
	private Sprite mSprStanpPush;
	private Sprite mSprGetBonusBg;
	private Sprite mSprBonusUnit;
	private Sprite mLoginDayUnit;
	private Sprite mSpr30DayLogin;
	
	private CustomButton mNextBtn;
	private ConfirmMenu mConfitmMenuTips;

	private List<Sprite> mStanpList;
	private List<Sprite> mShineList;
	private List<Sprite> mBonusShineList;
	private List<Sprite> mGetBonusNumList;
	private List<Sprite> mLoginDayList;
	
	private Message mNextBonus;
	private Message mNextBigBonud;
	
	//ログボの日数
	private string mLoginDay = string.Empty;
	//ログボのコイン数
	private string mCoinNum = string.Empty;
	//ログボのマジックポイント数
	private string mMagicPointNum = string.Empty;
	//次回のログボのコイン数
	private string mNextCoin = string.Empty;
	//次回のログボのマジックポイント数
	private string mNextMagicPoint = string.Empty;
	// 次の大当たりの日数
	private string mNextBigBonusDay = string.Empty;
	//次回の大当たりログボのコイン数
	private string mNextBigBonusCoin = string.Empty;
	//次回の大当たりログボののマジックポイント数
	private string mNextBigBonusMagicPoint = string.Empty;

	/// <summary>
	/// Position in mStanpList of today's stamp, 0-based. DispStanpList sets it, and both Update and
	/// DispStanpPush index the list with it.
	/// </summary>
	private int mNowIndex;

	private float mStanpAlpha;
	/// <summary>
	/// Countdown in seconds that holds the sequence. While it is above zero, Update only counts
	/// down, so each 2.0 assignment inserts a pause before the next phase.
	/// </summary>
	private float mWait;
	/// <summary>
	/// Left edge of the bonus banner. It starts at Screen.width (off-screen right) and only
	/// decreases; the digits, unit and banner are all placed relative to it.
	/// </summary>
	private float mGetBonusBgPosX;
	
	/// <summary>
	/// Phase flags, in the order they turn on: stamp press finished, banner centred, banner gone.
	/// Each one stays true once it is set.
	/// </summary>
	private bool mFeseFlag;
	private bool mFadeGetBonus;
	private bool mGetBonusDispFlag;
	private bool mStanpAnimChange;
	private bool mShineFlag;
	private bool mSinceThirty;
	
	//初めて開いたかどうかのフラグ
	private bool mTipsDisp;
	//確認メニューを表示するかどうかのフラグ
	private bool mDispConfirm;
	//ログボの日数によって再生する音声リソースが変わるのでflag管理
	private bool mlogin1stDay;
	private bool mloginEveryDay;
	private bool mlogin10Day;

	/// <summary>
	/// Counts Update frames for the greeting voice. It is only incremented inside the voice branch,
	/// so the voice fires when the pre-increment value is 10, on the 11th frame.
	/// </summary>
	private int _frameCount;

	// Use this for initialization
	void Start ()
	{
		//ログボのデータを取得する
		// ログに記録しておいた値を参考にする
		Hashtable item = SaveManager.GetLoginBonus();
		if(item != null)
		{
			// Fields are read with "as string", so a value of another type becomes null. The keys
			// "nectBigBonusCoin" and "nectBigBonusMagicPoint" must match the writer's spelling
			// exactly. The coin and magic point amounts go into both the in-game totals and the
			// saved totals.
			mLoginDay = item[ "loginDay" ] as string;
			mCoinNum = item[ "coin" ] as string;
			mMagicPointNum = item[ "magicPoint" ] as string;
			mNextCoin = item[ "nextCoin" ] as string;
			mNextMagicPoint = item[ "nextMagicPoint" ] as string;
			mNextBigBonusDay = item[ "nextBigBonusDay" ] as string;
			mNextBigBonusCoin = item[ "nectBigBonusCoin" ] as string;
			mNextBigBonusMagicPoint = item[ "nectBigBonusMagicPoint" ] as string;
			// ゲーム内のデータに反映させる
			Global.poolCoin += int.Parse(mCoinNum);
			Global.magicPoint += int.Parse(mMagicPointNum);
			// 保存用のデータに反映させる
			SaveManager.poolCoin += int.Parse(mCoinNum);
			SaveManager.magicPoint += int.Parse(mMagicPointNum);
		}

		// The chain sets exactly one voice flag. For example "-1" gives the long-absence case, "1"
		// the first day, "20" (or "0") the every-tenth-day case, and "7" the ordinary day. A
		// negative day also hides the stamp card in OnGUI.
		if( int.Parse( mLoginDay ) < 0)
		{
			//三十日経過
			mSinceThirty = true;
		}
		else if(int.Parse(mLoginDay) == 1)
		{
			//1日目
			mlogin1stDay = true;
		}
		else if(int.Parse(mLoginDay)%10 == 0)
		{
			//10日おきのログボ
			mlogin10Day = true;
		}
		else
		{
			mloginEveryDay = true;
		}

		// 配信メッセージ解析で使用するため表示したログインボーナスの日数を記録
		Debug.LogError("mLoginDay:" + mLoginDay);
		// Reports the displayed day under DISTRIBUTION.LOGIN_BONUS, and then clears the stored
		// record whose amounts were just credited.
		GoogleAnalystics.SendDistributionToGoogle( DISTRIBUTION.LOGIN_BONUS, mLoginDay );
		SaveManager.ClearLoginBonus();

		// Captured only here. Marking the tip seen later in DispConfirmInit does not change this
		// field during the same visit.
		mTipsDisp = Global.GetTipsListState( (int)GL_FIRST_TIPS.TIPS_LOGIN_BONUS );
		
		// The first two seconds pass before the stamp animation starts.
		mWait = 2.0f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		//ボイス
		if(mSinceThirty)
		{
			// Only one of the four flags can be true, so one voice line plays, once.
			if(_frameCount++ == 10)
			{
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.LoginLongTime);
			}
		}
		else if(mlogin10Day)
		{
			if(_frameCount++ == 10)
			{
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.Login10Day);
			}
		}
		else if(mlogin1stDay)
		{
			if(_frameCount++ == 10)
			{
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.LoginBonus1stDay);
			}
		}
		else if(mloginEveryDay)
		{
			if(_frameCount++ == 10)
			{
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.LoginEveryDay);
			}
		}
		
		// Three phases: count down any wait, then animate the stamp (until mFeseFlag), then move
		// the banner. A wait set inside a phase pauses it, because this check comes first.
		if(mWait > 0.0f)
		{
			mWait -= Time.deltaTime;	
		}
		else if(!mFeseFlag)
		{
			if(!mStanpAnimChange)
			{
				// Each frame, alpha rises and scale falls by 0.05 × Global.frameRateOffset. With
				// an offset of 1, going from alpha 0 to 1 and scale 2 to 1 takes 20 frames. The
				// phase switches only when both limits are reached.
				if(mStanpAlpha < 1.0f)	mStanpAlpha += 0.05f * Global.frameRateOffset;
				if(mStanpScale > 1.0f) mStanpScale -= 0.05f * Global.frameRateOffset;
				
				if(mStanpAlpha >= 1.0f && mStanpScale <= 1.0f)
				{
					// The landing makes the placeholder stamp (created at alpha 0) fully visible
					// and plays the stamp sound. In the long-absence case mStanpList is never
					// built, so this step is skipped.
					mStanpAnimChange = true;
					if(mStanpList != null)
					{
						(mStanpList[mNowIndex] as Sprite).alphaColor = 1.0f;
						Global.SePlayOneShot("AudioSe" , mAudioStamp, false ,1 );
					}
				}
			}
			else
			{
				// The pressing stamp fades out while growing back to 2, leaving only the placed
				// stamp visible.
				if(mStanpAlpha > 0.0f)	mStanpAlpha -= 0.05f * Global.frameRateOffset;
				if(mStanpScale < 2.0f) mStanpScale += 0.05f * Global.frameRateOffset;
				
				if(mStanpAlpha <= 0.0f && mStanpScale >= 2.0f)
				{
					// Shines are shown for the 2-second wait that follows. The first banner-phase
					// frame clears mShineFlag again.
					mShineFlag = true;	
					mFeseFlag = true;
					mWait = 2.0f;
				}
			}
		}
		else
		{
			// Cleared every banner-phase frame, so DispShineList drops its sprites once the
			// post-stamp wait ends.
			mShineFlag = false;
			if(mSprGetBonusBg != null)
			{
				if(!mFadeGetBonus)
				{
					// The centred x is (Screen.width - width) / 2. For example, with a 640-pixel
					// screen and banner it is 0, and starting from 640 at 50 px per step it takes
					// 13 steps, snapping to 0 on the last.
					if(mGetBonusBgPosX > (Screen.width - mSprGetBonusBg.rect.width) / 2.0f)	mGetBonusBgPosX -= 50.0f * Global.frameRateOffset;
					else
					{
						mGetBonusBgPosX = (Screen.width - mSprGetBonusBg.rect.width) / 2.0f;
						mFadeGetBonus = true;
						// Holds the centred banner for 2 seconds with the get sound. After the
						// wait, the branch that follows slides it left until its right edge leaves
						// the screen.
						mWait = 2.0f;
						Global.SePlayOneShot("AudioSe" , mAudioGet, false ,1 );
					}
				}
				else if(mGetBonusBgPosX > -mSprGetBonusBg.rect.width)	mGetBonusBgPosX -= 50.0f * Global.frameRateOffset;
				else
				{
					// Snaps to exactly -width. The flag makes DispGetBonusBg discard the banner,
					// and that in turn discards the digits and small shines.
					mGetBonusBgPosX = -mSprGetBonusBg.rect.width;	
					mGetBonusDispFlag = true;
				}
			}
		}
	}
	
	// 描画
	void OnGUI()
	{
		if(Global.IsInit())
			Global.SetupForInit();

		// IsInit comes from CommonObject. When it is true, resolution and font are set up again
		// before drawing.
		if( IsInit() ){
			GC_Memory();
			//正しい解像度で画面が表示されないときに表示し直し
			SetScreenRatioForShare();
			SetFontForShare();
		}
			
		// All Disp calls in this frame happen between Clear and Render. Order matters:
		// DispStanpList before DispStanpPush (which indexes the list), DispStanpPush before
		// DispShineList (which reads its rect), and DispGetBonusBg before the two methods that
		// test mSprGetBonusBg.
		SpriteRender.Clear();
		
		DispBg();
		DispWindow();
		DispLoginDay();
		
		if(!mSinceThirty)
		{
			// Stamp card, banner and next-bonus text appear only for a non-negative day.
			DispStanpBg();
			DispStanpList();
			DispStanpPush();
			DispShineList();
			DispGetBonusBg();
			DispLoginBonusNum();
			DispBonusShineList();
			DispNextBonusMessage();
		}
		else
		{
			Disp30DayLogin();	
		}
		// The big-bonus message and button are shown in both cases. The tip menu is drawn last.
		DispNextBigBonusMessage();
		DispNextBtn();
		DispConfirmInit();
		
		SpriteRender.Render();
	}
	
	// 他のシーンから戻って来た時の対応
	private void SceneChangeNotification()
	{
	}

	private void FirstPushedForSelect( int index )
	{
		// Both branches play the same select sound, whatever the index.
		if(index == 0)
		{
			Global.SePlayOneShot("AudioSe" , mAudioSelect, false ,1 );
		}
		else
		{
			Global.SePlayOneShot("AudioSe" , mAudioSelect, false ,1 );
		}
	}
	
	void DispConfirmInit()
	{
		// The menu exists only after NextCallBack sets mDispConfirm for a tip not yet seen.
		// Otherwise any menu is dropped.
		if( mTipsDisp || !mDispConfirm )
		{
			mConfitmMenuTips = null;
			return;
		}
		if(mConfitmMenuTips == null)
		{
			// Window and button sizes come from ResList_Realization and are scaled by the screen
			// ratios. The window is built at the origin and centred later through offsetPosX and
			// offsetPosY.
			float RectWidth = ResList_Realization.Path_Realization_w * ratioWidth;
			float RectHeight = ResList_Realization.Path_Realization_h * ratioHeight;
			
			float tipsBtnWidth = ResList_Realization.Path_SelBtn_Select_w * ratioWidth;
			float tipsBtnHeight = ResList_Realization.Path_SelBtn_Select_h * ratioHeight;
			
			float textPosX = 0 * ratioWidth;
			float textPosY = RectHeight + 0 * ratioHeight;
			
			float actTipsRectX = 0.0f;
			float actTipsRectY = 0.0f;
			
			Rect actTipsWindowRect = new Rect(actTipsRectX, actTipsRectY, RectWidth, RectHeight);
			Rect actTipsBtnRect = new Rect(textPosX, textPosY, tipsBtnWidth, tipsBtnHeight);
			
			string messageTips = Global.GetFirstTips(GL_FIRST_TIPS.TIPS_LOGIN_BONUS);
			
			mConfitmMenuTips = new ConfirmMenu(ResList_Realization.Path_Realization, 
			                      actTipsWindowRect, 
			                      actTipsBtnRect, 
			                      true, messageTips, null);
			
			mConfitmMenuTips.pushedCallBackFunc = InitCallBack;
			mConfitmMenuTips.scaleWidthForText = ratioWidth;
			mConfitmMenuTips.scaleHeightForText = ratioHeight;
			mConfitmMenuTips.offsetPosForWidth = (RectWidth - tipsBtnWidth) / 2.0f;
			// Places the button in the lower half of the window. It sits (H/2 - h)/2 below the
			// window centre, where H is the window height and h the button height, counted from
			// the -H/2 base.
			mConfitmMenuTips.offsetPosForHeight = -(RectHeight/2.0f) + (RectHeight/2.0f - tipsBtnHeight) / 2.0f;
			mConfitmMenuTips.textOffsetPosition = new Vector2(0, -(RectHeight/4.0f) + 30.0f*ratioHeight);
			
			// ボタン
			string btnNormal = ResList_Download.Path_SelBtn_Normal;
			string btnFocus = ResList_Download.Path_SelBtn_Select;
			
			mConfitmMenuTips.AddButton(0, btnNormal, btnFocus, btnFocus, btnNormal, 
			                  new Vector2(0, 0),
			                  ResList_Realization.Message_Realization_Ok, null, null);
			
			// Centring uses the bounding box ConfirmMenu reports after its button has been added,
			// so this step must follow AddButton.
			mConfitmMenuTips.offsetPosX = (Screen.width - mConfitmMenuTips.boundingBoxWidth) / 2.0f;
			mConfitmMenuTips.offsetPosY = (Screen.height - mConfitmMenuTips.boundingBoxHeight) / 2.0f;
			
			// The tip is marked as seen as soon as the menu is built, not when OK is pressed, and saved at
			// once: until JackPot takes the init flag, SetupForInit reloads the tips from the save every frame.
			Global.SetTipsListState( (int)GL_FIRST_TIPS.TIPS_LOGIN_BONUS, true ); 
			SaveManager.SetTipsState( Global.GetTipsState() );

		}
		
		if(mConfitmMenuTips != null)
		{
			mConfitmMenuTips.Disp();	
		}
	}
	
	/// <summary>
	/// The tip's OK button leads straight to JackPot. Unlike NextCallBack, it calls NextScreen
	/// without the fourth argument.
	/// </summary>
	private void InitCallBack(int index)
	{
		Global.showLoading = true;
		NextScreen( "JackPot", GL_FADE_TYPE.NORMAL, Global.fadeDuration );
	}

	void DispBg()
	{		
		if(mSprBg == null)
		{
			// The background is 640×1280 scaled by the reverse screen ratios and centred. The
			// other panels use ratioWidth and ratioHeight.
			float width = 640.0f * Global.GetWidthOfScreenRatioRev();
			float height = 1280.0f * Global.GetHeightOfScreenRatioRev();
			float posX = (Screen.width - width) / 2.0f;
			float posY = (Screen.height - height) / 2.0f;

			mSprBg = new Sprite("Texture/LoginBonus/lb_bg");
			mSprBg.rect = new Rect(posX, posY, width, height);
			mSprBg.scaleMode = ScaleMode.StretchToFill;
		}
		
		if(mSprBg != null)
		{
			mSprBg.Disp();
		}
	}
	//ウィンドウ
	void DispWindow()
	{		
		if(mSprWindow == null)
		{
			float width = 640.0f * ratioWidth;
			float height = 880.0f * ratioHeight ;

			float posX = (Screen.width - width) / 2.0f;
			float posY = (Screen.height - height) / 2.0f;

			mSprWindow = new Sprite("Texture/LoginBonus/lb_main");
			mSprWindow.rect = new Rect(posX, posY, width, height);
			mSprWindow.scaleMode = ScaleMode.StretchToFill;
		}
		
		if(mSprWindow != null)
		{
			mSprWindow.Disp();
		}
	}
	//30日以上ログインしなかった場合の表示
	void Disp30DayLogin()
	{		
		if(mSpr30DayLogin == null)
		{
			float width = 640.0f * ratioWidth;
			float height = 380.0f * ratioHeight;
			
			float posX = (Screen.width - width) / 2.0f;
			// Vertical offset uses ratioWidth here, while the stamp card at the same place uses
			// ratioHeight.
			float posY = (Screen.height - height) / 2.0f + 40.0f * ratioWidth;

			mSpr30DayLogin = new Sprite("Texture/LoginBonus/lb_terop_30day");
			mSpr30DayLogin.rect = new Rect(posX, posY, width, height);
			mSpr30DayLogin.scaleMode = ScaleMode.StretchToFill;
		}
		
		if(mSpr30DayLogin != null)
		{
			mSpr30DayLogin.Disp();
		}
	}
	
	void DispLoginDay()
	{
		if(mLoginDayList == null)
		{
			mLoginDayList = new List<Sprite>();
			float width = 40.0f * ratioWidth;
			float height = 52.0f * ratioHeight;
			
			// Digits run right to left from a centred start. For example "12" puts "2" at start
			// and "1" at start - 40 × ratioWidth. Each digit character selects the texture
			// "lb_no_0" followed by that digit.
			float start = (Screen.width - width) / 2.0f;
			float posY = (Screen.height - height) / 2.0f - 260.0f* ratioHeight;
			
			float offset = 0.0f * ratioWidth;
			
			string day = mLoginDay;
			
			if(mSinceThirty)
			{
				day = "0";
			}
			
			// A long-absence day is shown as "0", so no minus sign is looked up as a digit
			// texture.
			for(int i = day.Length - 1; i >= 0; --i)
			{
				Sprite spr = new Sprite("Texture/Common/Number/lb_no_0" + day[i]);
				spr.rect = new Rect(start + offset, posY, width, height);
				spr.scaleMode = ScaleMode.StretchToFill;
				spr.depth = 100000;
				mLoginDayList.Add(spr);
				offset -= width;
			}
			
			width = 70.0f * ratioWidth;
			height = 46.0f * ratioHeight;
			
			// mLoginDayList[0] is the last digit, so the day unit sits just right of the rightmost
			// digit.
			start = mLoginDayList[0].rect.x + mLoginDayList[0].rect.width;
			posY = (Screen.height - height) / 2.0f - 255.0f * ratioHeight;
			
			mLoginDayUnit = new Sprite("Texture/LoginBonus/lb_day");
			mLoginDayUnit.rect = new Rect(start, posY, width, height);
			mLoginDayUnit.scaleMode = ScaleMode.StretchToFill;
			mLoginDayUnit.depth = 100000;
		}
		
		if(mLoginDayList != null)
		{
			foreach(Sprite spr in mLoginDayList)
			{
				spr.Disp();
			}
			if(mLoginDayUnit != null)
			{
				mLoginDayUnit.Disp();
			}
		}
	}
	
	void DispStanpBg()
	{		
		if(mSprStanpBg == null)
		{
			float width = 640.0f * ratioWidth;
			float height = 360.0f * ratioHeight;

			float posX = (Screen.width - width) / 2.0f;
			float posY = (Screen.height - height) / 2.0f + 40.0f * ratioHeight;
			
			
			string path = string.Empty;
			
			int day = int.Parse(mLoginDay);			

			// Each 15-day cycle alternates the card texture. Days 1–15 give i = 0 (field 01), days
			// 16–30 give i = 1 (field 02), and days 31–45 give i = 2 (field 01 again).
			int i = (day - 1) / 15;
			if(i % 2 == 0)	//0 or 2
			{
				path = "Texture/LoginBonus/lb_srampfield_01";
			}
			else
			{
				path = "Texture/LoginBonus/lb_srampfield_02";
			}
			
			mSprStanpBg = new Sprite(path);
			mSprStanpBg.rect = new Rect(posX, posY, width, height);
			mSprStanpBg.scaleMode = ScaleMode.StretchToFill;
		}
		
		if(mSprStanpBg != null)
		{
			mSprStanpBg.Disp();
		}
	}
	
	void DispGetBonusBg()
	{			
		if(mGetBonusDispFlag)
		{
			mSprGetBonusBg = null;
			return;
		}
		
		if(mSprGetBonusBg == null)
		{
			float width = 640.0f * ratioWidth;
			float height = 360.0f * ratioHeight;
			
			// The banner is built off-screen right as soon as OnGUI first runs. It stays there
			// until Update's banner phase moves mGetBonusBgPosX.
			mGetBonusBgPosX = Screen.width;
			float posY = (Screen.height - height) / 2.0f + 40.0f * ratioHeight;

			mSprGetBonusBg = new Sprite("Texture/LoginBonus/lb_terop");			
			mSprGetBonusBg.rect = new Rect(mGetBonusBgPosX, posY, width, height );
			mSprGetBonusBg.scaleMode = ScaleMode.StretchToFill;
			mSprGetBonusBg.depth = 100000;
		}
		
		if(mSprGetBonusBg != null)
		{
			// Only x is refreshed from mGetBonusBgPosX. Height, width and y keep their creation
			// values.
			mSprGetBonusBg.rect = new Rect(mGetBonusBgPosX, mSprGetBonusBg.rect.y, mSprGetBonusBg.rect.width, mSprGetBonusBg.rect.height);
			mSprGetBonusBg.Disp();
		}
	}
	
	void DispLoginBonusNum()
	{	
		// When the banner is missing (before its creation in the long-absence case, or after it
		// leaves), the digits and unit are discarded with it.
		if(mSprGetBonusBg == null)
		{
			mGetBonusNumList = null;
			mSprBonusUnit = null;
			return;
		}
		
		if(mGetBonusNumList == null)
		{
			mGetBonusNumList = new List<Sprite>();
			string bonusNum = null;
			string pre = string.Empty;
			// Coins take priority: magic points are shown only when the coin amount is 0 or less.
			// The prefix picks the matching digit texture set.
			int coin = int.Parse(mCoinNum);
			if(coin > 0)
			{
				bonusNum = mCoinNum;
				pre = "jack_no_";
			}
			else
			{
				bonusNum = mMagicPointNum;
				pre = "lb_magic_no_";
			}
			float width = 88.0f * ratioWidth;
			float height = 128.0f * ratioHeight;
			
			float start = mSprGetBonusBg.rect.x;
			float posY = (Screen.height - height) / 2.0f;

			// Digits are stored last character first, so index 0 is the ones digit.
			for(int i = bonusNum.Length - 1 ; i >= 0; --i)
			{
				Sprite spr = new Sprite("Texture/Common/Number/"+ pre + bonusNum[i]);
				spr.rect = new Rect(start, posY, width, height);
				spr.depth = 100000;
				spr.scaleMode = ScaleMode.StretchToFill;
				mGetBonusNumList.Add(spr);
			}

			width = 142.0f * ratioWidth;
			height = 60.0f * ratioHeight;
			
			start = mSprGetBonusBg.rect.x;
			posY = (Screen.height - height) / 2.0f + 25.0f * ratioHeight;

			string path = (coin > 0) ? "Texture/JackPot/jp_coin" : "Texture/LoginBonus/jp_magic";
			mSprBonusUnit = new Sprite(path);
			mSprBonusUnit.rect = new Rect(start, posY, width, height);
			mSprBonusUnit.scaleMode = ScaleMode.StretchToFill;
			mSprBonusUnit.depth = 100000;
		}
		
		if(mGetBonusNumList != null)
		{
			int i = 0;
			foreach(Sprite spr in mGetBonusNumList)
			{
				// Digits are laid out from the banner's current x. For "150" the order is "0",
				// "5", "1" at +280, +205 and +130 × ratioWidth, and the unit follows at +350, so
				// the number slides with the banner.
				spr.rect = new Rect(mGetBonusBgPosX + 280.0f * ratioWidth - 75.0f * ratioWidth * i, spr.rect.y, spr.rect.width, spr.rect.height);
				spr.Disp();
				++i;
			}
			
			if(mSprBonusUnit != null)
			{
				mSprBonusUnit.rect = new Rect(mGetBonusBgPosX + 350.0f * ratioWidth, mSprBonusUnit.rect.y, mSprBonusUnit.rect.width, mSprBonusUnit.rect.height);
				mSprBonusUnit.Disp();
			}
		}
	}
	//小さくきらきらエフェクト
	void DispBonusShineList()
	{
		// Small shines exist only while the banner sits centred or slides out.
		if(!mFadeGetBonus || mSprGetBonusBg == null)
		{
			mBonusShineList = null;
			return;
		}
		
		if(mBonusShineList == null)
		{
			mBonusShineList = new List<Sprite>();
			
			float width = 100.0f * ratioWidth;
			float height = 100.0f * ratioHeight;
			
			float parentX = (Screen.width - width) / 2.0f;
			float parentY = (Screen.height - height) / 2.0f;
			float offsetX = 0.0f;
			float offsetY = 0.0f;
			
			// Four shines to the left of screen centre and four to the right, at fixed offsets
			// from a centred 100×100 box.
			for(int i = 0; i < MAX_SHINE; ++i)
			{
				switch(i)
				{
					case 0:
						{
							offsetX = -150.0f * ratioWidth;	
							offsetY = -100.0f * ratioHeight;
						}
						break;
					case 1:
						{
							offsetX = -170.0f * ratioWidth;	
							offsetY = -70.0f * ratioHeight;
						}
						break;
					case 2:
						{
							offsetX = -160.0f * ratioWidth;	
							offsetY = 100.0f * ratioHeight;
						}
						break;
					case 3:
						{
							offsetX = -180.0f * ratioWidth;	
							offsetY = 110.0f * ratioHeight;
						}
						break;
					case 4:
						{
							offsetX = +150.0f * ratioWidth;	
							offsetY = -70.0f * ratioHeight;
						}
						break;
					case 5:
						{
							offsetX = +170.0f * ratioWidth;	
							offsetY = -100.0f * ratioHeight;
						}
						break;
					case 6:
						{
							offsetX = +140.0f * ratioWidth;	
							offsetY = +150.0f * ratioHeight;
						}
						break;
					case 7:
						{
							offsetX = +160.0f * ratioWidth;	
							offsetY = +130.0f * ratioHeight;
						}
						break;
				}
				
				Sprite spr = new Sprite("Texture/LoginBonus/vs_effect_shine_01");
				spr.rect = new Rect(parentX + offsetX, parentY + offsetY, width, height);
				spr.scaleMode = ScaleMode.StretchToFill;
				spr.depth = 100000;
				mBonusShineList.Add(spr);
			}
		}
		
		if(mBonusShineList != null)
		{
			int i = 0;
			foreach(Sprite spr in mBonusShineList)
			{
				// Even sprites pulse with sin(3t), a period of about 2.1 s, and odd sprites with
				// sin(5t), about 1.26 s, so neighbours blink out of step.
				int type = 0;
				if(i % 2 == 0)	type = 3;
				else		type = 5;
				
				float scale = Mathf.Sin(Time.time * type);
				// The negative half of the sine is floored at 0.0001, so each shine vanishes for
				// half its cycle instead of taking a negative scale.
				if(scale <= 0.0001f) scale = 0.0001f;
				spr.scaleWidth = scale;
				spr.scaleHeight = scale;
				
				spr.Disp();
				++i;
			}
		}
	}
	
	void DispShineList()
	{
		// Shines live only while mShineFlag is set. When it is cleared the list is dropped, and a
		// later true rebuilds it with new random positions.
		if(!mShineFlag)
		{
			mShineList = null;
			return;
		}
		
		if(mShineList == null)
		{
			mShineList = new List<Sprite>();
			
			float width = 50.0f * ratioWidth;
			float height = 50.0f * ratioHeight;
			
			// Offsets are measured from the pressing stamp's top-left corner; the stamp is 96 ×
			// ratio pixels square.
			float x = mSprStanpPush.rect.x;
			float y = mSprStanpPush.rect.y;
			
			for(int i = 0; i < MAX_SHINE; ++i)
			{
				Sprite spr = new Sprite("Texture/LoginBonus/vs_effect_shine_01");
				
				float offsetX = 0.0f;
				float offsetY = 0.0f;
				
				// Sprites 0–3 scatter along the left edge (even) or top edge (odd) of the stamp
				// square, and 4–7 along the right edge (even) or bottom edge (odd). Each sits
				// about half a shine width across the edge line, at a random spot along it.
				if(i > 3)
				{
					if(i % 2 == 0)	//左右
					{
						offsetX = Random.Range( 96.0f * ratioWidth - width / 2.0f - 1.0f * ratioWidth,  96.0f * ratioWidth - width / 2.0f + 0.0f * ratioWidth);
						offsetY = Random.Range(0.0f - height / 2.0f, 96.0f * ratioHeight - height / 2.0f);
					}
					else			//上下
					{
						offsetX = Random.Range(0.0f , 96.0f * ratioWidth - width / 2.0f);
						offsetY = Random.Range(96.0f * ratioHeight - height / 2.0f - 1.0f * ratioHeight, 96.0f * ratioHeight - height / 2.0f + 0.0f * ratioHeight);
					}
				}
				else
				{
					if(i % 2 == 0)	//左右
					{	
						offsetX = Random.Range(0.0f - width / 2.0f - 1.0f * ratioWidth,  0.0f - width / 2.0f + 1.0f * ratioWidth);
						offsetY = Random.Range(0.0f - height / 2.0f, 96.0f * ratioHeight - height / 2.0f);
					}
					else			//上下
					{
						offsetX = Random.Range(0.0f - width / 2.0f, 96.0f * ratioWidth - width / 2.0f);
						offsetY = Random.Range(0.0f - height / 2.0f - 1.0f * ratioHeight, 0.0f - height / 2.0f + 1.0f * ratioHeight);
					}
				}
				
				spr.rect = new Rect(x + offsetX, y + offsetY, width, height);
				spr.scaleMode = ScaleMode.StretchToFill;
				spr.depth = 100000;
				mShineList.Add(spr);
			}
		}
		
		if(mShineList != null)
		{
			int i = 0;
			foreach(Sprite spr in mShineList)
			{
				// The phase rate is the sprite index. Sprite 0 gets sin(0) = 0 and stays at the
				// 0.0001 floor, while sprite 7 pulses fastest.
				float scale = Mathf.Sin(Time.time * i);
				if(scale <= 0.0001f) scale = 0.0001f;
				spr.scaleWidth = scale;
				spr.scaleHeight = scale;
				spr.Disp();
				++i;
			}
		}
	}
	
	void DispStanpList()
	{		
		if(mStanpList == null)
		{
			mStanpList = new List<Sprite>();
			
			float width = 96.0f * ratioWidth;
			float height = 96.0f * ratioHeight;
			
			float x = (Screen.width - width) / 2.0f;
			float y = (Screen.height - height) / 2.0f;
			
			float offsetX = -200.0f * ratioWidth;
			float offsetY = -73.0f * ratioHeight;
			
			int index = 0;

			// 例 day =	1 あるいは 16 あるいは 31
			// 1周は、スタンプ 15個分.
			// 1周の内のどの位置かを求める。
			// mNowIndex は、 0 なら一番最初のスタンプなので、(day - 1) % 15.
			int day = (int.Parse(mLoginDay) - 1) % 15 + 1;
			
			
			// Fills a 5×3 grid row by row, 99 × ratio apart, from (-200, -73) × ratio off centre.
			// Building stops at today's cell. For example cycle day 7 ends at row 2, column 2, at
			// (-101, 26) × ratio, with mNowIndex 6.
			for(int i = 1; i < MAX_STANP_Y + 1; ++i)
			{
				for(int j = 1; j < MAX_STANP_X + 1; ++j)
				{
					++index;
					Sprite spr = new Sprite("Texture/LoginBonus/lb_stamp");
					spr.rect = new Rect(x + offsetX, y + offsetY, width, height);
					spr.scaleMode = ScaleMode.StretchToFill;

					// Today's stamp starts invisible; Update sets its alpha to 1 when the press
					// lands. The stamps before it keep Sprite's default alpha.
					if(index == day)
					{
						spr.alphaColor = 0.0f;
						mStanpList.Add(spr);
						mNowIndex = index - 1;
						// This break leaves only the inner loop; the index test after it stops the
						// rows.
						break;
					}
					mStanpList.Add(spr);
					offsetX += 99.0f * ratioWidth;
				}
				
				if(index == day)
				{
					break;
				}
				
				offsetX = -200.0f * ratioWidth;
				offsetY += 99.0f * ratioHeight;
			}
		}
		
		if(mStanpList != null)
		{
			foreach(Sprite spr in mStanpList)
			{
				spr.Disp();
			}
		}
	}
	
	void DispStanpPush()
	{
		// Built once from today's stamp's rect. The 2.0 scale set here matches mStanpScale's
		// starting value, and both values are overwritten below every frame.
		if((mSprStanpPush == null && mStanpList != null))
		{
			Sprite template = mStanpList[mNowIndex] as Sprite;
			mSprStanpPush = new Sprite("Texture/LoginBonus/lb_stamp");
			mSprStanpPush.rect = template.rect;
			mSprStanpPush.alphaColor = template.alphaColor;
			mSprStanpPush.scaleMode = template.scaleMode;
			mSprStanpPush.scaleWidth = 2.0f;
			mSprStanpPush.scaleHeight = 2.0f;
		}
		
		if(mSprStanpPush != null)
		{
			// Alpha and scale come from Update each frame, which is how the press animation
			// reaches the screen.
			mSprStanpPush.alphaColor = mStanpAlpha;
			mSprStanpPush.scaleWidth = mStanpScale;
			mSprStanpPush.scaleHeight = mStanpScale;
			mSprStanpPush.Disp();
		}
	}
	
	void DispNextBonusMessage()
	{	
		if(mNextBonus == null)
		{
			float width = 120.0f * ratioWidth;
			float height = 30.0f * ratioHeight;
			
			float posX = (Screen.width - width) / 2.0f - 120.0f * ratioWidth;
			float posY = (Screen.height - height) / 2.0f + 180.0f * ratioHeight;
			
			int coin = int.Parse(mNextCoin);
			int magicPoint = int.Parse(mNextMagicPoint);
			
			// Same coin-first rule as the banner: the magic point amount is shown only when the
			// coin amount is 0 or less.
			int disp = (coin > 0)? coin : magicPoint;
			
			string unit;
			string type;
			
			if(coin > 0)
			{
				unit = ResList_LoginBonus.Message_LoginBonus_Coin_Unit;
				type = ResList_LoginBonus.Message_LoginBonus_Coin;
			}
			else
			{
				unit = ResList_LoginBonus.Message_LoginBonus_Magic_Unit;
				type = ResList_LoginBonus.Message_LoginBonus_Magic;
			}
			
			// Text is prefix + kind + amount + unit + suffix, drawn in white.
			string message = ResList_LoginBonus.Message_LoginBonus_NextBonus
							+ type + disp
							+ unit
							+ ResList_LoginBonus.Message_LoginBonus_NextBonus_Back;
			
			mNextBonus = new Message( new Rect(posX, posY, width, height),
			                         width,
			                         height,
			                         message,
			                         1.0f,
			                         1.0f,
			                         1.0f,
			                         1.0f,
			                         24);
			mNextBonus.depth = 100000;
		}
		if(mNextBonus != null)
		{
			mNextBonus.Disp();
		}
	}
	
	void DispNextBigBonusMessage()
	{	
		if(mNextBigBonud == null)
		{
			float width = 120.0f * ratioWidth;
			float height = 30.0f * ratioHeight;
			
			float posX = (Screen.width - width) / 2.0f - 80.0f * ratioWidth;
			float posY = (Screen.height - height) / 2.0f + 280.0f * ratioHeight;
			
			int coin = int.Parse(mNextBigBonusCoin);
			int magicPoint = int.Parse(mNextBigBonusMagicPoint);
			
			int disp = (coin > 0)? coin : magicPoint;
			
			string unit;
			string type;
			
			if(coin > 0)
			{
				unit = ResList_LoginBonus.Message_LoginBonus_Coin_Unit;
				type = ResList_LoginBonus.Message_LoginBonus_Coin;
			}
			else
			{
				unit = ResList_LoginBonus.Message_LoginBonus_Magic_Unit;
				type = ResList_LoginBonus.Message_LoginBonus_Magic;
			}
			
			string message = ResList_LoginBonus.Message_LoginBonus_NextBigBonus_1
							+ mNextBigBonusDay + ResList_LoginBonus.Message_LoginBonus_NextBigBonus_2
							+ type + disp + unit
							+ ResList_LoginBonus.Message_LoginBonus_NextBigBonus_3;
			
			// Same pattern, with the day count inserted between the first two parts. The text
			// colour is RGB 9/107/82 out of 255.
			mNextBigBonud = new Message( new Rect(posX, posY, width, height),
			                         width,
			                         height,
			                         message,
			                         9.0f / 255.0f,
			                         107.0f / 255.0f,
			                         82.0f / 255.0f,
			                         1.0f,
			                         24);
			mNextBigBonud.depth = 100000;
		}
		if(mNextBigBonud != null)
		{
			mNextBigBonud.Disp();
		}
	}
	
	void DispNextBtn()
	{
		// The long-absence path never builds the banner, so mGetBonusDispFlag cannot turn on
		// there. The literal "-1" test is what shows the button for that stored day.
		if(mGetBonusDispFlag || mLoginDay.Equals("-1"))
		{
			if(mNextBtn == null)
			{
				float width = 200.0f * ratioWidth;
				float height = 60.0f * ratioHeight;
				
				float posX = (Screen.width - width) / 2.0f;
				float posY = (Screen.height - height) / 2.0f + 360.0f* ratioHeight;
				
				string texture = "Texture/LoginBonus/mp_btn_dialog_n";
				string textureSelect = "Texture/LoginBonus/mp_btn_dialog_f";
				
				GUIStyle style = new GUIStyle();
				GUIStyleState styleState = new GUIStyleState();
				styleState.textColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				style.normal = styleState;
				style.alignment = TextAnchor.MiddleCenter;

				// With no message font loaded, text falls back to font size 12 and the default
				// font.
				if(Global.fontForMessage != null)
				{
					style.font = (Font)Global.fontForSelect;
				}
				else
				{
					style.fontSize = 12;
				}
				
				// Created once. Its first press plays the select sound and its completed press
				// runs NextCallBack.
				mNextBtn = new CustomButton(new Rect(posX, posY, width, height));
				mNextBtn.LoadRes(texture, textureSelect, textureSelect, texture);
				mNextBtn.text = ResList_LoginBonus.Message_LoginBonus_OK;
				mNextBtn.textStyle = style;
				mNextBtn.scaleWidthForText = ratioWidth;
				mNextBtn.scaleHeightForText = ratioHeight;
				mNextBtn.pushedCallBackFunc = NextCallBack;
				mNextBtn.delegateFirstPushedFunc = FirstPushedForSelect;
			}
			
			if(mNextBtn != null)
			{
				mNextBtn.Disp();
			}
		}
		else
		{
			mNextBtn = null;
		}
	}

	private void NextCallBack(int index)
	{
		// On a first visit, the press only requests the tip menu, and the menu's OK then leaves
		// the screen. Otherwise this press goes to JackPot at once.
		if(!mTipsDisp)
		{
			mDispConfirm = true;
		}
		else
		{
			Global.showLoading = true;
			NextScreen( "JackPot", GL_FADE_TYPE.NORMAL, Global.fadeDuration, false );
		}
	}
}
