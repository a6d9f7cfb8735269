/*
 * Animates one reel as an angle that advances each frame and eases onto a target symbol with a
 * damped bounce; it also draws this reel's symbol from a weighted table. Stop only stores the
 * requested symbol. Update turns that symbol into a target angle once the parent reel has stopped
 * (reel 0 does not wait), then lets the reel make a random number of extra full turns before
 * braking. AllStartRotate switches to a stepping mode that pauses on each symbol. Once the reel
 * has stopped and settled, Update calls Reset, which clears the target so IsIdle reports true.
 */
using System.Collections;
using UnityEngine;


public class SlotReelController : MonoBehaviour
{
	/// <summary>
	/// Ten symbols, spaced 36 degrees apart.
	/// </summary>
	private float valPatternMax = 10.0f;	// パターン数
	
	private float valRot = 0.0f;				// 角度(出力用)
	private float valRotNow = 0.0f;			// 角度(計算用)
	private float valRotTarget = -1.0f;	// 目標の角度
	private float valRotOfs = 0.0f;			// 角度のオフセット(バネの動き用)
	private float valRotSpeed = 0.0f;		// 角度変化の量(スピード)
	private float valRotSpeedMax = 60.0f;	// スピードの最大値
	private float valRotBound = 0.0f;		// バネの振れ幅
	private float valRotBoundAngle = 0.0f;// バネの振れ幅の角度
	private float valWaitSec = 0.0f;		// 開始までの時間
	private float valSetLoopMin = 0.0f;	// 回転する回数下限
	private float valSetLoopMax = 0.0f;	// 回転する回数上限
	private int valWaitTrace = 0;				// トレースまでの時間
	private bool flgSetupTrace = false;	// 減速準備フラグ
	private bool flgTrace = false;			// 減速開始フラグ
	
	private ArrayList arrayProbability = new ArrayList();	// 抽選
	public int patternIndexForProbability = -1;	// 抽選
	private float mStopWait = 0f;
	private bool mIsAll = false;
	private bool mStopAll = false;
	private bool mAllRot = false;
	private int mCount = 0;
	private int mSaveCount = 0;
	private int mAllCount = 0;
	
	private SoundManager mSoundManager;
	private GameController mGameController;
	private SE_PTN_TYPE mSeType = SE_PTN_TYPE.NONE;
	
	public SlotReelController parentReel;	// リールの同期をとる用
	
	public int index = 0;
	public int patternIndexForBack = -1;	// 絵柄の位置
	public int patternIndex = -1;	// 絵柄の位置


	Transform mTransform;
	void Start()
	{
		mTransform = transform;
		mTransform.rotation = Quaternion.AngleAxis(180f, Vector3.up);
		Reset();
		InitProbability();
		GameObject SoundObject = GameObject.Find("Sound Manager").gameObject as GameObject;
		mSoundManager = SoundObject.GetComponent("SoundManager")as SoundManager;
		
		GameObject controllerObject = GameObject.Find("Game Controller").gameObject as GameObject;
		mGameController = controllerObject.GetComponent("GameController") as GameController;
	}
	
	void Update()
	{
		
		if (IsStop()) {
			Reset();
		}
		
		if (valWaitSec > 0.0f) {
			valWaitSec -= Time.deltaTime;
			return;
		}
		
		if (mIsAll) {
			if (mStopWait > 0) {
				mStopWait -= Time.deltaTime;
				return;
			} else {
				mStopWait = 0;
			}
			
			// In stepping mode the reel pauses 0.5 s at each 36-degree step. mCount is the next
			// step, in the range 1 to 10, and mAllCount counts the steps taken.
			if (valRotNow >= (360f / valPatternMax) * mCount) {
				valRotNow = (360f / valPatternMax) * mCount;
				mStopWait = 0.5f;
				mCount++;
				if (mCount > valPatternMax) {
					mCount = 1;
				}
				mAllCount++;
				
				if (!mGameController.NextHitAnimEnd()) {
					mSoundManager.PlayOneShotForSE(SE_PTN_TYPE.SLOT_STOP);
				}
			}
		}
		
		// 停止設定があれば停止する
		if (patternIndex >= 0) {
			if (!mIsAll) {
				// A normal stop waits until the parent reel is stopped, so the reels halt in the
				// order 0, 1, 2.
				if ((parentReel == null ||
					index == 0 ||
					parentReel.IsStop()
				)) {
					
					SetPattern(patternIndex, valSetLoopMin, valSetLoopMax);
					patternIndexForBack = patternIndex;
					patternIndex = -1;
				}
			} else {
				// A stepping-mode stop waits for more than 10 steps and for the step just passed
				// to be the requested symbol.
				if (mStopAll && mAllCount > 10 && valRotNow >= valRotTarget && (mCount-1) == patternIndex) {
					SetPattern(patternIndex, valSetLoopMin, valSetLoopMax);
					patternIndexForBack = patternIndex;
					patternIndex = -1;
				}
			}
		}
		
		// 通常回転中
		if (valRotSpeed > 0) {
			if (valRotSpeed < valRotSpeedMax) {
				if (!mIsAll){
					// Speed rises by 40 per second up to valRotSpeedMax. Stepping mode stays at
					// speed 1 because AllStartRotate sets the maximum to that same value.
					valRotSpeed += 20.0f * Time.deltaTime * 2f;
				}
				
				if (valRotSpeed > valRotSpeedMax) {
					valRotSpeed = valRotSpeedMax;
				}
			}
			
			// Speed is in degrees per frame and is not scaled by frame time.
			valRotNow += valRotSpeed;
		}
		
		// 停止中
		if (valRotSpeed < 0) {
			// Speed -1 marks braking. The bounce amplitude starts at 20 degrees and falls by 20
			// per second, so the sine wobble lasts about one second before speed becomes 0.
			valRotBoundAngle += 10.0f * Time.deltaTime;
			
			if (valRotBoundAngle >= (Mathf.PI * 2.0f)) {
				valRotBoundAngle -= (Mathf.PI * 2.0f);
			}
			
			// バウンドが残っている場合は減らす
			if (valRotBound > 0) {
				valRotBound -= 20.0f * Time.deltaTime;
				
				// バウンドが完全に終わったらリセット
				if (valRotBound <= 0) {
					valRotBound = 0;
					valRotSpeed = 0;
				}
			}
			
			if (!mIsAll){
				valRotOfs = Mathf.Sin(valRotBoundAngle) * valRotBound;
			}
		}
		
		// 減速開始
		if (valRotSpeed > 0 && valRotTarget >= 0 && flgTrace) {
			// Braking begins on the first frame the angle reaches the target, and the angle snaps
			// to it. flgTrace is set only after the extra-turn countdown, so those turns happen
			// first.
			if (valRotNow >= valRotTarget) {
				valRotSpeed = -1;
				valRotBound = 20.0f;
				valRotBoundAngle = 0;
				valRotNow = valRotTarget;
				if (!mIsAll) {
					
					mSoundManager.PlayOneShotForSE(mSeType);
				} else {
					
				}
			}
		}

		// 360度で抑える
		if (valRotNow < 0) {
			valRotNow += 360f;
		}
		
		if (valRotNow > 360) {
			valRotNow -= 360;
			
			// 準備と回転開始とのズレをなくすのに必要
			if (flgSetupTrace) {
				// Each wrap past 360 counts valWaitTrace down by one; e.g. a value of 7 lets 8
				// wraps pass before braking is armed.
				if (valWaitTrace > 0) {
					valWaitTrace--;
				} else {
					flgSetupTrace = false;
					flgTrace = true;
				}
			}
		}
		
		// 出力用に360度で抑える
		valRot = valRotNow + valRotOfs;
		if (valRot < 0) {
			valRot += 360f;
		}
		if (valRot > 360) {
			valRot -= 360f;
		}
		
		// リール回転
		mTransform.rotation = Quaternion.AngleAxis(180f, Vector3.up) * Quaternion.AngleAxis(valRot, Vector3.right);
	}
	
	// 抽選リスト初期化
	void InitProbability()
	{
		if (!Global.mOfflineMode) {
			arrayProbability = SlotInfo.GetInfoFromDayOfWeecGroup(Global.GetDayOfWeekNum(),index);
		} else {
			arrayProbability = OffLineSlotInfo.GetInfoFromGroup(index);
		}
		
	}
	
	// 図柄を取得
	public int GetProbability(float randomValue,bool ex=false,int nextHitLevel=1)
	{
		int patternIndex = -1;		
		
		float probabilityAll = 0;	// 排出率(全体)
		float probabilityOld = 0;		// 排出率(old)
		float probability = 0;		// 排出率
		float workProbability = randomValue;
		
		string key = "ratio";
		if (ex) {
			key = "ratioEx" + nextHitLevel.ToString();
		}
		
		// On Global.mSevenDay days the weights of ids 9 and 8 are raised. While slot777Count is 0,
		// id 9's weight is lifted to at least 20.
		foreach (Hashtable table in arrayProbability)
		{
			probability = float.Parse(table[key] as string);
			if(Global.mSevenDay)
			{
				if (int.Parse(table["id"] as string) == 9 ) { //77Bar
			        probability += Global.mThreeSevenParam;
				}else if (int.Parse(table["id"] as string) == 8 ) { //7
			        probability += Global.mThreeBarParam;
				}
			}
			//777が出ない場合自力抽選の場合、確率を揃える
			if(int.Parse(table["id"] as string) == 9 && Global.slot777Count == 0 && probability < 20f)
			{
				probability = 20f;
			}
			probabilityOld = probabilityAll;
			probabilityAll += probability;
			
			if (workProbability >= probabilityOld && workProbability < probabilityAll)
			{
				patternIndex = int.Parse(table["id"] as string);
				break;
			}
		}
		
		// 外れ目を抽選
		if (patternIndex == -1) {
			// A roll past the total weight is a miss. The symbol is offset by a random step of 1
			// to 9 from the parent reel's last draw (from 0 for reel 0), modulo 10.
			patternIndex = 0;
			
			if (index > 0 && parentReel != null) {
				patternIndex = parentReel.patternIndexForProbability;
			}
			
			patternIndex += (int)(Random.value * (valPatternMax-1.0f)) + 1;
			patternIndex %= (int)valPatternMax;
		}
		
		// Kept so that the next reel's miss can be offset from this value.
		patternIndexForProbability = patternIndex;
		return patternIndex;
		
	}
	
	// 回転開始
	public void StartRotate(float waitSec)
	{
		valRotSpeed = 1.0f;
		valWaitSec = waitSec;
		valRotBound = 0.0f;
		
		mIsAll = false;
		mStopAll = false;
		valRotSpeedMax = 60.0f;
		
	}
	
	// 回転開始
	public void AllStartRotate(float waitSec)
	{
		int num = 1;
		valRotSpeed = num;
		valWaitSec = waitSec;
		valRotBound = 0.0f;
		
		mIsAll = true;
		mAllRot = false;
		valRotSpeedMax = valRotSpeed;
	}
	
	public void SetSeType(SE_PTN_TYPE type) {
		mSeType = type;
	}
	
	//まわっているかのステータス
	public bool IsRotate()
	{
		return (valRotSpeed != 0) ? true : false;
	}
	
	//ｍ最大速度か
	public bool IsRotating()
	{
		return (valRotSpeed == valRotSpeedMax) ? true : false;
	}
	
	public bool IsSetPattern()
	{
		return (valRotTarget >= 0) ? true : false;
	}
	
	// 全反応かどうか
	public bool IsAll()
	{
		return mIsAll;
	}
	
	public bool IsAllRot()
	{
		return mAllRot;
	}
	
	// 停止
	public void Stop(int _patternIndex, float loopMin=5, float loopMax=15)
	{
		patternIndex = _patternIndex;
		// Kept so that StopAll can resume stepping from this symbol.
		mSaveCount = patternIndex;
		valSetLoopMin = loopMin;
		valSetLoopMax = loopMax;
	}
	
	public void StopAll(int _patternIndex)
	{
		patternIndex = _patternIndex;
		mCount = mSaveCount;
		
		// No extra turns; in stepping mode SetPattern also arms braking at once.
		valSetLoopMin = 0;
		valSetLoopMax = 0;
		
		mStopAll = true;
		mAllCount = 0;
	}
	
	// 停止
	public void SetPattern(int patternIndex, float loopMin, float loopMax)
	{
		valRotTarget = GetAngle(patternIndex);
		flgSetupTrace = true;
		flgTrace = false;

		if (mIsAll) {
			flgTrace = true;
			mAllRot = true;
		}
		
		// Extra full turns before braking, truncated toward loopMin; e.g. loops 5 to 15 give about
		// 5 to 14.
		valWaitTrace = (int)(loopMin + Random.value  * (loopMax-loopMin));
	}
	
	// 停止済みかどうか
	public bool IsStop()
	{
		return (valRotTarget >= 0 && !IsRotate() && valRotBound == 0);
	}


	// 完全停止しているかどうか
	public bool IsIdle()
	{
		return (valRotTarget < 0 && !IsRotate() && valRotBound == 0);
	}

	// 完全停止しているかどうか
	public bool IsAllIdle()
	{
		return (valRotTarget < 0 && !IsRotate() && valRotBound == 0);
	}
	
	// 各変数をリセット
	public void Reset()
	{
		valRotTarget = -1.0f;
		valRotBound = 0.0f;
		valRotSpeed = 0.0f;
		valRotOfs = 0.0f;
		valRotBoundAngle = 0.0f;
		// Leaving stepping mode clears Global.mAllRotReatch, which StopForRandom raised when it
		// picked the whole-rotation spin.
		if (mIsAll == true) {
			Global.mAllRotReatch = false;
		}
		mIsAll = false;
		mStopAll = false;
		mAllRot = false;
	}
	
	// 角度を取得
	float GetAngle(int patternIndex)
	{
		return (360.0f / valPatternMax) * patternIndex;
	}
}
