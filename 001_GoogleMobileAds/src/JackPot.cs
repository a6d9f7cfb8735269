/*
 * Plays the jackpot result screen as a stage machine whose stages, sprites and flags are shared by
 * the per-frame Update and OnGUI. Start reads the saved jackpot figures once, clears them, and
 * picks either the pre-lottery stage or the post-lottery animation from a one-shot save flag.
 * Update advances the stage, fades, moves and scales sprites, and fires sounds. OnGUI rebuilds the
 * draw list on each call: every Disp method creates its sprite lazily when its stage needs it and
 * nulls it otherwise, and Update animates the objects that OnGUI made. A tap or the footer button
 * schedules a zero-delay timer whose callback loads the next scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JackPot : CommonObject {

	//! ステージ状態
	enum STAGING_STATAE{
		/// <summary>
		/// Update chooses the next stage with exact comparisons, but DispKyube, DispJackPotTime and
		/// DispNoBonusTelop compare stage values numerically, so adding or reordering members
		/// changes which sprites appear. No shown code assigns STATE_NONE.
		/// </summary>
		STATE_NONE = 0,						//!< 初期化
		STATE_TIME_BEFORE,					//!< ジャックポット終了時演出
		STATE_TIME_AFTER,					//!< ジャックポット出た直後の演出
		STATE_TIME_AFETR_HIT,				//!< ジャックポット出た直後の演出(当たり)
		STATE_TIME_AFETR_NOHIT,				//!< ジャックポット出た直後の演出(はずれ)
		STATE_TIME_AFTER_HIT_PHASE,			//!< キュべぇと契約した演出
		STATE_TIME_AFTER_NOHIT_PHASE_1,		//!< ハズレ1フェイズ
		STATE_TIME_AFTER_NOHIT_PHASE_2,		//!< ハズレ2フェイズ
	};
	/// <summary>
	/// DispShineList gives offsets only to indices 0 to 7, so any further index would be drawn at
	/// the centre with zero offset.
	/// </summary>
	private const int MAX_SHINE = 8;

    /// <summary>
    /// テクスチャ素材
    /// </summary>
	public Texture mTexRightNormal;
	public Texture mTexRightSelect;
	
    /// <summary>
    /// SE素材
    /// </summary>
	public AudioClip mAudioSelect;				//!< 選択
	public AudioClip mAudioJackPotHit;			//!< ジャックポット当たり演出ボイス
	public AudioClip mAudioShakin;				//!< シャキーン
	public AudioClip mAudioBat;					//!< あんたの願いはそれでいいの？
	public AudioClip mAudioDram;				//!< ジャンプ

    // 共通素材
	private Sprite mSprBg;
	private Sprite mSprBlack;					//!< 枠
	private Sprite mSprHitJackPot;				//!< 契約画面

	private Sprite mSprKyubeWindow;				//!< 契約画面キュべぇコメントウィンドウ
	private Sprite mSprArrow;					//!< 契約画面次送りポインタ
	private Sprite mSprKyubeText;				//!< 契約画面キュべぇコメント

	private Sprite mSprUnit;					//!< 枚数物
	private Sprite mSprWhiteOut;				//!< 白フェード用
	private Sprite mSprKyube;					//!< キュべぇ
	private Sprite mSprJcakPotTelop;			//!< ジャックポットテロップ

	private Sprite mSprCharaSub;				//!< 挿し絵

	private FooterButtons mFooterBtn = null;

	// リスト
	private List<Sprite> mShineList;				//!< ふわふわ
	private List<Sprite> mStartSprList;				//!< テロップスタート

	/// <summary>
	/// Rebuilt by DispGetNumber whenever it is null, which is how the number switches between the
	/// next-coin and the won-coin figure.
	/// </summary>
	JackPotNumber mJackPotNum = null;				            //!< ジャックポット取得枚数
	/// <summary>
	/// Parsed in Start; a value above zero selects the hit path in Update and OnGUI, and zero or a
	/// negative value selects the miss path.
	/// </summary>
	private int mGetJackPotCoin;					            //!< ジャックポット獲得枚数
	private int mNextGetJackPotCoin;				            //!< 次回ジャックポット獲得枚数
	private int mHitNum;							            //!< ログイン累計日数
	private int mTotalJackPotCoin;					            //!< 累計獲得ジャックポット枚数

	/// <summary>
	/// Angle fed to Mathf.Sin, with alpha equal to sin times 2. Alpha reaches 1 at an angle of π/6
	/// (about 0.52) and falls back to 0 or below once the angle passes π. At 0.03 per frame with a
	/// frame-rate offset of 1, that takes about 18 frames up and about 105 frames in all.
	/// </summary>
	private float mWhiteAlpha = 0.0f;				            //!< 白フェード演出時以パラメータ
	private float mTelopPosX;						            //!< 移動時のX座標
	private float mNextTelopPosX;					            //!< 出現時のX座標
	/// <summary>
	/// Seconds left in a pause. While it is above zero, Update returns before the stage switch and
	/// FlashDisply does nothing, but OnGUI keeps drawing, so sprites hold their current state.
	/// </summary>
	private float mUpdateWait = 0.0f;				            //!< 更新待機
	private float mArrowWait = 0.0f;				            //!< ポインタ点滅用
	/// <summary>
	/// Angle step per frame for the white flash. A nonzero value means a flash is running, and
	/// FlashDisply sets it back to zero when the flash ends.
	/// </summary>
	private float mAddFlashAlpha = 0.0f;			            //!< 白フェードに足す値
	/// <summary>
	/// Applied by DispStart and DispJackPotTime only to the last copy in each two-sprite list, so
	/// the first copy stays put while the second fades and grows like a ghost.
	/// </summary>
	private float mJackPotStartAlphaParam = 1.0f;	            //!< ジャックポット文字透過用
	private float mJackPotStartScaleParam = 1.0f;	            //!< ジャックポット文字拡大用
	private float mNoBonusTelopPosY = 0.0f;			            //!< 外れテロップのY座標

	/// <summary>
	/// Copied from the save flag in Start; selects the post-lottery branch of OnGUI for the whole
	/// life of this object.
	/// </summary>
	private bool mJackPotLottery;					            //!< 抽選状況
	
	private STAGING_STATAE mStagingState;	//!< ステージ状態

	/// <summary>
	/// Keeps a tap in Update from scheduling the scene change twice; the footer button path sets it
	/// without checking it.
	/// </summary>
	private bool mNextSceneFlag = false;			            //!< 次へ行く時用フラグ
	private bool mSceneChange = false;				            //!< シーン変更通知フラグ
	/// <summary>
	/// Set when the white-out first reaches full alpha, and no shown code clears it. The window,
	/// text, telop, start and illustration Disp methods all switch on it.
	/// </summary>
	private bool mChangePhase = false;				            //!< 引き込まれる挿絵を変更するフラグ
	/// <summary>
	/// Toggled by taps in the pre-lottery stage to show or hide the explanation window.
	/// </summary>
	private bool mBeforWindow = false;				            //!< 2フェイズ目
	private bool mTelopAnimChange = false;			            //!< テロップ当たり演出フラグ
	private bool mIsJackPotSePlay = false;			            //!< ジャックポットSE鳴らしたかどうか
	/// <summary>
	/// Once set by the first tap, DispBeforKyubeWindowFirest keeps the first-time window hidden for
	/// the rest of this screen.
	/// </summary>
	private bool mFirestBefor = false;				            //!< 最初に出る契約画面かどうか
	private bool mFlashFlag = false;				            //!< 白フェード演出フラグ
	/// <summary>
	/// Arms a two-step sequence. The first pass starts a pause and sets this flag, so the next pass
	/// after the pause takes the other branch.
	/// </summary>
	private bool mWaitStart = false;				            //!< 白フェード前に待機するか
	private bool mArrowDisp = false;				            //!< 次送りポインター表示フラグ
	private bool mNoBonusBouns = false;				            //!< 外れた際のバウンド演出を行ったか
	private bool mPlaySoundNoHit = false;
	private bool mPlaySoundNoHitMember = false;
	
	private int _explainFrameCount = 0;
	private float _hitVoiceFrameCount;
	/// <summary>
	/// Set to a voice length plus a fixed offset when the first voice plays. OnGUI plays the
	/// follow-up voice once _hitVoiceFrameCount exceeds it, then resets it to -1.
	/// </summary>
	private float _nextHitVoiceFrameCount = -1.0f;
	private bool _isPlayedHitVoice = false;
	private bool _isPlayedNextHitVoice = false;
	/// <summary>
	/// -1 until DispCharcter first needs a random illustration. Random.Range(0, 5) on ints yields 0
	/// to 4, and the same value later picks the miss voice.
	/// </summary>
	private int _selectedCharacter = -1;
	
	private Sprite mSprJackPotTime;					//!< 取得時間テロップ
	private Sprite mSprLine;						//!< 抽選時間(枠)
	private Sprite mSprBeforBonusBg;				//!< 抽選時間(DAIYA)
	private Sprite mSprCharacter;					//!< 挿絵素材(5人共有)
	private Sprite mSprBeforKyubeWindow;			//!< 契約画面ウィンドウ
	private Sprite mSprNoBonusTelop;				//!< 外れテロップ
	private Sprite mSprBeforKyubeWindowFirest;		//!< 契約画面ウィンドウ(初見用)
	private Sprite mSprBeforKyubeArrow;				//!< 契約画面次送りポインタ

	private List<Sprite> mTimeList;					//!< 取得時間数
	private List<Sprite> mHitNumList;				//!< 累計ログイン数
	private List<Sprite> mTotalCoinNumList;			//!< 累計獲得数
	private List<Sprite> mJackPotSprList;			//!< ジャックポット素材リスト
	private List<Sprite> mJackPotTimeSprList;		//!< ジャックポット取得時間リスト

	private void Start()
	{
		// Consumes the one-shot flag by resetting it, so entering this screen again without it
		// being set shows the pre-lottery stage.
		mJackPotLottery = SaveManager.jackPotScreenChange;
		SaveManager.jackPotScreenChange = false;

		// Update stays idle for the first 2 seconds while OnGUI already draws the opening layout.
		mArrowWait = 0.5f;
		mUpdateWait = 2.0f;

		// Each entry must be a string holding an integer. A missing or non-string entry gives null
		// from the as-cast, and int.Parse then throws, as it also does for text that is not a
		// number.
		Hashtable hash = SaveManager.GetJackPotState( );
		mGetJackPotCoin = int.Parse( hash[ "getCoin" ] as string );
		mNextGetJackPotCoin = int.Parse( hash[ "nextGetCoin" ] as string );
		mHitNum = int.Parse( hash[ "loginNum" ] as string );
		mTotalJackPotCoin = int.Parse( hash[ "totalCoin" ] as string );

		// Cleared right after reading, so this screen consumes the saved result once.
		SaveManager.ClearJackPotState( );

		// Adds this result's coins to the running total; a zero result adds nothing.
		SaveManager.jackPotTotal +=  mGetJackPotCoin;


		if( this.mJackPotLottery ){
			 mStagingState = STAGING_STATAE.STATE_TIME_AFTER;
		}
		else{
			 mStagingState = STAGING_STATAE.STATE_TIME_BEFORE;
		}
		
		_hitVoiceFrameCount = 0;
	}

	private void Update()
	{

		// While a pause runs, no stage logic, flash step or tap handling below takes place this
		// frame.
		if( mUpdateWait > 0.0f )
		{
			mUpdateWait -= Time.deltaTime;
			return;
		}

		switch( mStagingState ){
		case STAGING_STATAE.STATE_TIME_BEFORE:	// ジャックポット抽選前
			{
				if( Input.GetMouseButtonDown(0) )
				{
					// Input.mousePosition measures y from the bottom of the screen, so taps in the
					// lowest 100*ratioHeight pixels, where the footer button sits, do not toggle
					// the window.
					if( Input.mousePosition.y > (100.0f*ratioHeight) )
					{
						// The first tap opens the explanation window and retires the first-time
						// window. Later taps close and reopen it in turn, each with the select
						// sound.
						if( !mBeforWindow ){
							mFirestBefor = true;
							mBeforWindow = true;
							FirstPushedForCommon( 0 );
						}
						else{
							mBeforWindow = false;
							FirstPushedForCommon( 0 );
						}
					}
				}
			}
			break;
		case STAGING_STATAE.STATE_TIME_AFTER: // ジャックポット抽選後
			{
				// The illustration is created by DispCharcter in OnGUI, so this stage does nothing
				// until OnGUI has run at least once.
				if( mSprCharacter != null ){
					Module.PersonModule.SprAlphaFluctuation( mSprCharacter ,  1.0f , 0.05f ,true );
					Module.PersonModule.SprScaleFluctuation( mSprCharacter , 1.0f , 0.05f , false );

	                // 当たり
					if( this.mSprCharaSub != null ){
						// Before the telop flag is set, the sub sprite copies the main
						// illustration exactly so the two overlap. Afterwards it fades out while
						// growing toward 1.5, turning into a burst, and the sparkles are shown at
						// full alpha.
						if( !mTelopAnimChange ){
							this.mSprCharaSub.rect = mSprCharacter.rect;
							this.mSprCharaSub.scaleMode = mSprCharacter.scaleMode;
							this.mSprCharaSub.alphaColor = mSprCharacter.alphaColor;
							this.mSprCharaSub.scaleWidth = mSprCharacter.scaleWidth;
							this.mSprCharaSub.scaleHeight = mSprCharacter.scaleHeight;
						}
						else
						{
							ShineAlpha( 1.0f );
							Module.PersonModule.SprAlphaFluctuation( mSprCharaSub , 0.0f , 0.1f , false );
							Module.PersonModule.SprScaleFluctuation( mSprCharaSub , 1.5f , 0.05f , true );
						}
				    }
					
					// アニメーションが終わったら呼ぶ 
					if( mSprCharacter.scaleWidth == 1.0f && mSprCharacter.alphaColor == 1.0f ){  // 挿し絵演出が終わったら

						if( !mTelopAnimChange ){
							mTelopAnimChange = true;	// ドキューンテロップフェードアウト
						}
						else
						{
							// 文字が移動
							bool telop = Module.PersonModule.FluctuationVal( ref mTelopPosX ,  (Screen.width - (400.0f*ratioWidth))/2.0f - (120.0f*ratioWidth) , 50.0f, true );
							bool next = Module.PersonModule.FluctuationVal( ref mNextTelopPosX , (Screen.width - (516.0f*ratioWidth) )/2.0f , 50.0f , false );
			
							if( telop && next  ){

								// Runs only after both slides report done. It fades the ghost
								// copies to 0 and scales them to 1.3, and both must report done
								// before the stage moves on.
								bool alpha = Module.PersonModule.FluctuationVal( ref mJackPotStartAlphaParam , 0.0f , 0.1f , false ) ;  // 文字透過
								bool scale = Module.PersonModule.FluctuationVal( ref mJackPotStartScaleParam , 1.3f , 0.3f , true ) ;  // 拡大

								// テロップが移動したら jp_rogo_start文字をフェードアウトして次へ
								if( alpha && scale ){

									// Pauses 2 seconds, then moves to the hit path only when the
									// coin count is above zero, so zero or negative counts go to
									// the miss path.
									mUpdateWait = 2.0f;
									Global.SePlayOneShot("AudioSe", mAudioShakin, false, 1f);	// シャキーン

									Global.SePlayOneShot("AudioSe", mAudioDram, false, 1f);		// ジャンプ

									mStagingState = (mGetJackPotCoin > 0) ? STAGING_STATAE.STATE_TIME_AFETR_HIT : STAGING_STATAE.STATE_TIME_AFETR_NOHIT;		// ジャックポットテロップへ
								}
							}
						}

					}
				}
			}
			break;
		case STAGING_STATAE.STATE_TIME_AFETR_HIT:	// 当たり画面
		case STAGING_STATAE.STATE_TIME_AFETR_NOHIT:	// はずれ画面 終盤
			{
				// DispWhiteOut creates this sprite in every stage except the pre-lottery one, so
				// this stage waits for OnGUI to build it.
				if( mSprWhiteOut != null ){

					// Grows the illustration to 1.5 while the white rises. When alpha reaches 1,
					// mChangePhase is set and the illustration is dropped. On the hit path
					// DispCharcter then keeps it null; on the miss path it is rebuilt as the
					// random illustration at near-zero scale.
					this.mWhiteAlpha +=  0.03f * Global.frameRateOffset ;
					this.mSprWhiteOut.alphaColor = Mathf.Sin( this.mWhiteAlpha ) * 2.0f ;
					if( mSprCharacter != null ){
						if( mSprCharacter.scaleWidth < 1.5f ){
							mSprCharacter.scaleWidth +=  0.03f * Global.frameRateOffset;
						}
						else{
							mSprCharacter.scaleWidth = 1.5f;
						}
						mSprCharacter.scaleHeight = mSprCharacter.scaleWidth;
					}
	
					// sin times 2 stays at 1 or above for angles from π/6 to 5π/6, so this block
					// runs on many frames and keeps nulling the illustration and hiding the
					// sparkles.
					if( mSprWhiteOut.alphaColor >= 1.0f ){
						mChangePhase = true;
						mSprCharacter = null;

						ShineAlpha( 0.0f );
					}

					// The mChangePhase guard makes sure the fade peaked first. Alpha first drops
					// to 0 or below when the angle passes π.
					if( mSprWhiteOut.alphaColor <= 0.0f && mChangePhase ){

						// Resets the angle so that FlashDisply and IsFlashEnd start the next flash
						// from zero.
						mWhiteAlpha = 0.0f;
						mStagingState = (mStagingState==STAGING_STATAE.STATE_TIME_AFETR_HIT) ? STAGING_STATAE.STATE_TIME_AFTER_HIT_PHASE : STAGING_STATAE.STATE_TIME_AFTER_NOHIT_PHASE_1;
					}
				}
			}
			break;
		case STAGING_STATAE.STATE_TIME_AFTER_HIT_PHASE: // 当たり時の契約画面
			{
				// The logo starts at alpha 0 and scale 2.0, as set by DispHitJackPot, and moves
				// toward 1.0 in steps of 0.01. Only after both finish does the dark overlay fade
				// from 0.8 to 0.
				bool hitState = Module.PersonModule.SprAlphaFluctuation( mSprHitJackPot , 1.0f , 0.01f , true ) ;
				bool hitScale = Module.PersonModule.SprScaleFluctuation  ( mSprHitJackPot ,  1.0f  , 0.01f , false);

				if( hitState && hitScale ){

					bool blackState = Module.PersonModule.SprAlphaFluctuation( mSprBlack , 0.0f , 0.1f , false ) ;

					if(  blackState ) {

						// The first arrival pauses 1.5 seconds. Once the pause is armed, later
						// frames fade in the logo, and after the first flash they go straight to
						// this branch.
						if( !mWaitStart && !mFlashFlag )
						{
							mUpdateWait = 1.5f;
							mWaitStart = true;
						}
						else
						{
							bool jcakPotTelopAlphaState = Module.PersonModule.SprAlphaFluctuation( mSprJcakPotTelop , 1.0f , 0.03f , true ) ;
							bool jcakPotTelopScale = Module.PersonModule.SprScaleFluctuation  ( mSprJcakPotTelop ,  1.0f  , 0.015f , false);


							if( jcakPotTelopAlphaState && jcakPotTelopScale ) {

								// Starts the first flash one time and clears mWaitStart, so the
								// post-flash pause below can be armed again.
								if( !mFlashFlag ){
									StartFlash( 0.5f );
									mFlashFlag = true;
									mWaitStart = false;

									if( !mIsJackPotSePlay )
									{
									    if (!this._isPlayedHitVoice)
									    {
									        // The follow-up timing is the voice length plus 36,
									        // compared in OnGUI against the time accumulated in
									        // _hitVoiceFrameCount.
									        int situationId = VoiceMan.GetInstance().PlaySound(VoiceData.Situation.JackPotHitMadoka, true);
									        this._nextHitVoiceFrameCount = VoiceMan.GetInstance().GetLength(situationId);
									        this._hitVoiceFrameCount = 0;
									        this._nextHitVoiceFrameCount += (36);
									        this._isPlayedHitVoice = true;
									    }
										Global.SePlayOneShot("AudioSe", mAudioJackPotHit, false, 1f);		// ジャックポット当たり演出ボイス

										mIsJackPotSePlay = true;	// 再生
									}
								}

								// After the first flash, a 1.5-second pause starts together with
								// full sparkles and a second flash. Because that flash sets
								// mAddFlashAlpha again, the reveal branch runs only once the
								// second flash has also ended.
								if( IsFlashEnd() ){

									if( !mWaitStart )
									{
										mUpdateWait = 1.5f;
										mWaitStart = true;
										ShineAlpha( 1.0f );
										StartFlash( 0.5f );	// 不足白フラッシュ
									}
									else
									{
										// Reveals the result number, unit, text, window and
										// mSprKyube, starts the blinking arrow, and lets the next
										// tap leave the screen.
										mJackPotNum.alphaColor = 1.0f; 
										mSprUnit.alphaColor = 1.0f; 
										mSprKyubeText.alphaColor = 1.0f;
										mSprKyubeWindow.alphaColor = 1.0f; 
										mSprKyube.alphaColor = 1.0f;
										mArrowDisp = true;
										mSceneChange = true;
									}
								}
							}

						}

					}

				}
			}
			break;
		case STAGING_STATAE.STATE_TIME_AFTER_NOHIT_PHASE_1: // はずれ時の契約画面
			{
				bool hitState = false;
				bool hitScale = false;
				bool jcakPotTelopAlphaState = false;

				if( !mPlaySoundNoHitMember){
					mPlaySoundNoHitMember = true;
				}

				// Until the post-flash pause is armed, the logo fades in and shrinks, and the
				// jp_rogo telop starts fading in once the logo passes 0.3 alpha while copying its
				// scale. After that, all three are treated as done.
				if( !mWaitStart )
				{
					hitState = Module.PersonModule.SprAlphaFluctuation( mSprHitJackPot , 1.0f , 0.01f , true ) ;
					hitScale = Module.PersonModule.SprScaleFluctuation  ( mSprHitJackPot ,  1.0f  , 0.01f , false);

					if( mSprHitJackPot.alphaColor >= 0.3f ){
						jcakPotTelopAlphaState = Module.PersonModule.SprAlphaFluctuation( mSprJcakPotTelop , 1.0f , 0.022f , true )  ;
					}

					if( mSprJcakPotTelop != null ){
						mSprJcakPotTelop.scaleWidth = mSprHitJackPot.scaleWidth;
						mSprJcakPotTelop.scaleHeight = mSprHitJackPot.scaleHeight;
					}
				}
				else
				{
					hitState = true;
					hitScale = true;
					jcakPotTelopAlphaState = true;
				}

				if( hitState && hitScale && jcakPotTelopAlphaState )
				{
					// Starts one flash as soon as the fade-in completes.
					if( !mFlashFlag ){
						StartFlash( 0.5f );
						mFlashFlag = true;

						if( !mPlaySoundNoHit ){
							mPlaySoundNoHit = true;
						}


					}

					// When the flash ends, a 1-second pause starts. The else branch also runs
					// while the flash is still playing, so the shrink below begins under the
					// flash.
					if( !mWaitStart && IsFlashEnd() ){
						mWaitStart = true;
						mUpdateWait = 1.0f;
					}
					else
					{
						// The logo fades to 0 and shrinks toward 0.0001, and the telop copies its
						// alpha and scale so both vanish together.
						bool jcakPotTelopAlphaEndState = Module.PersonModule.SprAlphaFluctuation( mSprHitJackPot , 0.0f , 0.02f , false ) ;
						bool jcakPotTelopScaleEnd = Module.PersonModule.SprScaleFluctuation  ( mSprHitJackPot ,  0.0001f  , 0.02f , false);

						if( mSprJcakPotTelop != null ){
							mSprJcakPotTelop.alphaColor = mSprHitJackPot.alphaColor;
							mSprJcakPotTelop.scaleWidth = mSprHitJackPot.scaleWidth;
							mSprJcakPotTelop.scaleHeight = mSprHitJackPot.scaleHeight;
						}

						if( jcakPotTelopAlphaEndState && jcakPotTelopScaleEnd ) // ドキューン演出が終わったら呼ぶ
						{
							// The illustration rebuilt at near-zero scale is shown at full alpha
							// and grows to 1.0. The miss telop drops in only after that growth
							// completes.
							mSprCharacter.alphaColor = 1.0f;
							mSprHitJackPot.alphaColor = 0.0f;
							mArrowDisp = true;

							if( Module.PersonModule.SprScaleFluctuation( mSprCharacter , 1.0f , 0.05f , true ) ){

								if( !mNoBonusBouns ){
									// Drops 10 units per frame until it reaches its resting y. For
									// example, with Screen.height 1280, a telop height of 110 and
									// ratioHeight 1, the rest is (1280-110)/2-320 = 265, reached
									// from -110 in 38 frames.
									if( mNoBonusTelopPosY < (( Screen.height - mSprNoBonusTelop.rect.height ) /2.0f)-(320.0f*ratioHeight) ){
										mNoBonusTelopPosY += 10.0f * Global.frameRateOffset;
									}
									else{
										mNoBonusBouns = true;
									}
								}							

								// After the telop has faded in, the window, text and arrow appear
								// and the one-time sounds play.
								if( Module.PersonModule.SprAlphaFluctuation( mSprNoBonusTelop , 1.0f , 0.05f , true ) ){

									if( !mIsJackPotSePlay )
									{
										mSprKyubeWindow.alphaColor = 1.0f;
										mSprKyube.alphaColor = 1.0f;
										mSprArrow.alphaColor = 1.0f;
										mSprKyubeText.alphaColor = 1.0f;

										Global.SePlayOneShot("AudioSe", mAudioBat, false, 1f);		// フェルトペン

										if (!this._isPlayedHitVoice)
										{
                                            VoiceData.Situation jackPotSukaMemberSituationId;

										    // Values 0 to 3 pick their own miss voice; the default
										    // covers 4 and also -1.
										    switch (this._selectedCharacter)
										    {
										        case 0:
										            jackPotSukaMemberSituationId = VoiceData.Situation.JackPotSukaMemberHomura;
										            break;
										        case 1:
										            jackPotSukaMemberSituationId = VoiceData.Situation.JackPotSukaMemberMami;
										            break;
										        case 2:
										            jackPotSukaMemberSituationId = VoiceData.Situation.JackPotSukaMemberSayaka;
										            break;
										        case 3:
										            jackPotSukaMemberSituationId = VoiceData.Situation.JackPotSukaMemberKyoko;
										            break;
										        default:
										            jackPotSukaMemberSituationId = VoiceData.Situation.JackPotSukaMemberMadoka;
										            break;
										    }
										    Debug.LogError("RANDOM:"  + this._selectedCharacter + " : " + jackPotSukaMemberSituationId + ": " + this.mStagingState);
										    int situationId = VoiceMan.GetInstance().PlaySound(jackPotSukaMemberSituationId, true);
										    this._nextHitVoiceFrameCount = VoiceMan.GetInstance().GetLength(situationId);
										    this._hitVoiceFrameCount = 0;
										    this._nextHitVoiceFrameCount += (15);
										    this._isPlayedHitVoice = true;
										}
										
                                        mIsJackPotSePlay = true;
									}

									// どっちとも 契約画面
									if( Input.GetMouseButton(0) ){

										FirstPushedForCommon( 0 );
										mStagingState = STAGING_STATAE.STATE_TIME_AFTER_NOHIT_PHASE_2;
										mSprKyubeText = null;
									}
								}
							}


						}

					}

				}

			}
			break;
		case STAGING_STATAE.STATE_TIME_AFTER_NOHIT_PHASE_2: // はずれ時の契約画面後
			{
				mSceneChange = true;
			}
			break;
		}

		// After the drop ends, the telop bobs by adding a sine of the current time each frame.
		if( mNoBonusBouns ){
			mNoBonusTelopPosY = mNoBonusTelopPosY + Mathf.Sin( Time.time * -10.0f );
		}

		// Advances any running flash; it does nothing during a pause.
		FlashDisply();

		// Both arrows share mArrowWait and flip their alpha every 0.5 seconds. An alpha other than
		// exactly 1, such as the starting 0, flips to 1.
		if( mSprArrow != null ){

			if( mArrowWait > 0.0f ){
				mArrowWait -= Time.deltaTime;
			}
			else{
	  			 mSprArrow.alphaColor = (mSprArrow.alphaColor == 1.0f) ? 0.0f : 1.0f;
				mArrowWait = 0.5f;
			}
		}

		if( mSprBeforKyubeArrow != null ){

			if( mArrowWait > 0.0f ){
				mArrowWait -= Time.deltaTime;
			}
			else{
	  			 mSprBeforKyubeArrow.alphaColor = (mSprBeforKyubeArrow.alphaColor == 1.0f) ? 0.0f : 1.0f;
				mArrowWait = 0.5f;
			}
		}

		 // Needs a fresh press after mSceneChange is set. The zero-interval timer calls
		 // NextCallBack, and the flag stops a second press from adding another timer.
		 if( Input.GetMouseButtonDown(0) && mSceneChange && !mNextSceneFlag  ){
			FirstPushedForCommon( 0 );
		  	 mNextSceneFlag = true;
			TimerManager.Reset();
			TimerManager.Add(new Timer( 0.0f ,  new Timer.TimerCallBackFunc(NextCallBack), null, false, 0.0f , null));
		 }
	}

	private void OnGUI()
	{
		// Global and per-scene setup run only when their IsInit checks pass, before any sprite is
		// drawn.
		if( Global.IsInit(true) ){
			Global.SetupForInit();
		}

		if( IsInit(true) ){
			GC_Memory();
			SetScreenRatioForShare();
			SetFontForShare();
		}

		// Each call clears the render list, submits sprites through their Disp calls in the order
		// below, and renders. A sprite only appears when its Disp method runs in this pass.
		SpriteRender.Clear();
		DispBg();
		DispBlack();
		// あたり
	  	if( mJackPotLottery ){
			DispCharcter();
			DispCharcterSub();		// あたり挿絵
			DispJackPotTime();		// TIME GET!!
			DispStart();			// START！！
			if( mGetJackPotCoin > 0 ){
                // Accumulates elapsed time for the follow-up voice. Once played, the threshold is
                // set to -1 and the flag is set, so the follow-up plays only once.
                this._hitVoiceFrameCount += Time.deltaTime;

                if (this._isPlayedHitVoice)
                {
                    this._hitVoiceFrameCount += Time.deltaTime;
                }
                if (!this._isPlayedNextHitVoice &&  this._isPlayedHitVoice && this._hitVoiceFrameCount > this._nextHitVoiceFrameCount)
                {
                    VoiceMan.GetInstance().PlaySound(VoiceData.Situation.JackPotHitCube, true);
                    this._nextHitVoiceFrameCount = -1.0f;
                    this._isPlayedNextHitVoice = true;
                }
                // 契約画面
			    DispHitJackPot();
				DispKyubeWindow();
				DispGetNumber();
				DispUnit();
				DispJackPot();
			    DispKyubeText();	// おめ！死見付かると
			    DispArrow();
			}
			else{
                // On the miss path, time counts only after the first voice has played, and the
                // follow-up is the miss voice instead of the hit voice.
                if (this._isPlayedHitVoice)
                {
                    this._hitVoiceFrameCount += Time.deltaTime;
                }
                if (!this._isPlayedNextHitVoice && this._isPlayedHitVoice && this._hitVoiceFrameCount > this._nextHitVoiceFrameCount)
                {
                    VoiceMan.GetInstance().PlaySound(VoiceData.Situation.JackPotSuka, true);
                    this._nextHitVoiceFrameCount = -1.0f;
                    this._isPlayedNextHitVoice = true;
                }
				// 外れ画面
  				DispHitJackPot();
  				DispJackPot();
  				DispNoBonusTelop();
 		    	DispKyubeWindow();
   				DispKyubeText();
  				DispHitNum();
  				DispTotalCoinNumList();
				DispArrow();
			}

			DispKyube();
			DispShineList();		// ふわふわ
			DispWhiteOut();
			
		}
		// 抽選前
		else{

            // Post-increment makes the explanation voice play on the 21st call of this branch, and
            // only then, because the counter keeps growing past 20.
            if (_explainFrameCount++ == 20)
            {
                VoiceMan.GetInstance().PlaySound(VoiceData.Situation.JackPotExplain, true);
                
            }
		    DispFooterBtn();
			DispJackPotTime();		// jp_rogo_02_idou
			DispLine();
			DispTimeList();
			DispBeforBonusBg();

			DispGetNumber();		// 枚数
			DispUnit();
			DispKyube();
			// 契約画面 表示
			DispBeforKyubeWindowFirest();	// 最初の契約画面
			DispBeforKyubeWindow();
		}

		SpriteRender.Render();
	}

    private void SceneChangeNotification()
    {
    }

	private void DispFooterBtn( )
	{
		// Built on first use with only a right button. Its first-push callback plays the select
		// sound.
		if( mFooterBtn == null ){
			mFooterBtn = new FooterButtons();
			mFooterBtn.SetRightButton( mTexRightNormal , mTexRightSelect , mTexRightSelect , mTexRightNormal , string.Empty );
			mFooterBtn.btnRight.hardKeyType = GL_HARD_KEY_TYPE.NONE;
			mFooterBtn.btnRight.delegateFirstPushedFunc = ( CommonBase.CallBackFunc )FirstPushedForCommon;
		}

		if( mFooterBtn != null ){
			// Input is locked while the loading overlay shows, so the button cannot fire again
			// during the scene change.
			mFooterBtn.selectLocked = Global.showLoading ? true : false ;
			mFooterBtn.Disp();

			if( mFooterBtn.btnRight.IsAction( true ) )
			{
				Global.showLoading = true;
				mNextSceneFlag = true;
				TimerManager.Reset();
				TimerManager.Add(new Timer( 0.0f ,  new Timer.TimerCallBackFunc(NextCallBack), null, false, 0.0f , null));
			}
		}
	}

	//! 選択SEプレイ
	private void FirstPushedForCommon( int index )
	{
		Global.SePlayOneShot("AudioSe", mAudioSelect, false, 1f);		// 決定
	}

	//! 白タイマー追加処理
	private void StartFlash( float addNum )
	{
		// Sets the angle step that FlashDisply adds each frame.
		this.mAddFlashAlpha = addNum;
	}

	//! 白タイマー動作終了通知
	private bool IsFlashEnd()
	{
		// Also true before any flash has started, since both values start at zero; callers rely on
		// StartFlash having set the step first.
		return ( this.mWhiteAlpha == 0.0f && this.mAddFlashAlpha == 0.0f );
	}

	//! 白演出
	private void FlashDisply()
	{
		if( mUpdateWait > 0.0f ){
			return;
		}

		// With a step of 0.5 and a frame-rate offset of 1, the angle goes 0.5, 1.0 … 3.0 while
		// alpha stays positive, and at 3.5 it turns negative, so the flash lasts 7 frames.
		if( mSprWhiteOut != null && this.mAddFlashAlpha > 0.0f ){

			this.mWhiteAlpha +=  this.mAddFlashAlpha * Global.frameRateOffset ;
			this.mSprWhiteOut.alphaColor = Mathf.Sin( this.mWhiteAlpha ) * 2.0f ;

			if( mSprWhiteOut.alphaColor <= 0.0f ){

				this.mWhiteAlpha = 0.0f;
				this.mAddFlashAlpha = 0.0f;
			}

		}
	}

	// ふわふわ
	private void ShineAlpha( float val )
	{
		// Needs mShineList to have been built by DispShineList; it sets one alpha on every
		// sparkle.
		for( int index = 0; index < mShineList.Count ; index++ ){
			mShineList[index].alphaColor = val;
		}
	}

	// 背景
	private void DispBg()
	{

		if( mSprBg == null ){

			// Sized by the reverse screen ratio and centred. Here _top holds the x offset and
			// _left the y offset.
			float w_SizeWidthBg = 640.0f*Global.GetWidthOfScreenRatioRev( true );
			float h_SizeHeightBg = 1280.0f*Global.GetHeightOfScreenRatioRev( true );
			// レイアウト設定
			float _top = (Screen.width - w_SizeWidthBg)/2.0f;
			float _left = (Screen.height - h_SizeHeightBg)/2.0f;

			// 背景生成
			mSprBg = new Sprite( "Texture/JackPot/jp_bg" );
			mSprBg.rect = new Rect( _top , _left , w_SizeWidthBg  , h_SizeHeightBg );
			mSprBg.scaleMode = ScaleMode.StretchToFill;
		}

		if( mSprBg != null ){
			mSprBg.Disp();
		}
	}

	// 枠
	private void DispBlack()
	{

		if( mSprBlack == null ){

			float w_SizeWidthBg = Screen.width;
			float h_SizeHeightBg = Screen.height;
			// レイアウト設定
			float _top = (Screen.width - w_SizeWidthBg)/2.0f;
			float _left = (Screen.height - h_SizeHeightBg)/2.0f;

			// 背景生成
			mSprBlack = new Sprite( "Texture/Common/Bg/dot" );
			mSprBlack.rect = new Rect( _top , _left , w_SizeWidthBg  , h_SizeHeightBg );
			mSprBlack.scaleMode = ScaleMode.StretchToFill;
			// A full-screen dark overlay at 0.8 alpha, which the hit path fades to 0.
			mSprBlack.alphaColor = 0.8f;
		}

		if( mSprBlack != null ){
			mSprBlack.Disp();
		}
	}

	// jp_terop.png
	private void DispHitJackPot()
	{
		// Drawn in the hit and miss logo stages and in the white-out of the hit path after its
		// peak. Outside them it is dropped, so a later return rebuilds it at alpha 0 and scale 2.
		if( mStagingState == STAGING_STATAE.STATE_TIME_AFTER_HIT_PHASE 
		 || (mStagingState == STAGING_STATAE.STATE_TIME_AFETR_HIT && mChangePhase ) ||  mStagingState == STAGING_STATAE.STATE_TIME_AFTER_NOHIT_PHASE_1 ){

			if( mSprHitJackPot == null ){

				float w_SizeWidthBg = 768.0f*ratioWidth;
				float h_SizeHeightBg = 870.0f*ratioHeight;
				// レイアウト設定
				float _top = (Screen.width - w_SizeWidthBg)/2.0f;
				float _left = (Screen.height - h_SizeHeightBg)/2.0f - (150.0f*ratioHeight);

				// 背景生成
				mSprHitJackPot = new Sprite( "Texture/JackPot/jp_terop" );
				mSprHitJackPot.rect = new Rect( _top , _left , w_SizeWidthBg  , h_SizeHeightBg );
				mSprHitJackPot.scaleMode = ScaleMode.StretchToFill;
				mSprHitJackPot.alphaColor = 0.0f;
				mSprHitJackPot.scaleWidth = 2.0f;
				mSprHitJackPot.scaleHeight = 2.0f;
			}

			if( mSprHitJackPot != null ){
				mSprHitJackPot.Disp();
			}

		}
		else{
			mSprHitJackPot = null;
		}

	}

	// チャット欄(子枠)
	private void DispKyubeWindow()
	{
		// Exists only after the white-out peak, created at alpha 0 so that Update can reveal it.
		if( !mChangePhase ){
			mSprKyubeWindow = null;
			return;
		}

		if( mSprKyubeWindow == null ){
			float w_SizeWidthBg = 640.0f*ratioWidth;
			float h_SizeHeightBg = 224.0f*ratioHeight;
			// レイアウト設定
			float _top = (Screen.width - w_SizeWidthBg)/2.0f;
			float _left = (Screen.height - h_SizeHeightBg)/2.0f + (300.0f*ratioHeight);

			// 背景生成
			mSprKyubeWindow = new Sprite( "Texture/JackPot/jp_qb_terop" );
			mSprKyubeWindow.rect = new Rect( _top , _left , w_SizeWidthBg  , h_SizeHeightBg );
			mSprKyubeWindow.scaleMode = ScaleMode.StretchToFill;
			mSprKyubeWindow.alphaColor = 0.0f;
		}

		if( mSprKyubeWindow != null ){
			mSprKyubeWindow.Disp();
		}
	}

	private void DispJackPot()
	{

		// Uses the same stages as DispHitJackPot and starts at alpha 0 and scale 1.5, which Update
		// shrinks to 1.0 on the hit path.
		if( mStagingState == STAGING_STATAE.STATE_TIME_AFTER_HIT_PHASE 
		 || (mStagingState == STAGING_STATAE.STATE_TIME_AFETR_HIT && mChangePhase ) ||  mStagingState == STAGING_STATAE.STATE_TIME_AFTER_NOHIT_PHASE_1 ){

			if( mSprJcakPotTelop == null ){

				float w_SizeWidthBg = 400.0f*ratioWidth;
				float h_SizeHeightBg = 110.0f*ratioHeight;
				// レイアウト設定
				float _top = (Screen.width - w_SizeWidthBg)/2.0f;
				float _left = (Screen.height - h_SizeHeightBg)/2.0f - (120.0f*ratioHeight);

				// 背景生成
				mSprJcakPotTelop = new Sprite( "Texture/JackPot/jp_rogo" );
				mSprJcakPotTelop.rect = new Rect( _top , _left , w_SizeWidthBg  , h_SizeHeightBg );
				mSprJcakPotTelop.scaleMode = ScaleMode.StretchToFill;
				mSprJcakPotTelop.alphaColor = 0.0f;
				mSprJcakPotTelop.scaleWidth = 1.5f;
				mSprJcakPotTelop.scaleHeight = 1.5f;
			}

			if( mSprJcakPotTelop != null ){
				mSprJcakPotTelop.Disp();
			}

		}
		else{
			mSprJcakPotTelop = null;
		}

	}

	// キュべぇ jp_img_qb.png
	private void DispKyube()
	{
		// Hidden in the slide stage and in both white-out stages until their peak, which is the
		// numeric range strictly between STATE_TIME_AFTER and STATE_TIME_AFTER_HIT_PHASE. The
		// sprite is cached, so its position is fixed by the stage in which it was first built.
		if( mStagingState == STAGING_STATAE.STATE_TIME_AFTER 
		|| ( ( (int)mStagingState < (int)STAGING_STATAE.STATE_TIME_AFTER_HIT_PHASE ) && ((int)mStagingState > (int)STAGING_STATAE.STATE_TIME_AFTER ) && !mChangePhase ) ){	// ボタン画面でもシゴーの挿絵でも親画面でもない
			mSprKyube = null;
			return;
		}

		if( mSprKyube == null ){

			float w_SizeWidthBg = 260.0f*ratioWidth;
			float h_SizeHeightBg = 260.0f*ratioHeight;
			// レイアウト設定
			float _top = (Screen.width - w_SizeWidthBg)/2.0f + ((mStagingState==STAGING_STATAE.STATE_TIME_BEFORE) ? (170.0f*ratioWidth) : (200.0f*ratioWidth));
			float _left = (Screen.height - h_SizeHeightBg)/2.0f + ((mStagingState==STAGING_STATAE.STATE_TIME_BEFORE) ?  (200.0f*ratioHeight) : (250.0f*ratioHeight) );

			// 背景生成
			mSprKyube = new Sprite( "Texture/JackPot/jp_img_qb" );		// jp_img_qb
			mSprKyube.rect = new Rect( _top , _left , w_SizeWidthBg  , h_SizeHeightBg );
			mSprKyube.scaleMode = ScaleMode.StretchToFill;
			if( mStagingState != STAGING_STATAE.STATE_TIME_BEFORE ){ 
				mSprKyube.alphaColor = 0.0f;
			}
		}

		if( mSprKyube != null ){
			mSprKyube.Disp();
		}
	}

	// 挿し絵部分 jp_img_madoka, jp_img_0～jp_img_4
	private void DispCharcter()
	{
		// The hit path shows no illustration after the white-out peak. In the slide stage a fixed
		// image appears at alpha 0 and scale 2. In later miss stages one of five images, chosen
		// once at random, starts at near-zero scale.
		if( mStagingState == STAGING_STATAE.STATE_TIME_BEFORE 
		|| (mStagingState == STAGING_STATAE.STATE_TIME_AFETR_HIT && mChangePhase ) || mStagingState == STAGING_STATAE.STATE_TIME_AFTER_HIT_PHASE ){ // まず何もない
			mSprCharacter = null;
			return;
		}

		if( mSprCharacter == null ){
			float w_SizeWidthBg = 768.0f*ratioWidth;
			float h_SizeHeightBg = 450.0f*ratioHeight;
			// レイアウト設定
			float _top = (Screen.width - w_SizeWidthBg)/2.0f;
			float _left = (Screen.height - h_SizeHeightBg)/2.0f - (100.0f*ratioHeight);

			// 背景生成
			string imgPath = string.Empty;

			if( mStagingState == STAGING_STATAE.STATE_TIME_AFTER ){  // まずはまどかの挿し絵のみ

				imgPath = "Texture/JackPot/jp_img_madoka";
				mSprCharacter = new Sprite( imgPath );
				mSprCharacter.rect = new Rect( _top , _left , w_SizeWidthBg  , h_SizeHeightBg );
				mSprCharacter.scaleMode = ScaleMode.StretchToFill;
				mSprCharacter.alphaColor = 0.0f;
				mSprCharacter.scaleWidth = 2.0f;
				mSprCharacter.scaleHeight = 2.0f;

			}
			else{

	            if (this._selectedCharacter == -1)
	            {
	                this._selectedCharacter = UnityEngine.Random.Range(0, 5);
	            }
				imgPath = "Texture/JackPot/jp_img_" + this._selectedCharacter;
				w_SizeWidthBg = 768.0f*ratioWidth;
				h_SizeHeightBg = 392.0f*ratioHeight;
				// レイアウト設定
				_top = (Screen.width - w_SizeWidthBg)/2.0f;
				_left = (Screen.height - h_SizeHeightBg)/2.0f - (100.0f*ratioHeight);

				mSprCharacter = new Sprite( imgPath );
				mSprCharacter.rect = new Rect( _top , _left , w_SizeWidthBg  , h_SizeHeightBg );
				mSprCharacter.scaleMode = ScaleMode.StretchToFill;
				mSprCharacter.scaleWidth = 0.0001f;
				mSprCharacter.scaleHeight = 0.0001f;
				mSprCharacter.alphaColor = 0.0f;
			}
		}

		if( mSprCharacter != null ){
			mSprCharacter.Disp();
		}
	}	

	// 当たり用の挿し絵
	private void DispCharcterSub()
	{

		// Exists only in the slide stage and copies the main illustration's layout when it is
		// first made; Update then keeps it in sync or bursts it.
		if( mStagingState != STAGING_STATAE.STATE_TIME_AFTER ){
			mSprCharaSub = null;
			return;
		}

		if( mSprCharaSub == null && mSprCharacter != null  ){
			mSprCharaSub = new Sprite( "Texture/JackPot/jp_img_madoka" );
			mSprCharaSub.rect = mSprCharacter.rect;
			mSprCharaSub.scaleMode = mSprCharacter.scaleMode;
			mSprCharaSub.alphaColor = mSprCharacter.alphaColor;
			mSprCharaSub.scaleWidth = mSprCharacter.scaleWidth;
			mSprCharaSub.scaleHeight = mSprCharacter.scaleHeight;
		}

		if( mSprCharaSub != null ){
			mSprCharaSub.Disp();
		}

	}

	// 「START！！」文字
	private void DispStart()
	{
		// Two copies start just off the right edge at x = Screen.width. Every draw places them at
		// mNextTelopPosX, which Update slides in, and only the last copy takes the ghost alpha and
		// scale.
		if( mStagingState == STAGING_STATAE.STATE_TIME_BEFORE  || mStagingState == STAGING_STATAE.STATE_TIME_AFTER_HIT_PHASE
			|| mChangePhase ){
				mStartSprList = null;
				return;
		}
	
		if( mStartSprList == null ){

				mStartSprList = new List<Sprite>();

				float w_SizeWidthBg = 516.0f*ratioWidth;
				float h_SizeHeightBg = 110.0f*ratioHeight;

				mNextTelopPosX = Screen.width;
				// レイアウト設定
				float _left = (Screen.height - h_SizeHeightBg)/2.0f + (100.0f*ratioHeight);

				for( int index = 0; index < 2 ; index++ ){
					Sprite sprTemp = new Sprite( "Texture/JackPot/jp_rogo_start" );
					sprTemp.rect = new Rect( mNextTelopPosX , _left , w_SizeWidthBg  , h_SizeHeightBg );
					sprTemp.scaleMode = ScaleMode.StretchToFill;
					mStartSprList.Add( sprTemp );
				}

		}

		if( mStartSprList != null ){
			int index = 0;
			foreach( Sprite spr in mStartSprList ){

				if( index == mStartSprList.Count -1 ){
					spr.alphaColor = this.mJackPotStartAlphaParam;
					spr.scaleWidth = this.mJackPotStartScaleParam;
					spr.scaleHeight = this.mJackPotStartScaleParam;
				}

				spr.rect = new Rect( mNextTelopPosX , spr.rect.y , spr.rect.width , spr.rect.height );
				spr.Disp();
				index++;
			}
		}
		
	}

	// キュべぇの吹き出し jp_qb_txt_win, jp_qb_txt_failed_01, jp_qb_txt_failed_02
	private void DispKyubeText()
	{
		if( !mChangePhase ){
			 mSprKyubeText = null;
			return;
		}

		if( mSprKyubeText == null ){

			float w_SizeWidthBg =550.0f*ratioWidth;
			float h_SizeHeightBg = 160.0f*ratioHeight;
			// レイアウト設定
			float _top = (Screen.width - w_SizeWidthBg)/2.0f;
			float _left = (Screen.height - h_SizeHeightBg)/2.0f + (300.0f*ratioHeight);

			// 背景生成
			string imgPath = string.Empty;

			// A result above zero always shows the win text. Otherwise the second miss image
			// appears only in the final stage, because Update nulls this sprite to force the
			// rebuild.
			if( this.mGetJackPotCoin > 0 ){ // あたり
				imgPath =  "Texture/JackPot/jp_qb_txt_win";
			}
			else{
				imgPath = (mStagingState==STAGING_STATAE.STATE_TIME_AFTER_NOHIT_PHASE_2) ? "Texture/JackPot/jp_qb_txt_failed_02" : "Texture/JackPot/jp_qb_txt_failed_01";	// はずれと当たり文字
			}

			mSprKyubeText = new Sprite( imgPath );
			mSprKyubeText.rect = new Rect( _top , _left , w_SizeWidthBg  , h_SizeHeightBg );
			mSprKyubeText.scaleMode = ScaleMode.StretchToFill;

			// The win and first miss texts start hidden and are revealed by Update, while the
			// second miss text shows at once.
			if( imgPath.Equals( "Texture/JackPot/jp_qb_txt_win" ) || imgPath.Equals( "Texture/JackPot/jp_qb_txt_failed_01" ) ){
				mSprKyubeText.alphaColor = 0.0f;
			}

		}

		if( mSprKyubeText != null ){
			mSprKyubeText.Disp();
		}

	}

	// jp_btn_next
	private void DispArrow()
	{
		if( !mArrowDisp ){
			 mSprArrow = null;
			return;
		}

		if( mSprArrow == null ){
			float w_SizeWidthBg = 30.0f*ratioWidth;
			float h_SizeHeightBg = 30.0f*ratioHeight;
			// レイアウト設定
			float _top = (Screen.width - w_SizeWidthBg)/2.0f + (260.0f*ratioWidth);
			float _left = (Screen.height - h_SizeHeightBg)/2.0f + (380.0f*ratioHeight);

			// 背景生成
			mSprArrow = new Sprite( "Texture/JackPot/jp_btn_next" );
			mSprArrow.rect = new Rect( _top , _left , w_SizeWidthBg  , h_SizeHeightBg );
			mSprArrow.scaleMode = ScaleMode.StretchToFill;
			mSprArrow.alphaColor = 0.0f;
		}

		if( mSprArrow != null ){
			mSprArrow.Disp();
		}
	}

	//! 獲得枚数出力
	private void DispGetNumber()
	{
		// Shown before the lottery with the next jackpot figure, and on the hit path after the
		// white-out peak with the won figure. Width is 110*ratioWidth per character, so 1500 gives
		// 4 digits and 440*ratioWidth.
		if( mStagingState == STAGING_STATAE.STATE_TIME_AFTER_HIT_PHASE 
		||  ( mStagingState == STAGING_STATAE.STATE_TIME_AFETR_HIT && mChangePhase ) || mStagingState == STAGING_STATAE.STATE_TIME_BEFORE ){

			if( mJackPotNum == null ){

				string textNum = (mStagingState == STAGING_STATAE.STATE_TIME_BEFORE) ? mNextGetJackPotCoin.ToString() : mGetJackPotCoin.ToString() ;
			
				float w_SizeWidthBg =110.0f*ratioWidth*textNum.Length;
				float h_SizeHeightBg = 160.0f*ratioHeight;
				// レイアウト設定
				float _top = (Screen.width - w_SizeWidthBg)/2.0f + (25.0f*ratioWidth);
				float _left = (mStagingState == STAGING_STATAE.STATE_TIME_BEFORE) ? (Screen.height - h_SizeHeightBg)/2.0f + (60.0f*ratioHeight) : (Screen.height - h_SizeHeightBg)/2.0f ;

				mJackPotNum = new JackPotNumber( new Rect(_top , _left , w_SizeWidthBg  , h_SizeHeightBg) );
				mJackPotNum.calumn = textNum.Length;
				mJackPotNum.number = int.Parse(textNum);

				if( mStagingState != STAGING_STATAE.STATE_TIME_BEFORE ){
					mJackPotNum.alphaColor = 0.0f;
				}
			}

			if( mJackPotNum != null ){
				mJackPotNum.Disp();
			}
		}
		else{
			mJackPotNum = null;
		}
	}

	// ふわふわ
	private void DispShineList()
	{
		// Exists only in the slide, white-out and hit-logo stages. It is dropped in every other
		// stage, so a later return rebuilds all eight.
		if( mStagingState != STAGING_STATAE.STATE_TIME_AFTER_HIT_PHASE 
		 && mStagingState != STAGING_STATAE.STATE_TIME_AFTER          
		 && mStagingState != STAGING_STATAE.STATE_TIME_AFETR_HIT      
		 && mStagingState != STAGING_STATAE.STATE_TIME_AFETR_NOHIT ){

				mShineList = null;
				return;
		}
	
		if( mShineList == null ){

				mShineList = new List<Sprite>();

				float w_SizeWidthBg = 100.0f*ratioWidth;
				float h_SizeHeightBg = 100.0f*ratioHeight;

				float _top = (Screen.width - w_SizeWidthBg) / 2.0f ;
				float _left = (Screen.height - h_SizeHeightBg) / 2.0f ;

				for( int index = 0; index < MAX_SHINE ; index++ ){

					float _x = 0.0f;
					float _y = 0.0f;
					switch( index ){
					case 0:
						_x = -200.0f * ratioWidth;
						_y = -100.0f * ratioHeight;
						break;
					case 1:
						_x = -220.0f * ratioWidth;
						_y = -80.0f * ratioHeight;
						break;
					case 2:
						_x = -200.0f * ratioWidth;
						_y = 100.0f * ratioHeight;
						break;
					case 3:
						_x = -220.0f * ratioWidth;
						_y = 120.0f * ratioHeight;
						break;
					case 4:
						_x = 200.0f * ratioWidth;
						_y = -100.0f * ratioHeight;
						break;
					case 5:
						_x = 220.0f * ratioWidth;
						_y = -80.0f * ratioHeight;
						break;
					case 6:
						_x = 200.0f * ratioWidth;
						_y = 100.0f * ratioHeight;
						break;
					case 7:
						_x = 220.0f * ratioWidth;
						_y = 120.0f * ratioHeight;
						break;
					default:
						break;
					}

					Sprite sprTemp = new Sprite( "Texture/LoginBonus/vs_effect_shine_01" ); // vs_effect_shine_01.png
					sprTemp.rect = new Rect( _top + _x , _left + _y , w_SizeWidthBg  , h_SizeHeightBg );
					sprTemp.scaleMode = ScaleMode.StretchToFill;
					sprTemp.scaleWidth = 0.0001f;
					sprTemp.scaleHeight = 0.0001f;
					sprTemp.alphaColor = 0.0f;
					mShineList.Add( sprTemp );
				}

		}

		if( mShineList != null ){

			int index = 0;

			foreach( Sprite sprTemp in mShineList ){

				int _time = 0;
				if( ( index % 2 ) == 0 ){
					_time = 3;
				}
				else{
					 _time = 5;
				}

				// Even-indexed sparkles pulse with sin(time*3) and odd ones with sin(time*5).
				// Negative values clamp to 0.0001, so each sparkle vanishes for half its cycle;
				// ShineAlpha controls visibility.
				float _size = Mathf.Sin( Time.time*_time);
				if( _size <= 0.0001f ){
					_size = 0.0001f;
				}

				sprTemp.scaleWidth = _size;
				sprTemp.scaleHeight = _size;

				sprTemp.Disp();
				index++;
			}
	
		}

	}

	// Unit.png
	private void DispUnit()
	{
		// Uses the same stages as DispGetNumber and sits 160 below centre before the lottery, 100
		// below afterwards; after the lottery it starts hidden until Update reveals it.
		if( mStagingState == STAGING_STATAE.STATE_TIME_AFTER_HIT_PHASE 
		 || (mStagingState == STAGING_STATAE.STATE_TIME_AFETR_HIT && mChangePhase ) || mStagingState == STAGING_STATAE.STATE_TIME_BEFORE ){

			if( mSprUnit == null ){

				float w_SizeWidthBg = 178.0f*ratioWidth;
				float h_SizeHeightBg = 76.0f*ratioHeight;
				// レイアウト設定
				float _top = (Screen.width - w_SizeWidthBg)/2.0f;
				float _left = (mStagingState == STAGING_STATAE.STATE_TIME_BEFORE) ? (Screen.height - h_SizeHeightBg)/2.0f + (160.0f*ratioHeight) : (Screen.height - h_SizeHeightBg)/2.0f + (100.0f*ratioHeight) ;

				// 背景生成
				mSprUnit = new Sprite( "Texture/JackPot/jp_coin" );
				mSprUnit.rect = new Rect( _top , _left , w_SizeWidthBg  , h_SizeHeightBg );
				mSprUnit.scaleMode = ScaleMode.StretchToFill;

				if( mStagingState != STAGING_STATAE.STATE_TIME_BEFORE ){ 
					mSprUnit.alphaColor = 0.0f;
				}
			}

			if( mSprUnit != null ){
				mSprUnit.Disp();
			}
		}
		else{
			mSprUnit = null;
		}

	}

	//! 白フェードテクスチャ
	private void DispWhiteOut()
	{

		// Absent before the lottery; otherwise a full-screen white sprite at alpha 0, which Update
		// and FlashDisply drive.
		if( mStagingState == STAGING_STATAE.STATE_TIME_BEFORE ){
			mSprWhiteOut = null;
			return;
		}

		if( mSprWhiteOut == null ){
			float w_SizeWidthBg = Screen.width;
			float h_SizeHeightBg = Screen.height;
			// レイアウト設定
			float _top = Screen.width/2 - w_SizeWidthBg/2.0f;
			float _left = Screen.height/2 - h_SizeHeightBg/2.0f;

			// 背景生成
			mSprWhiteOut = new Sprite( "Texture/Common/Fade/fadeWhite" );
			mSprWhiteOut.rect = new Rect( _top , _left , w_SizeWidthBg  , h_SizeHeightBg );
			mSprWhiteOut.scaleMode = ScaleMode.StretchToFill;
			mSprWhiteOut.alphaColor = 0.0f;
		}

		if( mSprWhiteOut != null ){
			mSprWhiteOut.Disp();
		}
	}

	private bool NextCallBack( float interval , Timer timer ){

		Global.showLoading = true;
		// Consumes a queued scene name if one is set, clearing it so it applies once; otherwise it
		// goes to MainGame.
		if( String.IsNullOrEmpty(Global.mNextScene)){
	        NextScreen("MainGame", GL_FADE_TYPE.NORMAL, Global.fadeDuration, false);
		}
		else{
			string nextScene = Global.mNextScene;
			Global.mNextScene = String.Empty;
			NextScreen( nextScene, GL_FADE_TYPE.NORMAL, Global.fadeDuration, false);
		}

		return true;
	}

	//! テロップ出力
	private void DispJackPotTime()
	{
		// Hidden after the miss white-out stage and after the white-out peak. Before the lottery
		// the logo rests at its final x; after it, the logo starts off the left edge at
		// -(400+300)*ratioWidth for Update to slide in.
		if( this.mStagingState > STAGING_STATAE.STATE_TIME_AFETR_NOHIT || mChangePhase ){
			this.mJackPotSprList = null;
			this.mJackPotTimeSprList = null;
			return;
		}
	
		if( this.mJackPotSprList == null ){

			this.mJackPotSprList = new List<Sprite>();

			float w_SizeWidthBg = 400.0f*ratioWidth;
			float h_SizeHeightBg = 110.0f*ratioHeight;

			mTelopPosX = ( this.mStagingState == STAGING_STATAE.STATE_TIME_BEFORE ) ? (Screen.width - w_SizeWidthBg)/2.0f - (120.0f*ratioWidth) : 0.0f - (w_SizeWidthBg + (300.0f*ratioWidth));
			// レイアウト設定
			float _left = (Screen.height - h_SizeHeightBg)/2.0f - (300.0f*ratioHeight);

			for( int index = 0; index < 2 ; index++ ){
				Sprite sprTemp = new Sprite( "Texture/JackPot/jp_rogo" ); // jp_rogo
				sprTemp.rect = new Rect( mTelopPosX , _left , w_SizeWidthBg  , h_SizeHeightBg );
				sprTemp.scaleMode = ScaleMode.StretchToFill;
				this.mJackPotSprList.Add( sprTemp );
			}
		}

		if( this.mSprJackPotTime == null ){	// かっこいいテロップ文字 付く
			
			// jp_rogo_02.png
			this.mJackPotTimeSprList = new List<Sprite>();

			float w_SizeWidthBg = 224.0f*ratioWidth;
			float h_SizeHeightBg = 110.0f*ratioHeight;

			// テロップ文字の右から比例して出る
			float _left = mJackPotSprList[0].rect.x + (400.0f*ratioWidth);
			// レイアウト設定
			float _top = (Screen.height - h_SizeHeightBg)/2.0f - (300.0f*ratioHeight);
	
			for( int index = 0; index < 2 ; index++ ){
				Sprite sprTemp = new Sprite( "Texture/JackPot/jp_rogo_02" );
				sprTemp.rect = new Rect(  _left , _top , w_SizeWidthBg  , h_SizeHeightBg );
				sprTemp.scaleMode = ScaleMode.StretchToFill;
				this.mJackPotTimeSprList.Add( sprTemp );
			}
		}
	

		if( this.mJackPotSprList != null ){
			int index = 0;
			foreach( Sprite spr in mJackPotSprList ){
				if( index == mJackPotSprList.Count - 1 ){
					spr.alphaColor = this.mJackPotStartAlphaParam;
					spr.scaleWidth = this.mJackPotStartScaleParam;
					spr.scaleHeight = this.mJackPotStartScaleParam;
				}
				spr.rect = new Rect( mTelopPosX , spr.rect.y , spr.rect.width , spr.rect.height );
				spr.Disp();
				index++;
			}
		}

		if( this.mJackPotTimeSprList != null ){
			int index = 0;
			foreach( Sprite spr in mJackPotTimeSprList ){
				if( index == mJackPotTimeSprList.Count - 1 ){
					spr.alphaColor = this.mJackPotStartAlphaParam;
					spr.scaleWidth = this.mJackPotStartScaleParam;
					spr.scaleHeight = this.mJackPotStartScaleParam;
				}
				// Re-anchored on every draw, so it slides along with the first logo.
				spr.rect = new Rect( mJackPotSprList[0].rect.x + (400.0f*ratioWidth) , spr.rect.y , spr.rect.width , spr.rect.height );
				spr.Disp();
				index++;
			}
		}
		
	}
	
	//! 見事に外れ
	private void DispNoBonusTelop()
	{
		// Drawn only on the miss path after the white-out peak, in stages numbered from the miss
		// white-out upward, starting one height above the top edge.
		if( ( int )this.mStagingState < ( int )STAGING_STATAE.STATE_TIME_AFETR_NOHIT || !mChangePhase ){
			 mSprNoBonusTelop = null;
			return;
		}

		if( mSprNoBonusTelop == null ){

			float w_SizeWidthBg = 500.0f*ratioWidth;
			float h_SizeHeightBg = 110.0f*ratioHeight;
			// レイアウト設定
			float _top = ( Screen.width  - w_SizeWidthBg ) / 2.0f;

			mNoBonusTelopPosY = 0.0f - h_SizeHeightBg;

			mSprNoBonusTelop = new Sprite( "Texture/JackPot/jp_rogo_nobonus" ); // 見事に外れ文字
			mSprNoBonusTelop.rect = new Rect( _top , mNoBonusTelopPosY , w_SizeWidthBg  , h_SizeHeightBg );
			mSprNoBonusTelop.scaleMode = ScaleMode.StretchToFill;
			mSprNoBonusTelop.alphaColor = 0.0f;
		}

		if( mSprNoBonusTelop != null ){
			mSprNoBonusTelop.rect = new Rect( mSprNoBonusTelop.rect.x ,mNoBonusTelopPosY , mSprNoBonusTelop.rect.width , mSprNoBonusTelop.rect.height );
			mSprNoBonusTelop.Disp();
		}

	}

	private void DispLine()
	{
		// The time frame, number list and coin window below exist only before the lottery and are
		// dropped once the stage leaves it.
		if( this.mStagingState != STAGING_STATAE.STATE_TIME_BEFORE ){
			mSprLine = null;
			return;
		}

		if( mSprLine == null ){
			float w_SizeWidthBg = 620.0f*ratioWidth;
			float h_SizeHeightBg = 114.0f*ratioHeight;
			// レイアウト設定
			float _top = (Screen.width - w_SizeWidthBg)/2.0f;
			float _left = (Screen.height - h_SizeHeightBg)/2.0f - (190.0f*ratioHeight);

			// 背景生成
			mSprLine = new Sprite( "Texture/JackPot/jp_time_window" );
			mSprLine.rect = new Rect( _top , _left , w_SizeWidthBg  , h_SizeHeightBg );
			mSprLine.scaleMode = ScaleMode.StretchToFill;
		}

		if( mSprLine != null ){
			mSprLine.Disp();
		}
	}

	private void DispTimeList()
	{
		if( this.mStagingState != STAGING_STATAE.STATE_TIME_BEFORE ){
			mTimeList = null;
			return;
		}

		if( mTimeList == null ){

			mTimeList = new List<Sprite>();

			float w_SizeWidthBg = 42.0f*ratioWidth;
			float h_SizeHeightBg = 70.0f*ratioHeight;

			// レイアウト設定
			float _top = (Screen.width - w_SizeWidthBg)/2.0f;
			float _left = (Screen.height - h_SizeHeightBg)/2.0f - (150.0f*ratioHeight);

			float posX = (-80.0f*ratioWidth);
	
			// Splits the remaining-time text on commas and uses each character to pick a number
			// texture. With ratioWidth 1, "1,05" places "1" at x -59, then "0" at 36 and "5" at
			// 57, with a 95 gap after each group.
			string[] Times = Global.mJackPotRemainingTime.Split(new char[] {','});

			for( int index1 = 0 ; index1 < Times.Length; index1 ++ ){

				for( int index2 = 0 ; index2 < Times[index1].Length ; index2 ++ ){

					// A single-character group is shifted right by half a digit width, whether or
					// not it is the last group.
					if( index1 == Times.Length -1 ){
						// 2桁の時は片桁を二分の１源泉をして ':' 分を追加で稼ぐ 
						if( Times[index1].Length == 1 ){
							posX +=  w_SizeWidthBg / 2.0f;
						}
					}
					else{
						// ':' 分を余分に稼ぐ
						if( Times[index1].Length == 1 ){
							posX +=  w_SizeWidthBg / 2.0f;
						}
					}
				
					// 背景生成
					Sprite sprTemp = new Sprite( "Texture/Common/Number/03_story_no_" +  Times[index1][index2] );
					sprTemp.rect = new Rect( _top + posX , _left , w_SizeWidthBg  , h_SizeHeightBg );
					sprTemp.scaleMode = ScaleMode.StretchToFill;
					mTimeList.Add( sprTemp );

					if( index2 == Times[index1].Length - 1 ){
						posX += ( 95.0f ) *ratioWidth;

					}
					else{	// 1桁の時は片桁を二分の１源泉をして ':' 分を追加で稼ぐ 
						posX +=  w_SizeWidthBg / 2.0f;
					}
				}
			}
		}

		if( mTimeList != null ){
			foreach( Sprite sprTemp in mTimeList ){
				sprTemp.Disp();
			}
		}

	}

	private void DispBeforBonusBg()
	{
		if( mStagingState != STAGING_STATAE.STATE_TIME_BEFORE ){
			mSprBeforBonusBg = null;
			return;
		}

		if( mSprBeforBonusBg == null ){
			float w_SizeWidthBg = 300.0f*ratioWidth;
			float h_SizeHeightBg = 320.0f*ratioHeight;
			// レイアウト設定
			float _top = (Screen.width - w_SizeWidthBg)/2.0f;
			float _left = (Screen.height - h_SizeHeightBg)/2.0f + (70.0f*ratioHeight);

			// 背景生成
			mSprBeforBonusBg = new Sprite( "Texture/JackPot/jp_bnscoin_window" );
			mSprBeforBonusBg.rect = new Rect( _top , _left , w_SizeWidthBg  , h_SizeHeightBg );
			mSprBeforBonusBg.scaleMode = ScaleMode.StretchToFill;
		}

		if( mSprBeforBonusBg != null ){
			mSprBeforBonusBg.Disp();
		}
	}

	//! 契約画面用ウィンドウ	jp_qb_terop_01
	private void DispBeforKyubeWindow()
	{
		// Shown before the lottery only while mBeforWindow is on, which the taps in Update toggle.
		if( this.mStagingState != STAGING_STATAE.STATE_TIME_BEFORE || !mBeforWindow ){
			 mSprBeforKyubeWindow = null;
			return;
		}

		if( mSprBeforKyubeWindow == null ){
			float w_SizeWidthBg = 640.0f*ratioWidth;
			float h_SizeHeightBg = 356.0f*ratioHeight;
			// レイアウト設定
			float _top = (Screen.width - w_SizeWidthBg)/2.0f;
			float _left = (Screen.height - h_SizeHeightBg)/2.0f;

			// 背景生成
			mSprBeforKyubeWindow = new Sprite( "Texture/JackPot/jp_qb_terop_01" );
			mSprBeforKyubeWindow.rect = new Rect( _top , _left , w_SizeWidthBg  , h_SizeHeightBg );
			mSprBeforKyubeWindow.scaleMode = ScaleMode.StretchToFill;
		}

		if( mSprBeforKyubeWindow != null ){
			mSprBeforKyubeWindow.Disp();
		}

	}

	//! 最初の契約画面
	private void DispBeforKyubeWindowFirest()
	{
		// Shown before the lottery only until the first tap sets mFirestBefor. Its arrow is
		// created in the same block, blinks in Update, and is drawn only together with this
		// window.
		if( this.mStagingState != STAGING_STATAE.STATE_TIME_BEFORE || this.mFirestBefor ){
			 mSprBeforKyubeWindowFirest = null;
			return;
		}

		if( mSprBeforKyubeWindowFirest == null ){
			float w_SizeWidthBg =412.0f*ratioWidth;
			float h_SizeHeightBg = 190.0f*ratioHeight;
			// レイアウト設定
			float _top = ( Screen.width - w_SizeWidthBg ) / 2.0f - ( 80.0f * ratioWidth );
			float _left = ( Screen.height - h_SizeHeightBg ) / 2.0f + ( 280.0f * ratioHeight);

			// 背景生成
			mSprBeforKyubeWindowFirest = new Sprite( "Texture/JackPot/jp_qb_terop_00" );	// jp_qb_terop_00
			mSprBeforKyubeWindowFirest.rect = new Rect( _top , _left , w_SizeWidthBg  , h_SizeHeightBg );
			mSprBeforKyubeWindowFirest.scaleMode = ScaleMode.StretchToFill;

			w_SizeWidthBg = 30.0f * ratioWidth;
			h_SizeHeightBg = 30.0f * ratioHeight;
			// レイアウト設定
			_top = ( Screen.width - w_SizeWidthBg ) / 2.0f + ( 30.0f * ratioWidth );
			_left = (Screen.height - h_SizeHeightBg)/2.0f + ( 310.0f * ratioHeight );

			// 背景生成
			mSprBeforKyubeArrow = new Sprite( "Texture/JackPot/jp_btn_next" );	// jp_btn_next
			mSprBeforKyubeArrow.rect = new Rect( _top , _left , w_SizeWidthBg  , h_SizeHeightBg );
			mSprBeforKyubeArrow.scaleMode = ScaleMode.StretchToFill;
			mSprBeforKyubeArrow.alphaColor = 1.0f;
		}

		if( mSprBeforKyubeWindowFirest != null ){
			mSprBeforKyubeWindowFirest.Disp();
			if( mSprBeforKyubeArrow != null ){
				mSprBeforKyubeArrow.Disp();
			}
		}

	}

	//! 累計ログイン回数
	private void DispHitNum()
	{
		// Appears only in the final miss stage and is built once while that stage lasts.
		if( mStagingState != STAGING_STATAE.STATE_TIME_AFTER_NOHIT_PHASE_2 ){
			mHitNumList = null;
			return;
		}

		if( mHitNumList == null ){

			mHitNumList = new List<Sprite>();

			float w_SizeWidthBg = 42.0f*ratioWidth;
			float h_SizeHeightBg = 70.0f*ratioHeight;

			// レイアウト設定
			float _top = (Screen.width - w_SizeWidthBg)/2.0f - ( 20.0f * ratioWidth );
			float _left = (Screen.height - h_SizeHeightBg)/2.0f + ( 280.0f * ratioHeight );

			float posX = ( 0.0f - ( 20.0f * ratioWidth ) );

			// 桁数 
			string _number =  mHitNum.ToString();

			// Digits are placed from the last to the first, each half a width further left. With
			// ratioWidth 1, 123 puts '3' at -20, '2' at -41 and '1' at -62.
			for( int index = _number.Length-1 ; index >= 0 ; index -- ){
				Sprite sprTemp = new Sprite( "Texture/Common/Number/03_story_no_" + _number[index] );
				sprTemp.rect = new Rect( _top + posX , _left , w_SizeWidthBg  , h_SizeHeightBg );
				sprTemp.scaleMode = ScaleMode.StretchToFill;
				mHitNumList.Add( sprTemp );
				posX -= w_SizeWidthBg/2.0f;
			}
		}

		if( mHitNumList != null ){
			foreach( Sprite sprTemp in mHitNumList ){
				sprTemp.Disp();
			}
		}
	}

	//! 累計獲得枚数
	private void DispTotalCoinNumList()
	{
		// Uses the same right-to-left layout as DispHitNum, 40*ratioHeight lower, for the running
		// coin total.
		if( mStagingState != STAGING_STATAE.STATE_TIME_AFTER_NOHIT_PHASE_2 ){
			mTotalCoinNumList = null;
			return;
		}

		if( mTotalCoinNumList == null ){

			mTotalCoinNumList = new List<Sprite>();

			float w_SizeWidthBg = 42.0f*ratioWidth;
			float h_SizeHeightBg = 70.0f*ratioHeight;

			// レイアウト設定
			float _top = (Screen.width - w_SizeWidthBg)/2.0f - ( 20.0f * ratioWidth );
			float _left = (Screen.height - h_SizeHeightBg)/2.0f + ( 320.0f * ratioHeight );

			float posX = 	( 0.0f - ( 20.0f * ratioWidth ) );

			// 桁数 
			string _number =  mTotalJackPotCoin.ToString();

			for( int index = _number.Length-1 ; index >= 0 ; index -- ){
				Sprite sprTemp = new Sprite( "Texture/Common/Number/03_story_no_" + _number[index] );
				sprTemp.rect = new Rect( _top + posX , _left , w_SizeWidthBg  , h_SizeHeightBg );
				sprTemp.scaleMode = ScaleMode.StretchToFill;
				mTotalCoinNumList.Add( sprTemp );
				posX -= w_SizeWidthBg/2.0f;
			}
		}

		if( mTotalCoinNumList != null ){
			foreach( Sprite sprTemp in mTotalCoinNumList ){
				sprTemp.Disp();
			}
		}
	}
}
