/*
 * Runs one timed boss encounter. Start loads endurance and a time limit from the table for
 * Global.witchId and may resume a saved remaining time and hit count. Update waits until MainGame
 * reports the card is enabled, then turns a clock hand and sets time-up once the remaining time
 * has passed; collisions above the HitPos child count as hits. After time-up it fades the telops,
 * plays a failure sound, shrinks and lifts the object, and sets the end flag that IsTimeOver
 * returns. Sprites are only created inside Disp, and static win flags for three types persist
 * through PlayerPrefs.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 魔女さん制御
/// </summary>
public class WitchController : MonoBehaviour {

	/// <summary>
	/// サイズ比率幅
	/// </summary>
	private float mRatioWidth;
	/// <summary>
	/// サイズ比率高
	/// </summary>
	private float mRatioHeight;
	/// <summary>
	/// 打撃の回数
	/// </summary>
	private int mHitNum;
	/// <summary>
	/// 消滅回数
	/// </summary>
	private int mDeleteHitNum = 5;
	/// <summary>
	/// ヒットエフェクト
	/// </summary>
	private GameObject mObjResEffect;
	private Transform mTransform;
	/// <summary>
	/// ハッシュテーブル
	/// </summary>
	private Hashtable mHash;
	/// <summary>
	/// 消滅時間
	/// </summary>
	private float mDeleteTime = -1;
	private SoundManager mSoundManager;
	private MainGame mMainGame;
	private Sprite mSprTelop;
	private Sprite mSprTime;
	private Sprite mSprLoseTelop;
	/// <summary>
	/// Time.time at the moment the timer started; all elapsed time in this session is measured from
	/// it.
	/// </summary>
	private float mTime;
	/// <summary>
	/// セーブ時間
	/// </summary>
	private float mSaveTime;
	/// <summary>
	/// Degrees the clock hand moves per second, 360 divided by the time limit; a limit of 30 gives
	/// 12.
	/// </summary>
	private float mAngle;
	private float mAddAngle;
	/// <summary>
	/// Seconds the failure telop stays fully visible before it fades out.
	/// </summary>
	private float mWait;

	/// <summary>
	/// Working copies that the exit animation edits and then writes back to the transform each
	/// frame.
	/// </summary>
	private Vector3 mScaleVec = Vector3.zero;
	private Vector3 mPosVec = Vector3.zero;
	/// <summary>
	/// World position of the HitPos child; only contacts above its y count as hits.
	/// </summary>
	private Vector3 mHitPos = Vector3.zero;
	private Vector3 mRotPos = Vector3.zero;

	private bool mStartTimer;
	private bool mTimeUp;
	private bool mChangeTelop;
	private bool mWitchEnd;

	/// <summary>
	/// 魔女を倒したかどうか保持する静的な変数
	/// 魔女 A
	/// </summary>
	static int isWinWitchA = 0;
	/// <summary>
	/// 魔女を倒したかどうか保持する静的な変数
	/// 魔女 B
	/// </summary>
	static int isWinWitchB = 0;
	/// <summary>
	/// 魔女を倒したかどうか保持する静的な変数
	/// 魔女 C
	/// </summary>
	static int isWinWitchC = 0;

	/// <summary>
	/// 魔女タイプ
	/// </summary>
	public WITCH_TYPE mWitchType;

	void Awake(){
		//サイズ比率幅取得
		mRatioWidth = Global.GetWidthOfScreenRatio(true);
		//サイズ比率高取得
		mRatioHeight = Global.GetHeightOfScreenRatio(true); 
	}

	private void Start(){
		//初期化
		mHash = WitchInfo.GetInfo(Global.witchId);
		//体力取得
		mDeleteHitNum = int.Parse(mHash["endurance"] as string);
		//消滅時間取得
		mDeleteTime = float.Parse(mHash["time"] as string);
		//保存情報取得
		Hashtable hash = SaveManager.GetWitchState();
		// A saved state flagged playWitch restores the remaining time and hit count; otherwise the
		// full limit is used. The table values are strings, so a missing key makes Parse throw.
		if(hash != null){
			if(bool.Parse(hash["playWitch"] as string)){
				mSaveTime = float.Parse(hash["playTime"] as string);
				mHitNum = int.Parse(hash["hitNum"] as string);
			}else{
				mSaveTime = mDeleteTime;
			}
		}else{
			mSaveTime = mDeleteTime;
		}
		//トランスフォーム取得
		mTransform = transform;
		//1秒にいくら進むか
		mAngle = 360.0f / mDeleteTime;
		//サウンドマネージャー取得
		mSoundManager = (SoundManager)GameObject.Find("Sound Manager").GetComponent(typeof(SoundManager));
		//攻略ゲーム取得
		mMainGame = (MainGame)GameObject.Find("Main Camera").gameObject.GetComponent(typeof(MainGame));

		//演出用初期化
		mHitPos = mTransform.FindChild("HitPos").gameObject.transform.position;
		mRotPos = mTransform.FindChild("RotPos").gameObject.transform.position;
		mScaleVec = mTransform.localScale;
		mPosVec = mTransform.position;
	}
	
	private void Update(){
		//開始前判定
		if(mStartTimer == false){
			SwingWitch();
			//魔女カード表示開始してるかどうか
			if(mMainGame.WitchCardEnable() == false){
				return;
			}
			//開始可能
			mStartTimer = true;
			// The clock starts here, so time spent before the card is enabled is not counted.
			mTime = Time.time;
		}
		//時間切れフラグ
		if(mTimeUp == false){
			// A limit of -1 means no time limit, so the hand does not turn and time-up is never
			// set.
			if(mDeleteTime != -1){
				//時間描画
				mAddAngle = mAngle * (Time.time - mTime + (mDeleteTime - mSaveTime));
				// The angle adds time already used in an earlier session; with a limit of 30 and
				// 20 saved, after 5 s it is 12 × (5 + 10) = 180.
				if(mSprTime != null){
					mSprTime.rotAngle = mAddAngle;
				}
			}
			//消滅の制限時間が設定されてたら判定
			if((Time.time - mTime >= mSaveTime) && (mDeleteTime != -1)){
				//時間切れ
				mTimeUp = true;
			}
			//魔女揺らし
			SwingWitch();
		}else{
			//テロップ制御
			if((mSprTelop != null) && (mChangeTelop == false)){
				// The intro telop and the clock hand fade together by 0.05 per frame, scaled by
				// the frame-rate offset.
				if(mSprTelop.alphaColor > 0.0f){
					mSprTelop.alphaColor -= 0.05f * Global.frameRateOffset;
					mSprTime.alphaColor = mSprTelop.alphaColor;
				}
				// The failure telop fades in; once it reaches full alpha the failure sound plays a
				// single time, because mChangeTelop then stops this branch.
				if(mSprLoseTelop != null){
					if(mSprLoseTelop.alphaColor < 1.0f){
						mSprLoseTelop.alphaColor += 0.05f * Global.frameRateOffset;
					}else{
						//スタンは負け
						mSoundManager.PlayOneShotForSE(SE_PTN_TYPE.WITCH_FAILD);
						//テロップ切替
						mChangeTelop = true;
						mWait = 2.0f;
					}
				}
			}
			//テロップ切替
			if(mChangeTelop == true){
				// Counts the two-second hold down in real seconds before the failure telop fades
				// out.
				if(mWait > 0.0f){
					mWait -= Time.deltaTime;
				}else{
					if(mSprLoseTelop.alphaColor > 0.0f){
						mSprLoseTelop.alphaColor -= 0.05f * Global.frameRateOffset;
					}else{
						mSprLoseTelop.alphaColor = 0.0f;
						//スタンは消滅
						if(mScaleVec.x > 0.3f){
							// The width shrinks to 0.3 first, then the object rises to y = 20, and
							// only then is the encounter marked as finished.
							mScaleVec.x -= 0.1f * Global.frameRateOffset;
						}else if(mPosVec.y < 20){
							mPosVec.y += 1.0f * Global.frameRateOffset;
						}else{
							mWitchEnd = true;
						}
						mTransform.localScale = mScaleVec;
						mTransform.position = mPosVec;
					}
				}
			}
		}  
	}

	/// <summary>
	/// 接触した判定
	/// </summary>
	/// <param name="col">接触した情報</param>
	private void OnCollisionEnter(Collision col){
		//時間切れならパス
		if(mTimeUp == true){
			// After time-up, contacts neither spawn effects nor add hits.
			return;
		}
		//吹き出しに接触してるかどうか
		if(col.transform.position.y > mHitPos.y){
			//消滅してなければ進む
			if(mDeleteHitNum > mHitNum){
				//エフェクト再生
				//エフェクト破棄
				if(mObjResEffect != null){
					// The previous effect instance is destroyed so that only one exists. The field
					// first holds the loaded prefab and then the spawned copy. The hit count rises
					// even after endurance is reached.
					Destroy(mObjResEffect);
					mObjResEffect = null;
				}
				mObjResEffect = (GameObject)Resources.Load ("Effect/HitEffect");
				mObjResEffect = (GameObject)Instantiate(mObjResEffect,col.transform.position,Quaternion.identity);

				//攻撃ＳＥ再生
				mSoundManager.PlayOneShotForSE(SE_PTN_TYPE.MONO_HIT);
				//揺らす
				iTween.ShakePosition(gameObject, iTween.Hash("x", 1.0f, "time", 0.5f));
			}
			//ダメージカウント
			mHitNum++;
		}
	}

	private void OnDestroy(){
	}

	/// <summary>
	/// Rotates by a small angle following the sine of time around the RotPos pivot, so repeated
	/// calls rock the object back and forth.
	/// </summary>
	private void SwingWitch(){
		//揺らす
		float ang = Mathf.Sin(Time.time) * 0.05f;
		mTransform.RotateAround(mRotPos, Vector3.forward, ang);
	}

	/// <summary>
	/// 描画
	/// </summary>
	public void Disp(){
		//テキスト表示
		TelopDisp();
		//時間表示
		TimeDisp();
		//負け表示
		LoseDisp();
	}


	/// <summary>
	/// 悲しみの種の落下開始
	/// </summary>
	public void GriefSeedDrop(){
		//エフェクト破棄
		if(mObjResEffect != null){
			Destroy(mObjResEffect);
			mObjResEffect = null;
		}
		//悲しみの種ゲット
		switch(mWitchType){
		// Each type drops a different seed: A drops D, B drops B and C drops A, all from the same
		// start point.
		case WITCH_TYPE.WITCH_A:
			Global.dropItem.GriefSeedStartDrop(ITEM_OBJ_TYPE.GRIEF_SEED_D, new Vector3(0.0f, -12.0f, 9.0f));
			break;
		case WITCH_TYPE.WITCH_B:
			Global.dropItem.GriefSeedStartDrop(ITEM_OBJ_TYPE.GRIEF_SEED_B, new Vector3(0.0f, -12.0f, 9.0f));
			break;
		case WITCH_TYPE.WITCH_C:
			Global.dropItem.GriefSeedStartDrop(ITEM_OBJ_TYPE.GRIEF_SEED_A, new Vector3(0.0f, -12.0f, 9.0f));
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for keys never saved, so the flags start as not defeated.
	/// </summary>
	public static void LoadWinWitch(){
		isWinWitchA = PlayerPrefs.GetInt("__WitchController__isWinWitchA");
		isWinWitchB = PlayerPrefs.GetInt("__WitchController__isWinWitchB");
		isWinWitchC = PlayerPrefs.GetInt("__WitchController__isWinWitchC");
	}
	public static void SaveWinWitch(){
		PlayerPrefs.SetInt("__WitchController__isWinWitchA", isWinWitchA);
		PlayerPrefs.SetInt("__WitchController__isWinWitchB", isWinWitchB);
		PlayerPrefs.SetInt("__WitchController__isWinWitchC", isWinWitchC);
	}

	public static void AddWinWitch(WITCH_TYPE witchType){
		// Does nothing while VoiceMan is enabled; otherwise it sets the flag in memory only, until
		// SaveWinWitch writes it.
		if (VoiceMan.GetInstance().IsEnable()) {
			return;
		}

		switch (witchType) {
		case WITCH_TYPE.WITCH_A:
			isWinWitchA = 1;
			break;
		case WITCH_TYPE.WITCH_B:
			isWinWitchB = 1;
			break;
		case WITCH_TYPE.WITCH_C:
			isWinWitchC = 1;
			break;
		}
	}

	public static bool isCompleteWinWitch(){
		// Returns true only when all three types have been defeated.
		if(isWinWitchA == 1 && isWinWitchB == 1 && isWinWitchC == 1){
			return true;
		}
		return false;
	}

	/// <summary>
	/// 悲しみの種が落下するかどうか判定
	/// </summary>
	public bool IsSubjugationCompletion(){
		//魔女倒した判定
		if(mHitNum >= mDeleteHitNum){
			// Reaching endurance records the win; a level-up also returns true but records
			// nothing.
			AddWinWitch(mWitchType);
			return true;
		}else if(Global.levelUpFlag == true){
			return true;
		}
		return false;
	}

	/// <summary>
	/// スタン時ダメージ
	/// </summary>
	public void StandSwingDamage(){
		if(mTimeUp == true){
			return;
		}
		// A stun hit counts as five normal hits.
		mHitNum+=5;
	}

	/// <summary>
	/// 魔女さんモード終了判定
	/// </summary>
	/// <returns>true:終了 false:進行中</returns>
	public bool IsTimeOver(){
		return mWitchEnd;
	}

	/// <summary>
	/// 魔女さんモードを中断したときの処理
	/// リトライには引っかかりません
	/// </summary>
	public void SaveWithcState(){
		//魔女さんモード描画なし　中断してるかどうかの判定のため保存してあげる
		Hashtable hash = new Hashtable();
		hash["playWitch"] = "true";
		// Stores the time that is still left, which Start reads back as mSaveTime when play
		// resumes.
		float playTime = mSaveTime - (Time.time - mTime);
		hash["playTime"] = playTime.ToString();
		hash["hitNum"] = mHitNum.ToString();
		SaveManager.SetWitchState(hash);
	}

	/// <summary>
	/// テキスト表示
	/// </summary>
	private void TelopDisp(){
		//寿命が終わってる場合は表示しない
		if(mWitchEnd == true){
			// Once the encounter has ended the telop is dropped and is not drawn again.
			mSprTelop = null;
			return;
		}
		//表示するテキスト
		if(mSprTelop == null){
			//サイズ
			float width  = 640 * mRatioWidth;
			float height =  200 * mRatioHeight;
			//中心に表示
			float x = (Screen.width  - width)/2;
			// Centers the telop horizontally and places it 200 scaled units below the vertical
			// center.
			float y = (Screen.height - height)/2 + 200 * mRatioWidth;
			//テクスチャ保存
			mSprTelop = new Sprite("Texture/MainGame/WitchMode/01majo_terop01");
			mSprTelop.rect = new Rect(x,y,width,height);
			mSprTelop.scaleMode = ScaleMode.StretchToFill;
			mSprTelop.depth = 500;
		}
		//表示
		if(mSprTelop != null){
			mSprTelop.Disp();
		}
	}

	/// <summary>
	/// 時間表示
	/// </summary>
	private void TimeDisp(){
		//寿命が終わってる場合は表示しない
		if(mWitchEnd == true){
			mSprTime = null;
			return;
		}
		//表示するテキスト
		if(mSprTime == null){
			//サイズ
			float width  = 86 * mRatioWidth;
			float height =  86 * mRatioHeight;
			//中心に表示
			float x = (Screen.width  - width)/2 - 9 * mRatioWidth;
			float y = (Screen.height - height)/2 + 141 * mRatioHeight;
			//テクスチャ保存
			mSprTime = new Sprite("Texture/MainGame/01menu_time_hand");
			mSprTime.rect = new Rect(x,y,width,height);
			mSprTime.scaleMode = ScaleMode.StretchToFill;
			mSprTime.depth = 500;
			// Starts upright; Update sets the angle on each frame after that.
			mSprTime.rotAngle = 0.0f;
		}
		//表示
		if(mSprTime != null){
			mSprTime.Disp();
		}
	}

	/// <summary>
	/// 負け表示
	/// </summary>
	private void LoseDisp(){
		//負けでなければパス
		if(mTimeUp == false){
			// While time remains the failure telop is released, so after time-up it is built again
			// from full transparency.
			mSprLoseTelop = null;
			return;
		}
		//表示するテキスト
		if(mSprLoseTelop == null){
			//サイズ
			float width  = 350 * mRatioWidth;
			float height = 110 * mRatioHeight;
			//余白付きで表示
			float x = (Screen.width  - width)/2;
			float y = (Screen.height - height)/2 + 150 * mRatioHeight;
			//テクスチャ保存
			mSprLoseTelop = new Sprite("Texture/MainGame/WitchMode/01majo_failed");
			mSprLoseTelop.rect = new Rect(x,y,width,height);
			mSprLoseTelop.scaleMode = ScaleMode.StretchToFill;
			mSprLoseTelop.depth = 500;
			// Starts fully transparent so that Update can fade it in.
			mSprLoseTelop.alphaColor = 0.0f;
		}
		//表示
		if(mSprLoseTelop != null){
			mSprLoseTelop.Disp();
		}
	}
}
