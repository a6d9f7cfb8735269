/*
 * Runs a battle mini-game as an overlay on the existing scene. A state machine in Update advances
 * one step per frame, while Disp lazily builds, positions and draws the sprites and buttons that
 * the current state needs. A session fades in, offers five jems, moves the chosen one to the
 * centre, then loops through rounds in which a character fights the stage's witch, with the result
 * rolled from stage and character odds. Callbacks registered on the objects Disp creates switch
 * states, and Update waits on animation flags, sprite alphas and the mWait timer before moving on.
 * Won rewards collect in mBonusGetList and are paid into Global only when the player leaves after
 * a win or clears every stage; SaveBattleModeState and the constructor round-trip progress through
 * SaveManager, and AllInit ends the session with STATE_NONE, which GetEnd reports.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One instance drives one session; the owner keeps calling Update and Disp each frame until GetEnd
/// returns true.
/// </summary>
public class BattleMode
{
	/// <summary>
	/// Both the stage list and the character list are read from this group, so the two lists always
	/// belong to the same set.
	/// </summary>
	private const int DEF_GROUP = 0;
	/// <summary>
	/// Exclusive upper bound for the first character: Random.Range(0, 5) yields ids 0 to 4, so the
	/// opening fighter is always one of the first five list entries, while later fighters come from
	/// the weighted GetCharcterHash over the whole list.
	/// </summary>
	private const int INIT_CHAR_MAX = 5;

	/// <summary>
	/// Declaration order matters: DispStartTelop and DispJemList hide their sprites for any state
	/// greater than STATE_SELECT, so a state inserted before STATE_SELECT would keep the start
	/// screen visible.
	/// </summary>
	private enum BATTLE_MODE_STATE
	{
		STATE_NONE,			// 処理無し
		STATE_START,		// 開始
		STATE_SELECT,		// 選択
		STATE_SCALE,		// 拡大処理
		STATE_MOVE,			// 移動処理
		STATE_BATTLE,		// バトル
		STATE_WIN,			// 勝利
		STATE_ALL_CLERA, 	// 全クリア
		STATE_LOSE,			// 全滅
		STATE_LOSE_END,		// 全滅終了
		STATE_NEXT,			// ウィッチへ
		STATE_RESERVE,		// 待機
		STATE_DROP,			// ドロップへ
		STATE_END,			// 通常処理へ戻す
	}

	/// <summary>
	/// Any value other than TYPE_NONE keeps the confirm dialog on screen and blocks the Continue,
	/// End and transformation buttons and the tap effect.
	/// </summary>
	private enum DIALOG_TYPE
	{
		TYPE_NONE,				// 無し
		TYPE_CONTINUE,			// コンティニュー
		TYPE_CHANGE,			// まどかに変身
		TYPE_SHOP,				// マホウショップへアクセス
	}

	private SoundManager		mSoundManager = null;
	private MainGame 			mMainGame = null;
	private GameObject			mBattleDropObj = null;
	private GameObject			mBlackFadeObj = null;
	private GameObject			mMagicalGile = null;
	private GameObject			mWitch = null;
	private GameObject			mVsObj = null;
	private GameObject			mFadeObj = null;
	private GameObject			mEffectObj = null;
	private GameObject			mLightningObj = null;
	private GameObject			mUserEffect = null;
	private GameObject			mMadokaObj = null;
	private GameObject			mBreakEffect = null;
	private ParticleSystem		mParticle = null;
	private ParticleSystem		mBreakParticle = null;
	private ParticleSystem		mUserParticle = null;
	/// <summary>
	/// Each entry is a Hashtable of strings; this class reads witchPath, winPercentage, getBonus,
	/// getBonusCnt and valRes, indexes it by mNowStage, and treats the last index as the final
	/// stage.
	/// </summary>
	private ArrayList			mBattleStageList   = null;
	/// <summary>
	/// Entries are indexed by position, and "id" values are parsed back into mNowCharId and
	/// compared with Count - 1, so an entry's id has to equal its position; the last entry is the
	/// fighter used after a continue.
	/// </summary>
	private ArrayList			mBattleCharList	   = null;
	/// <summary>
	/// Rewards won so far in this session, each with "type" and "val" strings; nothing reaches
	/// Global until LiquidationBonus, and SaveBattleModeState writes them out as typeN/valN.
	/// </summary>
	private List<Hashtable>		mBonusGetList	   = null;
	/// <summary>
	/// mCharHash is the fighter of the current round; mNextCharHash is the preview shown for the
	/// following round and becomes mCharHash in STATE_NEXT.
	/// </summary>
	private Hashtable			mCharHash		   = null;
	private Hashtable			mNextCharHash	   = null;
	private BATTLE_MODE_STATE 	mBattleModeState   = BATTLE_MODE_STATE.STATE_NONE;
	private DIALOG_TYPE			mDialogType		   = DIALOG_TYPE.TYPE_NONE;
	/// <summary>
	/// Starts at 1 and falls to 0 during STATE_LOSE; the round number and next-round previews take
	/// this as their alpha, so they fade out on a loss. A continue sets it back to 1.
	/// </summary>
	private float				mLoseAlpha		   = 1.0f;
	/// <summary>
	/// Screen scale factors; every layout size in this class is a design-size pixel value
	/// multiplied by one of these.
	/// </summary>
	private float				mRatioWidth		   = 0.0f;
	private float				mRatioHeight	   = 0.0f;
	/// <summary>
	/// Index into mBattleStageList; only NextCallBack increments it, and the round number drawn is
	/// this plus one.
	/// </summary>
	private int					mNowStage		   = 0;
	/// <summary>
	/// Amount won in the current round, waiting to be added to the on-screen counters;
	/// NecessaryInit and AllInit zero it.
	/// </summary>
	private int					mTotalCoin		   = 0;
	private int					mTotalMagic		   = 0;
	private int					mNowCharId		   = 0;
	/// <summary>
	/// Fade-in level of the start screen, shared by both start telops and all five jems; the black
	/// overlay follows at 90 percent of it.
	/// </summary>
	private float				mJemAlpha		   = 0.0f;
	private float				mBlackFadeAlpha	   = 0.0f;
	/// <summary>
	/// Phase angle passed to Mathf.Sin for the white flash, used by both the STATE_MOVE flash and
	/// WhiteProduction.
	/// </summary>
	private float				mWhiteAlpha		   = 0.0f;
	/// <summary>
	/// Seconds counted down with Time.deltaTime; several states set it before leaving and test it
	/// before their next step.
	/// </summary>
	private float				mWait			   = 0.0f;
	/// <summary>
	/// Current X of the Next and Drop buttons; Update slides these and DispResltButton copies them
	/// into the button rects every frame.
	/// </summary>
	private float				mNextBtnPosX	   = 0.0f;
	private float			    mDropBtnPosX	   = 0.0f;
	private float				mBonusTelopPosY	   = 0.0f;
	private float				mNextCharPosX	   = 0.0f;
	private bool				mMoveEnd		   = false;
	private bool				mFadeFlag		   = false;
	private bool				mBattleAnimEnd	   = false;
	private bool				mBattleWin		   = false;
	private bool				mEndProduction	   = false;
	private bool				mTotalBonusBg	   = false;
	private bool				mTotalNumAdd	   = false;
	private bool				mBonusTelopAnimEnd = false;
	private bool				mGetItemBgScaleAnim = false;
	private bool				mBonusTelopScale   = false;
	private bool			    mIsLoseTelopAlpha  = false;
	private bool				mBleakDisp		   = false;
	private bool				mMadokaChange	   = false;
	private bool				mReturnSave		   = false;
	private bool				mNextCharPosEnd	   = false;
	/// <summary>
	/// Becomes true once a battle has started; on restore, true rebuilds the fight scene and false
	/// restarts from the jem choice.
	/// </summary>
	private bool				mThereafterOrPrevious = false;	//　アニメーションあり
	private bool				mBattleAfter	   = false;
	private bool				mWinOrLose		   = false;		// 勝利ならtrue
	/// <summary>
	/// Starting values for the on-screen counters when they are first built; each win adds that
	/// round's totals so a restored session shows the same figures.
	/// </summary>
	private int					mCoinSave		   = 0;
	private int					mMagicSave 	 	   = 0;
	/// <summary>
	/// Resource path of the reward telop sprite, taken from the stage's valRes when a round is won.
	/// </summary>
	private string				mPathGetType	   = string.Empty;
	private List<Sprite>		mJemList		   = null;
	private List<Sprite>		mRareList		   = null;
	private List<Sprite>		mNextRareList	   = null;
	private Sprite				mSprJem			   = null;
	private Sprite				mSprStartTelop	   = null;
	private Sprite				mSprStartTelop2	   = null;
	private Sprite				mSprWhiteOut	   = null;
	private Sprite				mSprLoseTelop	   = null;
	private Sprite				mSprTotalCoinBg	   = null;
	private Sprite				mSprTotalMpBg	   = null;
	private Sprite				mSprBonusTelop	   = null;
	private Sprite				mSprBund		   = null;
	private Sprite				mSprWinText		   = null;
	private Sprite				mSprRaund		   = null;
	private Sprite				mSprRaundNum	   = null;
	private Sprite				mSprWitchWinTelop  = null;
	private Sprite				mSprWinBonusTelop  = null;
	private Sprite				mSprMadokaChange   = null;
	private Sprite				mSprNextBattleTelop= null;
	private Sprite				mSprNextBonusTelop = null;
	private Sprite				mSprNextCharTelop  = null;
	private Sprite				mSprKyube		   = null;
	private Sprite				mSprKyubeWindow	   = null;
	private Sprite				mSprPerfect		   = null;
	private CustomButton		mNextButton		   = null;
	private CustomButton		mDropButton		   = null;
	private CustomButton		mContinueButton	   = null;
	private CustomButton		mEndButton		   = null;
	private CustomButton 		mMadokaButton	   = null;
	private BattleDropTotalNumber	mCoinTotal	   = null;
	private BattleDropTotalNumber	mMagicTotal	   = null;
	private ConfirmMenu			mBattleModeConfirmMenu = null;
	private string				mCofirmMessage	   = string.Empty;
	private bool				_isPlaySound	   = false;			// サウンド再生フラグ.
	/// <summary>
	/// Static so other code can trigger the flash and the spark particle through SetWhiteProduction
	/// and SetParticle without a reference; the next Update of an instance consumes them.
	/// </summary>
	private static float 		mAddAlpha 		= 0;
	private static bool			mPlayParticle 	= false;
	/// <summary>
	/// Target position for the chosen jem, computed in JemSelect; mJemPos is its current position,
	/// moved in STATE_MOVE and drawn by DispReslteJem.
	/// </summary>
	private Vector2				mCenterPos		   = Vector2.zero;
	private Vector2				mJemPos			   = Vector2.zero;

	//---------------------------------.
	// コンストラクタ.
	///--------------------------------.
	public BattleMode()
	{
		// 帰還ボタンを封印する
		Global.mIsPlayNervousbreakdown = true;

		// Ratios are read once here, so later layout math keeps the screen size the session
		// started with.
		mRatioWidth = Global.GetWidthOfScreenRatio(true);
		mRatioHeight = Global.GetHeightOfScreenRatio(true);

		// The scene must contain objects named "Main Camera" and "Sound Manager" carrying these
		// components; otherwise these lines throw before any state is set.
		mMainGame = (MainGame)GameObject.Find("Main Camera").gameObject.GetComponent("MainGame");
		mSoundManager = (SoundManager)GameObject.Find("Sound Manager").gameObject.GetComponent("SoundManager");

		mBattleStageList = BattleModeStageInfo.GetInfoFromGroup(DEF_GROUP);
		mBattleCharList	 = BattleModeCharInfo.GetInfoFromGroup (DEF_GROUP);

		// Every object this class instantiates is parented under this scene object, so
		// "BattleDrop" has to exist as well.
		mBattleDropObj = GameObject.Find("BattleDrop").gameObject;

		// Dark backdrop created fully transparent; STATE_START raises its alpha together with the
		// jems and STATE_END fades it out and destroys it.
		GameObject objResource = (GameObject)Resources.Load("Prefabs/BattleDrop/BattleDrop_Black");
		mBlackFadeObj = (GameObject)GameObject.Instantiate(objResource, new Vector3(0.0f, 0.0f, 0.0f), objResource.transform.rotation);
		mBlackFadeObj.transform.parent = mBattleDropObj.transform;
		mBlackFadeObj.transform.localPosition = new Vector3(0.0f, - 1.223117f, 0.5f);
		mBlackFadeObj.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);

		// The burst effect is prepared stopped and inactive; only STATE_LOSE_END shows and plays
		// it, and AllInit destroys it.
		objResource = Resources.Load("Effect/Explosion2") as GameObject;
		mBreakEffect = GameObject.Instantiate(objResource) as GameObject;
		mBreakEffect.transform.parent = mBattleDropObj.transform;
		mBreakEffect.transform.localPosition = Vector3.zero;
		mBreakParticle = mBreakEffect.GetComponent<ParticleSystem>();
		mBreakParticle.Stop();
		mBreakEffect.SetActive(false);

		// No saved state means a fresh start; otherwise every value is a string written by
		// SaveBattleModeState and parsed back here, so key names in both places must match.
		Hashtable saveHash = SaveManager.GetBattleDropState ();
		if (saveHash == null) {
			mBattleModeState = BATTLE_MODE_STATE.STATE_START;
		} else {
			mThereafterOrPrevious 	= bool.Parse((string)saveHash["ThereafterOrPrevious"]);
			mBattleAfter 	 		= bool.Parse((string)saveHash["BattleAfter"]);
			mWinOrLose 		 		= bool.Parse((string)saveHash["WinOrLose"]);
			mCoinSave		 		= int.Parse((string)saveHash["CoinSave"]);
			mMagicSave		 		= int.Parse((string)saveHash["MagicSave"]);

			int charId		 		= int.Parse((string)saveHash["CharId"]);
			int nextCharId	 		= int.Parse((string)saveHash["NextCharId"]);
			// Rebuilding the reward list restores rewards won before the save, so they are still
			// paid when the session ends.
			int bonusListSize		= int.Parse((string)saveHash["bonusListSize"]);

			mNowStage 				= int.Parse((string)saveHash["NowStage"]);
			mPathGetType			= (string)saveHash["PathGetType"];
			mMadokaChange			= bool.Parse((string)saveHash["MadokaChange"]);

			if(bonusListSize > 0)
			{
				for(int i = 0; i < bonusListSize; i++)
				{
					Hashtable hash = new Hashtable();
					hash["type"] = (string)saveHash["type" + i];
					hash["val"] = (string)saveHash["val" + i];

					SetBonus(hash);
				}
			}

			// Restoring a started battle: the saved ids are used directly as list indexes, then
			// ElementCreate rebuilds the fight objects before any of them is animated below.
			if (mThereafterOrPrevious) {
				mCharHash = mBattleCharList[charId] as Hashtable;
				mNextCharHash = mBattleCharList[nextCharId] as Hashtable;
				mNowCharId = charId;

				ElementCreate();

				// Known result: each animation is started and then jumped to its clip length, so
				// the scene shows the final pose without replaying the fight.
				if (mBattleAfter) {
					if(mWinOrLose) {
						mBattleModeState = BATTLE_MODE_STATE.STATE_WIN;
						// Marks the counters as already holding this round's amount (they start
						// from the saved totals), so NextStageOrDrop does not add it again and
						// STATE_NEXT and STATE_DROP can proceed.
						mTotalNumAdd = true;
						// Restoring a transformed win swaps the alternate object in now;
						// mReturnSave tells NextCallBack and DropCallBack that the swap has
						// already been done.
						if(mMadokaChange) {
							mReturnSave = true;
							if(mMagicalGile != null) {
								GameObject.Destroy(mMagicalGile);
							}
							mMagicalGile = null;
							mMadokaObj.SetActive(true);
							mMagicalGile = mMadokaObj;
						}
						mMagicalGile.animation.Play("MagicalGileWin");
						mWitch.animation.Play("WitchLose");
						mFadeObj.animation.Play("FadeBattleAnim");
						mLightningObj.animation.Play("Lightning_Battle");
						mVsObj.animation.Play("VS_BattleEnd");
						mMagicalGile.animation["MagicalGileWin"].time = mMagicalGile.animation["MagicalGileWin"].clip.length;
						mWitch.animation["WitchLose"].time = mWitch.animation["WitchLose"].clip.length;
						mFadeObj.animation["FadeBattleAnim"].time = mFadeObj.animation["FadeBattleAnim"].clip.length;
						mLightningObj.animation["Lightning_Battle"].time = mLightningObj.animation["Lightning_Battle"].clip.length;
						mVsObj.animation["VS_BattleEnd"].time = mVsObj.animation["VS_BattleEnd"].clip.length;
					} else {
						mBattleModeState = BATTLE_MODE_STATE.STATE_LOSE;
						mMagicalGile.animation.Play("MagicalGileLose");
						mWitch.animation.Play("WitchWin");
						mFadeObj.animation.Play("FadeBattleAnim");
						mLightningObj.animation.Play("Lightning_Battle");
						mVsObj.animation.Play("VS_BattleEnd");
						mMagicalGile.animation["MagicalGileLose"].time = mMagicalGile.animation["MagicalGileLose"].clip.length;
						mWitch.animation["WitchWin"].time = mWitch.animation["WitchWin"].clip.length;
						mFadeObj.animation["FadeBattleAnim"].time = mFadeObj.animation["FadeBattleAnim"].clip.length;
						mLightningObj.animation["Lightning_Battle"].time = mLightningObj.animation["Lightning_Battle"].clip.length;
						mVsObj.animation["VS_BattleEnd"].time = mVsObj.animation["VS_BattleEnd"].clip.length;
					}
				} else {
					// No result was saved, so the fight restarts from its intro animations and the
					// outcome is rolled again.
					mBattleModeState = BATTLE_MODE_STATE.STATE_BATTLE;
				}
				// A restored session skips the white flash that normally sets this flag, so it is
				// set here to show the counters and round display at once.
				mTotalBonusBg = true;
				// The overlay stays transparent on restore; mBlackFadeAlpha is also still 0, so
				// STATE_END skips its fade and goes straight to cleanup.
				mBlackFadeObj.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
			} else {
				mBattleModeState = BATTLE_MODE_STATE.STATE_START;
			}
		}
		// Runs on every construction and is paired with ItemTimerResumption in AllInit, so timed
		// items do not count down during the battle.
		ItemTimerStop ();
	}
	//---------------------------------.
	// 更新処理.
	///--------------------------------.
	public void Update()
	{
		// All per-frame steps are scaled by Global.frameRateOffset, so the frame counts given
		// below assume an offset of 1.
		switch (mBattleModeState) {
		case BATTLE_MODE_STATE.STATE_START:
			// Alpha rises 0.1 per frame, reaching 1 after about 10 frames, then the jems become
			// selectable.
			if(mJemAlpha < 1.0f) {
				mJemAlpha += 0.1f * Global.frameRateOffset;
			} else {
				mJemAlpha = 1.0f;
				mBattleModeState = BATTLE_MODE_STATE.STATE_SELECT;
			}
			mBlackFadeAlpha = mJemAlpha * 0.9f; 
			mBlackFadeObj.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, mBlackFadeAlpha);
			break;
		// Nothing happens here; JemSelect, called when a jem is tapped, moves the state on.
		case BATTLE_MODE_STATE.STATE_SELECT:
			break;
		case BATTLE_MODE_STATE.STATE_SCALE:
			// The chosen jem grows 0.1 per frame on both axes until both reach 2, then snaps to
			// exactly 2.
			if(mSprJem.scaleWidth < 2.0f || mSprJem.scaleHeight < 2.0f) {
				mSprJem.scaleWidth += 0.1f * Global.frameRateOffset;
				mSprJem.scaleHeight += 0.1f * Global.frameRateOffset;
			}else {
				mSprJem.scaleWidth = 2.0f;
				mSprJem.scaleHeight = 2.0f;
				mBattleModeState = BATTLE_MODE_STATE.STATE_MOVE;
			}
			break;
		case BATTLE_MODE_STATE.STATE_MOVE:
			// JemSelect sets a one-second pause; returning early also skips PlayUserEffect and
			// WhiteProduction for those frames.
			if(mWait > 0f) {
				mWait -= Time.deltaTime;
				return;
			}

			// Moves a fixed step toward the centre along the angle from Atan2: with the target
			// straight to the right the angle is 0, so X grows by 4·mRatioWidth per frame and Y by
			// 0.
			if(!mMoveEnd) {	
				Vector2 Dist = Vector2.zero;
				Dist.x = mCenterPos.x - mSprJem.rect.x;
				Dist.y = mCenterPos.y - mSprJem.rect.y;
				float degree = Mathf.Atan2(Dist.y, Dist.x);
				Dist.x = Mathf.Cos(degree) * ( 4.0f * mRatioWidth);
				Dist.y = Mathf.Sin(degree) * ( 4.0f * mRatioHeight);
				mJemPos.x += Dist.x * Global.frameRateOffset;
				mJemPos.y += Dist.y * Global.frameRateOffset;
			}
			// Arrival means being within 10 px on both axes. The flash then runs as 2·sin(phase)
			// with phase rising 0.05 per frame: it passes 1 near phase 0.52, which hides the jem
			// and shows the counters, and drops back to 0 near phase π, about 63 frames in, when
			// the fight objects are built.
			if(Mathf.Abs(mCenterPos.y - mJemPos.y) <= 10f * Global.frameRateOffset &&
				Mathf.Abs(mCenterPos.x - mJemPos.x) <= 10f * Global.frameRateOffset) {
				mMoveEnd = true;
				mWhiteAlpha += 0.05f * Global.frameRateOffset;
				mSprWhiteOut.alphaColor = Mathf.Sin(mWhiteAlpha) * 2.0f;
				if(mSprWhiteOut.alphaColor >= 1.0f) {
					mFadeFlag = true;
					mTotalBonusBg = true;
				}
				if(mFadeFlag && mSprWhiteOut.alphaColor <= 0f) {
					mSprWhiteOut.alphaColor = 0f;
					mWhiteAlpha = 0f;
					mFadeFlag = false;
					ElementCreate();
					mBattleModeState =BATTLE_MODE_STATE.STATE_BATTLE;

				}
			}
			break;
		case BATTLE_MODE_STATE.STATE_BATTLE:
			// Cleared every battle frame, so the win or lose voice later plays once per round.
			_isPlaySound = false;
			if(!mBattleAnimEnd) {
				mThereafterOrPrevious = true; // アニメーション再生中のセーブのための処理
				// First phase: waits for the intro clips started by ElementCreate, then fades in
				// the win telop 0.05 per frame; the reward telop, transformation window, button
				// and rare icons copy its alpha.
				if(!mMagicalGile.animation.IsPlaying("MagicalGile") &&
				   !mWitch.animation.IsPlaying("Witch") &&
				   !mVsObj.animation.IsPlaying("VS_Anim")) {
					// Returns true only once the telop has reached 1, so this block runs on one
					// frame: the fight clips start there.
					if(AlphaAnim(mSprWitchWinTelop, 1.0f, 0.05f, true)) {
						mMagicalGile.animation.Play("BattleMagicalGile");
						mWitch.animation.Play("BattleWitch");
						mFadeObj.animation.Play("FadeBattleAnim");
						mLightningObj.animation.Play("Lightning_Battle");
						mBattleAnimEnd = true;
						// The outcome is rolled once here, when the fight animation starts; a
						// transformation bought before or during the fight forces a win.
						mBattleWin = mMadokaChange || IsWin();
					}
					NullChackSetAlpha(mSprWinBonusTelop, mSprWitchWinTelop);
					NullChackSetAlpha(mSprMadokaChange, mSprWitchWinTelop);
					NullChackSetAlpha(mMadokaButton, mSprWitchWinTelop);
					if(mRareList != null) {
						foreach(Sprite rSpr in mRareList) {
							rSpr.alphaColor = mSprWitchWinTelop.alphaColor;
						}
					}
				}
			} else {
				// When a transformation is active, its window fades out 0.03 per frame while
				// drifting up 3 px per frame, and the sprite and button references are dropped
				// once it is transparent.
				if(mMadokaChange) {
					if(AlphaAnim(mSprMadokaChange, 0f, -0.03f, false)) {
						mSprMadokaChange = null;
						mMadokaButton = null;
					}
					if(mSprMadokaChange != null) {
						float posY = mSprMadokaChange.rect.y - 3.0f * Global.frameRateOffset;
						mSprMadokaChange.rect = new Rect(mSprMadokaChange.rect.x, posY,
							mSprMadokaChange.rect.width, mSprMadokaChange.rect.height);
					}
				}

				// A clip whose speed MadokaCallBack set to 0 still counts as playing, so this
				// branch waits for as long as the confirm dialog stays open.
				if(!mMagicalGile.animation.IsPlaying("BattleMagicalGile") &&
				   !mWitch.animation.IsPlaying("BattleWitch") &&
				   !mFadeObj.animation.IsPlaying("FadeBattleAnim")) {
					// mEndProduction, set by SetBattleReslt, makes the result clips start only
					// once even though this branch runs every frame until they finish.
					if(!mEndProduction) {
						if(mBattleWin) {
							// Range(0, 2) gives 0 or 1 and picks one of two win clips; the last
							// listed character always gets clip 0.
							int type = UnityEngine.Random.Range(0, 2);
							if(mNowCharId == mBattleCharList.Count - 1) {
								type = 0;
							}
							if(mMadokaChange) {
								SetBattleReslt("MagicalMadokaChangeAnim", "WitchMadokaChangeAnim");
								mMadokaObj.SetActive(true);
							} else {
								if(type == 0) {
									SetBattleReslt("MagicalGileWin", "WitchLose");
								} else {
									SetBattleReslt("ResurrectionMagical", "ResurrectionWitch");
								}
							}
						} else {
							SetBattleReslt("MagicalGileLose", "WitchWin");
						}
						mVsObj.animation.Play("VS_BattleEnd");
					}
					// The return happens only while all three clips play, so the code goes on as
					// soon as any one of them stops.
					if(mMagicalGile != null && mWitch != null && mFadeObj != null && 
					   mMagicalGile.animation.isPlaying && mWitch.animation.isPlaying && mFadeObj.animation.isPlaying) {
						return;
					}
					
					Hashtable stageHash = null;
					Hashtable bonusHash = null;
					// The reward is recorded and added to the round totals. For example, getBonus
					// "coin" with getBonusCnt "30" adds 30 to mTotalCoin and then to mCoinSave;
					// any kind other than "coin" goes to the magic total here.
					if(mBattleWin) {
						bonusHash 	 = new Hashtable();
						stageHash	 = mBattleStageList[mNowStage] as Hashtable;
						bonusHash["type"] = (string)stageHash["getBonus"];
						bonusHash["val"]  = (string)stageHash["getBonusCnt"];

						string bonusKind  = (string)stageHash["getBonus"];
						int bonusCnt	  = int.Parse((string)stageHash["getBonusCnt"]);

						SetBonus(bonusHash);
						mPathGetType	  = (string)stageHash["valRes"];

						if(bonusKind.Equals("coin")) {
							mTotalCoin 	 += bonusCnt;
						} else {
							mTotalMagic  += bonusCnt;
						}

						mCoinSave 		 += mTotalCoin;
						mMagicSave 		 += mTotalMagic;

						// These two flags are what SaveBattleModeState stores so a restore can
						// jump to the end pose.
						mBattleAfter	  = true;
						mWinOrLose		  = true;

						// The final stage waits 6.5 seconds in STATE_ALL_CLERA before its telop
						// fades; other stages wait 2 seconds in STATE_WIN before the reward telop
						// moves.
						mWait = 2f;
						if(mNowStage == mBattleStageList.Count - 1) {
							mWait = 6.5f;
							mBattleModeState = BATTLE_MODE_STATE.STATE_ALL_CLERA;
						} else {
							mBattleModeState = BATTLE_MODE_STATE.STATE_WIN;
						}
					} else {
						mWait = 2f;
						mBattleAfter	  = true;
						mWinOrLose		  = false;
						mBattleModeState = BATTLE_MODE_STATE.STATE_LOSE;
					}
				}
			}
			break;
		case BATTLE_MODE_STATE.STATE_WIN:
			// Everything waits for the fighter's result clip. The reward telop, created at scale
			// 0.001 by DispBonusTelop, then grows 0.1 per frame to 1, and the voice is chosen once
			// by the character's "name", with unmatched names sharing one line.
			if(!mMagicalGile.animation.isPlaying) {
				if(mSprBonusTelop != null && !mBonusTelopScale) {
					if(mSprBonusTelop.scaleWidth < 1.0f && mSprBonusTelop.scaleHeight < 1.0f) {
						mSprBonusTelop.scaleWidth += 0.1f * Global.frameRateOffset;
						mSprBonusTelop.scaleHeight += 0.1f * Global.frameRateOffset;
					} else {
						mSprBonusTelop.scaleWidth = 1.0f;
						mSprBonusTelop.scaleHeight = 1.0f;
						mBonusTelopScale = true;
					}
					// ボイス再生
					if(!_isPlaySound) {
						string chara = (string)(mCharHash["name"]);
						if (chara.Equals("madoka1")) {
							VoiceMan.GetInstance().PlaySound(VoiceData.Situation.BattleModeWinMadoka, true);
						} else if (chara.Equals("madoka2")) {
							VoiceMan.GetInstance().PlaySound(VoiceData.Situation.BattleModeWinMadoka2, true);
						} else if (chara.Equals("sayaka")) {
							VoiceMan.GetInstance().PlaySound(VoiceData.Situation.BattleModeWinSayaka, true);
						} else if (chara.Equals("mami")) {
							VoiceMan.GetInstance().PlaySound(VoiceData.Situation.BattleModeWinMami, true);
						} else if (chara.Equals("kyoko")) {
							VoiceMan.GetInstance().PlaySound(VoiceData.Situation.BattleModeWinKyoko, true);
						} else if (chara.Equals("homura1")) {
							VoiceMan.GetInstance().PlaySound(VoiceData.Situation.BattleModeWinHomura, true);
						} else if (chara.Equals("homura2")) {
							VoiceMan.GetInstance().PlaySound(VoiceData.Situation.BattleModeWinHomura2, true);
						} else {
							VoiceMan.GetInstance().PlaySound(VoiceData.Situation.BattleModeWinMadoka2, true);
						}
						_isPlaySound = true;
					}
				}
				AlphaAnim(mSprBund, 1.0f, 0.1f, true);
				NullChackSetAlpha (mSprWinText, mSprBund);

				// Next starts at Screen.width and moves left 100·ratio per frame until 150·ratio
				// right of centre; Drop mirrors it from off the left edge. With a 640 px screen,
				// ratio 1 and width 260, Next stops at 320 - 130 + 150 = 340, which takes 3 frames
				// from 640.
				if(mNextBtnPosX > Screen.width / 2 - mNextButton.rect.width / 2f + 150f * mRatioWidth) {
					mNextBtnPosX -= 100f * mRatioWidth * Global.frameRateOffset;
				}
				if(mNextBtnPosX <= Screen.width / 2 - mNextButton.rect.width / 2f + 150f * mRatioWidth) {
					mNextBtnPosX = Screen.width / 2 - mNextButton.rect.width / 2f + 150f * mRatioWidth;
				}
				if(mDropBtnPosX < Screen.width / 2 - mDropButton.rect.width / 2f - 150f * mRatioWidth) {
					mDropBtnPosX += 100f * mRatioWidth * Global.frameRateOffset;
				}
				if(mDropBtnPosX >= Screen.width / 2 - mDropButton.rect.width / 2f - 150f * mRatioWidth) {
					mDropBtnPosX = Screen.width / 2 - mDropButton.rect.width / 2f - 150f * mRatioWidth;
				}

				// After the telop reaches full size and mWait runs out, NextStageOrDrop runs every
				// frame while the player has not yet chosen Next or Drop.
				if(mBonusTelopScale) {
					if(mWait > 0f) {
						mWait -= Time.deltaTime;
					} else {
						NextStageOrDrop();
					}
				}
			}
			break;
		case BATTLE_MODE_STATE.STATE_ALL_CLERA:
			// mSprPerfect exists only after DispPerfectTelop has run once, so the first frame in
			// this state does nothing.
			if(mSprPerfect != null && !mMagicalGile.animation.isPlaying) {
				// ボイス再生
				if(!_isPlaySound) {
					VoiceMan.GetInstance().PlaySound(VoiceData.Situation.BattleModePerfect, true);
					_isPlaySound = true;
				}
				if(mSprBonusTelop != null && !mBonusTelopScale) {
					if(mSprBonusTelop.scaleWidth < 1.0f && mSprBonusTelop.scaleHeight < 1.0f) {
						mSprBonusTelop.scaleWidth += 0.1f * Global.frameRateOffset;
						mSprBonusTelop.scaleHeight += 0.1f * Global.frameRateOffset;
					} else {
						mSprBonusTelop.scaleWidth = 1.0f;
						mSprBonusTelop.scaleHeight = 1.0f;
						mBonusTelopScale = true;
					}
				}
				// Round totals are added to the counters in one step and zeroed, so this block
				// runs once; with a transformation the original fighter object is destroyed and
				// the alternate one takes its place for the exit clip.
				if(mTotalCoin > 0 || mTotalMagic > 0) {
					mCoinTotal.number += mTotalCoin;
					mMagicTotal.number += mTotalMagic;
					mTotalCoin = 0;
					mTotalMagic = 0;
					mSoundManager.PlayOneShotForSE(SE_PTN_TYPE.ITEM_GET);
					if(mMadokaChange) {
						if(mMagicalGile != null) {
							GameObject.Destroy(mMagicalGile);
						}
						mMagicalGile = null;
						mMagicalGile = mMadokaObj;
					}
				}
				if(mSprTotalCoinBg != null && mSprTotalMpBg != null) {
					if(mSprTotalCoinBg.scaleWidth < 1.5f) {
						mSprTotalCoinBg.scaleWidth += 0.05f * Global.frameRateOffset;
						mSprTotalCoinBg.scaleHeight = mSprTotalCoinBg.scaleWidth;

						mSprTotalMpBg.scaleWidth = mSprTotalCoinBg.scaleWidth;
						mSprTotalMpBg.scaleHeight = mSprTotalCoinBg.scaleHeight;
					}
				}
				AlphaAnim(mSprBund, 1.0f, 0.1f, true);
				NullChackSetAlpha(mSprWinText, mSprBund);
				// The perfect telop grows to 1, then the 6.5-second wait runs, then it fades 0.05
				// per frame with the counters following; once transparent, the exit clip plays,
				// rewards are paid and the session moves to STATE_END.
				if(mSprPerfect.scaleWidth < 1.0f) {
					mSprPerfect.scaleWidth += 0.1f * Global.frameRateOffset;
					mSprPerfect.scaleHeight = mSprPerfect.scaleWidth;
				} else if(mWait > 0f) {
					mWait -= Time.deltaTime;
				} else {
					if(AlphaAnim(mSprPerfect, 0f, -0.05f, false)) {
						mMagicalGile.animation.Play("BattleMagicalNext");
						LiquidationBonus();
						mBattleModeState = BATTLE_MODE_STATE.STATE_END;
					}
					NullChackSetAlpha (mSprTotalCoinBg, mSprPerfect);
					NullChackSetAlpha (mSprTotalMpBg, mSprPerfect);
					NullChackSetAlpha (mCoinTotal, mSprPerfect);
					NullChackSetAlpha (mMagicTotal, mSprPerfect);
				}
			}
			break;
		case BATTLE_MODE_STATE.STATE_LOSE:
			// After both result clips stop, the failure telop fades in and the buttons and window
			// follow its alpha, while mLoseAlpha falls to 0 over about 20 frames. The state then
			// waits for ContinueCallBack or EndCallBack.
			if(!mMagicalGile.animation.isPlaying && !mWitch.animation.isPlaying) {
				if(mSprLoseTelop != null) {
					AlphaAnim(mSprLoseTelop, 1.0f, 0.05f, true);
					NullChackSetAlpha (mContinueButton, mSprLoseTelop);
					NullChackSetAlpha (mEndButton, mSprLoseTelop);
					NullChackSetAlpha (mSprKyubeWindow, mSprLoseTelop);
					NullChackSetAlpha (mSprKyube, mSprLoseTelop);
					if(mLoseAlpha > 0f) {
						mLoseAlpha -= 0.05f * Global.frameRateOffset;
					} else {
						mLoseAlpha = 0f;
					}
					// ボイス再生
					if(!_isPlaySound) {
						VoiceMan.GetInstance().PlaySound(VoiceData.Situation.BattleModeLost, true);
						_isPlaySound = true;
					}
				}
			}
			break;
		case BATTLE_MODE_STATE.STATE_LOSE_END:
			// First phase: the burst plays once at a screen point 300·ratio pixels from the
			// centre, then the counters and their backgrounds grow to 2 and fade to 0 together.
			// isBase and isMpBase are recomputed each frame, so the phase ends on the first frame
			// when growth, fade and particle are all done.
			if(!mIsLoseTelopAlpha) {
				if(mCoinTotal != null && mMagicTotal != null) {
					bool isBase = false;
					bool isMpBase = false;
					if(!mBleakDisp) {
						float x = Screen.width / 2 ;
						float y = Screen.height / 2  - 300f * mRatioHeight;
						mBreakEffect.SetActive(true);
						mBreakEffect.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(x, y, 10.0f));
						mBreakParticle.Play();
						mSoundManager.PlayOneShotForSE(SE_PTN_TYPE.WITCH_DEAD);
						mBleakDisp = true;
					}
					if(mCoinTotal.scaleWidth < 2.0f) {
						mCoinTotal.scaleWidth += 0.05f * Global.frameRateOffset;
						mCoinTotal.scaleHeight += 0.05f * Global.frameRateOffset;
					} else {
						mCoinTotal.scaleWidth = 2.0f;
						mCoinTotal.scaleHeight = 2.0f;
						isBase = true;
					}
					if(AlphaAnim(mCoinTotal, 0f, -0.05f, false)) {
						isMpBase = true;
					}
					mMagicTotal.scaleWidth = mCoinTotal.scaleWidth;
					mMagicTotal.scaleHeight = mCoinTotal.scaleHeight;
					NullChackSetAlpha(mMagicTotal, mCoinTotal);
					mSprTotalCoinBg.scaleWidth = mCoinTotal.scaleWidth;
					mSprTotalCoinBg.scaleHeight = mCoinTotal.scaleHeight;
					NullChackSetAlpha(mSprTotalCoinBg, mCoinTotal);
					mSprTotalMpBg.scaleWidth = mCoinTotal.scaleWidth;
					mSprTotalMpBg.scaleHeight = mCoinTotal.scaleHeight;
					NullChackSetAlpha(mSprTotalMpBg, mCoinTotal);

					if(isBase && isMpBase && !mBreakParticle.isPlaying) {
						mIsLoseTelopAlpha = true;
					}
				}
			} else if(AlphaAnim(mCoinTotal, 0f, -0.05f, false)){
				mSprLoseTelop.alphaColor = 0f;
				mWitch.animation.Play("BattleWitchNext");
				mBattleModeState = BATTLE_MODE_STATE.STATE_END;
			}
			break;
		case BATTLE_MODE_STATE.STATE_NEXT:
			// Keeps the telop and counter animation going until the totals are added, while both
			// buttons slide off the screen.
			NextStageOrDrop();
			if(mNextBtnPosX < Screen.width) {
				mNextBtnPosX += 100f * mRatioWidth * Global.frameRateOffset;
			} else {
				mNextBtnPosX = Screen.width;
			}
			if(mDropBtnPosX > 0f - mDropButton.rect.width) {
				mDropBtnPosX -= 100f * mRatioWidth * Global.frameRateOffset;
			} else {
				mDropBtnPosX = 0f - mDropButton.rect.width;
			}
			// The final-stage test comes first because DispNextChar draws no telop on that stage
			// and leaves mSprNextCharTelop null; otherwise the preview slides left 20 px per frame
			// until fully off screen.
			if(mNowStage == mBattleStageList.Count - 1) {
				mNextCharPosEnd = true;
			} else if(mNextCharPosX >= 0f - mSprNextCharTelop.rect.width) {
				mNextCharPosX -= 20f * Global.frameRateOffset;
			} else {
				mNextCharPosX = 0f - mSprNextCharTelop.rect.width;
				mNextCharPosEnd = true;
			}
			// Needs the exit clip finished, the totals added and the preview off screen. Then the
			// old objects go, per-round flags are reset, the previewed fighter becomes current, a
			// new preview is drawn and the scene is rebuilt.
			if(!mMagicalGile.animation.IsPlaying("BattleMagicalNext") && mTotalNumAdd && mNextCharPosEnd) {
				DestroyObject();
				NecessaryInit();
				mCharHash = mNextCharHash;
				mNextCharHash = GetCharcterHash();
				mNowCharId = int.Parse((string)mCharHash["id"]);
				mSprNextCharTelop = null;
				mSprNextBonusTelop = null;
				mNextRareList = null;
				ElementCreate();
				mBattleModeState = BATTLE_MODE_STATE.STATE_RESERVE;
			}
			break;
		case BATTLE_MODE_STATE.STATE_RESERVE:
			// The new preview telop, recreated at the off-screen X, slides back in 20 px per
			// frame, then the next fight starts.
			if(mNextCharPosX < 0f) {
				mNextCharPosX += 20f * Global.frameRateOffset;
			} else {
				mNextCharPosX = 0f;
				mBattleModeState = BATTLE_MODE_STATE.STATE_BATTLE;
			}
			break;
		case BATTLE_MODE_STATE.STATE_DROP:
			// Same slide-out as STATE_NEXT; once the totals are added, the backgrounds grow to
			// 1.5, the 2-second wait set by DropCallBack runs, and everything fades before payout
			// and STATE_END.
			if(mNextBtnPosX < Screen.width) {
				mNextBtnPosX += 100f * mRatioWidth * Global.frameRateOffset;
			} else {
				mNextBtnPosX = Screen.width;
			}
			if(mDropBtnPosX > 0f - mDropButton.rect.width) {
				mDropBtnPosX -= 100f * mRatioWidth * Global.frameRateOffset;
			} else {
				mDropBtnPosX = 0f - mDropButton.rect.width;
			}
			if(!mTotalNumAdd) {
				NextStageOrDrop();
			} else {
				if(mSprTotalCoinBg != null && mSprTotalMpBg != null) {
					if(mSprTotalCoinBg.scaleWidth < 1.5f) {
						mSprTotalCoinBg.scaleWidth += 0.05f * Global.frameRateOffset;
						mSprTotalCoinBg.scaleHeight = mSprTotalCoinBg.scaleWidth;

						mSprTotalMpBg.scaleWidth = mSprTotalCoinBg.scaleWidth;
						mSprTotalMpBg.scaleHeight = mSprTotalCoinBg.scaleHeight;
					} else {
						if(mWait > 0f) {
							mWait -= Time.deltaTime;
						} else {
							if(AlphaAnim(mSprTotalCoinBg, 0f, -0.05f, false)) {
								// Payout waits for the exit clip too, so the fade may sit at 0 for
								// several frames first.
								if(!mMagicalGile.animation.IsPlaying("BattleMagicalNext")) {
									LiquidationBonus();
									mBattleModeState = BATTLE_MODE_STATE.STATE_END;
								}
							}
							NullChackSetAlpha (mSprTotalMpBg, mSprTotalCoinBg);
							NullChackSetAlpha (mCoinTotal, mSprTotalCoinBg);
							NullChackSetAlpha (mMagicTotal, mSprTotalCoinBg);
						}
					}
				}
			}
			break;
		case BATTLE_MODE_STATE.STATE_END:
			// The overlay fades 0.05 per frame from its current level, then is destroyed; the
			// final cleanup waits until both remaining clips have stopped.
			if(mBlackFadeAlpha > 0f) {
				mBlackFadeAlpha -= 0.05f * Global.frameRateOffset;
				mBlackFadeObj.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, mBlackFadeAlpha);
			} else {
				if(mBlackFadeObj != null) {
					GameObject.Destroy(mBlackFadeObj);
				}
				mBlackFadeObj = null;
				if(!mMagicalGile.animation.isPlaying && !mWitch.animation.isPlaying) {	// 全て終了していたら
					DestroyObject();
					AllInit();
				}
			}
			break;
		default:
			break;
		}
		// Both run every frame whatever the state, so externally triggered flashes and particles
		// still work.
		PlayUserEffect();
		WhiteProduction();
	}

	//---------------------------------.
	// 描画処理.
	///--------------------------------.
	public void Disp()
	{
		// Each helper creates its sprite the first time the state needs it and drops it when the
		// state no longer shows it. Several Update branches act on these sprites, so they only
		// progress after Disp has run at least once in the new state.
		DispStartTelop();
		DispJemList();
		DispReslteJem();
		DispResltButton();
		DispLoseTelop();
		DispTotalBg();
		DispTotalNum();
		DispBonusTelop();
		DispBund();
		DispWinText();
		DispKyube();
		DispContinueButton();
		DispWitchWinTelop();
		DispWinBonusTelop();
		DispMadokaChange();
		DispMadokaButton();
		DispNextChar();
		DispNextBonus();
		DispNextBattle();
		DispRaund();
		DispRaundNum();
		DispRare();
		DispNextRare();
		DispPerfectTelop();
		DispConfirmMenu();
		DispWhiteOut();
	}

	//---------------------------------.
	// 次のステージに進むか、ドロップに戻るかの処理
	///--------------------------------.
	private void NextStageOrDrop()
	{
		// Two phases: the reward telop shrinks toward 0.1 and moves down 20·ratio per frame to
		// Screen.height / 2 minus its height plus 250·ratio; after that, the counter background
		// that received something pops and the totals are added once.
		if(!mBonusTelopAnimEnd) {
			if(mSprBonusTelop != null)
			{
				if(mSprBonusTelop.scaleWidth > 0.1f && mSprBonusTelop.scaleHeight > 0.1f) {
					mSprBonusTelop.scaleWidth -= 0.1f * Global.frameRateOffset;
					mSprBonusTelop.scaleHeight -= 0.1f * Global.frameRateOffset;
				} else {
					mSprBonusTelop.scaleWidth = 0.1f;
					mSprBonusTelop.scaleHeight = 0.1f;
				}
				if(mBonusTelopPosY < Screen.height / 2 - mSprBonusTelop.rect.height + 250f * mRatioHeight) {
					mBonusTelopPosY += 20f * mRatioHeight * Global.frameRateOffset;
				} else {
					mBonusTelopPosY = Screen.height / 2 - mSprBonusTelop.rect.height + 250f * mRatioHeight;
					mBonusTelopAnimEnd = true;
				}
			}
		} else {
			bool isScale = false;
			mSprBonusTelop = null;
			// Coin takes precedence when both totals are set; if both are 0, no pop runs and
			// mTotalNumAdd stays false.
			if(mTotalCoin > 0) {
				isScale = ScaleAnim<Sprite>(mSprTotalCoinBg);
			} else if(mTotalMagic > 0) {
				isScale = ScaleAnim<Sprite>(mSprTotalMpBg);
			}
			if(isScale && !mTotalNumAdd) {
				mCoinTotal.number += mTotalCoin;
				mMagicTotal.number += mTotalMagic;
				mTotalNumAdd = true;
			}
		}
	}

	//---------------------------------.
	// ボーナスの獲得アニメーション
	///--------------------------------.
	private bool ScaleAnim<T>(T type) where T : Sprite {
		// Grows the width 0.1 per frame to 1.5, then shrinks it back to 1, returning true on the
		// frame it settles. The phase lives in mGetItemBgScaleAnim, which only NecessaryInit and
		// AllInit reset; height always copies width.
		if(!mGetItemBgScaleAnim) {
			if(type.scaleWidth < 1.5f) {
				type.scaleWidth += 0.1f * Global.frameRateOffset;
			} else {
				type.scaleWidth = 1.5f;
				mGetItemBgScaleAnim = true;
			}
		} else {
			if(type.scaleWidth > 1.0f) {
				type.scaleWidth -= 0.1f * Global.frameRateOffset;
			} else {
				type.scaleWidth = 1.0f;
				type.scaleHeight = type.scaleWidth;
				return true;
			}
		}
		type.scaleHeight = type.scaleWidth;
		return false;
	}

	//---------------------------------.
	// エレメントを作る処理
	///--------------------------------.
	private void ElementCreate()
	{
		// Builds the fight scene from mCharHash and the current stage, so both must be set first.
		// The fields are overwritten without destroying what they held, so callers run
		// DestroyObject before a rebuild, as STATE_NEXT and the continue path do.
		GameObject objResource = (GameObject)Resources.Load((string)mCharHash["charPath"]);
		mMagicalGile = (GameObject)GameObject.Instantiate(objResource, new Vector3(-20f, 0, 0), objResource.transform.rotation);
		mMagicalGile.transform.parent = mBattleDropObj.transform;

		Hashtable hash = mBattleStageList[mNowStage] as Hashtable;
		objResource = (GameObject)Resources.Load((string)hash["witchPath"]);
		mWitch = (GameObject)GameObject.Instantiate(objResource, new Vector3(20f, 0, 0), objResource.transform.rotation);
		mWitch.transform.parent = mBattleDropObj.transform;

		mMagicalGile.animation.Play("MagicalGile");
		mWitch.animation.Play("Witch");

		objResource = (GameObject)Resources.Load("Prefabs/BattleDrop/MagicalGile/BattleDrop_UMadoka");
		// The alternate fighter is prepared parked on the last frame of its win clip and inactive,
		// so a transformation can reveal it in its final pose.
		mMadokaObj = (GameObject)GameObject.Instantiate(objResource, new Vector3(0, 0, 0), objResource.transform.rotation);
		mMadokaObj.transform.parent = mBattleDropObj.transform;
		mMadokaObj.transform.localPosition = Vector3.zero;
		mMadokaObj.animation.Play("MagicalGileWin");
		mMadokaObj.animation["MagicalGileWin"].time = mMadokaObj.animation["MagicalGileWin"].clip.length;
		mMadokaObj.SetActive(false);

		objResource = (GameObject)Resources.Load("Prefabs/BattleDrop/BattleDrop_Fade");
		mFadeObj = (GameObject)GameObject.Instantiate(objResource, new Vector3(0, 0, 0), objResource.transform.rotation);
		mFadeObj.transform.parent = mBattleDropObj.transform;
		mFadeObj.transform.localPosition = new Vector3(0.0f, 0.0f, -0.0001f);
		mFadeObj.animation.Play("FadeAnim");

		objResource = (GameObject)Resources.Load("Prefabs/BattleDrop/BattleDrop_VS");
		mVsObj = (GameObject)GameObject.Instantiate(objResource, new Vector3(0, 0, 0), objResource.transform.rotation);
		mVsObj.transform.parent = mBattleDropObj.transform;
		mVsObj.transform.localPosition = new Vector3(0.0f, 0.0f, -0.02971649f);
		mVsObj.animation.Play("VS_Anim");

		objResource = (GameObject)Resources.Load("Prefabs/BattleDrop/BattleDrop_Lightning");
		mLightningObj = (GameObject)GameObject.Instantiate(objResource, new Vector3(0, 0, 0), objResource.transform.rotation);
		mLightningObj.transform.parent = mBattleDropObj.transform;
		mLightningObj.transform.localPosition = new Vector3(-0.01242065f, 0.4026923f, 0.1257744f);
		mLightningObj.animation.Play("Lightning_Start");

		// Both spark systems start stopped: the first plays through SetParticle and
		// WhiteProduction, the second on a tap during the fight.
		objResource = (GameObject)Resources.Load("Effect/Hibana/Hibana");
		mEffectObj = (GameObject)GameObject.Instantiate(objResource, new Vector3(0, 0, 0), objResource.transform.rotation);
		mEffectObj.transform.parent = mBattleDropObj.transform;
		mEffectObj.transform.localPosition = new Vector3(0f, 0.4f, 0f);
		mParticle = mEffectObj.GetComponent<ParticleSystem>();
		mParticle.Stop();

		objResource = (GameObject)Resources.Load("Effect/Hibana/Hibana_2");
		mUserEffect = (GameObject)GameObject.Instantiate(objResource, new Vector3(0, 0, 0), objResource.transform.rotation);
		mUserEffect.transform.parent = mBattleDropObj.transform;
		mUserEffect.transform.localPosition = new Vector3(0f, 0.4f, 0f);
		mUserParticle = mUserEffect.GetComponent<ParticleSystem>();
		mUserParticle.Stop();
	}

	//---------------------------------.
	// バトルの結果のアニメーションを登録する処理(変身キャラ持ち)
	///--------------------------------.
	private void SetBattleReslt(string magicalGileAnim, string witchAnim, float wait = 2f) {
		// Every caller uses the 2-second default for mWait.
		mMagicalGile.animation.Play(magicalGileAnim);
		mWitch.animation.Play(witchAnim);
		mWait = wait;
		mEndProduction = true;
	}

	//---------------------------------.
	// 勝敗を決定する処理
	///--------------------------------.
	private bool IsWin()
	{
		// Win chance is the stage's winPercentage plus the character's correction, compared
		// against a roll in [0, 100]. For example 60 + 10 = 70: a roll of 45.3 wins and 82 loses.
		// Above 100 the roll is set to 100, so the win is certain; at 0 or below the result is
		// always a loss.
		Hashtable hash = mBattleStageList[mNowStage] as Hashtable;

		float randomPer = UnityEngine.Random.value * 100.0f;
		float winPer = float.Parse((string)hash["winPercentage"])  + float.Parse((string)mCharHash["correction"]);
		if(winPer > 100f) {
			randomPer = 100f;
		}
		return winPer > randomPer;
	}

	//---------------------------------.
	// 処理が終わったか.
	///--------------------------------.
	public bool GetEnd()
	{
		// The constructor always sets a state other than STATE_NONE, so this is false until
		// AllInit runs.
		return mBattleModeState == BATTLE_MODE_STATE.STATE_NONE;
	}

	//---------------------------------.
	// ボーナスをセットする
	///--------------------------------.
	private void SetBonus(Hashtable hash)
	{
		// Duplicates are kept, so winning the same reward twice records two entries.
		if(mBonusGetList == null) {
			mBonusGetList =  new List<Hashtable>();
		}
		mBonusGetList.Add(hash);
	}

	//---------------------------------.
	// ボーナスを精算する
	///--------------------------------.
	private void LiquidationBonus()
	{
		// Adds "coin" entries to Global.poolCoin and "magic" entries to Global.magicPoint,
		// ignoring other kinds. The list is not cleared, so each call pays every entry again; the
		// code here calls it once, on the way to STATE_END.
		if(mBonusGetList == null) {
			return;
		}
		foreach(Hashtable hash in mBonusGetList) {
			string bonusKind  = (string)hash["type"];
			int bonusCnt	  = int.Parse((string)hash["val"]);
			if(bonusKind.Equals("coin")) {
				Global.poolCoin += bonusCnt;
			} else if(bonusKind.Equals("magic")) {
				Global.magicPoint += bonusCnt;
			}
		}
	}

	//---------------------------------.
	// マウスボタン押下時のエフェクトを表示
	///--------------------------------.
	private void PlayUserEffect()
	{
		// Only during a fight with no dialog open; a press of the primary mouse button or a touch
		// replays the spark burst.
		if(mBattleModeState != BATTLE_MODE_STATE.STATE_BATTLE ||
		   mDialogType != DIALOG_TYPE.TYPE_NONE) {
			return;
		}
		if(Input.GetMouseButtonDown(0)) {
			mUserParticle.Play();
		}
	}

	//---------------------------------.
	// オブジェクト全てを破棄する処理
	///--------------------------------.
	private void DestroyObject()
	{
		// Nulling each field after destroying it lets later null checks and a following
		// ElementCreate treat the scene as empty.
		if(mMagicalGile != null) {
			GameObject.Destroy(mMagicalGile);
		}
		if(mWitch != null) {
			GameObject.Destroy(mWitch);
		}
		if(mFadeObj != null) {
			GameObject.Destroy(mFadeObj);
		}
		if(mVsObj != null) {
			GameObject.Destroy(mVsObj);
		}
		if(mEffectObj != null) {
			GameObject.Destroy(mEffectObj);
		}
		if(mParticle != null) {
			GameObject.Destroy(mParticle);
		}
		if(mLightningObj != null) {
			GameObject.Destroy(mLightningObj);
		}
		if(mUserEffect != null) {
			GameObject.Destroy(mUserEffect);
		}
		if(mUserParticle != null) {
			GameObject.Destroy(mUserParticle);
		}
		if(mMadokaObj != null) {
			GameObject.Destroy(mMadokaObj);
		}

		mMagicalGile = null;
		mWitch = null;
		mFadeObj = null;
		mVsObj = null;
		mEffectObj = null;
		mParticle = null;
		mLightningObj = null;
		mUserEffect = null;
		mUserParticle = null;
		mMadokaObj = null;
	}

	//---------------------------------.
	// 全ての初期化
	///--------------------------------.
	private void AllInit()
	{
		// Final teardown: it unlocks the return button, clears Global.mIsBattleDropPlay, sets
		// STATE_NONE, resumes timed items and clears the saved state, so the next session starts
		// fresh.
		mTotalBonusBg = false;
		mWait = 0f;
		mFadeFlag = false;
		mEndProduction = false;
		mWhiteAlpha = 0f;
		mBattleAnimEnd = false;
		mBattleAfter = false;
		mWinOrLose = false;
		mTotalCoin = 0;
		mTotalMagic = 0;
		mTotalNumAdd = false;
		mBonusTelopAnimEnd = false;
		mGetItemBgScaleAnim = false;
		mBonusTelopScale = false;
		// 帰還ボタンの封印を解除する
		Global.mIsPlayNervousbreakdown = false;

		Global.mIsBattleDropPlay = false;

		mBattleModeState = BATTLE_MODE_STATE.STATE_NONE;
		if(mBreakEffect != null) {
			GameObject.Destroy(mBreakEffect);
		}
		if(mBreakParticle != null) {
			GameObject.Destroy(mBreakParticle);
		}
		mBreakEffect = null;
		mBreakParticle = null;
		ItemTimerResumption ();
		SaveManager.ClearBattleDropState();
	}

	//---------------------------------.
	// 必要な変数の初期化
	///--------------------------------.
	private void NecessaryInit()
	{
		// Per-round reset used before the next stage and before a continue. It keeps the state and
		// mTotalBonusBg, but also clears the transformation flags; mCharHash is set to null, so
		// the caller must assign a fighter before ElementCreate.
		mCharHash = null;
		mWait = 0f;
		mFadeFlag = false;
		mEndProduction = false;
		mWhiteAlpha = 0f;
		mBattleAnimEnd = false;
		mBattleAfter = false;
		mWinOrLose = false;
		mTotalCoin = 0;
		mTotalMagic = 0;
		mTotalNumAdd = false;
		mBonusTelopAnimEnd = false;
		mGetItemBgScaleAnim = false;
		mBonusTelopScale = false;
		mMadokaChange = false;
		mReturnSave = false;
		mNextCharPosEnd = false;
	}

	//---------------------------------.
	// アルファアニメーションをする共通処理
	///--------------------------------.
	private bool AlphaAnim(CommonBase comBase, float target, float addNum, bool addOrReduction = true)
	{
		// Moves alpha by addNum·frameRateOffset toward target, so addNum must be positive when
		// raising and negative when lowering. It returns true only on a call that finds alpha
		// already at or past target (it then snaps to target), and a null object never reports
		// done.
		if(comBase != null) {
			if(addOrReduction) {
				if(comBase.alphaColor < target) {
					comBase.alphaColor += addNum * Global.frameRateOffset;
				} else {
					comBase.alphaColor = target;
					return true;
				}
			} else {
				if(comBase.alphaColor > target) {
					comBase.alphaColor += addNum * Global.frameRateOffset;
				} else {
					comBase.alphaColor = target;
					return true;
				}
			}
		}
		return false;
	}

	//---------------------------------.
	// NULL判定とalphaを揃える共通処理
	///--------------------------------.
	private void NullChackSetAlpha(CommonBase base1, CommonBase base2)
	{
		// Copies alpha only when both objects exist, so followers of a not-yet-built sprite keep
		// their own alpha.
		if(base1 != null && base2 != null) {
			base1.alphaColor = base2.alphaColor;
		}
	}

	//---------------------------------.
	// キャラクターのHashを取得する
	///--------------------------------.
	private Hashtable GetCharcterHash()
	{
		// Weighted pick: each entry's rate extends a cumulative band and a roll in [0, 100]
		// selects the band it falls in. With rates 50, 30 and 20 the bands are [0,50), [50,80) and
		// [80,100), so 65 picks the second entry; a roll outside every band, such as exactly 100,
		// returns the first entry.
		float total = 0f;
		float startRange = 0f;
		float selectRange = UnityEngine.Random.value * 100f;
		foreach(Hashtable hash in mBattleCharList) {
			total += float.Parse((string)hash["rate"]);
			if(selectRange >= startRange && selectRange < total) {
				return hash;
			}
			startRange = total;
		}
		return mBattleCharList[0] as Hashtable;
	}

	//--------------------------------.
	// 時間制アイテムの停止.
	//--------------------------------.
	private void ItemTimerStop()
	{
		// サイドウォールを時間制で獲得した分ドロップで進めている
		Global.mSideBlockTotalTime = Global.nextButtonUseWall ? Global.mSideBlockTotalTime + Global.mSpSiteWallTimeAdd - (Time.time - Global.sideDelTime) : Global.mSideBlockTotalTime + Global.mSpSiteWallTimeAdd;
		// プッシャーが乗算された分を式を変形して削っている
		Global.pusherTotalTime = Global.pusherSpeedTime == 3 ? Global.pusherTotalTime - (Time.time - Global.pusherTime) : Global.pusherTotalTime;
		// オートで打ち出す場合
		Global.autoShotTotalTime = Global.autoLaunch ? Global.autoShotTotalTime - (Time.time - Global.autoLaunchTime) : Global.autoShotTotalTime;
		// 経験値アップの場合
		Global.expUpTime = Global.itemLevel ? Global.expUpTime - (Time.time - Global.levelItemTime) : Global.expUpTime;
	}

	//--------------------------------.
	// 時間制アイテムの復活.
	//--------------------------------.
	private void ItemTimerResumption()
	{
		// 時間の更新
		if(Global.nextButtonUseWall) {
			// Resetting each start time to now makes the shortened totals from ItemTimerStop count
			// from the end of the battle.
			Global.sideDelTime = Time.time;
		}
		if(Global.pusherSpeedTime == 3) {
			Global.pusherTime = Time.time;
		}
		if(Global.autoLaunch) {
			Global.autoLaunchTime = Time.time;
		}
		if(Global.itemLevel) {
			Global.levelItemTime = Time.time;
		}
	}

	//---------------------------------.
	// ホワイトアウト処理
	///--------------------------------.
	private void WhiteProduction()
	{
		// When triggered, alpha follows sin(phase) capped at 0.5 and the flash stops once it falls
		// back to 0 or below, near phase π. The phase is the same mWhiteAlpha that the jem flash
		// in STATE_MOVE uses.
		if(mSprWhiteOut != null) {
			if(mAddAlpha > 0f) {
				mWhiteAlpha += mAddAlpha * Global.frameRateOffset;
				mSprWhiteOut.alphaColor = Mathf.Sin(mWhiteAlpha);
				if(mSprWhiteOut.alphaColor >= 0.5f) {
					mSprWhiteOut.alphaColor = 0.5f;
				}
				if(mSprWhiteOut.alphaColor <= 0f) {
					mAddAlpha = 0f;
					mWhiteAlpha = 0f;
				}
			}
		}
		if(mPlayParticle) {
			// mParticle is created by ElementCreate, so a request made before any fight scene
			// exists reaches Play with no particle system.
			mParticle.Play();
			mPlayParticle = false;
		}
	}

	//--------------------------------.
	// ホワイトアウトエフェクトをセットする
	///--------------------------------.
	public static void SetWhiteProduction(float addAlpha) {
		// Any positive value starts the flash on the next Update; larger values make it shorter.
		mAddAlpha = addAlpha;
	}

	//--------------------------------.
	// パーティクルを再生する
	///--------------------------------.
	public static void SetParticle() {
		mPlayParticle = true;
	}

	//--------------------------------.
	// ジェムが選択されたときのコールバック
	//--------------------------------.
	private void JemSelect(int index) {
		// Taps outside the selection state are ignored. The fighter is random among the first
		// five, the preview is weighted, and the chosen jem takes the fighter's jem image. Its
		// target is centred horizontally and 50·ratio below the screen centre, and mWait delays
		// the move by one second.
		if(mBattleModeState != BATTLE_MODE_STATE.STATE_SELECT) {
			return;
		}
		int charId = UnityEngine.Random.Range(0, INIT_CHAR_MAX);
		mCharHash = mBattleCharList[charId] as Hashtable;
		mNextCharHash = GetCharcterHash();
		mNowCharId = charId;
		mSprJem = mJemList[index];
		mSprJem.alphaColor = 1.0f;
		mSprJem.LoadRes((string)mCharHash["jemPath"]);
		mCenterPos = new Vector2(Screen.width / 2 - mSprJem.rect.width  / 2.0f,
			Screen.height / 2 - mSprJem.rect.height / 2.0f + 50f * mRatioHeight);
		mJemPos = new Vector2(mSprJem.rect.x, mSprJem.rect.y);
		mWait = 1.0f;

		mBattleModeState = BATTLE_MODE_STATE.STATE_SCALE;
	}

	//--------------------------------.
	// 次へボタン押下時のコールバック
	///--------------------------------.
	private void NextCallBack(int index) {
		// Next and Drop act only on the win screen, so a tap while the buttons slide away is ignored.
		if(mBattleModeState != BATTLE_MODE_STATE.STATE_WIN) {
			return;
		}
		// Unless a restore already swapped it, the original fighter is destroyed and the alternate
		// one revealed, so the exit clip plays on the object that is visible.
		if(mMadokaChange) {
			if(!mReturnSave) {
				if(mMagicalGile != null) {
					GameObject.Destroy(mMagicalGile);
				}
				mMagicalGile = null;
				if(!mMadokaObj.activeSelf) {
					mMadokaObj.SetActive(true);
				}
			}
			mMagicalGile = mMadokaObj;
		}
		mMagicalGile.animation.Play("BattleMagicalNext");
		mBattleModeState = BATTLE_MODE_STATE.STATE_NEXT;
		// Dropping the round number sprite makes DispRaundNum rebuild it with the new stage
		// number.
		mNowStage++;
		mSprRaundNum = null;
	}

	//--------------------------------.
	// ドロップボタン押下時のコールバック
	///--------------------------------.
	private void DropCallBack(int index) {
		if(mBattleModeState != BATTLE_MODE_STATE.STATE_WIN) {
			return;
		}
		if(mMadokaChange) {
			if(!mReturnSave) {
				if(mMagicalGile != null) {
					GameObject.Destroy(mMagicalGile);
				}
				mMagicalGile = null;
				if(!mMadokaObj.activeSelf) {
					mMadokaObj.SetActive(true);
				}
			}
			mMagicalGile = mMadokaObj;
		}
		// This wait is counted only after the counter backgrounds in STATE_DROP finish growing.
		mWait = 2.0f;
		mMagicalGile.animation.Play("BattleMagicalNext");
		mSoundManager.PlayOneShotForSE(SE_PTN_TYPE.ITEM_GET);
		mBattleModeState = BATTLE_MODE_STATE.STATE_DROP;
	}

	//--------------------------------.
	// コンティニューボタン押下時のコールバック
	///--------------------------------.
	private void ContinueCallBack(int index) {
		// Only opens the confirm dialog; the cost check and the restart happen in
		// ConfirmMenuCallBack.
		if(mDialogType != DIALOG_TYPE.TYPE_NONE) {
			return;
		}
		if(mBattleModeState != BATTLE_MODE_STATE.STATE_LOSE) {
			return;
		}
		mDialogType = DIALOG_TYPE.TYPE_CONTINUE;
		mCofirmMessage = ResList_Game.Message_BattleMode_Continue;
	}

	//--------------------------------.
	// 終了ボタン押下時のコールバック
	///--------------------------------.
	private void EndCallBack(int index) {
		// Checking for an open dialog first keeps End from firing while the continue prompt is on
		// screen.
		if(mDialogType != DIALOG_TYPE.TYPE_NONE) {
			return;
		}
		if(mBattleModeState != BATTLE_MODE_STATE.STATE_LOSE) {
			return;
		}
		mBattleModeState = BATTLE_MODE_STATE.STATE_LOSE_END;
	}

	//--------------------------------.
	// 魔女化ボタン押下時のコールバック
	//--------------------------------.
	private void MadokaCallBack(int index) {
		// The button is drawn only during a fight. The four fight clips are frozen at speed 0
		// while the dialog is open, and ConfirmMenuCallBack restores speed 1 on either answer.
		if(mDialogType != DIALOG_TYPE.TYPE_NONE) {
			return;
		}
		if(mMadokaChange) {
			return;
		}
		mDialogType = DIALOG_TYPE.TYPE_CHANGE;
		mCofirmMessage = ResList_Game.Message_BattleMode_Change;
		mMagicalGile.animation["BattleMagicalGile"].speed = 0f;
		mWitch.animation["BattleWitch"].speed = 0f;
		mFadeObj.animation["FadeBattleAnim"].speed = 0f;
		mLightningObj.animation["Lightning_Battle"].speed = 0f;
	}

	//--------------------------------.
	// 確認ダイアログのコールバック
	//--------------------------------.
	private void ConfirmMenuCallBack(int index) {
		// 最初のボタンが押された場合
		if(index == 0) {
			// Index 0 is the first button added in DispConfirmMenu. When points run short, the
			// menu reference is dropped so DispConfirmMenu rebuilds it with the shop message,
			// since the message is read only at build time.
			switch (mDialogType) {
			case DIALOG_TYPE.TYPE_CONTINUE:		// コンティニューの場合
				if(Global.magicPoint < 150) {
					mBattleModeConfirmMenu = null;
					mDialogType = DIALOG_TYPE.TYPE_SHOP;
					mCofirmMessage = ResList_Game.Message_ItemUse_Shortage;
				} else {
					// Continuing costs 150 points and restarts the same stage with the last listed
					// fighter; mNextCharHash is kept, and the result is rolled again when the
					// fight clips start.
					Global.magicPoint -= 150;
					DestroyObject();
					NecessaryInit();
					int charId = mBattleCharList.Count - 1;
					mCharHash = mBattleCharList[charId] as Hashtable;
					mNowCharId = charId;
					ElementCreate();
					mLoseAlpha = 1.0f;
					mDialogType = DIALOG_TYPE.TYPE_NONE;
					mBattleModeState = BATTLE_MODE_STATE.STATE_BATTLE;
				}
				break;
			case DIALOG_TYPE.TYPE_CHANGE:		// 魔女化ボタン押下時のコールバック
				if(Global.magicPoint < 100) {
					mBattleModeConfirmMenu = null;
					mDialogType = DIALOG_TYPE.TYPE_SHOP;
					mCofirmMessage = ResList_Game.Message_ItemUse_Shortage;
				} else {
					// Transforming costs 100 points and sets mBattleWin directly, which decides a
					// fight whose outcome was already rolled; the frozen clips then resume.
					Global.magicPoint -= 100;
					mMadokaChange = true;
					mBattleWin = true;
					mMagicalGile.animation["BattleMagicalGile"].speed = 1f;
					mWitch.animation["BattleWitch"].speed = 1f;
					mFadeObj.animation["FadeBattleAnim"].speed = 1f;
					mLightningObj.animation["Lightning_Battle"].speed = 1f;
					mDialogType = DIALOG_TYPE.TYPE_NONE;
				}
				break;
			case DIALOG_TYPE.TYPE_SHOP:			// マホウショップへアクセス
				mDialogType = DIALOG_TYPE.TYPE_NONE;
				// Control passes to MainGame.SaveShopNext with the dialog already closed.
				mMainGame.SaveShopNext();
				break;
			default:
				break;
			}
		// 2番目のボタンが押された場合
		} else {
			// Only these two dialog types can follow a freeze by MadokaCallBack, so only they
			// restore clip speed when cancelled.
			if(mDialogType == DIALOG_TYPE.TYPE_CHANGE || mDialogType == DIALOG_TYPE.TYPE_SHOP) {
				mMagicalGile.animation["BattleMagicalGile"].speed = 1f;
				mWitch.animation["BattleWitch"].speed = 1f;
				mFadeObj.animation["FadeBattleAnim"].speed = 1f;
				mLightningObj.animation["Lightning_Battle"].speed = 1f;
			}
			mDialogType = DIALOG_TYPE.TYPE_NONE;
		}
	}

	//--------------------------------.
	// ステータスの保存処理　
	//--------------------------------.
	public void SaveBattleModeState()
	{
		// Every value is written as a string because the constructor parses each key back with
		// bool.Parse or int.Parse. A missing fighter is stored as "-1", and rewards are flattened
		// by index: two entries give bonusListSize "2", type0/val0 and type1/val1.
		Hashtable saveHash = new Hashtable ();

		//現在のステータス
		saveHash ["ThereafterOrPrevious"] = mThereafterOrPrevious.ToString ();
		saveHash ["BattleAfter"] 		  = mBattleAfter.ToString ();
		saveHash ["WinOrLose"]	 		  = mWinOrLose.ToString ();
		saveHash ["CoinSave"] 	 		  = mCoinSave.ToString ();
		saveHash ["MagicSave"] 	 		  = mMagicSave.ToString ();
		saveHash ["CharId"]		 		  = mCharHash != null ? (string)mCharHash["id"] : "-1";
		saveHash ["NextCharId"]	 		  = mNextCharHash != null ? (string)mNextCharHash["id"] : "-1";
		saveHash ["NowStage"]	 		  = mNowStage.ToString();
		saveHash ["PathGetType"]		  = mPathGetType;
		saveHash ["MadokaChange"]		  = mMadokaChange.ToString();

		//ボーナス内容記録
		if(mBonusGetList != null) {
			if(mBonusGetList.Count > 0) {
				saveHash["bonusListSize"]  = mBonusGetList.Count.ToString();
				int bonusGetCnt = 0;
				foreach(Hashtable hash in mBonusGetList) {
					saveHash["type" + bonusGetCnt]  = (string)hash["type"];
					saveHash["val" + bonusGetCnt]   = (string)hash["val"];
					bonusGetCnt++;
				}
			} else {
				saveHash["bonusListSize"] = "0";
			}
		} else {
			saveHash["bonusListSize"] = "0";
		}

		//セーブ
		SaveManager.SetBattleDropState (saveHash);
	}

	//--------------------------------
	// ホワイトアウトの表示
	//---------------------------------
	private void DispWhiteOut() {
		// Full-screen white sprite built once with alpha 0 and never dropped; it is drawn last in
		// Disp, so the flash covers every other sprite.
		if(mSprWhiteOut == null) {
			float width = Screen.width;
			float height = Screen.height;
			float x = Screen.width / 2 - width / 2.0f;
			float y = Screen.height / 2 - height / 2.0f;
			mSprWhiteOut = new Sprite("Texture/Common/Fade/fadeWhite");
			mSprWhiteOut.rect = new Rect(x, y, width, height);
			mSprWhiteOut.scaleMode = ScaleMode.StretchToFill;
			mSprWhiteOut.depth = 1000;
			mSprWhiteOut.alphaColor = 0f;
		}
		if(mSprWhiteOut != null) {
			mSprWhiteOut.Disp();
		}
	}

	//--------------------------------.
	// スタートテロップの表示
	///--------------------------------.
	private void DispStartTelop()
	{
		// Relies on enum order: only STATE_NONE, STATE_START and STATE_SELECT keep the start
		// screen.
		if(mBattleModeState > BATTLE_MODE_STATE.STATE_SELECT) {
			mSprStartTelop = null;
			mSprStartTelop2 = null;
			return;
		}
		if(mSprStartTelop == null) {
			float width = 514f * mRatioWidth;
			float height = 284f * mRatioHeight;
			float x = (Screen.width - width) / 2f;
			float y = (Screen.height - height) / 2f - 150f * mRatioWidth;
			mSprStartTelop = new Sprite("Texture/MainGame/BattleDrop/vs_rogo");
			mSprStartTelop.rect = new Rect(x, y, width, height);
			mSprStartTelop.scaleMode = ScaleMode.StretchToFill;
			mSprStartTelop.depth = 1000;
			mSprStartTelop.alphaColor = 0f;
		}
		if(mSprStartTelop2 == null) {
			float width = 514f * mRatioWidth;
			float height = 126f * mRatioHeight;
			float x = (Screen.width - width) / 2f;
			float y = (Screen.height - height) / 2f + 200f * mRatioHeight;
			mSprStartTelop2 = new Sprite("Texture/MainGame/BattleDrop/vs_start");
			mSprStartTelop2.rect = new Rect(x, y, width, height);
			mSprStartTelop2.scaleMode = ScaleMode.StretchToFill;
			mSprStartTelop2.depth = 1000;
		}
		if(mSprStartTelop != null) {
			mSprStartTelop.alphaColor = mJemAlpha;
			mSprStartTelop.Disp();
		}
		if(mSprStartTelop2 != null) {
			mSprStartTelop2.alphaColor = mJemAlpha;
			mSprStartTelop2.Disp();
		}
	}

	//--------------------------------.
	// 宝石リストの表示
	///--------------------------------.
	private void DispJemList()
	{
		// Five jems are spaced 100·ratio apart from -200·ratio to +200·ratio around centre. Each
		// registers JemSelect and passes its list index through UpdatePush, so the index reaching
		// JemSelect is the tapped jem's position.
		if(mBattleModeState > BATTLE_MODE_STATE.STATE_SELECT) {
			mJemList = null;
			return;
		}
		if(mJemList == null) {
			mJemList = new List<Sprite>();
			float width = 80f * mRatioWidth;
			float height = 120f * mRatioHeight;
			float startX = (Screen.width - width) / 2f;
			float startY = Screen.height / 2 - height / 2f + 50f * mRatioHeight;
			float diffPos = -200f * mRatioWidth;
			for(int i = 0; i < 5; i++) {
				Sprite jem = new Sprite("Texture/MainGame/BattleDrop/vs_sgicon_01");
				jem.rect= new Rect(startX + diffPos, startY, width, height);
				jem.scaleMode = ScaleMode.StretchToFill;
				jem.pushedCallBackFunc = JemSelect;
				jem.depth = 1000;
				jem.alphaColor = 0f;
				diffPos += 100f * mRatioWidth;
				mJemList.Add(jem);
			}
		}
		if(mJemList != null) {
			int index = 0;
			foreach(Sprite sprite in mJemList) {
				sprite.alphaColor = mJemAlpha;
				sprite.UpdatePush(sprite.rect, index);
				sprite.Disp();
				index++;
			}
		}
	}

	//--------------------------------.
	// 移動後の宝石を表示
	///--------------------------------.
	private void DispReslteJem()
	{
		// Once the flash peaks, the moving jem is no longer drawn and its reference is released.
		if(mFadeFlag) {
			mSprJem = null;
			return;
		}
		if(mSprJem != null) {
			mSprJem.rect = new Rect(mJemPos.x, mJemPos.y, mSprJem.rect.width, mSprJem.rect.height);
			mSprJem.Disp();
		}
	}

	//--------------------------------.
	// 勝ち負けのボタン表示
	///--------------------------------.
	private void DispResltButton()
	{
		// The buttons are built off screen on entering the win states and repositioned from the
		// slide values every frame; any other state drops them, so the next round starts them off
		// screen again.
		if(mBattleModeState == BATTLE_MODE_STATE.STATE_WIN ||
		   mBattleModeState == BATTLE_MODE_STATE.STATE_NEXT ||
		   mBattleModeState == BATTLE_MODE_STATE.STATE_DROP)
		{
			if(mNextButton == null) {
				string path  = "Texture/MainGame/BattleDrop/vs_btn_next_n";
				string path2 = "Texture/MainGame/BattleDrop/vs_btn_next_f";
				float width = 260f * mRatioWidth;
				float height = 90f * mRatioHeight;
				mNextBtnPosX = Screen.width;
				float y = Screen.height / 2 - height / 2.0f + 120f * mRatioHeight;
				mNextButton= new CustomButton(new Rect(mNextBtnPosX, y, width, height));
				mNextButton.LoadRes(path, path2, path2, path);
				mNextButton.pushedCallBackFunc = NextCallBack;
				mNextButton.hardKeyType = GL_HARD_KEY_TYPE.NONE;
				mNextButton.depth = 1000;
			}
			if(mDropButton == null) {
				string path =	"Texture/MainGame/BattleDrop/vs_btn_drop_n";
				string path2 =	"Texture/MainGame/BattleDrop/vs_btn_drop_f";
				float width = 260f * mRatioWidth;
				float height = 90f * mRatioHeight;
				mDropBtnPosX = 0f - width;
				float y = Screen.height / 2 - height / 2.0f + 120f * mRatioHeight;
				mDropButton= new CustomButton(new Rect(mDropBtnPosX, y, width, height));
				mDropButton.LoadRes(path, path2, path2, path);
				mDropButton.pushedCallBackFunc = DropCallBack;
				mDropButton.hardKeyType = GL_HARD_KEY_TYPE.NONE;
				mDropButton.depth = 1000;
			}
			if(mNextButton != null) {
				mNextButton.rect = new Rect(mNextBtnPosX, mNextButton.rect.y,
					mNextButton.rect.width, mNextButton.rect.height);
				mNextButton.Disp();
			}
			if(mDropButton != null) {
				mDropButton.rect = new Rect(mDropBtnPosX, mDropButton.rect.y,
					mDropButton.rect.width, mDropButton.rect.height);
				mDropButton.Disp();
			}
		} else {
			mNextButton = null;
			mDropButton = null;
		}
	}

	//--------------------------------.
	// 負けたときのテロップ表示
	///--------------------------------.
	private void DispLoseTelop()
	{
		if(mBattleModeState != BATTLE_MODE_STATE.STATE_LOSE &&
		   mBattleModeState != BATTLE_MODE_STATE.STATE_LOSE_END) {
			mSprLoseTelop = null;
			return;
		}
		if(mSprLoseTelop == null) {
			float width = 640f * mRatioWidth;
			float height = 108f * mRatioHeight;
			float x = Screen.width / 2 - width / 2.0f;
			float y = Screen.height / 2 - height / 2.0f - 400f * mRatioHeight;
			mSprLoseTelop = new Sprite("Texture/MainGame/BattleDrop/vs_failed");
			mSprLoseTelop.rect = new Rect(x, y, width, height);
			mSprLoseTelop.scaleMode = ScaleMode.StretchToFill;
			mSprLoseTelop.alphaColor = 0f;
			mSprLoseTelop.depth = 1000;
		}
		if(mSprLoseTelop != null) {
			mSprLoseTelop.Disp();
		}
	}

	//--------------------------------.
	// ボーナス獲得時の背景表示
	///--------------------------------.
	private void DispTotalBg()
	{
		// Shown from the white flash on, since mTotalBonusBg stays true across rounds until
		// AllInit; the two backgrounds sit 100·ratio left and right of centre.
		if(!mTotalBonusBg) {
			return;
		}
		if(mSprTotalCoinBg == null) {
			float width = 132f * mRatioWidth;
			float height = 140f * mRatioHeight;
			float startX = (Screen.width - width) / 2f - 100f * mRatioWidth;
			float startY = (Screen.height - height) / 2f + 220f * mRatioHeight;
			mSprTotalCoinBg = new Sprite("Texture/MainGame/BattleDrop/vs_getcoin_bg");
			mSprTotalCoinBg.rect = new Rect(startX, startY, width, height);
			mSprTotalCoinBg.scaleMode = ScaleMode.StretchToFill;
			mSprTotalCoinBg.depth = 1000;
		}
		if(mSprTotalMpBg == null) {
			float width = 132f * mRatioWidth;
			float height = 140f * mRatioHeight;
			float startX = (Screen.width - width) / 2f + 100f * mRatioWidth;
			float startY = (Screen.height - height) / 2f + 220f * mRatioHeight;
			mSprTotalMpBg = new Sprite("Texture/MainGame/BattleDrop/vs_getmagic_bg");
			mSprTotalMpBg.rect = new Rect(startX, startY, width, height);
			mSprTotalMpBg.scaleMode = ScaleMode.StretchToFill;
			mSprTotalMpBg.depth = 1000;
		}
		if(mSprTotalCoinBg != null) {
			mSprTotalCoinBg.Disp();
		}
		if(mSprTotalMpBg != null) {
			mSprTotalMpBg.Disp();
		}
	}

	//--------------------------------.
	// ボーナスを獲得したときの数表示
	///--------------------------------.
	private void DispTotalNum()
	{
		// The counters are placed from the background rects, so DispTotalBg has to run first, as
		// it does in Disp. They are built once per session, so their numbers carry from round to
		// round.
		if(!mTotalBonusBg) {
			return;
		}
		if(mCoinTotal == null) {
			float width = 150f * mRatioWidth;
			float height = 72f * mRatioHeight;
			float x = mSprTotalCoinBg.rect.x;
			float y = mSprTotalCoinBg.rect.y;
			mCoinTotal = new BattleDropTotalNumber(new Rect(x, y + 25f * mRatioHeight, width, height), false);
			mCoinTotal.number = mCoinSave;
			mCoinTotal.depth = 1000;
		}
		if(mMagicTotal == null) {
			float width = 150f * mRatioWidth;
			float height = 72f * mRatioHeight;
			float x = mSprTotalMpBg.rect.x;
			float y = mSprTotalMpBg.rect.y;
			mMagicTotal = new BattleDropTotalNumber(new Rect(x + 2f * mRatioHeight, y + 25f * mRatioHeight, width, height), true);
			mMagicTotal.number = mMagicSave;
			mMagicTotal.depth = 1000;
		}
		if(mCoinTotal != null) {
			mCoinTotal.Disp();
		}
		if(mMagicTotal != null) {
			mMagicTotal.Disp();
		}
	}

	//--------------------------------.
	// ボーナスの画像表示
	///--------------------------------.
	private void DispBonusTelop()
	{
		// Once the totals have been added the telop is gone for the rest of the round; it is built
		// at scale 0.001 from mPathGetType and follows mBonusTelopPosY.
		if(mTotalNumAdd) {
			mSprBonusTelop = null;
			return;
		}
		if(mBattleModeState == BATTLE_MODE_STATE.STATE_WIN ||
		   mBattleModeState == BATTLE_MODE_STATE.STATE_NEXT ||
		   mBattleModeState == BATTLE_MODE_STATE.STATE_DROP ||
		   mBattleModeState == BATTLE_MODE_STATE.STATE_ALL_CLERA) {
			if(mSprBonusTelop == null) {
				float width = 640f * mRatioWidth;
				float height = 108f * mRatioHeight;
				float x = Screen.width / 2 - width / 2.0f;
				mBonusTelopPosY = Screen.height / 2 - height / 2.0f + -50f * mRatioHeight;
				mSprBonusTelop = new Sprite(mPathGetType);
				mSprBonusTelop.rect = new Rect(x, mBonusTelopPosY, width, height);
				mSprBonusTelop.scaleMode = ScaleMode.StretchToFill;
				mSprBonusTelop.depth = 1000;
				mSprBonusTelop.scaleWidth = 0.001f;
				mSprBonusTelop.scaleHeight = 0.001f;
			}
			if(mSprBonusTelop != null) {
				mSprBonusTelop.rect = new Rect(mSprBonusTelop.rect.x, mBonusTelopPosY, 
					mSprBonusTelop.rect.width, mSprBonusTelop.rect.height);
				mSprBonusTelop.Disp();
			}
		} else {
			mSprBonusTelop = null;
		}
	}

	//--------------------------------.
	// 賞品の台座表示
	///--------------------------------.
	private void DispBund()
	{
		if(mBattleModeState == BATTLE_MODE_STATE.STATE_WIN) {
			if(mSprBund == null) {
				float width = 640f * mRatioWidth;
				float height = 76f * mRatioHeight;
				float x = (Screen.width - width) / 2f;
				float y = (Screen.height - height) / 2f + 35f * mRatioHeight;
				mSprBund = new Sprite("Texture/MainGame/BattleDrop/vs_bg");
				mSprBund.rect = new Rect(x, y, width, height);
				mSprBund.scaleMode = ScaleMode.StretchToFill;
				mSprBund.depth = 1000;
				mSprBund.alphaColor = 0f;
			}
			if(mSprBund != null) {
				mSprBund.Disp();
			}
		} else {
			mSprBund = null;
		}
	}

	//--------------------------------.
	// 手に入れた賞品テロップ表示
	///--------------------------------.
	private void DispWinText()
	{
		if(mBattleModeState == BATTLE_MODE_STATE.STATE_WIN) {
			if(mSprWinText == null) {
				float width = 640f * mRatioWidth;
				float height = 70f * mRatioHeight;
				float x = (Screen.width - width) / 2f;
				float y = (Screen.height - height) / 2f + 35f * mRatioHeight;
				// A transformation replaces the character's text image with a fixed one.
				string path = (string)mCharHash["textImage"];
				if(mMadokaChange) {
					path = "Texture/MainGame/BattleDrop/vs_bnstext_08";
				}
				mSprWinText = new Sprite(path);
				mSprWinText.rect = new Rect(x, y, width, height);
				mSprWinText.scaleMode = ScaleMode.StretchToFill;
				mSprWinText.depth = 1000;
				mSprWinText.alphaColor = 0f;
			}
			if(mSprWinText != null) {
				mSprWinText.Disp();
			}
		} else {
			mSprWinText = null;
		}
	}

	//--------------------------------.
	// コンティニューボタン表示
	///--------------------------------.
	private void DispContinueButton()
	{
		if(mBattleModeState != BATTLE_MODE_STATE.STATE_LOSE &&
		   mBattleModeState != BATTLE_MODE_STATE.STATE_LOSE_END) {
			mContinueButton = null;
			mEndButton = null;
			return;
		}
		// Continue sits right of centre and End left; both start transparent and take the failure
		// telop's alpha each frame in Update.
		if(mContinueButton == null) {
			string path  = "Texture/MainGame/BattleDrop/vs_failed_btn02_n";
			string path2 = "Texture/MainGame/BattleDrop/vs_failed_btn02_f";
			float width = 260f * mRatioWidth;
			float height = 90f * mRatioHeight;
			float x = (Screen.width - width) / 2f + 150f * mRatioWidth;
			float y = Screen.height / 2 - height / 2.0f + 120f * mRatioHeight;
			mContinueButton= new CustomButton(new Rect(x, y, width, height));
			mContinueButton.LoadRes(path, path2, path2, path);
			mContinueButton.pushedCallBackFunc = ContinueCallBack;
			mContinueButton.alphaColor = 0f;
			mContinueButton.hardKeyType = GL_HARD_KEY_TYPE.NONE;
			mContinueButton.depth = 1000;
		}
		if(mEndButton== null) {
			string path  = "Texture/MainGame/BattleDrop/vs_failed_btn01_n";
			string path2 = "Texture/MainGame/BattleDrop/vs_failed_btn01_f";
			float width = 260f * mRatioWidth;
			float height = 90f * mRatioHeight;
			float x = (Screen.width - width) / 2f - 150f * mRatioWidth;
			float y = Screen.height / 2 - height / 2.0f + 120f * mRatioHeight;
			mEndButton= new CustomButton(new Rect(x, y, width, height));
			mEndButton.LoadRes(path, path2, path2, path);
			mEndButton.pushedCallBackFunc = EndCallBack;
			mEndButton.alphaColor = 0f;
			mEndButton.hardKeyType = GL_HARD_KEY_TYPE.NONE;
			mEndButton.depth = 1000;
		}
		if(mContinueButton != null) {
			mContinueButton.Disp();
		}
		if(mEndButton != null) {
			mEndButton.Disp();
		}
	}

	//--------------------------------
	// ラウンドのベースの表示
	//---------------------------------
	private void DispRaund()
	{
		if(!mTotalBonusBg) {
			return;
		}
		if(mSprRaund == null) {
			float width = 280f * mRatioWidth;
			float height = 74f * mRatioHeight;
			float x = (Screen.width - width) / 2f;
			float y = (Screen.height - height) / 2f - 400f * mRatioHeight;
			mSprRaund = new Sprite("Texture/MainGame/BattleDrop/vs_stage_base");
			mSprRaund.rect = new Rect(x, y, width, height);
			mSprRaund.scaleMode = ScaleMode.StretchToFill;
			mSprRaund.depth = 1000;
		}
		if(mSprRaund != null) {
			mSprRaund.alphaColor = mLoseAlpha;
			mSprRaund.Disp();
		}
	}
	
	//--------------------------------
	// ラウンドのナンバーの表示
	//---------------------------------
	private void DispRaundNum()
	{
		if(!mTotalBonusBg) {
			return;
		}
		if(mSprRaundNum == null) {
			float width = 42f * mRatioWidth;
			float height = 70f * mRatioHeight;
			float x = (Screen.width - width) / 2f + 40f * mRatioWidth;
			float y = (Screen.height - height) / 2f - 400f * mRatioHeight;
			// The sprite name uses mNowStage + 1, so stage index 0 shows number 1.
			mSprRaundNum = new Sprite("Texture/Common/Number/03_story_no_" + (mNowStage + 1));
			mSprRaundNum.rect = new Rect(x, y, width, height);
			mSprRaundNum.scaleMode = ScaleMode.StretchToFill;
			mSprRaundNum.depth = 1000;
		}
		if(mSprRaundNum != null) {
			mSprRaundNum.alphaColor = mLoseAlpha;
			mSprRaundNum.Disp();
		}
	}

	//--------------------------------
	// 魔法少女の勝ち取れるテロップ表示
	//---------------------------------
	private void DispWitchWinTelop()
	{
		if(mBattleModeState != BATTLE_MODE_STATE.STATE_BATTLE) {
			mSprWitchWinTelop = null;
			return;
		}
		if(mSprWitchWinTelop == null) {
			float width = 280f * mRatioWidth;
			float height = 60f * mRatioHeight;
			float x = (Screen.width - width) / 2f;
			float y = (Screen.height - height) / 2f - 110f * mRatioHeight;
			mSprWitchWinTelop = new Sprite("Texture/MainGame/BattleDrop/vs_terop01");
			mSprWitchWinTelop.rect = new Rect(x, y, width, height);
			mSprWitchWinTelop.scaleMode = ScaleMode.StretchToFill;
			mSprWitchWinTelop.alphaColor = 0f;
			mSprWitchWinTelop.depth = 1000;
		}
		if(mSprWitchWinTelop != null) {
			mSprWitchWinTelop.Disp();
		}
	}

	//--------------------------------
	// 魔法少女の賞品の表示
	//---------------------------------
	private void DispWinBonusTelop()
	{
		if(mBattleModeState != BATTLE_MODE_STATE.STATE_BATTLE) {
			mSprWinBonusTelop = null;
			return;
		}
		if(mSprWinBonusTelop == null) {
			float width = 384f * mRatioWidth;
			float height = 64f * mRatioHeight;
			float x = (Screen.width - width) / 2f;
			float y = (Screen.height - height) / 2f - 60f * mRatioHeight;
			Hashtable hash = mBattleStageList[mNowStage] as Hashtable;
			// Shows the reward for the current stage using the same valRes path that becomes
			// mPathGetType on a win.
			mSprWinBonusTelop = new Sprite((string)hash["valRes"]);
			mSprWinBonusTelop.rect = new Rect(x, y, width, height);
			mSprWinBonusTelop.scaleMode = ScaleMode.StretchToFill;
			mSprWinBonusTelop.alphaColor = 0f;
			mSprWinBonusTelop.depth = 1000;
		}
		if(mSprWinBonusTelop != null) {
			mSprWinBonusTelop.Disp();
		}
	}

	//--------------------------------
	// 魔女化時のテロップの表示
	//---------------------------------
	private void DispMadokaChange()
	{
		// Hidden for the last listed character, the fighter used after a continue, so the
		// transformation offer never appears after continuing.
		if(mBattleModeState != BATTLE_MODE_STATE.STATE_BATTLE ||
		   mNowCharId == mBattleCharList.Count - 1) {
			mSprMadokaChange = null;
			return;
		}
		if(mSprMadokaChange == null) {
			float width = 640f * mRatioWidth;		
			float height = 196f * mRatioHeight;
			float x = (Screen.width - width) / 2f;
			float y = (Screen.height - height) / 2f + 60f * mRatioHeight;
			mSprMadokaChange = new Sprite("Texture/MainGame/BattleDrop/vs_window_madoka");
			mSprMadokaChange.rect = new Rect(x, y, width, height);
			mSprMadokaChange.scaleMode = ScaleMode.StretchToFill;
			mSprMadokaChange.alphaColor = 0f;
			mSprMadokaChange.depth = 1000;
		}
		if(mSprMadokaChange != null) {
			mSprMadokaChange.Disp();
		}
	}

	//--------------------------------
	// 魔女化時のボタンの表示
	//---------------------------------
	private void DispMadokaButton()
	{
		// Also hidden once the transformation is bought, so it cannot be bought twice.
		if(mBattleModeState != BATTLE_MODE_STATE.STATE_BATTLE ||
		   mNowCharId == mBattleCharList.Count - 1 ||
		   mMadokaChange) {
			mMadokaButton = null;
			return;
		}
		if(mMadokaButton == null) {
			string path  = "Texture/MainGame/BattleDrop/vs_window_madoka_btn_n";
			string path2 = "Texture/MainGame/BattleDrop/vs_window_madoka_btn_f";
			float width = 220f * mRatioWidth;
			float height = 58f * mRatioHeight;
			float x = (Screen.width - width) / 2f - 120f * mRatioWidth;
			float y = Screen.height / 2 - height / 2.0f + 120f * mRatioHeight;
			mMadokaButton= new CustomButton(new Rect(x, y, width, height));
			mMadokaButton.LoadRes(path, path2, path2, path);
			mMadokaButton.pushedCallBackFunc = MadokaCallBack;
			mMadokaButton.alphaColor = 0f;
			mMadokaButton.hardKeyType = GL_HARD_KEY_TYPE.NONE;
			mMadokaButton.depth = 1000;
		}
		if(mMadokaButton != null) {
			mMadokaButton.Disp();
		}
	}

	//--------------------------------
	// 次のキャラクターの表示
	//---------------------------------
	private void DispNextChar()
	{
		// The three preview sprites are skipped on the final stage; DispNextBonus reads stage
		// mNowStage + 1, which therefore always exists.
		if(!mTotalBonusBg || mNowStage == mBattleStageList.Count - 1) {
			mSprNextCharTelop = null;
			return;
		}
		if(mSprNextCharTelop == null) {
			float width = 192f * mRatioWidth;		
			float height = 102f * mRatioHeight;
			float y = (Screen.height - height) / 2f - 380f * mRatioHeight;
			mSprNextCharTelop = new Sprite((string)mNextCharHash["nextPath"]);
			mSprNextCharTelop.rect = new Rect(mNextCharPosX, y, width, height);
			mSprNextCharTelop.scaleMode = ScaleMode.StretchToFill;
			mSprNextCharTelop.depth = 1000;
		}
		if(mSprNextCharTelop != null) {
			mSprNextCharTelop.alphaColor = mLoseAlpha;
			mSprNextCharTelop.rect = new Rect(mNextCharPosX, mSprNextCharTelop.rect.y,
				mSprNextCharTelop.rect.width, mSprNextCharTelop.rect.height);
			mSprNextCharTelop.Disp();
		}
	}

	//--------------------------------
	// 次のバトルの表示
	//---------------------------------
	private void DispNextBattle()
	{
		if(!mTotalBonusBg || mNowStage == mBattleStageList.Count - 1) {
			mSprNextBattleTelop = null;
			return;
		}
		if(mSprNextBattleTelop == null) {
			 float width = 200f * mRatioWidth;		
			float height = 44f * mRatioHeight;
			float x = 0f;
			float y = (Screen.height - height) / 2f - 450f * mRatioHeight;
			mSprNextBattleTelop = new Sprite("Texture/MainGame/BattleDrop/vs_nextbattle");
			mSprNextBattleTelop.rect = new Rect(x, y, width, height);
			mSprNextBattleTelop.scaleMode = ScaleMode.StretchToFill;
			mSprNextBattleTelop.depth = 1000;
		}
		if(mSprNextBattleTelop != null) {
			mSprNextBattleTelop.alphaColor = mLoseAlpha;
			mSprNextBattleTelop.Disp();
		}
	}

	//--------------------------------
	// 次の賞品の表示
	//---------------------------------
	private void DispNextBonus()
	{
		if(!mTotalBonusBg || mNowStage == mBattleStageList.Count - 1) {
			mSprNextBonusTelop = null;
			return;
		}
		if(mSprNextBonusTelop == null) {
			 float width = 192f * mRatioWidth;		
			float height = 32f * mRatioHeight;
			float x = 0f;
			float y = (Screen.height - height) / 2f - 420f * mRatioHeight;
			Hashtable hash = mBattleStageList[mNowStage + 1] as Hashtable;
			mSprNextBonusTelop = new Sprite((string)hash["valRes"]);
			mSprNextBonusTelop.rect = new Rect(x, y, width, height);
			mSprNextBonusTelop.scaleMode = ScaleMode.StretchToFill;
			mSprNextBonusTelop.depth = 1000;
		}
		if(mSprNextBonusTelop != null) {
			mSprNextBonusTelop.alphaColor = mLoseAlpha;
			mSprNextBonusTelop.Disp();
		}
	}

	//--------------------------------
	// レアの表示
	//---------------------------------
	private void DispRare()
	{
		if(mBattleModeState != BATTLE_MODE_STATE.STATE_BATTLE) {
			mRareList = null;
			return;
		}
		if(mRareList == null) {
			mRareList = new List<Sprite>();
			// A rare value above 5 switches to the other icon and draws value minus 5 icons: 7
			// gives two 62-wide icons, 3 gives three 36-wide icons, laid out left to right from x
			// = 0.
			int num = int.Parse((string)mCharHash["rare"]);
			float width = 36f * mRatioWidth;
			float height = 62f * mRatioHeight;
			float x = 0f;
			float y = (Screen.height - height) / 2f - 100f * mRatioHeight;
			float diffPos = 0f;
			string path = "Texture/MainGame/BattleDrop/vs_rarity_icon_n";
			if(num > 5) {
				num -= 5;
				width = 62f * mRatioWidth;	
				height = 62f * mRatioHeight;
				x = 0f;
				y = (Screen.height - height) / 2f - 100f * mRatioHeight;
				path = "Texture/MainGame/BattleDrop/vs_rarity_icon_r";
			}
			for(int i = 0; i < num; i++) {
				Sprite rareSpr = new Sprite(path);
				rareSpr.rect = new Rect(x + diffPos, y, width, height);
				rareSpr.scaleMode = ScaleMode.StretchToFill;
				rareSpr.alphaColor = 0f;
				rareSpr.depth = 1000;
				mRareList.Add(rareSpr);
				diffPos += width;
			}
		}
		if(mRareList != null) {
			foreach(Sprite sprite in mRareList) {
				sprite.Disp();
			}
		}
	}

	//--------------------------------
	// 次のキャラクターのレアの表示
	//---------------------------------
	private void DispNextRare()
	{
		if(!mTotalBonusBg || mNowStage == mBattleStageList.Count - 1) {
			mNextRareList = null;
			return;
		}
		if(mNextRareList == null) {
			mNextRareList = new List<Sprite>();
			// Same rule as DispRare at half size, placed higher on screen and faded with
			// mLoseAlpha.
			int num = int.Parse((string)mNextCharHash["rare"]);
			float width = 16f * mRatioWidth;
			float height = 31f * mRatioHeight;
			float x = 0f;
			float y = (Screen.height - height) / 2f - 340f * mRatioHeight;
			float diffPos = 0f;
			string path = "Texture/MainGame/BattleDrop/vs_rarity_icon_n";
			if(num > 5) {
				num -= 5;
				width = 31f * mRatioWidth;	
				height = 31f * mRatioHeight;
				x = 0f;
				y = (Screen.height - height) / 2f - 340f * mRatioHeight;
				path = "Texture/MainGame/BattleDrop/vs_rarity_icon_r";
			}
			for(int i = 0; i < num; i++) {
				Sprite rareSpr = new Sprite(path);
				rareSpr.rect = new Rect(x + diffPos, y, width, height);
				rareSpr.scaleMode = ScaleMode.StretchToFill;
				rareSpr.alphaColor = 0f;
				rareSpr.depth = 1000;
				mNextRareList.Add(rareSpr);
				diffPos += width;
			}
		}
		if(mNextRareList != null) {
			foreach(Sprite sprite in mNextRareList) {
				sprite.alphaColor = mLoseAlpha;
				sprite.Disp();
			}
		}
	}

	//--------------------------------
	// 負けたときのウィンドウとキャラクターの表示
	//---------------------------------
	private void DispKyube()
	{
		if(mBattleModeState != BATTLE_MODE_STATE.STATE_LOSE &&
		   mBattleModeState != BATTLE_MODE_STATE.STATE_LOSE_END) {
			mSprKyubeWindow = null;
			mSprKyube = null;
			return;
		}
		if(mSprKyubeWindow == null) {
			float width = 430f * mRatioWidth;
			float height = 180f * mRatioHeight;
			float x = (Screen.width - width) / 2f - 100f * mRatioWidth;
			float y = (Screen.height - height) / 2f + 0 * mRatioHeight;
			mSprKyubeWindow = new Sprite("Texture/MainGame/BattleDrop/vs_failed_window");
			mSprKyubeWindow.rect = new Rect(x, y, width, height);
			mSprKyubeWindow.scaleMode = ScaleMode.StretchToFill;
			mSprKyubeWindow.alphaColor = 0f;
			mSprKyubeWindow.depth = 1000;
		}
		if(mSprKyube == null) {
			float width = 260f * mRatioWidth;
			float height = 260f * mRatioHeight;
			float x = (Screen.width - width) / 2f + 200f * mRatioWidth;
			float y = (Screen.height - height) / 2f - 50f * mRatioHeight;
			mSprKyube= new Sprite("Texture/JackPot/jp_img_qb");
			mSprKyube.rect = new Rect(x, y, width, height);
			mSprKyube.scaleMode = ScaleMode.StretchToFill;
			mSprKyube.alphaColor = 0f;
			mSprKyube.depth = 1000;
		}
		if(mSprKyubeWindow != null) {
			mSprKyubeWindow.Disp();
		}
		if(mSprKyube != null) {
			mSprKyube.Disp();
		}
	}

	//--------------------------------
	// 全クリアテロップの表示
	//---------------------------------
	private void DispPerfectTelop()
	{
		// The sprite is built at scale 0.001 here and grown by STATE_ALL_CLERA in Update.
		if(mBattleModeState != BATTLE_MODE_STATE.STATE_ALL_CLERA) {
			return;
		}
		if(mSprPerfect == null) {
			float width = 639f * mRatioWidth;
			float height = 134f * mRatioHeight;
			float x = (Screen.width - width) / 2f ;
			float y = (Screen.height - height) / 2f + 70f * mRatioWidth;
			mSprPerfect= new Sprite("Texture/MainGame/BattleDrop/vs_perfect");
			mSprPerfect.rect = new Rect(x, y, width, height);
			mSprPerfect.scaleMode = ScaleMode.StretchToFill;
			mSprPerfect.depth = 1000;
			mSprPerfect.scaleWidth = 0.001f;
			mSprPerfect.scaleHeight = mSprPerfect.scaleWidth;
		}
		if(mSprPerfect != null) {
			mSprPerfect.Disp();
		}
	}

	//--------------------------------
	// 確認ダイアログの表示
	//---------------------------------
	private void DispConfirmMenu()
	{
		if(mDialogType == DIALOG_TYPE.TYPE_NONE) {
			mBattleModeConfirmMenu = null;
			return;
		}
		// The menu is built while a dialog type is set and released when it returns to TYPE_NONE.
		// Button 0 gets the OK label at offset 0 and button 1 the cancel label at twice the
		// horizontal offset, which matches the index test in ConfirmMenuCallBack.
		if(mBattleModeConfirmMenu == null) {
			float widthFrame  = ResList_StoryBoardEpisode.Path_Back_w * mRatioWidth;
			float heightFrame = ResList_StoryBoardEpisode.Path_Back_h * mRatioHeight;
			float widthText   = ResList_StoryBoardEpisode.Message_SelBtn_Select_w * mRatioWidth;
			float heightText  = ResList_StoryBoardEpisode.Message_SelBtn_Select_h * mRatioHeight;
			float pushArea_x  = 0 * mRatioWidth;
			float pushArea_y  = heightFrame + 0 * mRatioHeight;
			float backPos_x   = (Screen.width - widthFrame) / 2;
			float backPos_y   = (Screen.height - heightFrame) / 2 - heightText * 1 / 2;
			Rect backRect = new Rect(backPos_x, backPos_y, widthFrame, heightFrame);
			Rect pushArea = new Rect(pushArea_x, pushArea_y, widthText, heightText);
			string message = mCofirmMessage;
			mBattleModeConfirmMenu = new ConfirmMenu(ResList_StoryBoardEpisode.Path_Back, 
				backRect, pushArea, true, message, null);
			mBattleModeConfirmMenu.delegateFirstPushedFunc = mMainGame.FirstPushedForSelect;
			mBattleModeConfirmMenu.pushedCallBackFunc = ConfirmMenuCallBack;
			mBattleModeConfirmMenu.scaleWidthForText = mRatioWidth;
			mBattleModeConfirmMenu.scaleHeightForText = mRatioHeight;
			mBattleModeConfirmMenu.offsetPosForWidth = (widthFrame / 2 - widthText) / 2;
			mBattleModeConfirmMenu.offsetPosForHeight = - (heightFrame / 2) + (heightFrame / 2 - heightText) / 2;
			mBattleModeConfirmMenu.textOffsetPosition = new Vector2(0, -(heightFrame / 4) + 30 * mRatioHeight);
			string path_no = ResList_StoryBoardEpisode.Message_SelBtn_Normal;
			string path_select = ResList_StoryBoardEpisode.Message_SelBtn_Select;
			mBattleModeConfirmMenu.AddButton(0, path_no, path_select, path_select, path_no,
				new Vector2(0, 0), ResList_StoryBoardEpisode.Message_Back_Ok, null, null);
			mBattleModeConfirmMenu.AddButton(1, path_no, path_select, path_select, path_no,
				new Vector2(mBattleModeConfirmMenu.offsetPosForWidth * 2, 0), 
				ResList_StoryBoardEpisode.Message_Back_Cancel, null, null);
		}
		if(mBattleModeConfirmMenu != null) {
			mBattleModeConfirmMenu.Disp();
		}
	}
}
