/*
 * Raises and lowers a side block by driving an angle toward a target at a fixed speed. The block
 * is placed at mPosY plus cos(angle) times mSideCnt, so angle 0 is the top and π/2 is the base.
 * The show and inflame setters choose the start angle, target angle, amplitude and base, play a
 * sound, and refuse to act while another move runs; Update then animates the move each frame.
 * ResetShow and ResetTroll snap straight to a state, and Start calls them in that order because
 * ResetTroll does nothing once the block is shown.
 */
using UnityEngine;

public class SideBlockController : MonoBehaviour{

	private const float SIDE_DEF_POS_Y = -60f;

	private GameObject objSideBlock;
	private SoundManager soundManager;
	private float mSideCnt = 50f;									//振動量
	
	private float valAngleCnt;										//振動角度
	private float valAngleCntForTarget;								//振動目標角度
	private float valAngleSpeed;									//振動移動速度
	private float valAngleSpeedMax = 0.5f;							//振動移動速度最大値
	private float mSideItemCntOffset;								//サイドの位置にオフセットして使うアイテムの振動量
	
	private float mPosY = SIDE_DEF_POS_Y;							//サイドブロックのポジションY
	private bool flgShow;											//サイドブロックの表示非表示フラグ
	
	private bool mInFlame;											//サイドブロックで火あぶり中かどうか 
	private bool mMoveSide;											//サイドブロック移動中フラグ
	private bool mStopSide;
	
	void  Start (){
		if  (Global.IsInit(true))  {
			Global.SetupForInit();
			Global.ReloadSetupForMainGame();
		}
		
		GameObject pf = (GameObject)Resources.Load("Prefabs/SideBlock");
		objSideBlock = (GameObject)Instantiate(pf);
		objSideBlock.transform.position = new Vector3(100f, -30f, -4.309165f);
		
		//サウンド取得
		
		GameObject objSoundManager = GameObject.Find("Sound Manager");
		soundManager = (SoundManager)objSoundManager.GetComponent("SoundManager");
		
		//表示フラグオン
		ResetShow((Global.sideBlockLifeCnt>0)?true:false);
		//妨害(パンパン)リセット
		ResetTroll(SaveManager.sideTroll);
	}
	
	void  OnDestroy (){
	}
	
	void  Update (){
		//サイド振動動作 -------------------------------------------------------------

		//目標角度によって左右に振る方向を決める
		if  (valAngleSpeed == 0f)  {
			// A direction is chosen only from rest; at 0.5 rad/s, a quarter turn of π/2 takes
			// about 3.1 seconds.
			if  (valAngleCnt > valAngleCntForTarget) {
				valAngleSpeed = -valAngleSpeedMax;
				
			}  else if  (valAngleCnt < valAngleCntForTarget) {
				valAngleSpeed = valAngleSpeedMax;
			}
		}
		
		//目標角度に到達したら変数をリセット
		else if  (valAngleSpeed > 0f)  {
			// An increasing angle means a hide or a flame-off move; finishing one also clears
			// mStopSide, which blocks inflame while a hide runs.
			if  (valAngleCnt >= valAngleCntForTarget) {
				valAngleCnt = valAngleCntForTarget;
				valAngleSpeed = 0f;
				mMoveSide = false;
				mStopSide = false;
			}
		}
		else if  (valAngleSpeed < 0f && valAngleCnt <= valAngleCntForTarget) {
			valAngleCnt = valAngleCntForTarget;
			valAngleSpeed = 0f;
			mMoveSide = false;
		}
		
		//振動移動速度
		valAngleCnt += valAngleSpeed * Time.deltaTime;
		
		float val = valAngleCnt;
		float deg360 = Mathf.PI * 2f;
		if  (val < 0)  {
			val += deg360;
		}
		if  (val >= deg360)  {
			val -= deg360;
		}
		
		// With a base of -60 and an amplitude of 50, angle π/2 puts the block at -60 and angle 0
		// puts it at -10.
		float y = Mathf.Cos(valAngleCnt) * mSideCnt;
		
		objSideBlock.transform.position = new Vector3(100f, mPosY + y, -4.309165f);
	}
	
	public bool show{
		get  {
			return flgShow;
		}
		set  {
			// Ignored while an inflame move is still running.
			if  (flgShow == value || mMoveSide) {
				return;
			}
			soundManager.PlayOneShotForSE(SE_PTN_TYPE.SIDE_BLOCK);
			flgShow = value;
			
			if  (flgShow)  {
				//表示=OFF→ON:振動開始と終了角度を入れ替え...
				valAngleCnt = Mathf.PI/2f;
				valAngleCntForTarget = 0f;
				
				//火焔状態 ON→ON
				if  (mInFlame) {
					mInFlame = false;
					mSideCnt = 10f;
					// Leaving flame takes the block's current height as the base, so the
					// amplitude-10 move starts from where the block is.
					mPosY = objSideBlock.transform.position.y;
				} 
				//火焔状態 OFF→ON
				else  {
					mPosY = SIDE_DEF_POS_Y;
					mSideCnt = 50f + mSideItemCntOffset;
				}
			
			}  else  {
				mStopSide = true;
				//表示=ON→OFF:振動開始と終了角度を入れ替え...
				valAngleCnt = 0f;
				valAngleCntForTarget = Mathf.PI/2f;
				
				//火焔状態 ON→ON
				if  (mInFlame) {
					mSideCnt = 10f + mSideItemCntOffset*2;
					mPosY = objSideBlock.transform.position.y;
				
				} 
				//火焔状態 OFF→ON
				else  {
					mPosY = SIDE_DEF_POS_Y;
					mSideCnt = 50f + mSideItemCntOffset;
				}
			}
		}
	}

	public bool inflame{
		get  {
			return mInFlame;
		}
		set  {
			// Flame can change only while the block is hidden and idle.
			if  (mInFlame == value || flgShow || mMoveSide || Global.nextButtonUseWall || mStopSide) {
				return;
			}
			soundManager.PlayOneShotForSE(SE_PTN_TYPE.SIDE_BLOCK);
			
			mInFlame = value;
			// Amplitude 40 over base -60: turning flame on raises the block to -20, and turning it
			// off drops it back to -60.
			mSideCnt = 40f;
			mPosY = SIDE_DEF_POS_Y;
			mMoveSide = true;
			if  (mInFlame)  {
				valAngleCnt = Mathf.PI/2f;
				valAngleCntForTarget = 0f;
			}  else  {
				valAngleCnt = 0f;
				valAngleCntForTarget = Mathf.PI/2f;
			}
		}
	}
	
	/// <summary>
	/// Snaps the angle with no sound or motion; the amplitude and base keep their current values.
	/// </summary>
	public void ResetShow(bool show){
		if  (show)  {
			valAngleCnt = 0f;
			valAngleCntForTarget = 0f;
		}  else  {
			valAngleCntForTarget = Mathf.PI/2f;
			valAngleCnt = valAngleCntForTarget;
		}
		flgShow = show;
	}
	
	private void ResetTroll(bool show){
		if  (flgShow)  {
			return;
		}
		// Restores a saved flame state directly in the raised pose, at y -20.
		if  (show)  {
			valAngleCnt = 0f;
			valAngleCntForTarget = 0f;
			mSideCnt = 40f;
			mPosY = SIDE_DEF_POS_Y;
		}
		mInFlame = show;
	}
	
	public void SaveSideStateForTroll() {
		SaveManager.sideTroll = inflame;
		
	}
}
