/*
 * Builds three slot reels, a frame and decoration effects, drives each spin from start to stop,
 * and picks the symbols and effect ids for every spin. Start spawns the reels linked through
 * parentReel, so a reel can wait for the one before it before stopping. A spin begins with Start
 * or StartAll. StopForRandom then draws a symbol per reel from each reel's weighted table,
 * classifies the result as no match, first-two match or triple, draws effect and production ids
 * from AdvanceInfo and ProductionInfo, and calls Stop. IsIdle and the finished flag report when
 * the spin is done, while Update eases the background alpha and slides the frame along z.
 */
using System.Collections;
using UnityEngine;


public class SlotManager : MonoBehaviour
{
	public const int SLOT_REEL_MAX = 2;	// スロットリールの数
	
	private GameObject objBillBoardForBg;	// オブジェクト：スロット背景
	private GameObject objSlot;									// オブジェクト：スロット枠

	public ArrayList arrayReel = new ArrayList();	// リールの配列
	
    public float alphaColor = 1.0f;	// 背景カラー
    
    /// <summary>
    /// Real symbols saved by StopForRandom when it picks a whole-rotation spin; AllStop later stops
    /// each reel on its saved entry.
    /// </summary>
    private int[] mAllPatternId = new int[]{ -1, -1, -1 };
		
	private SoundManager soundManager;
	private SlotFlash slotFlash;				//スロット演出用
	private SlotJem slotJem;						//スロット演出用
	private bool flgAnimeForAlpha = false;	// アニメフラグ：背景カラー
	/// <summary>
	/// Set once a stop is requested; the next IsIdle call that finds every reel idle turns it into
	/// finished.
	/// </summary>
	private bool valStop = false;
	private float valWorkAlpha = 0.0f;			// 処理用：背景カラー
	private float posZ = 0.0f;							// Zカウント
	private SLOT_HITNUM_STATE slotHitNumState = SLOT_HITNUM_STATE.NONE;

	public FRAME_ANIM		frameAnim = FRAME_ANIM.ANIM_NONE;		// アニメフラグ：スロット枠
	private Vector3		posFrame = new Vector3(0.0f,0.0f,0.0f);	// スロット枠ポジション
    public float animeFinenessForAlpha = 0.0f;	// アニメの精細度(0で最高精度。大きいほど荒くなる)
	
	public int[] patternId = new int[]{ -1, -1, -1 };
	public int[] savePattern = new int[]{ -1, -1, -1};

	public bool finished = false;
	
	void Start()
	{
		CreateReel();		// リール作成

		CreateFrame();		// スロット枠作成

		CreateSlotAdvance();	// スロット演出作成
		
		GameObject temp = GameObject.Find("Sound Manager") as GameObject;
		soundManager = temp.GetComponent("SoundManager") as SoundManager;
		ProductionInfo.Init();
		AdvanceInfo.Init();
		
	}
	
	void Update()
	{
		CalcBg();			// スロット背景計算
		CalcFrame();	// スロット枠計算
	}

	public void CreateReel()
	{
		SlotReelController rootReel = null;
		SlotReelController currentReel = null;
		
		// Reel 1 gets reel 0 as parent and reel 2 gets reel 1; afterwards reel 0's parent is set
		// to reel 2, closing the ring.
		rootReel = this.AddRell(new Vector3(-1.32f, 9f, 20), null);
		currentReel = this.AddRell(new Vector3(-0.10f, 9f, 20), rootReel);
		currentReel = this.AddRell(new Vector3(1.10f, 9f, 20), currentReel);

		rootReel.parentReel = currentReel;
	}
	
	public void CreateFrame()
	{
		GameObject frame = Resources.Load("Prefabs/SlotFrame2") as GameObject;
		objSlot = (GameObject)Instantiate(frame, new Vector3(100, 2.75f, 2.275208f), Quaternion.identity);
		posFrame = objSlot.transform.position;
		posZ = posFrame.z;
	}
	
	public void CreateBg()
	{
		GameObject obj = Resources.Load("Prefabs/Plane") as GameObject;
		string shaderName = "Transparent/Diffuse" ;
		objBillBoardForBg = (GameObject)Instantiate(obj, new Vector3(0, 0, 0), Quaternion.identity);
		objBillBoardForBg.transform.parent = transform;
		objBillBoardForBg.transform.position = new Vector3(0, 0, 19);
		objBillBoardForBg.transform.rotation = Quaternion.AngleAxis(90f, Vector3.left);
		objBillBoardForBg.transform.localScale = new Vector3(10, 10, 10);
		
		// マテリアル用意
		objBillBoardForBg.renderer.material = new Material(Shader.Find(shaderName));
		objBillBoardForBg.renderer.material.SetColor("_SpecColor", new Color(0.0f, 0.0f, 0.0f, 1.0f));
		objBillBoardForBg.renderer.material.mainTexture = Resources.Load("Texture/Common/Bg/dot_white") as Texture;
	}
	
	void CalcFrame()
	{
		switch (frameAnim) {
		case FRAME_ANIM.ANIM_NONE:

			break;
			
		 case FRAME_ANIM.ANIM_STANBY:

			break;
			
		case FRAME_ANIM.ANIM_START:
			// Moves the frame toward the camera by 0.5 per frame, scaled by
			// Global.frameRateOffset, and clamps it at z = -10. The state stays ANIM_START until
			// it is changed from outside.
			posZ -= 0.5f * Global.frameRateOffset;
			if (posZ <= -10){
				posZ = -10;
			}
			objSlot.transform.position = new Vector3(posFrame.x, posFrame.y, posZ);
			break;

		case FRAME_ANIM.ANIM_END:
			// Moves the frame back to the z recorded in CreateFrame and drops to ANIM_NONE on
			// arrival, which IsFrameAnim then reports.
			posZ += 0.5f * Global.frameRateOffset;
			if (posZ >= posFrame.z) {
				posZ = posFrame.z;
				frameAnim = FRAME_ANIM.ANIM_NONE;
			}
			objSlot.transform.position = new Vector3(posFrame.x, posFrame.y, posZ);
			break;
		}
	}
	
	// スロット枠アニメをセット
	public void FrameAnimSet(FRAME_ANIM anim)
	{
		frameAnim = anim;
	}
	// スロット枠アニメ中かどうか
	public FRAME_ANIM IsFrameAnim()
	{
		return frameAnim;
	}

	// スロット背景計算
	public void CalcBg()
	{
		// Each call closes 1/fineness of the gap between valWorkAlpha and alphaColor; e.g. with
		// fineness 4, target 1 and current 0, the values go 0.25, 0.4375 and so on, then snap to
		// the target within 0.01. The clamp keeps the divisor at 1 or above, so the value never
		// overshoots.
		float workFineness = (animeFinenessForAlpha == 0) ? 1.0f : ((float)animeFinenessForAlpha / Global.frameRateForAddCnt);
		
		if (workFineness < 1.0f) {
			workFineness = 1.0f;
		}
		valWorkAlpha += (alphaColor - valWorkAlpha) / workFineness;
		if (Mathf.Abs(valWorkAlpha - alphaColor) < 0.01f) {
			valWorkAlpha = alphaColor;
		}
		
		flgAnimeForAlpha = (alphaColor == valWorkAlpha) ? false : true;
	}
	
	// アニメ中であるか
	public bool IsAnimeForAlpha()
	{
		return flgAnimeForAlpha;
	}
	
	// 初期値リセット
	public void ResetAnimeForAlpha()
	{
		valWorkAlpha = alphaColor;
	}
	
	// スロット演出作成
	public void CreateSlotAdvance()
	{
		// 装飾（リール下）
		GameObject decoration = Resources.Load("Prefabs/SlotDecorationDef") as GameObject;
		GameObject decoration2;
		decoration2 = (GameObject)Instantiate(decoration, new Vector3(100f,0.9906144f,1.806746f), decoration.transform.rotation);
		
		// 枠跳ね返る演出
		decoration = Resources.Load("Prefabs/HitSlotFrame") as GameObject;
		decoration = (GameObject)Instantiate(decoration);
		slotFlash = (SlotFlash)decoration.GetComponent("SlotFlash");
		
		// 装飾
		decoration = Resources.Load("Prefabs/SlotDecoration") as GameObject;
		decoration2 = (GameObject)Instantiate(decoration, new Vector3(100f,1.017359f,1.75485f), decoration.transform.rotation);
		slotJem = (SlotJem)decoration2.GetComponent("SlotJem");
	}
	
	// スロット枠演出止める
	public void FlashStop()
	{
		slotFlash.SlotFlashStop();
	}

	// ジェム演出止める
	public void JemStop()
	{
		if (slotJem == null) {
			return;
		}
		slotJem.JemStop();
	}
	
	// リール追加 (親リール, 図柄位置)
	public SlotReelController AddRell(Vector3 pos, SlotReelController parentReel)
	{
		GameObject obj = Resources.Load("Prefabs/SlotReel") as GameObject;
		GameObject reel = null;
		
		SlotReelController workReel = null;
		
		reel = (GameObject)Instantiate(obj, pos, Quaternion.identity);
		
		reel.transform.parent = transform;
		workReel = (SlotReelController)reel.GetComponent("SlotReelController");
		// index is the reel's position in arrayReel. Stop, SetSeType and StopForRandom address
		// reels through it.
		workReel.index = arrayReel.Count;
		workReel.parentReel = parentReel;
		
		arrayReel.Add(workReel);
		
		return workReel;
	}
    
	// スロット停止しているかどうか
	public bool IsIdle()
	{
		// Returns true only when every reel is idle. The first such call after a requested stop
		// also sets finished and clears valStop.
		foreach (SlotReelController reel in arrayReel)
		{
			if (!reel.IsIdle()) {
				return false;
			}
		}
		if (valStop) {
			valStop = false;
			finished = true;
		}

		return true;
	}

	public bool IsAllIdle()
	{
		foreach (SlotReelController reel in arrayReel)
		{
			if (!reel.IsAllIdle()) {
				return false;
			}
		}
		return true;
	}
	
	// スロットスタンバイかどうか
	public bool IsStandby()
	{
		foreach (SlotReelController reel in arrayReel)
		{
			// Standby means every reel is spinning at full speed and none has a stop target yet.
			if (!reel.IsRotate() || !reel.IsRotating() || reel.IsSetPattern()) {
				return false;
			}
		}
		return true;
	}
	
	public bool IsAllStandby()
	{
		foreach (SlotReelController reel in arrayReel)
		{
			if (!reel.IsRotate() || !reel.IsRotating() || reel.IsSetPattern() || !reel.IsAll()) {
				return false;
			}
		}
		return true;
	}
	
	public bool IsAllRot(int index)
	{
		SlotReelController reel = arrayReel[index] as SlotReelController;
		if (!reel.IsAllRot()) {
			return false;
		}
		
		return true;
	}
	
	public bool IsReelRot(int index)
	{
		SlotReelController reel = arrayReel[index] as SlotReelController;
		if (!reel.IsRotate()) {
			return false;
		}
		
		return true;
	}
	
	// スロット回転
	public void Start(float waitSec)
	{
		foreach (SlotReelController reel in arrayReel)
		{
			reel.StartRotate(waitSec);
		}
		
		Global.startSrot = Global.isBonus;
		finished = false;
		valStop = false;
		
		soundManager.PlayOneShotForSE(SE_PTN_TYPE.SLOT_START);
	}

	public void StartAll(float waitSec)
	{
		foreach (SlotReelController reel in arrayReel)
		{
			reel.AllStartRotate(waitSec);
		}
		
		Global.startSrot = Global.isBonus;
		finished = false;
		valStop = false;
	}
		
	// スロット停止
	public void Stop(int[] _patternId, bool lag = false)
	{
		patternId = _patternId;
		
		// With lag, only reels 0 and 1 receive their symbols and Global.exNextHit is raised; reel
		// 2 keeps spinning until ExStop sends its stop.
		if (!lag) {
			foreach (SlotReelController reel in arrayReel)
			{
				reel.Stop(patternId[reel.index], 5, 15);
			}
			finished = false;
			valStop = false;
			
		} else {
			
			Global.exNextHit = true;
			foreach (SlotReelController reel in arrayReel)
            {
                if (reel.index == 2)
                {
                    break;
                }
				reel.Stop(patternId[reel.index], 5, 15);
            }
			finished = false;
			valStop = false;
		}
	}
	
	// スロット停止
	public void ExStop()
	{
		// Sends every reel the stored patternId again and clears the next-hit flags raised by a
		// lagged Stop.
		foreach (SlotReelController reel in arrayReel)
		{
			reel.Stop(patternId[reel.index], 5, 15);
		}
		Global.exNextHit = false;
		Global.nextHitIsAnim = false;
	}
	
	public void AllStop()
	{
		foreach (SlotReelController reel in arrayReel)
		{
			// Each reel stops on its entry saved in mAllPatternId, not on the shared symbol used
			// to start the whole-rotation spin.
			reel.StopAll(mAllPatternId[reel.index]);
		}
		
		valStop = true;
	}

	// スロット設定した物を停止
	public void StopForPattern(int patId){
		
		// All three reels get patId; the loop writes the same value again.
		int[] workList = new int[]{patId,patId,patId};
		
		patternId = workList;
		
		foreach (SlotReelController reel in arrayReel)
		{
			patternId[reel.index] = patId;
		}
		// スロット停止
		Stop(patternId);
		valStop = true;
	}
	
	// ランダムで停止
	public void StopForRandom()
	{
		// A single roll from 0 to 100 is shared by all three reels, and each reel maps it through
		// its own weighted table.
		float probability = (float)(UnityEngine.Random.value * 100f);
		
		int[] mWorkList = new int[3];
		
		if (Global.slotHitUpCnt == 0){
			
			if (Global.nextHitLevel == 0){
				Global.slotRatio = 0;
			}
		} else {
			if (Global.exSlotRot == 1) {
				Global.slotRatio = 2;
			} else {
				Global.slotRatio = 1;
			}
			
		}
		
		bool isNextHit = false;
		int nextHitCnt = 0;
		// When all three entries of Global.mSlotIndex are set (not -1), the stored draw is reused
		// and no new draw is made.
		for (int i = 0;i < 3;i++) {
			if (Global.mSlotIndex[i] != -1) {
				nextHitCnt++;
			}
		}
		if (nextHitCnt >= 3) {
			isNextHit = true;
		}
		
		int oddeven = UnityEngine.Random.Range(0,2);

		int ratioKey = 0;
		bool aligned = false;
		int kyubeCnt = 0;
		slotHitNumState = SLOT_HITNUM_STATE.NONE;
		if (!isNextHit) {
			foreach (SlotReelController reel in arrayReel)
			{

				// With slotHitUpCnt and nextHitLevel both 0, the plain ratio column is used. With
				// slotHitUpCnt nonzero, an ex column is used: ratioKey 3 or 2 when exSlotRot is 1
				// (chosen by mBonus777), else 1. If slotHitUpCnt is 0 but nextHitLevel is not, the
				// entry stays 0.
				if (Global.slotHitUpCnt == 0){
					
					if (Global.nextHitLevel == 0){
						mWorkList[reel.index] = reel.GetProbability(probability);
					}
				} else {
					if (Global.exSlotRot == 1) {
						if (!Global.mBonus777) {
							ratioKey = 3;
						} else {
							ratioKey = 2;
						}
						mWorkList[reel.index] = reel.GetProbability(probability,true,ratioKey);
					} else {
						ratioKey = 1;
						mWorkList[reel.index] = reel.GetProbability(probability,true,ratioKey);
					}
					
				}
				
				// At reel 1 with ratioKey 2 or 3, a mismatch with reel 0 is replaced on both reels
				// by a random 8 or 9. Otherwise, on a coin flip (oddeven 0), reel 0's symbol is
				// copied and aligned is set.
				if (reel.index == 1) {
					if (ratioKey == 2 || ratioKey == 3) {
						if (mWorkList[reel.index-1] != mWorkList[reel.index]){
							int workValue = UnityEngine.Random.Range(8, 10);
							mWorkList[reel.index-1] = workValue;
							mWorkList[reel.index] = mWorkList[reel.index-1];
						}
					} else {
						if (mWorkList[reel.index-1] != mWorkList[reel.index] && oddeven == 0){
							mWorkList[reel.index] = mWorkList[reel.index-1];
							aligned = true;
						}
					}
				}
				// After a copied match, reel 2 is set one symbol away from reel 1 so no triple
				// forms; e.g. 7 gives 6 and 3 gives 4.
				if (aligned && reel.index == 2){
					if (mWorkList[reel.index-1] >= 7){
						mWorkList[reel.index] = mWorkList[reel.index-1]-1;
					} else {
						mWorkList[reel.index] = mWorkList[reel.index-1]+1;
					}
				}
				
				// First two equal with the third different is DOUBLE, and all three equal is ALL.
				// Anything else is NONE, including a match of reels 0 and 2 only.
				if (reel.index == 2) {
					if (mWorkList[reel.index-2] == mWorkList[reel.index-1] &&
						mWorkList[reel.index] != mWorkList[reel.index-2]) {
						
						slotHitNumState = SLOT_HITNUM_STATE.DOUBLE;
						
					} else if ((mWorkList[reel.index] != mWorkList[reel.index-1] &&
						mWorkList[reel.index] != mWorkList[reel.index-2])||
						(mWorkList[reel.index-2] == mWorkList[reel.index] &&
						mWorkList[reel.index-1] != mWorkList[reel.index])) {
						
						slotHitNumState = SLOT_HITNUM_STATE.NONE;
						
					} else if (mWorkList[reel.index] == mWorkList[reel.index-1] &&
						mWorkList[reel.index] == mWorkList[reel.index-2]) {
						
						slotHitNumState = SLOT_HITNUM_STATE.ALL;
					}
				}
				
				// Counts reels showing symbol 0; all three showing it sets Global.mKyubeHit.
				if (mWorkList[reel.index] == 0) {
					kyubeCnt++;
				}
			}
			Global.mSlotIndex = mWorkList;
			
		} else {
			mWorkList = Global.mSlotIndex;
			// For a reused draw, only an all-equal set or an equal first pair is checked; the
			// state otherwise stays NONE.
			if (mWorkList[0] == mWorkList[1] && mWorkList[1] == mWorkList[2]) {
				slotHitNumState = SLOT_HITNUM_STATE.ALL;
			} else if (mWorkList[0] == mWorkList[1]) {
				slotHitNumState = SLOT_HITNUM_STATE.DOUBLE;
			}
			for (int i = 0;i < 3;i++) {
				if (mWorkList[i] == 0) {
					kyubeCnt++;
				}
			}
		}
		
		if (kyubeCnt >= 3) {
			Global.mKyubeHit = true;
		} else {
			Global.mKyubeHit = false;
		}
		
		// Jem and slot-flash effect ids come from separate ratio columns, and both are -1 when the
		// state is NONE.
		Global.jemAdHitId = GetAdvance(mWorkList,"ratioJem",slotHitNumState);
		Global.slotAdHitId = GetAdvance(mWorkList,"ratioSlot",slotHitNumState);
		slotFlash.SlotFlashStart(Global.slotAdHitId);
		slotJem.SetJemTexture(Global.jemAdHitId);
		
		// A stored Global.mNextHitIndex overrides a fresh draw. The chosen id is then written back
		// to that field.
		if (Global.mNextHitIndex != -1){
			Global.nextHitId = Global.mNextHitIndex;
		} else {
			Global.nextHitId = GetProduction(mWorkList, ratioKey, slotHitNumState);
		}
		
		Global.mNextHitIndex = Global.nextHitId;

		SetSeType(slotHitNumState, Global.nextHitId);
		// An id above 0 stops reels 0 and 1 and holds reel 2 for ExStop. An id of 0 saves the real
		// symbols in mAllPatternId, flags Global.mAllRotReatch, and sends one random symbol from 0
		// to 9 to all reels as a lagged stop. An id of -1 stops all reels at once.
		if (Global.nextHitId > 0) {
			Stop(mWorkList, true);
			valStop = true;
		} else if (Global.nextHitId == 0) {
			
			Global.mAllRotReatch = true;
			for(int i=0;i<mWorkList.Length;i++) {
				mAllPatternId[i] = mWorkList[i];
			}
			
			int workVal = UnityEngine.Random.Range(0, 10);
			
			for(int i=0;i<mWorkList.Length;i++) {
				mWorkList[i] = workVal;
			}
			Stop(mWorkList, true);
			valStop = true;
			
		} else {
			Stop(mWorkList, false);
			valStop = true;
		}
	}
	
	private void SetSeType(SLOT_HITNUM_STATE state, int nextHitId)
	{
		
		// NONE and DOUBLE give reel 0 the first stop sound and the other reels the second. On a
		// triple, reel 2 plays the win sound, or no sound when nextHitId is 0.
		switch(state) {
		case SLOT_HITNUM_STATE.NONE:
		case SLOT_HITNUM_STATE.DOUBLE:
			foreach (SlotReelController reel in arrayReel)
			{
				if (reel.index == 0) {
					reel.SetSeType(SE_PTN_TYPE.SLOT_STOP);
				} else {
					reel.SetSeType(SE_PTN_TYPE.SLOT_STOP_2);
				}
			}
			break;

		case SLOT_HITNUM_STATE.ALL:
			foreach (SlotReelController reel in arrayReel)
			{
				if (reel.index == 2) {
					if (nextHitId == 0) {
						reel.SetSeType(SE_PTN_TYPE.NONE);
					} else {
						reel.SetSeType(SE_PTN_TYPE.SLOT_STOP_ATARI);
					}
				} else if (reel.index == 1) {
					reel.SetSeType(SE_PTN_TYPE.SLOT_STOP_2);
				} else {
					reel.SetSeType(SE_PTN_TYPE.SLOT_STOP);
				}
			}
			break;
		}
	}
	
	// レアリティIDを取得
	public int GetProduction(int[] index,int nextHitLevel=0,SLOT_HITNUM_STATE slotHitNumState=SLOT_HITNUM_STATE.NONE)
	{
		int groupKey = -1;
		
		// The table group is 10 for DOUBLE and the matched symbol for ALL; NONE returns -1 without
		// drawing.
		switch (slotHitNumState) {
		case SLOT_HITNUM_STATE.NONE:
			groupKey = -1;
			break;
		
		case SLOT_HITNUM_STATE.DOUBLE:
			groupKey = 10;
			break;
			
		case SLOT_HITNUM_STATE.ALL:
			groupKey = index[0];
			break;
		}
		
		if (groupKey == -1){
			return -1;
		}
		
		// A triple of symbol 9 while Global.slot777Count is 0 returns id 1 without drawing.
		if ((Global.slot777Count == 0)&&(groupKey == 9))
		{
			return 1;
		}
		
		ArrayList arrayProduction = ProductionInfo.GetInfoFromGroup(groupKey);
		int productionId = -1;

		float probabilityAll = 0;	// 排出率(全体)
		float probabilityOld = 0;		// 排出率(old)
		
		float probability = (float)(UnityEngine.Random.value * 100f);
		string key = "ratio";
		if (nextHitLevel != 0) {
			key = "ratioEx2";
		}
		
		// Cumulative-weight pick: with weights 30, 50 and 20 and a roll of 65, the running sums 30
		// and 80 select the second row. A roll past the total weight leaves -1.
		foreach (Hashtable table in arrayProduction)
		{
			probabilityAll += float.Parse(table[key] as string);
			
			if (probability >= probabilityOld && probability < probabilityAll)
			{
				productionId = int.Parse(table["id"] as string);
				break;
			}
			
			probabilityOld = probabilityAll;
		}
		
		return productionId;
	}
	
	public int GetAdvance(int[] index,string roleKey,SLOT_HITNUM_STATE slotHitNumState=SLOT_HITNUM_STATE.NONE)
	{
		int groupKey = -1;
		
		switch (slotHitNumState) {
		case SLOT_HITNUM_STATE.NONE:
			groupKey = -1;
			break;
		
		case SLOT_HITNUM_STATE.DOUBLE:
			groupKey = 10;
			break;
			
		case SLOT_HITNUM_STATE.ALL:
			groupKey = index[0];
			break;
		}
		
		if (groupKey == -1){
			return -1;
		}
		
		// Uses the same weighted pick as GetProduction, but reads AdvanceInfo through the column
		// named by roleKey and has no symbol-9 shortcut.
		ArrayList arrayProduction = AdvanceInfo.GetInfoFromGroup(groupKey);
		int productionId = -1;
		
		float probabilityAll = 0;	// 排出率(全体)
		float probabilityOld = 0;		// 排出率(old)
		
		float probability = (float)(UnityEngine.Random.value * 100f);
		string key = roleKey;
		
		foreach (Hashtable table in arrayProduction)
		{
			probabilityAll += float.Parse(table[key] as string);
			
			if (probability >= probabilityOld && probability < probabilityAll)
			{
				productionId = int.Parse(table["id"] as string);
				break;
			}
			
			probabilityOld = probabilityAll;
		}
		
		return productionId;
	}
	
	// 絵柄が揃ったかどうかチェック
	public int GetAlignedNumber()
	{
		// Returns the stopped symbol shared by all reels, or -1 if any reel differs; after
		// ResetAlignedNumber it gives -1.
		int patternIndex = -1;
		
		foreach (SlotReelController reel in arrayReel)
		{
			if (patternIndex == -1)
			{
				patternIndex = reel.patternIndexForBack;
			}
			
			if (patternIndex != reel.patternIndexForBack)
			{
				return -1;
			}
			
		}
		return patternIndex;
	}
	
	public void ResetAlignedNumber()
	{
		foreach (SlotReelController reel in arrayReel)
		{
				reel.patternIndexForBack = -1;
		}
	}
	
	public bool CheckPatternId(int _patternId)
	{
		if (patternId[0] == _patternId &&
			patternId[1] == _patternId &&
			patternId[2] == _patternId) {
			return true;
		}
		return false;
	}
	
	public void ResetSetPatternId()
	{
		for(int i = 0;i < 3;i++)
		{
			patternId[i] = -1;
		}
	}
}
