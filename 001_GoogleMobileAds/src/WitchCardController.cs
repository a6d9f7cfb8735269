/*
 * Runs a witch card sequence as a per-frame state machine: Update advances fades, moves and timers
 * for the current WITCHCARD_ANIM state, and Disp draws whatever sprites that state has.
 * WitchModeStart resets the fields, lowers the BGM cap, lays out six cards and picks a witch entry
 * by weighted chance. A card push or a five-second timeout selects one card, which fades the rest,
 * slides to the centre, grows and gives way to the witch image. Already jumps straight to the
 * waiting background, and SubjugationCompletion leads to an explosion effect and then Relese. The
 * current state, the chosen witch entry and a mode counter are static, so every instance and the
 * static accessors share them.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// ウィッチのカード演出
/// コントローラー
/// </summary>
public class WitchCardController
{
	//カードの最大数
	private const int MAX_CARD_NUM = 6;
	//背景画像のアルファ値
	private const float BG_ALPHA_MAX = 0.3f;
	
	//背景用画像
	private Sprite mBrackSprite;
	//ウィッチロゴ
	private Sprite mWitchLogo;
	//選択した後のカード画像
	private Sprite mResltSprite;
	//白出し画像
	private Sprite mWhiteOut;
	
	//ウィッチのキャラ画像
	private Sprite mWitchCharCard;
	//カード管理リスト
	private ArrayList mCardList;

	//カメラフェードクラス
	private CameraFade mCameraFade;
	//サウンドクラス
	private SoundManager mSoundManager;
	
	//背景の各倍率
	private float mRatioWidth;
	private float mRatioHeigth;
	//背景画像のアルファ値
	private float mBrackTexAlpha;
	//カードのアルファ値
	private float mCardAlpha;
	//ロゴのアルファ値
	private float mAlphaLogp;
	//カードのぶれ度
	private float mCardScale = 1f;
	//ウィット登場までの余韻用の時間
	private float mTime = -1f;
	//カードタッチ忘れ防止時間
	private float mTimeUp = -1f;
	//画面中央の座標
	private Vector2 mCenterPos = Vector2.zero;
	//カードの座標
	private Vector2 mCardPos = Vector2.zero;
	//演出待機用の時間
	private float mWait;
	//元々のBGM音量
	private float mDefVol;
	
	//遷移まで待つ用のフラグ
	private bool mAlphaWhite;
	//描画するかのフラグ
	private bool mDispFlag;
	//カードに触って良いタイミングかのフラグ
	private bool mSelectToutch;
	//移動終了フラグ
	private bool mMoveEnd;
	//初回描画フラグ
	private bool mIsInit;
	
	//エフェクトの演出
	private GameObject mEffect;
	
	//ウィッチの演出タイプ
	private static WITCHCARD_ANIM mWitchAnim;
	
	//現在のウィッチ数
	private static int mModeNum;
	//地震を持つハッシュテーブル
	private static Hashtable mWitchHash = null;
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public WitchCardController()
	{
		//倍率を求める
		mRatioWidth = Global.GetWidthOfScreenRatio(true);
		mRatioHeigth = Global.GetHeightOfScreenRatio(true);
		
		Debug.LogError("WitchCardController:#"+mModeNum);
		
		//カメラ管理スクリプトのアタッチ
		GameObject mainCamera = GameObject.Find("Main Camera").gameObject;
		// The BGM cap read here is saved so Relese can restore it after WitchModeStart or the
		// ALREADY state lowers it to 0.2.
		mCameraFade		=	(CameraFade)mainCamera.GetComponent("CameraFade");
		
		//現在のフェードマネージャーで使われているデフォルトの音量を格納
		mDefVol			=	mCameraFade.bgmVolumeMax;
		
		//SoundManagerスクリプトのアタッチ
		GameObject soundObject = GameObject.Find("Sound Manager").gameObject;
		mSoundManager	=	(SoundManager)soundObject.GetComponent("SoundManager");
		
	}
	
	/// <summary>
	/// ウィッチ演出開始
	/// </summary>
	public void WitchModeStart()
	{
		//各アルファ、ぶれ度のデフォルトの値をセット
		mBrackTexAlpha = 0f;
		mAlphaLogp = 0f;
		mCardAlpha = 0f;
		mDispFlag = true;
		mWitchAnim = WITCHCARD_ANIM.ANIM_SELECT;
		mCenterPos = Vector2.zero;
		mCardPos = Vector2.zero;
		mCardScale = 1f;
		
		mResltSprite = null;
		mAlphaWhite = false;
		mWhiteOut = null;
		mSelectToutch = false;
		mMoveEnd = false;
		
		// Lets the APPEARANCE state call WitchCardRelese once; that call clears the flag.
		mIsInit = true;
		
		mCameraFade.bgmVolumeMax = 0.2f;
		
		//カードを作る
		mCardList = new ArrayList();
		SetCardRes();
		WitchElection();
		SaveWitch();
	}
	
	/// <summary>
	/// 更新
	/// </summary>
	public void Update()
	{
		//表示フラグがfalseなら処理をさせない
		if(!mDispFlag)	return;
		
		//各タイプで処理を変える
		switch(mWitchAnim)
		{
			//背景出現からカードへ突入
			case WITCHCARD_ANIM.ANIM_SELECT:
				//背景のアルファ調整
				if(mBrackTexAlpha < BG_ALPHA_MAX)
				{
					// Values rise by a fixed step times Global.frameRateOffset; at an offset of 1
					// the background passes 0.3 after about six frames, with the logo rising twice
					// as fast.
					mBrackTexAlpha += 0.05f * Global.frameRateOffset;
					mAlphaLogp += 0.1f * Global.frameRateOffset;
				}
				//カードのアルファ調整
				else
				{
					if(mCardAlpha < 1.0f)
					{
						// Cards fade in only after the background reaches BG_ALPHA_MAX, taking
						// about twenty frames at offset 1.
						mCardAlpha += 0.05f * Global.frameRateOffset;
					}
					else
					{
					//カードの触れるを有効へ
						mSelectToutch = true;
					//5秒経過でランダムで選択する
						if(mTimeUp == -1)	mTimeUp = Time.time;
						// After five seconds with no push, a random index from 0 to MAX_CARD_NUM -
						// 1 is chosen; CardSelect moves the state on, so this fires once.
						if(Time.time-mTimeUp > 5)
						{
							int index = UnityEngine.Random.Range(0, MAX_CARD_NUM);
							this.CardSelect(index);
						}
					}
				}
				break;
			//選択後のカードをセンターへ
			case WITCHCARD_ANIM.ANIM_RESLT:
				//各カードのアルファを0へ
				if(mCardAlpha>0)
				{
					mCardAlpha -= 0.05f * Global.frameRateOffset;
					mAlphaLogp -= 0.05f * Global.frameRateOffset;
				}
				else
				{
					//カード消去
					if(mCardList != null)
					{
						// Clearing the list uses a frame of its own; the slide begins on the next
						// frame, once mCardList is null.
						mCardList.Clear();
						mCardList = null;
					}
					else
					{
						//移動が終わっていないなら処理をする
						if(!mMoveEnd)
						{
							Vector2 vec = Vector2.zero;
							vec.x = (mCenterPos.x - mResltSprite.rect.x);
							vec.y = (mCenterPos.y - mResltSprite.rect.y);
							// The direction runs from the card's current rect, kept equal to
							// mCardPos by ResltCardDraw, toward mCenterPos, and each step is 4
							// scaled units long; a card straight left of centre moves 4 right per
							// frame at ratio 1.
							float sita = Mathf.Atan2(vec.y,vec.x);
							
							vec.x = (Mathf.Cos(sita) * (4.0f * mRatioWidth));
							vec.y = (Mathf.Sin(sita) * (4.0f * mRatioHeigth));
							
							mCardPos.x +=  vec.x * Global.frameRateOffset;
							mCardPos.y +=  vec.y * Global.frameRateOffset;
						}
						//端数切り捨て
						if(Mathf.Abs(mCenterPos.y - mCardPos.y) <= 10f*Global.frameRateOffset && 
							Mathf.Abs(mCenterPos.x - mCardPos.x) <= 10f*Global.frameRateOffset)
						{
							mCardPos.x	 = mCenterPos.x;
							mCardPos.y = mCenterPos.y;
							mMoveEnd = true;
							//カードの大きさ変更
							if(mCardScale < 3f)
							{
									// Grows from 1 to 3 at 0.045 per frame, about 45 frames at
									// offset 1; this block keeps running every frame after the
									// snap because the card stays at the centre.
									mCardScale += 0.045f * Global.frameRateOffset;
									mResltSprite.scaleWidth  = mCardScale;
									mResltSprite.scaleHeight = mCardScale;
							}
							else
							{
							//出現ロゴを見れる時間
								if(mTime == -1)	mTime = Time.time;
								// Once full size, the enlarged card is held for one second before
								// the witch appears.
								if(Time.time-mTime > 1f)
								{
									mWitchAnim = WITCHCARD_ANIM.ANIM_APPEARANCE;
								}
							}
							
						}
					}
				}
				break;
			//該当ウィッチ現れる
			case WITCHCARD_ANIM.ANIM_APPEARANCE:
				//ウィッチキャラ以外を消す
				if(mCardScale > 0)
				{
					// Only the width shrinks, so the card collapses sideways; from 3 it takes
					// about 30 frames to reach zero.
					mCardScale -= 0.1f * Global.frameRateOffset;
					mResltSprite.scaleWidth  = mCardScale;
				}
				else
				{
					// mWitchCharCard is created by WitchCharCardDraw during Disp, so this waits
					// for at least one drawn frame in this state.
					if(mWitchCharCard != null)
					{
						// The first pass clears the cards and the selected sprite, which stops
						// ResltCardDraw from drawing it.
						if(mIsInit)	this.WitchCardRelese();
						//大きくしていく
						if(mWitchCharCard.scaleWidth < 1f)
						{
							// Widens the witch image from the near-zero width set in
							// WitchCharCardDraw, about ten frames to 1 at offset 1.
							mWitchCharCard.scaleWidth += 0.1f * Global.frameRateOffset;
						}
						else
						{
							mWitchCharCard.scaleWidth = 1f;
							mWait = 1.0f;
							//ウィッチ召喚音を鳴らす
							mSoundManager.PlayOneShotForSE(SE_PTN_TYPE.WITCH_MEKURI);
							mWitchAnim = WITCHCARD_ANIM.ANIM_MODEL_DISP;
						}
					}
				}
				break;
			//該当のモデルを描画
			case WITCHCARD_ANIM.ANIM_MODEL_DISP:
				//ウィットの余韻
				if(mWait > 0)
				{
					// This hold counts real seconds through Time.deltaTime, unlike the
					// frame-scaled fades.
					mWait -= Time.deltaTime;
				}
				else
				{
					//アルファ値を0へ殺していく
					if(mWitchCharCard.alphaColor > 0)
					{
						mWitchCharCard.alphaColor -= 0.05f * Global.frameRateOffset;
					}
					else
					{
						// Runs once, since the state moves to ANIM_WAIT at once; leaving
						// MODEL_DISP also makes WitchCharCardDraw drop the image.
						mSoundManager.PlayLoopSE(SE_PTN_TYPE.WITCH_NORMAL);
						VoiceMan.GetInstance().PlaySound(VoiceData.Situation.WitchIsAppeared, true);
						mWitchAnim = WITCHCARD_ANIM.ANIM_WAIT;
					}
				}
				break;
			//直前魔女演出(手前で終了していたら)
			case WITCHCARD_ANIM.ANIM_ALREADY:
				// ALREADY skips the card sequence: it lowers the BGM cap, fades in only the
				// background and then waits.
				if(mCameraFade.bgmVolumeMax != 0.2f)
				{
					mCameraFade.bgmVolumeMax = 0.2f;
				}
				//背景描画を行う
				if(mBrackTexAlpha < BG_ALPHA_MAX)
				{
					mBrackTexAlpha += 0.05f * Global.frameRateOffset;
				}
				else
				{
					mSoundManager.PlayLoopSE(SE_PTN_TYPE.WITCH_NORMAL);
					mWitchAnim = WITCHCARD_ANIM.ANIM_WAIT;
				}
				break;
			//待機
			case WITCHCARD_ANIM.ANIM_WAIT:
				break;
			//討伐完了演出
			case WITCHCARD_ANIM.ANIM_END:
				//等価魔女消す
				if(!mAlphaWhite)
				{
					// The first END frame removes the background (BrackBgDraw rebuilds it at alpha
					// 0) and starts the effect; mAlphaWhite marks this and makes IsEnd return
					// true.
					mAlphaWhite 		= true;
					mBrackSprite 		= null;
					mBrackTexAlpha 		= 0f;
					mAlphaLogp 	 		= 0f;
					//エフェクト要求
					PlayEffect();
					mSoundManager.PlayOneShotForSE(SE_PTN_TYPE.WITCH_DEAD);
				}
				//エフェクトが終了したら消去
				else
				{
					// Later frames poll the effect's particle system and call Relese once it has
					// stopped playing.
					if(!mEffect.particleSystem.isPlaying)
					{
						this.Relese();
					}
				}
				break;
			default:
				break;
		}
	}
	
	/// <summary>
	/// 描画やー
	/// </summary>
	public void Disp()
	{
		//表示フラグがfalseなら表示しない
		if(!mDispFlag)	return;
		

		//背景表示
		this.BrackBgDraw();
		//ロゴ表示
		this.WitchLogoDrow();
		//カード表示
		WitchCardDraw();
		//選択されたカードのみ演出
		ResltCardDraw();
		//ウィッチのキャラ画像
		WitchCharCardDraw();
		
		//討伐完了演出準備
		this.WhiteOutDraw();
	}
	
	/// <summary>
	/// カード開放
	/// </summary>
	private void WitchCardRelese()
	{
		// WitchModeStart does not reset these timers, so clearing them here is what lets the next
		// sequence start its waits afresh.
		mCardAlpha = 0f;
		mTime = -1;
		mTimeUp = -1;
		mSelectToutch = false;
		mIsInit = false;
		
		if(mCardList != null)
		{
			mCardList.Clear();
			mCardList = null;
		}
		
		mResltSprite = null;
	}
	
	/// <summary>
	/// リソース解放
	/// </summary>
	public void Relese()
	{
		mBrackSprite 		= null;
		mBrackTexAlpha 		= 0f;
		mAlphaLogp 	 		= 0f;
		// Clearing mDispFlag stops both Update and Disp until WitchModeStart or Already sets it
		// again.
		mDispFlag 			= false;
		mWhiteOut 			= null;
		mWitchAnim			= WITCHCARD_ANIM.ANIM_NONE;
		mAlphaWhite			= false;
		
		//エフェクト消去
		if(mEffect != null)
		{
			GameObject.Destroy(mEffect);
		}
		mEffect				= null;
		
		//元の音量に戻す
		mCameraFade.bgmVolumeMax = mDefVol;
		
		// Also undoes the loop sound started in MODEL_DISP or ALREADY; the saved BGM cap is
		// restored just before.
		mSoundManager.StopLoopSE(SE_PTN_TYPE.WITCH_NORMAL);
	}
	
	/// <summary>
	/// 演出終了へ
	/// </summary>
	public void SubjugationCompletion()
	{
		//演出が終了してたら処理をしない
		if(mWitchAnim == WITCHCARD_ANIM.ANIM_END)	return;
		//演出通知を行う
		mWitchAnim = WITCHCARD_ANIM.ANIM_END;
	}
	
	/// <summary>
	/// 前もって演出を行う
	/// </summary>
	public void Already()
	{
		mDispFlag = true;
		mWitchAnim = WITCHCARD_ANIM.ANIM_ALREADY;
	}
	
	/// <summary>
	/// 倒しきったかの確認
	/// </summary>
	public bool IsEnd()
	{
		// True from the first END frame until Relese resets it.
		return mAlphaWhite;
	}
	
	/// <summary>
	/// カード演出が完全に終了しているかを返す
	/// </summary>
	public bool GetCardEnable()
	{
		// True only while idling in ANIM_WAIT.
		return mWitchAnim == WITCHCARD_ANIM.ANIM_WAIT ? true : false;
	}
	
	/// <summary>
	/// ノーマルウィッチであることをステージへ知らせる
	/// </summary>
	public bool IsCoinShotNotLock()
	{
		//討伐完了中なら処理をしない
		if((int)mWitchAnim < 6 && (int)mWitchAnim != 0)	return true;
		
		//通常ロックを解除しない
		return false;
	}
	
	/// <summary>
	/// 討伐エフェクト
	/// </summary>
	public void PlayEffect()
	{
		GameObject propResource = (GameObject)Resources.Load("Effect/Explosion1");
		// Places the loaded prefab at a fixed world position with the prefab's own rotation;
		// Relese destroys it.
		mEffect = (GameObject)GameObject.Instantiate(propResource, new Vector3(100f, -2.981465f, -19.47558f), propResource.transform.rotation);
	}
	
	/// <summary>
	/// 前もって対象のウィッチを保存する
	/// </summary>
	public void SaveWitch()
	{
		//1stでしか演出を回さないため、使わない
		//タイトルから継続している場合は土台のウィッチを使う

		Hashtable ht = new Hashtable();
		// Stores the string "false" under "playWitch"; nothing from the chosen witch is written.
		ht["playWitch"] = "false";
		
		SaveManager.SetWitchState(ht);
		
	}
	
	/// <summary>
	/// 背景描画
	/// </summary>
	private void BrackBgDraw()
	{
		// Built lazily, so after END or Relese sets it to null the next Disp recreates it at alpha
		// 0.
		if(mBrackSprite == null)
		{
			mBrackSprite 				= new Sprite("Texture/MainGame/01_brack_witch");
			mBrackSprite.rect 			= new Rect(0f, 0f, (float)Screen.width, (float)Screen.height);
			mBrackSprite.alphaColor		= 0f;
			mBrackSprite.scaleMode 		= ScaleMode.StretchToFill;
			mBrackSprite.depth			= 100;
		}
		
		if(mBrackSprite != null)
		{
			mBrackSprite.alphaColor = mBrackTexAlpha;
			mBrackSprite.Disp();
		}
	}
	
	/// <summary>
	/// 白出し
	/// </summary>
	private void WhiteOutDraw()
	{
		//退場演出前なら処理をしない
		if(mWitchAnim != WITCHCARD_ANIM.ANIM_END)	return;
		
		// The white sprite is only built and drawn in ANIM_END, at depth 500.
		if(mWhiteOut == null)
		{
			mWhiteOut 				= new Sprite("Texture/NextHit/01_main_yokoku_off");
			mWhiteOut.rect 			= new Rect(0f, 0f, (float)Screen.width, (float)Screen.height);
			mWhiteOut.alphaColor	= 0f;
			mWhiteOut.scaleMode 	= ScaleMode.StretchToFill;
			mWhiteOut.depth			= 500;
		}
		
		if(mWhiteOut != null)
		{
			mWhiteOut.Disp();
		}
	}
	
	/// <summary>
	/// 「ウィッチ」ロゴ表示
	/// </summary>
	private void WitchLogoDrow()
	{	
		if(mWitchLogo == null)
		{
			float ratioWidth 	= 632f * mRatioWidth;
			float ratioheight	= 308f * mRatioHeigth;
			// Centres the 632-wide logo at the top edge; a 1280 screen at ratio 1 gives x = 640 -
			// 316 = 324.
			float x				= (Screen.width/2)-(ratioWidth/2);
			float y				= 0f * mRatioHeigth;
			
			//ロゴ
			mWitchLogo				= new Sprite("Texture/MainGame/01majo_logo");
			mWitchLogo.rect			= new Rect(x, y, ratioWidth, ratioheight);
			mWitchLogo.scaleMode 	= ScaleMode.StretchToFill;
			mWitchLogo.alphaColor 	= 0f;
			mWitchLogo.depth		= 500;
		}
		
		if(mWitchLogo != null)
		{
			mWitchLogo.alphaColor	= mAlphaLogp;
			mWitchLogo.Disp();
		}
	}
	
	/// <summary>
	/// カード生成
	/// </summary>
	private void SetCardRes()
	{
		// mBase is the spacing between cards; the local mWait is an x offset that hides the field
		// of the same name.
		float mBase  = 200f * mRatioWidth;
		float mWait = mBase * -1;
		float mRange = 0f;
		
		
		//等価魔女カード作製
		for(int i=0; i<MAX_CARD_NUM; i++)
		{
			//カードの大きさ
			float width 		= 170f * mRatioWidth;
			float height		= 220f * mRatioHeigth;
			//座標
			if(i >= 3)	mRange = 250f * mRatioHeigth;
			if(i == 3)	mWait = mBase * -1;
			float x				= (Screen.width/2)-(width/2)+mWait;
			float y				= (Screen.height/2)-height+mRange;
			//座標を数値を足してずらすためにその処理
			mWait += mBase;
			
			//カードの表
			Sprite tmpSprite 				= new Sprite("Texture/MainGame/01majo_card");
			tmpSprite.rect 					= new Rect(x, y, width, height);
			tmpSprite.alphaColor 			= 0f;
			tmpSprite.hardKeyType 			= GL_HARD_KEY_TYPE.NONE;
			tmpSprite.scaleMode				= ScaleMode.StretchToFill;
			tmpSprite.pushedCallBackFunc	= CardSelect;
			tmpSprite.disablePushByAlpha	= false;
			tmpSprite.depth					= 500;
			
			mCardList.Add(tmpSprite);
		}
		
	}
	
	//カード描画
	private void WitchCardDraw()
	{
		//情報がないなら処理しない
		if(mCardList == null || mCardList.Count == 0 || (int)mWitchAnim > 3)	return;
		
		// Cards are drawn only while the state's numeric value is at most 3; the index passed to
		// UpdatePush is the list position that CardSelect uses to look a card up.
		int index = 0;
		foreach(Sprite var in mCardList)
		{
			if(var != null)
			{
				var.alphaColor = mCardAlpha;
				var.Disp();
				var.UpdatePush(var.rect, index);
			}
			index++;
		}
	}
	
	/// <summary>
	/// 現在選択されたカードを描画
	/// </summary>
	private void ResltCardDraw()
	{
		//選択されたカードをぶれながら表示
		if(mResltSprite != null)
		{
			mResltSprite.alphaColor 	= 1f;
			// Moves the card to mCardPos every frame at its current size; Update's direction step
			// reads this rect back.
			mResltSprite.rect			= new Rect(mCardPos.x, mCardPos.y, mResltSprite.rect.width, mResltSprite.rect.height);
			mResltSprite.Disp();	
		}
	}
	
	/// <summary>
	/// 該当ウィッチを描画
	/// </summary>
	private void WitchCharCardDraw()
	{	
		//出現中なら処理
		if(mWitchAnim != WITCHCARD_ANIM.ANIM_APPEARANCE && mWitchAnim != WITCHCARD_ANIM.ANIM_MODEL_DISP)
		{
			//描画しないための処理
			mWitchCharCard = null;
			// Dropping the reference outside APPEARANCE and MODEL_DISP means the image is rebuilt
			// at near-zero width the next time.
			return;
		}

		//初期化
		if(mWitchCharCard == null)
		{
			float width 					= 420f * mRatioWidth;
			float height					= 550f * mRatioHeigth;
			float x 						= (Screen.width - width) / 2f;
			float y 						= (Screen.height - height) / 2f;
			//カードの表
			mWitchCharCard 					= new Sprite(mWitchHash["imageName"] as string);
			mWitchCharCard.rect 			= new Rect(x, y, width, height);
			mWitchCharCard.scaleMode		= ScaleMode.StretchToFill;
			mWitchCharCard.depth			= 500;
			// A near-zero width, not zero, is the start that the APPEARANCE state widens to 1.
			mWitchCharCard.scaleWidth		= 0.00001f;
		}
		
		//描画
		if(mWitchCharCard != null)
		{	
			mWitchCharCard.Disp();
		}
	}
	
	/// <summary>
	/// ウィッチカード処理が終了しているか
	/// </summary>
	public static bool WitchCardAnimEnd()
	{
		//影響を受けない最初の状態まで来ているかを判定
		return mWitchAnim == WITCHCARD_ANIM.ANIM_MODEL_DISP ? true : false;
	}
	
	/// <summary>
	/// 現在のアニメーションタイプを取得
	/// </summary>
	public static WITCHCARD_ANIM GetWitchCardAnim()
	{
		return mWitchAnim;
	}
	
	/// <summary>
	/// 魔女アニメの消去
	/// </summary>
	public static void WitchAnimDel()
	{
		mWitchAnim = WITCHCARD_ANIM.ANIM_NONE;
	}
	/// <summary>
	/// 取得するべきウィッチの情報を取得
	/// </summary>
	public static Hashtable GetWitchInfo()
	{
		return mWitchHash;
	}
	
	/// <summary>
	/// ウィッチハッシュの解放
	/// ステージを出た時の対応
	/// </summary>
	public static void ReleaseWitchHash()
	{
		mWitchHash = null;
	}
	
	/// <summary>
	/// ウィッチモード時のカウントアップ
	/// </summary>
	public static void AddWitchMode()
	{
		mModeNum++;
	}
	
	/// <summary>
	/// ウィッチモード時のカウントダウン
	/// </summary>
	public static void DeleteWitchMode()
	{
		mModeNum--;
		// Clamps at zero so extra calls cannot drive the count negative.
		if(mModeNum <= 0)
		{
			mModeNum = 0;
		}
	}
	
	/// <summary>
	/// 現在のウィッチ状態確認
	/// </summary>
	public static bool IsWitchMode()
	{
		return mModeNum > 0;
	}
	
	/// <summary>
	/// ウィッチ数の同期
	/// </summary>
	public static void SaveWitchNum()
	{
		SaveManager.witchNum = mModeNum;
	}
	
	//確率処理
	private void WitchElection()
	{
		//現在のフロアに対するウィッチ列の取得
		ArrayList list = WitchInfo.GetInfoFromGroup(0);
		
		//一つずつに確率を与える
		float max = 0f;
		float min = 0f;
		
		//ランダムの値を取る
		float hit = UnityEngine.Random.value * 100f;

		foreach(Hashtable var in list)
		{
			//string型なので変換
			max = max + float.Parse(var["probability"] as string);
			
			//確率に引っかかったら
			if(hit >= min && hit < max)
			{
				mWitchHash = var;
				break;
			}
			
			//前回の情報を保存
			min = max;
		}
		
		// When no range matched, the first entry is used only if no earlier pick is still stored
		// in the static field.
		if(mWitchHash == null)	mWitchHash = list[0] as Hashtable;
	}
	
	/// <summary>
	/// カード選択
	/// </summary>
	private void CardSelect(int index)
	{
		//まだ確定していないなら処理をしない
		if(!mSelectToutch)	return;
		
		//現在のカードを取得
		mResltSprite 				= mCardList[index] as Sprite;
		mResltSprite.alphaColor 	= 1f;
		// The target is the top-left that centres the card, and the slide starts from the card's
		// current position.
		mCenterPos.x				= (Screen.width/2)-(mResltSprite.rect.width/2);
		mCenterPos.y				= (Screen.height/2)-(mResltSprite.rect.height/2);
		mCardPos.x					= mResltSprite.rect.x;
		mCardPos.y					= mResltSprite.rect.y;
		
		//各カードを中央へ移動
		mWitchAnim = WITCHCARD_ANIM.ANIM_RESLT;
	}
}
