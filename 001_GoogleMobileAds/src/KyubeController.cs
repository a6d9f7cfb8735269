/*
 * Drives a character that waits at an upper spot, drops to a lower area, hops left and right there
 * while taking hits, and after enough hits fades out, drops an item and descends back to the upper
 * spot. Update runs these phases in a fixed order each frame: post-defeat descent, idle hops
 * between the two upper X values, landing from the drop, the lower left/right hop state machine,
 * collider growth, defeat fade, and finally a height flag written to Global. Hits come from
 * OnCollisionEnter and StandSwingDamage, which both raise mHitNum. That count is checked against
 * KYUBE_LIFE only when the character lands in the lower area. The transform is written here only
 * during the descent, on defeat and on load, so the landing checks read positions moved by other
 * means, such as the clips played on mAnimation. A static defeat counter kept in PlayerPrefs
 * decides when voice lines are requested with the onlyOne flag.
 */
using UnityEngine;

public class KyubeController : MonoBehaviour 
{
	/// <summary>
	/// Separate collider object made in Start. It is parked at (50,0,0) and moved under a landing
	/// spot while ColliderScale grows its Y scale.
	/// </summary>
	private GameObject mObjCol = null;
	private GameObject mObjAnim = null;			// アニメーション制御用
	/// <summary>
	/// This object's own box collider. Each lower landing disables it and sets its width to 0;
	/// Update widens it again and ColliderScale re-enables it.
	/// </summary>
	private BoxCollider mBoxCollider;
	//------------------------
	private const float			COL_SCALE_X = 3.268263f;
	private const float			COL_SCALE_Y = 2.842203f;
	private const float			COL_SCALE_Z = 3.551011f;
	//------------------------
	private const float			DOWN_POSX = 103.6634f;
	private const float			DOWN_POSY = -7.0269260f;
	private const float			DOWN_POSZ = -16.67203f;
	//------------------------
	private const float			DOWN_POS_MOVE_X = 96.34995f;
	private const float			DOWN_POS_MOVE_Y = -7.0269260f;
	private const float			DOWN_POS_MOVE_Z = -16.67203f;
	//------------------------
	private const float			UP_POSX = 107.2632f;
	private const float			UP_POSY = -0.7048588f;
	private const float			UP_POSZ = -8.007724f;
	//------------------------
	private const float			UP_RE_POSX  = 92.73708f;
	//------------------------
	private const float 		KYUBE_POS_Y = 2.2f;
	/// <summary>
	/// Hit count at which a lower landing becomes a defeat. IsDeath is true from this count up.
	/// </summary>
	private const int			KYUBE_LIFE  = 5;
	//------------------------
	private Transform	mTransform;
	private Animation	mAnimation;
	/// <summary>
	/// True during the drop from the upper spot; cleared when all three lower landing thresholds
	/// are met.
	/// </summary>
	private bool		mJamp			= false;
	private float		mPosX			= 0f;
	private float		mPosY			= 0f;
	private float		mPosZ			= 0f;
	//------------------------
	private float		mTempY			= 0f;
	private float		mPrevY			= 0;
	private float		mPowY			= 0;
	//------------------------
	private float		mTempX			= 0f;
	private float		mPrevX			= 0;
	private float		mPowX			= 0;
	//------------------------
	private float		mNextJampTime	= 0;
	/// <summary>
	/// Defeat time. In a bonus the revived character waits 12 seconds after it before dropping
	/// again.
	/// </summary>
	private float		mTime			= 0;
	/// <summary>
	/// Start of the current idle wait at the upper spot. An idle hop fires after 60 seconds without
	/// hit activity.
	/// </summary>
	private float		mDefPosTime		= 0;
	private float		mBoxSizeX		= 0f;
	//------------------------
	private int			mHitNum			= 0;
	/// <summary>
	/// Defeat fade value, lowered by 0.01 per frame-rate unit. Reaching 0 ends the defeat phase.
	/// </summary>
	private float		mAlpha			= 1.0f;
	//------------------------
	private bool		mDelete			= false;
	//------------------------
	private bool		mScaleStart		= false;
	private float		mColScale		= COL_SCALE_Y;
	//------------------------
	private bool		mDefPosFlag		= false;
	//------------------------
	private	DOWN_JAMP_STATE	mDownJampState	= DOWN_JAMP_STATE.STATE_RIGHT;
	/// <summary>
	/// Last lower hop clip. Each hop toggles it between Jump and JumpRe, and defeat resets it to
	/// JumpRe so the first hop after revival plays Jump.
	/// </summary>
	private string		mAnimName		= "JumpRe";
	//------------------------
	private GameObject			 mObjResEffect;
	private SoundManager		 mSoundManager;
	private Vector3				 mInitPos;
	//------------------------
	private enum DOWN_JAMP_STATE
	{
		STATE_NONE = 0,
		STATE_RIGHT,
		STATE_LEFT,
		STATE_RIGHT_AIR,
		STATE_LEFT_AIR,
		STATE_SUBJUGATION,
	}

	/// <summary>
	/// Defeat counter shared by every instance, persisted through PlayerPrefs. It grows only while
	/// voice is enabled.
	/// </summary>
	private static int qbDownCount = 0;

	private float _lastPlayedVoiceTime = 0f;

	/// <summary>
	/// ゲーム開始/再開時に保存されているパラメータを取得する
	/// </summary>
	public static void LoadQBDown()
	{
		// PlayerPrefs.GetInt returns 0 when the key does not exist yet, so a first run starts
		// counting from 0.
		qbDownCount = PlayerPrefs.GetInt("__KyubeController__QB_DownCount");
	}
	
	/// <summary>
	/// ゲーム中断時にパラメータを保存する
	/// </summary>
	public static void SaveQBDown()
	{
		PlayerPrefs.SetInt("__KyubeController__QB_DownCount", qbDownCount);
	}

	/// <summary>
	/// QBがやられたら
	/// </summary>
	public static void AddQBDown()
	{
		if (VoiceMan.GetInstance().IsEnable()) 	// ボイスが無効な場合はすべての処理をしない。
			qbDownCount++;
	}


	/// <summary>
	/// Sets the upper spot, creates the separate collider at its parking position, finds the sound
	/// manager and the child that plays the character clips, and then applies the saved lower-area
	/// state if one is flagged.
	/// </summary>
	void Start () 
	{
		mTransform	= this.transform;
		mAnimation	= this.animation;
		mPosY		= UP_POSY;
		mPosX		= UP_POSX;
		mPosZ		= UP_POSZ;
		mInitPos = new Vector3( mPosX, mPosY, mPosZ );
		//--------------------------------------
		// コライダーの追加
		//--------------------------------------
		GameObject	obj;
		obj			= (GameObject)Resources.Load( "Prefabs/KyubeCollider" );
		mObjCol		= (GameObject)GameObject.Instantiate( obj, new Vector3( 50f, 0f, 0f ), Quaternion.identity );
		//--------------------------------------
		// サウンドマネージャ
		//--------------------------------------
		obj				= GameObject.Find( "Sound Manager" );
		mSoundManager	= (SoundManager)obj.GetComponent("SoundManager");
		//--------------------------------------
		// アニメーション制御用オブジェクトの取得
		//--------------------------------------
		mObjAnim = mTransform.FindChild( "KyubeAnim" ).gameObject;
		mObjAnim.animation.Play("Stand");
        //--------------------------------------
		// ステータス制御
		//--------------------------------------
		mBoxCollider = GetComponent<BoxCollider>();

		// The first idle hop can come 60 seconds after scene start.
		mDefPosTime = Time.time;
        // LoadKyubeState writes mTransform directly, so it must run after mTransform is assigned
        // above.
        if ( SaveManager.kyubeyState ) {
			LoadKyubeState();
		}
	}
	
	void Update () 
	{
		if( true == mDelete ) 
		{
			// Moves down 1.5 per frame-rate unit until the transform is at or below UP_POSY. The
			// new mPosY is applied at the end of this block, with X and Z held at their start
			// values.
			if( UP_POSY < mTransform.position.y )
			{
				mPosY -= 1.5f * Global.frameRateOffset;
			}
			else
			{
				// Init snaps mPosY back to UP_POSY, so the final position is exact, which the
				// equality tests in the idle logic need.
				Init();
				//------------------------
				if ( mPlayReviveSound )
				{
					// 定時ロングボイスに出さないように条件満たしたときのみ出す
					bool onlyOne = false;
					// From the 10th recorded defeat on, the revive line is requested with onlyOne
					// true and followed by DoCheck. Below that it is requested with false.
					if (qbDownCount >= 10)
						onlyOne = true;

					VoiceMan.GetInstance().PlaySound(VoiceData.Situation.CubeIsRevive, onlyOne);
					if(onlyOne)
						VoiceMan.GetInstance().DoCheck(VoiceData.Situation.CubeIsRevive);
					
					mPlayReviveSound = false;
				}
				// ボーナス中に限りアニメの再生
				if( Global.isBonus && Global.exSlotRot >= 1 )
				{
					if( false == mObjAnim.animation.IsPlaying("Stand") )
					{
						mObjAnim.animation.Play("Stand");
					}
					if( 12f <= (Time.time - mTime) )
					{
						mJamp		= true;
						mDelete		= false;
						mTime		= 0;
						// ジャンプアニメ
						mObjAnim.animation.Play("Jump");
						// キューブ用アニメ
						mAnimation	.Play("AnimCollJumpDef");
						//----------------------------------
						JampInitY();
					}
				}
				else
				{
					// Outside that bonus case the descent ends here and the 60-second idle timer
					// restarts.
					mDelete			= false;
					mTime			= 0;
					mDefPosTime		= Time.time;
					mDefPosFlag		= false;
					//------------------------
					mObjAnim.animation.Play("Stand");
				}
			}
			mTransform.position	= new Vector3( mInitPos.x, mPosY, mInitPos.z );
		}
		//--------------------------------
		// ランダム移動処理
		//--------------------------------
		if( UP_POSX == mTransform.position.x ||
			UP_RE_POSX == mTransform.position.x )
		{
			// Any pending hit activity keeps restarting the idle timer while the character stands
			// at UP_POSX.
			if( true == Global.mKyubeHit ||
				-1 != Global.nextHitId	||
				0 < Global.exSlotRot )
			{
				if( UP_POSX == mTransform.position.x )
				{
					if( false == mDefPosFlag )
					{
						mDefPosFlag = false;
						mDefPosTime = Time.time;
					}
				}
			}

			if( false == mDefPosFlag )
			{
				// A hop starts after 60 quiet seconds, or at once when a hit is pending and the
				// character stands at UP_RE_POSX. Standing at UP_POSX plays AnimCollJumpNormal
				// with Jump; at UP_RE_POSX it plays the Re pair.
				if( (( 60f <= Time.time - mDefPosTime ) &&
					false == Global.mKyubeHit &&
					 -1 == Global.nextHitId &&
					  0 >= Global.exSlotRot) ||
					 ( (-1 != Global.nextHitId || true == Global.mKyubeHit) &&
					(UP_RE_POSX == mTransform.position.x)))
				{
					// 通常右からジャンプ
					mAnimation.Stop();
					string animeName = mTransform.position.x == UP_POSX ? "AnimCollJumpNormal" : "AnimCollJumpNormalRe";
					mAnimation.Play(animeName);
					// ジャンプアニメ
					mObjAnim.animation.Stop();
					animeName = animeName.Equals("AnimCollJumpNormal") ? "Jump" : "JumpRe";
					mObjAnim.animation.Play(animeName);

					mDefPosFlag	= true;
				}
			}
			else
			{
				// 通常右からジャンプアニメが終了した
				if( false == mAnimation.IsPlaying("AnimCollJumpNormal") &&
					false == mAnimation.IsPlaying("AnimCollJumpNormalRe") &&
					false == mObjAnim.animation.IsPlaying("Jump") &&
					false == mObjAnim.animation.IsPlaying("JumpRe") )
				{
					// 立ちアニメへ
					if( mTransform.position.x == UP_POSX )
					{
						mObjAnim.animation.PlayQueued("Stand");
					}
					else if( mTransform.position.x == UP_RE_POSX )
					{
						mObjAnim.animation.PlayQueued("StandRe");
					}
					if( mObjAnim.animation.IsPlaying("Stand") ||
						mObjAnim.animation.IsPlaying("StandRe") )
					{
						mDefPosFlag = false;
						mDefPosTime = Time.time;
					}
				}
			}
		}
		if( true == mJamp &&
			false == mDelete )
		{
			// Landing from the drop: X, Y and Z must all be at or below the lower right
			// thresholds.
			if( DOWN_POSX >= mTransform.position.x )
			{
				if( DOWN_POSY >= mTransform.position.y )
				{
					if( DOWN_POSZ >= mTransform.position.z  )
					{
						mJamp		= false;

						// 待機アニメに
						mObjAnim.animation.Play("Stand");
						//----------------------------
						// 下位置の右ジャンプ処理へ移行
						//----------------------------
						mDownJampState =  DOWN_JAMP_STATE.STATE_RIGHT;
						mNextJampTime = Time.time;
						//-------------------------------
						// コライダーのスケールを設定
						mScaleStart				= true;
						mBoxCollider.size		= new Vector3( 0f, 1f, 1f );
						mColScale				= COL_SCALE_Y;
						mBoxCollider.enabled	= false;
						mObjCol.transform.position	= new Vector3( 103.6721f, -9.719788f, -16.33092f );
					}
				}
			}
		}
		//-----------------
		// 左右ランダム移動
		//-----------------
		if( DOWN_JAMP_STATE.STATE_NONE  != mDownJampState &&
			DOWN_JAMP_STATE.STATE_SUBJUGATION != mDownJampState )
		{
			if( DOWN_JAMP_STATE.STATE_LEFT  == mDownJampState ||
				DOWN_JAMP_STATE.STATE_RIGHT == mDownJampState )
			{
				// Every frame from 2 seconds after a landing, Random.value is scaled by 100 and
				// truncated. Results of 50 and above, about half, start a hop; otherwise the roll
				// repeats next frame.
				if( 2.0f <= Time.time - mNextJampTime )
				{
					// 右に移動
					int rand = (int)( UnityEngine.Random.value*100f );
					if( 50 <= rand )
					{
						// 移動先
						mDownJampState = DOWN_JAMP_STATE.STATE_LEFT == mDownJampState ?
										 DOWN_JAMP_STATE.STATE_LEFT_AIR	:
										 DOWN_JAMP_STATE.STATE_RIGHT_AIR;
						JampInitY();
						
						mPowX		 = -0.15f;
						// The character clip alternates with every hop, and the matching collider
						// clip is chosen from it: Jump goes with AnimCollJump, JumpRe with
						// AnimCollJumpRe.
						mAnimName	 = mAnimName.Equals("Jump") ? "JumpRe" : "Jump";
						// ジャンプアニメ
						mObjAnim.animation.Play( mAnimName );
						string animeName = mAnimName.Equals("Jump") ? "AnimCollJump" : "AnimCollJumpRe";
						// キューブ用アニメ
						mAnimation.Play( animeName );
						
						mPrevX =  mPosX;
						//-------------------------------
						// コライダーのスケールを設定
						//-------------------------------
						mColScale	  = COL_SCALE_Y;
						mBoxCollider.size = new Vector3( 1f, 1f, 1f );
						mBoxSizeX = 0f;
					}
				}
			}
			else if( DOWN_JAMP_STATE.STATE_RIGHT_AIR == mDownJampState )
			{
				// RIGHT_AIR lands at the lower left once X and Y are both at or below the
				// DOWN_POS_MOVE thresholds.
				if( DOWN_POS_MOVE_X >= mTransform.position.x )
				{
					if( DOWN_POS_MOVE_Y >= mTransform.position.y )
					{
						//----------------------------------
						// 次の移動先決め
						//----------------------------------
						mScaleStart				= true;
						mBoxCollider.size		= new Vector3( 0f, 1f, 1f );
						mBoxCollider.enabled	= false;
						mObjCol.transform.position= new Vector3( 96.16343f, -9.719788f, -16.33092f );

						mNextJampTime			= Time.time;
						mAnimation.Stop();
						// A level-up forces mHitNum to KYUBE_LIFE, so this landing becomes a
						// defeat. mDeleteByLevelUp then suppresses the revive voice, and the down
						// voice is skipped as well.
						if( true == Global.levelUpFlag )
						{
							mHitNum		 = KYUBE_LIFE;
							mDeleteByLevelUp = true;
						}
						// ダメージを受けているだけの時は立ちアニメ
						if( mHitNum >= KYUBE_LIFE )
						{
							// 下位置中央
							mDownJampState		 = DOWN_JAMP_STATE.STATE_SUBJUGATION;
							// 撃破アニメ
							if ( !Global.levelUpFlag )
							{
								AddQBDown();	// ボイスフラグを立てる
								
								// 定時ロングボイスに出さないように条件満たしたときのみ出す
								bool onlyOne = false;
								// AddQBDown runs first, so the count includes this defeat. For
								// example, with 4 earlier defeats and voice enabled, the count
								// becomes 5 and the line goes out with onlyOne true plus DoCheck.
								if (qbDownCount >= 5)
									onlyOne = true;

								VoiceMan.GetInstance().PlaySound(VoiceData.Situation.CubeIsDown, onlyOne);
								if(onlyOne)
									VoiceMan.GetInstance().DoCheck(VoiceData.Situation.CubeIsDown);
							}
							mObjAnim.animation.Play("Down");
							// サウンドの再生
							mSoundManager.PlayOneShotForSE(SE_PTN_TYPE.KYUBE_DOWN);
						}
						else
						{
							// 下位置左
							mDownJampState = DOWN_JAMP_STATE.STATE_LEFT;
							// 待機アニメに変更
							mObjAnim.animation.PlayQueued("StandRe");
						}
					}
				}
			}
			else
			{
				// LEFT_AIR lands at the lower right once X is at or above DOWN_POSX and Y at or
				// below DOWN_POSY. The rotation is reset to identity about Y.
				if( DOWN_POSX <= mTransform.position.x )
				{
					if( DOWN_POSY >= mTransform.position.y )
					{
						//----------------------------------
						// 次の移動先決め
						//----------------------------------
						mScaleStart				= true;
						mBoxCollider.size		= new Vector3( 0f, 1f, 1f );
						mBoxCollider.enabled	= false;
						mTransform.rotation = Quaternion.AngleAxis( 0f, Vector3.up);
						mObjCol.transform.position		= new Vector3( 103.6721f, -9.719788f, -16.33092f );

						mNextJampTime			= Time.time;
						mAnimation.Stop();
						if( true == Global.levelUpFlag )
						{
							mHitNum		 = KYUBE_LIFE;
							mDeleteByLevelUp = true;
						}
						// ダメージを受けているだけの時は立ちアニメ
						if( mHitNum >= KYUBE_LIFE )
						{
							// 下位置中央
							mDownJampState		 = DOWN_JAMP_STATE.STATE_SUBJUGATION;
							// 撃破アニメ
							mObjAnim.animation.Play("DownRe");
							if ( !Global.levelUpFlag )
							{
								AddQBDown();	// ボイスフラグを立てる
								
								// 定時ロングボイスに出さないように条件満たしたときのみ出す
								bool onlyOne = false;
								if (qbDownCount >= 5)
									onlyOne = true;
								
								VoiceMan.GetInstance().PlaySound(VoiceData.Situation.CubeIsDown, onlyOne);
								if(onlyOne)
									VoiceMan.GetInstance().DoCheck(VoiceData.Situation.CubeIsDown);
							}
							// サウンドの再生
							mSoundManager.PlayOneShotForSE(SE_PTN_TYPE.KYUBE_DOWN);
						}
						else
						{
							// 下位置右
							mDownJampState = DOWN_JAMP_STATE.STATE_RIGHT;
							// 待機アニメに変更
							mObjAnim.animation.PlayQueued("Stand");
						}
					}
				}
			}
		}
		// Runs every frame but returns at once unless a landing has set mScaleStart.
		ColliderScale();
		//--------------------------------
		// 飛びホイル撃破
		//--------------------------------
		if( DOWN_JAMP_STATE.STATE_SUBJUGATION == mDownJampState )
		{
			if( false == mObjAnim.animation.IsPlaying("Down") || false == mObjAnim.animation.IsPlaying("DownRe"))
			{
				// At frameRateOffset 1 the fade takes 100 frames. The character is then placed 100
				// units above its start with mDelete set, so the descent branch at the top of
				// Update brings it back down.
				if( 0f < mAlpha )
				{
					mAlpha -= 0.01f * Global.frameRateOffset; 
				}
				else
				{
					mDownJampState			= DOWN_JAMP_STATE.STATE_NONE;
					mTransform.position = new Vector3( mInitPos.x, mInitPos.y + 100f, mInitPos.z );
					mObjAnim.animation.Play("Jump");
					// ボイスデータの格納
					if (!mDeleteByLevelUp)
					{
						// The revive voice is armed only for defeats by hits, not for level-up
						// defeats.
						mPlayReviveSound = true;
					}
					mDeleteByLevelUp = false;
					mDelete					= true;
					mHitNum					= 0;
					mAlpha					= 1f;
					mAnimName				= "JumpRe";
					mPosY					= mInitPos.y + 100f;
					mPosX					= UP_POSX;
					mPosZ					= UP_POSZ;
					// グリーフシードドロップ開始
					DropGriefSeed();

					// mTime marks the defeat for the 12-second bonus wait in the descent branch.
					mTime				= Time.time;
					mDefPosFlag			= false;
					mDefPosTime			= Time.time;
				}
			}
		}
		//---------------------------------------------------
		// キューブ（キャラクター）がバーのライン上にあるか。
		//---------------------------------------------------

		if (mTransform.position.y >= -2f)	// Kyubeが出現して良い位置にいるか
		{
			Global.debagKyube = true;
		}
		else
		{
			Global.debagKyube = false;
		}

		// キャラクター当たり判定スケールアップ
		if( 1f > mBoxCollider.size.x )
		{
			mBoxSizeX	+= 0.10f * Global.frameRateOffset;
			mBoxCollider.size = new Vector3( mBoxSizeX, 1f, 1f );
		}
	}

	//---------------------------------
	private void DropGriefSeed()
	{
		if( false == Global.isBonus )
		{
			Global.dropItem.GriefSeedStartDrop(ITEM_OBJ_TYPE.GRIEF_SEED_C );
		}
		else
		{
			Global.dropItem.GriefSeedStartDrop(ITEM_OBJ_TYPE.GRIEF_SEED_E );
		}
	}
	//----------------------------
	// ジャンプ計算
	//----------------------------
	private void CalcJamp()
	{
		mTempY = mPosY;
		//----
		float y = mPosY - mPrevY + mPowY;
		//----
		mPosY += y;

		mPrevY = mTempY;
		//----
		// 絶対値が0.2f以下なら遅くする
		if( 0.2f >= Mathf.Abs( y ) )
		{
			mPowY = -0.010f;
		}
		else
		{
			mPowY = -0.25f;
		}
	}
	//----------------------------
	// ジャンプ計算
	//----------------------------
	private void CalcJampX()
	{
		mTempX = mPosX;
		//----
		float x = 0f;
		if( DOWN_JAMP_STATE.STATE_RIGHT_AIR == mDownJampState )
		{
			x = mPosX - mPrevX + mPowX;
		}
		else if( DOWN_JAMP_STATE.STATE_LEFT_AIR == mDownJampState )
		{
			x = mPosX - mPrevX - mPowX;
		}
		//----
		mPosX += x;
		
		mPrevX = mTempX;
		//----
		mPowX = 0f;
	}
	//-----------------------
	// コライダーのスケール 
	//-----------------------
	private void ColliderScale()
	{
		if( false == mScaleStart )
		{
			return;
		}
		mColScale += 1f * Global.frameRateOffset;

		if( 7f <= mColScale )
		{
			mColScale = 7f;
			mObjCol.transform.position	= new Vector3( 50f, 0f, 0f );
			mScaleStart					= false;
			mBoxCollider.enabled		= true;
		}
		mObjCol.transform.localScale= new Vector3( COL_SCALE_X, mColScale, COL_SCALE_Z );
	}
	
	/// <summary>
	/// Index 0 gives UP_POSY, 1 gives UP_POSX, 2 gives UP_RE_POSX, and any other index gives 0.
	/// KyubeTalkController reads these in its Start.
	/// </summary>
	public float GetConstantPos(int constantIndex)
	{
		float val = 0f;
		switch( constantIndex )
		{
		case 0:
			val = UP_POSY;
			break;
		case 1:
			val = UP_POSX;
			break;
		case 2:
			val	= UP_RE_POSX;
			break;
		default:
			break;
		}
		return val;
	}
	//-----------------------
	// フラグ関係
	//-----------------------
	//-----------------------
	// 死んだか
	//-----------------------
	public bool IsDeath()
	{
		return ( KYUBE_LIFE <= mHitNum) ? true : false;
	}
	//-----------------------
	// キューブを移動させるか
	//-----------------------
	public void KyubeModeStart()
	{
		if( DOWN_JAMP_STATE.STATE_NONE != mDownJampState ||
		   (true == Global.isBonus && Global.exSlotRot < 1) )
		{ 
			return;
		}
		// ちらつき対策
		Init();

		mJamp	= true;
		if( null != mAnimation )
		{
			mAnimation.Play("AnimCollJumpDef");
		}
		if( null != mObjAnim )
		{
			mObjAnim.animation.Play("Jump");
		}
		//----------
		JampInitY();
	}
	/// <summary>
	/// Prepares CalcJamp: the previous delta is set to zero and an upward push of 1.2 is applied.
	/// </summary>
	private void JampInitY()
	{
		mPowY	= 1.2f;
		mPrevY	= mPosY;
	}
	//-----------------------
	// 初期化
	//-----------------------
	public void Init()
	{
		mPosY = UP_POSY;
		mPosX = UP_POSX;
		mPosZ = UP_POSZ;
		//---------------
		mHitNum = 0;
		mAlpha	= 1f;
		//---------------
		Global.mKyubeHit = false;
		//---------------
		mScaleStart		 = false;
		//--------------
		// エフェクト削除
		//--------------
		if( null != mObjResEffect )
		{
			Destroy( mObjResEffect );
			mObjResEffect = null;
		}
	}

	/// <summary>
	/// Set when a level-up forces the defeat, so the revive voice is skipped. It is cleared at the
	/// end of the fade.
	/// </summary>
	private bool mDeleteByLevelUp = false;
	/// <summary>
	/// Armed at the end of a hit defeat's fade and consumed when the descent finishes.
	/// </summary>
	private bool mPlayReviveSound = false;
	public void StandSwingDamage()
	{
		// Counts the hit only at or below the lower height; any higher Y value, including
		// mid-hop, is ignored.
		if( DOWN_POSY < mTransform.position.y )
		{
			return;
		}
		mHitNum++;
	}
	//---------------------------------
	// セーブデータ読み込み
	//---------------------------------
	public void LoadKyubeState()
	{
		mPosX					= DOWN_POSX;
		mPosY					= DOWN_POSY;
		mPosZ					= DOWN_POSZ;
		mDownJampState			= DOWN_JAMP_STATE.STATE_RIGHT;
		mNextJampTime			= 0;
		mJamp					= false;
		mTransform.position		= new Vector3( mPosX, mPosY, mPosZ );
	}
	//---------------------------------
	// セーブデータ書き込み
	//---------------------------------
	public void SaveKyubeState()
	{
		if ( mTransform.position.y >= UP_POSY ) {
			SaveManager.kyubeyState = false;
		}
		else {
			SaveManager.kyubeyState = true;
		}
	}
	//-------------------
	// 衝突した時
	//-------------------
	private void OnCollisionEnter( Collision col )
	{
		if( mTransform.position.y >= -3f )
		{
			if( col.collider.tag == "CoinObject")
			{
				CoinController	coin;
				coin = (CoinController)col.gameObject.GetComponent("CoinController");
				if (coin.KyubeHit)
				{
					return;
				}
				else  coin.KyubeHit = true;
			}

			// ヒットエフェクト
			if( null != mObjResEffect )
			{
				Destroy( mObjResEffect );
				mObjResEffect = null;
			}
			// Loads the prefab, then replaces the reference with an instance at the colliding
			// object's position.
			mObjResEffect = (GameObject)Resources.Load( "Effect/HitEffect" );
			mObjResEffect = (GameObject)GameObject.Instantiate( mObjResEffect, col.transform.position, Quaternion.identity );
			// サウンドの再生
			mSoundManager.PlayOneShotForSE( SE_PTN_TYPE.MONO_HIT );
			//-------------------
			// ダメージ
			//-------------------
			mHitNum++;

			// The hit voice plays only before the final hit and at most once per second. Because
			// _lastPlayedVoiceTime starts at 0, the first one needs Time.time above 1.
			if( mHitNum < KYUBE_LIFE && (Time.time - _lastPlayedVoiceTime > 1 ) )
			{
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.DropSpecialItemHit, true);
				_lastPlayedVoiceTime = Time.time;
			}
		}
	}
}
