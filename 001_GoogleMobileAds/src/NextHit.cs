/*
 * Plays data-driven preview sequences in which each entry of a NextHitAnimeInfo group becomes a
 * BillBoard tween run by a Timer, while the sub camera shakes. SetupFromGroup loads a group and
 * marks index 0 as pending. Update then moves the camera and registers the pending entry through
 * RegistAnime. The Timer's callbacks draw the billboard each tick in UnitUpdate. When the timer
 * finishes, UnitFinish advances the index and calls Update again so the next entry starts at once.
 * Flags carried by entry data are exposed to callers through IsStopSlot and IsSlotAnimEnd.
 */
using UnityEngine;
using System.Collections;

public class NextHit{

	/// <summary>
	/// A request for this group id is, on alternate calls, swapped for a random group; see
	/// SetupFromGroup.
	/// </summary>
	private const int KYUBE_NEXTHIT = 0;
	private int valShootMax;
	private GameObject objResNextHitScreen;
	private GameObject objSubCamera;

	private ArrayList arrayInfo = new ArrayList();

	/// <summary>
	/// Index already registered; Update registers a new entry only when valNextIndex differs from
	/// it.
	/// </summary>
	private int valCurrentIndex = (-1);
	/// <summary>
	/// Index waiting to be registered; -1 means no sequence is running.
	/// </summary>
	private int valNextIndex = (-1);

	private Vector3 vecBasePos = new Vector3(0, 0, 0);
	
	/// <summary>
	/// Camera shake state loaded for each entry by RegistAnime. It holds the phases and their
	/// per-update steps, the amplitudes, the per-update damping factors and the ramp-up factors.
	/// </summary>
	private float valRotXCnt, valRotYCnt,
			valRotXCntAdd, valRotYCntAdd,
			valShakeWidth, valShakeHeight,
			valShakeDeclineX, valShakeDeclineY,
			valShakeIncreaseX, valShakeIncreaseY;

	private float valImageWidth = 0;
	private float valImageHeight = 0;
	public bool loopFinished = false;

	/// <summary>
	/// Set while a randomly chosen group is playing in place of group 0.
	/// </summary>
	private bool valPlug = false;
	/// <summary>
	/// Raised by an entry's lastFrame flag in UnitUpdate; cleared by SlotAnimFlagInit, by
	/// SetupFromGroup, or when a sequence ends in Update.
	/// </summary>
	private bool endSlotAnim = false;
	/// <summary>
	/// Raised by an entry's slotInit flag in UnitUpdate; cleared by InitSlotState or
	/// SetupFromGroup.
	/// </summary>
	private bool slotInit = false;
	private SoundManager soundManager;

	public int shootCount = 0;

	public NextHit(Vector3 basePos)
	{
		vecBasePos = basePos;

		CreateScreen();
		CreateBG();

		Global.nextHitLevel = 0;

		GameObject objSoundMgr = GameObject.Find("Sound Manager");
		soundManager = (SoundManager)objSoundMgr.GetComponent("SoundManager");
	
		NextHitAnimeInfo.Init();
	}
	public void CreateScreen()
	{
		objResNextHitScreen = Resources.Load("Prefabs/NextHit") as GameObject;

		// The instantiated screen is not kept; only the sub camera found next is stored, for
		// Update's shake.
		GameObject objNextHitScreen = GameObject.Instantiate(objResNextHitScreen,
				new Vector3(100,4,-6),
				Quaternion.identity
				) as GameObject;

		objSubCamera = GameObject.Find("Sub Camera").gameObject;
	
	}
	public void CreateBG()
	{
	}
	public void SetupFromGroup(int groupId)
	{
		// Requests alternate. A group 0 request with no random group active becomes
		// Random.Range(1, 20), an int range, so group 1 to 19. The next group 0 request loads
		// group 0 itself and clears the flag.
		if(groupId == KYUBE_NEXTHIT && !valPlug)
		{
			groupId = Random.Range(1, 20);
			valPlug = true;
		}
		else
		{
			valPlug = false;
		}
		
		this.arrayInfo = NextHitAnimeInfo.GetInfoFromGroup(groupId);
		if(arrayInfo.Count == 0)
		{
			Debug.Log("SetupFromGroup - empty is GetInfoFromGroup -> group:" + groupId);
		}
		
		// A current index of -1 with a next index of 0 makes the following Update register entry
		// 0.
		valCurrentIndex = -1;
		valNextIndex = 0;
		
		endSlotAnim = false;
		slotInit = false;
		shootCount = 0;

		loopFinished = false;
	}
	public void NextAnime()
	{
		// Only moves the pending index; the entry is registered by the next Update, not here.
		valNextIndex++;
		Hashtable hashCurrent = (this.arrayInfo[valNextIndex - 1]) as Hashtable;

		bool loopPoint = bool.Parse(hashCurrent["loopPoint"] as string);
		bool finishPoint = bool.Parse(hashCurrent["finishPoint"] as string);

		// After the increment, the index is negative only if it started below -1. In that case the
		// sequence is marked over, both here and in SaveManager.
		if(!IsAnime())
		{
			valNextIndex = -1;
			SaveManager.nextHitNum = -1;
		}
	}
	public int GetFirstIndexForFinish()
	{
		// Counts entries before the first one whose finish flag is true, or returns Count if none
		// is. For example, flags false, false, true, false give 2, so Update lets indexes 0 to 2
		// play and ends the sequence on 3.
		int result = 0;
		
		foreach(Hashtable hashCurrent in arrayInfo)
		{
			bool finish = bool.Parse(hashCurrent["finish"] as string);
			if(finish){
				break;
			}
			result++;
		}
		
		return result;
	}
	
	/* UPDATE >>> */
	
	//アニメが再生中かどうかを返す
	public bool IsAnime(){
		return (valNextIndex < 0)? false: true;
	}
	
	//スロットがストップしたかどうかを返す
	public bool IsStopSlot(){
		return endSlotAnim;
	}
	
	public void SlotAnimFlagInit()
	{
		endSlotAnim = false;
	}
	
	public bool IsSlotAnimEnd()
	{
		return slotInit;
	}
	
	public void InitSlotState()
	{
		slotInit = false;
	}
	public void Update()
	{
		// With nothing loaded, neither the shake nor registration runs.
		if(arrayInfo.Count == 0)
		{
			return;
		}

		if(this.shootCount >= valShootMax)
		{
			loopFinished = true;
			Global.nextHitLevel = 0;
		}
		
		// Phases wrap at 2π, held in rot90, so cos and sin stay within one period.
		valRotXCnt += valRotXCntAdd;
		valRotYCnt += valRotYCntAdd;
		float rot90 = (2 * Mathf.PI);
		
		if(valRotXCnt >= rot90){
			valRotXCnt -= rot90;
		}
		if(valRotYCnt >= rot90){
			valRotYCnt -= rot90;
		}

		// Offsets are amplitude times cos or sin of the phase, scaled by the ramp-up factors
		// below; Z stays fixed.
		float shakeX = (valShakeWidth * Mathf.Cos (valRotXCnt));
		float shakeY = (valShakeHeight * Mathf.Sin (valRotYCnt));
		float shakeZ = -11.87f;
		
		shakeX *= valShakeIncreaseX;
		shakeY *= valShakeIncreaseY;
		
		// A ramp-up factor grows by a fifth of itself per update until capped at 1. For example
		// 0.5 goes to 0.6, 0.72, 0.864, then 1.0368, which is capped to 1. A factor of 0 never
		// grows.
		if(valShakeIncreaseX < 1)
		{
			valShakeIncreaseX += valShakeIncreaseX / 5;
			if(valShakeIncreaseX >= 1){
				valShakeIncreaseX = 1.0f;
			}
		}
		if(valShakeIncreaseY < 1)
		{
			valShakeIncreaseY += valShakeIncreaseY / 5;
			if(valShakeIncreaseY >= 1){
				valShakeIncreaseY = 1.0f;
			}
		}
		// Damping multiplies both amplitudes and phases each update. A decline below 1 shrinks the
		// shake toward zero, while a decline of 1 keeps it steady.
		valShakeWidth *= valShakeDeclineX;
		valShakeHeight *= valShakeDeclineY;
		valRotXCnt *= valShakeDeclineX;
		valRotYCnt *= valShakeDeclineY;
		
		// The camera position is set absolutely on every update, even when no entry is pending.
		objSubCamera.transform.position = new Vector3(shakeX,shakeY,shakeZ);
		
		// Registers at most one entry per call, and only when a new index is pending.
		if(valCurrentIndex == valNextIndex || valNextIndex == -1){
			return;
		}

		//オレの空道はループさせる
		if(valPlug && valNextIndex > 2)
		{
			// A random group plays only entries 0 to 2. On reaching 3, SetupFromGroup(0) runs with
			// valPlug set, so group 0 itself is loaded and valPlug is cleared. The next group 0
			// request then picks a random group again.
			valNextIndex = -1;
			endSlotAnim = false;
			Global.nextHitId = valNextIndex;
			
			SetupFromGroup(KYUBE_NEXTHIT);
			
			return;
		}
		
		//予告終了先へ
		if(GetFirstIndexForFinish() < valNextIndex)
		{
			// Past the finish entry found by GetFirstIndexForFinish, the sequence ends, and
			// Global.nextHitId receives the same -1.
			valNextIndex = -1;
			endSlotAnim = false;
			Global.nextHitId = valNextIndex;
			
			return;
		}
		
		valCurrentIndex = valNextIndex;
		RegistAnime(arrayInfo[valCurrentIndex] as Hashtable);
	}

	public int GetNowAnim()
	{
		return valNextIndex;
	}
	
	public void RegistAnime(Hashtable hashNextHitAnimeInfo)
	{
		BillBoard billBoard = new BillBoard(null);

		string imageFile = (hashNextHitAnimeInfo["imageFile"] as string);
		if(imageFile.Length > 0)
		{
			billBoard.LoadRes(imageFile);
		}

		// Each tweened property is first written with its 'Set' value, then its Reset call is
		// made, then it is written again with its 'To' value. Keep that order for each property,
		// as the lines below do.
		billBoard.alphaColor = float.Parse(hashNextHitAnimeInfo["alphaSet"] as string);
		billBoard.animeFinenessForAlpha = float.Parse(hashNextHitAnimeInfo["alphaSpeed"] as string);
		billBoard.ResetAnimeForAlpha();
		billBoard.alphaColor = float.Parse(hashNextHitAnimeInfo["alphaTo"] as string);
		
		
		billBoard.colorR = float.Parse(hashNextHitAnimeInfo["colSetR"] as string);
		billBoard.colorG = float.Parse(hashNextHitAnimeInfo["colSetG"] as string);
		billBoard.colorB = float.Parse(hashNextHitAnimeInfo["colSetB"] as string);
		billBoard.animeFinenessForColor = float.Parse(hashNextHitAnimeInfo["colSpeed"] as string);
		billBoard.ResetAnimeForColor();
		billBoard.colorR = float.Parse(hashNextHitAnimeInfo["colToR"] as string);
		billBoard.colorG = float.Parse(hashNextHitAnimeInfo["colToG"] as string);
		billBoard.colorB = float.Parse(hashNextHitAnimeInfo["colToB"] as string);
		
		// Entry positions are relative to the base position passed to the constructor.
		float fromX = (float.Parse(hashNextHitAnimeInfo["posSetX"] as string) + vecBasePos.x);
		float fromY = (float.Parse(hashNextHitAnimeInfo["posSetY"] as string) + vecBasePos.y);
		float fromZ = (float.Parse(hashNextHitAnimeInfo["posSetZ"] as string) + vecBasePos.z);
		bool straight = bool.Parse(hashNextHitAnimeInfo["posStraight"] as string);
		
		billBoard.pos = new Vector3(fromX, fromY, fromZ);
		billBoard.animeFineness = float.Parse(hashNextHitAnimeInfo["posSpeed"] as string);
		billBoard.posStraight = straight;
		billBoard.ResetAnimeForPos();
		fromX = (float.Parse(hashNextHitAnimeInfo["posToX"] as string) + vecBasePos.x);
		fromY = (float.Parse(hashNextHitAnimeInfo["posToY"] as string) + vecBasePos.y);
		fromZ = (float.Parse(hashNextHitAnimeInfo["posToZ"] as string) + vecBasePos.z);
		billBoard.pos = new Vector3(fromX, fromY, fromZ);

		billBoard.rotAngle = float.Parse(hashNextHitAnimeInfo["rotSet"] as string);
		billBoard.animeFinenessForRot = float.Parse(hashNextHitAnimeInfo["rotSpeed"] as string);
		billBoard.ResetAnimeForRot();
		billBoard.rotAngle = float.Parse(hashNextHitAnimeInfo["rotTo"] as string);
		
		this.valImageWidth = float.Parse(hashNextHitAnimeInfo["imageWidth"] as string);
		this.valImageHeight = float.Parse(hashNextHitAnimeInfo["imageHeight"] as string);
		
		billBoard.scaleWidth = float.Parse(hashNextHitAnimeInfo["scaleSetW"] as string);
		billBoard.scaleHeight = float.Parse(hashNextHitAnimeInfo["scaleSetH"] as string);
		billBoard.animeFinenessForScale = float.Parse(hashNextHitAnimeInfo["scaleSpeed"] as string);
		billBoard.ResetAnimeForScale();
		billBoard.scaleWidth = float.Parse(hashNextHitAnimeInfo["scaleToW"] as string);
		billBoard.scaleHeight = float.Parse(hashNextHitAnimeInfo["scaleToH"] as string);

		// Image size is divided by 320 for width and by 360 for height. For example, a 640 by 180
		// image gives scale multipliers of 2.0 and 0.5.
		float intSnUnitW = (1.0f / 320);
		float intSnUnitH = (1.0f / 360);
		
		billBoard.scaleMulOfsW = (this.valImageWidth * intSnUnitW);
		billBoard.scaleMulOfsH = (this.valImageHeight * intSnUnitH);
		
		// Each registered entry replaces the camera shake settings that Update uses from then on.
		valRotXCntAdd = float.Parse(hashNextHitAnimeInfo["camShakeX"] as string);
		valRotYCntAdd = float.Parse(hashNextHitAnimeInfo["camShakeY"] as string);
		
		valShakeWidth = float.Parse(hashNextHitAnimeInfo["camShakeW"] as string);
		valShakeHeight = float.Parse(hashNextHitAnimeInfo["camShakeH"] as string);
		valShakeDeclineX = float.Parse(hashNextHitAnimeInfo["camDeclineX"] as string);
		valShakeDeclineY = float.Parse(hashNextHitAnimeInfo["camDeclineY"] as string);
		valShakeIncreaseX = float.Parse(hashNextHitAnimeInfo["camIncreaseX"] as string);
		valShakeIncreaseY = float.Parse(hashNextHitAnimeInfo["camIncreaseY"] as string);

		float dispSec = float.Parse(hashNextHitAnimeInfo["dispSec"] as string);
		// A non-positive time becomes 9999, which UnitUpdate treats as 'end once all tweens have
		// finished'.
		if(dispSec <= 0){
			dispSec = 9999;
		}

		string addMessage = "NextHit - id:"+hashNextHitAnimeInfo["id"] + " / group:"+hashNextHitAnimeInfo["group"];
		Timer timer = new Timer(
			dispSec ,
			new Timer.TimerCallBackFunc(UnitFinish)
			,new Timer.TimerCallBackFunc(UnitUpdate)
			,false
			,0.0f
			,addMessage
			);

		// The timer's table carries the billboard and the entry's flags as strings, and both
		// callbacks parse them back with bool.Parse and float.Parse.
		timer.hashTable["billBoard"] = billBoard;
		timer.hashTable["dispSec"] = dispSec.ToString();
		timer.hashTable["nextAnime"] = "false";
		
		timer.hashTable["cngForced"] = hashNextHitAnimeInfo["cngForced"];
		timer.hashTable["noResidual"] = hashNextHitAnimeInfo["noResidual"];
		timer.hashTable["dispSecAdd"] = hashNextHitAnimeInfo["dispSecAdd"];
		timer.hashTable["slotInit"] = hashNextHitAnimeInfo["slotInit"];
		timer.hashTable["lastFrame"] = hashNextHitAnimeInfo["lastFrame"];
		timer.hashTable["playSe"] = hashNextHitAnimeInfo["playSe"];
		timer.hashTable["stopSe"] = hashNextHitAnimeInfo["stopSe"];
		
		TimerManager.Add(timer);
	}

	/// <summary>
	/// On the first finish it sets nextAnime, records the index, then advances and registers the
	/// next entry at once. With noResidual false the billboard stays: dispSecAdd, read before being
	/// zeroed, becomes the timer's duration and false is returned. When this runs again for the
	/// timer, nextAnime is true, so the billboard is destroyed and true is returned. A dispSecAdd
	/// of 0.5 keeps it 0.5 seconds longer.
	/// </summary>
	public bool UnitFinish(float param, Timer timer)
	{
		bool nextAnime = bool.Parse(timer.hashTable["nextAnime"] as string);
		bool noResidual = bool.Parse(timer.hashTable["noResidual"] as string);
		float dispSecAdd = float.Parse(timer.hashTable["dispSecAdd"] as string);

		timer.hashTable["nextAnime"] = "true";
		timer.hashTable["dispSecAdd"] = "0";//暫定的な処置(別で予告アニメ再生中にAddしてしまってもDispSecも伸びるように)

		if(!timer.hashTable.ContainsKey("currentIndex"))
		{
			// Only the first finish records the index, because later calls find the key already
			// present.
			timer.hashTable["currentIndex"] = valCurrentIndex;
		}
		if(!nextAnime)
		{
			NextAnime();
			Update();

		}

		if(nextAnime || noResidual)
		{
			BillBoard billBoard = (timer.hashTable["billBoard"] as BillBoard);
			billBoard.Destroy();
			timer.hashTable["billBoard"] = null;

			return true;
		}

		timer.duration = dispSecAdd;

		return false;
	}
	
	/// <summary>
	/// Draws the billboard each tick and copies its entry's flags into the instance flags;
	/// lastFrame and slotInit only ever raise them.
	/// </summary>
	public bool UnitUpdate(float param, Timer timer)
	{
		BillBoard billBoard = (timer.hashTable["billBoard"] as BillBoard);
		billBoard.Disp();

		float dispSec = float.Parse(timer.hashTable["dispSec"] as string);

		bool noResidual = bool.Parse(timer.hashTable["noResidual"] as string);
		
		bool cngForced = bool.Parse(timer.hashTable["cngForced"] as string);
		bool slotInit = bool.Parse(timer.hashTable["slotInit"] as string);
		bool lastFrame = bool.Parse(timer.hashTable["lastFrame"] as string);
		bool playSe = bool.Parse(timer.hashTable["playSe"] as string);
		bool stopSe = bool.Parse(timer.hashTable["stopSe"] as string);
		
		if(lastFrame){
			endSlotAnim = true;
		}
		if(slotInit){
			// this. is needed because the local slotInit hides the field.
			this.slotInit = true;
		}

		// These calls run on every tick while the flag is set, not just once.
		if(playSe){
			soundManager.PlayLoopSE(SE_PTN_TYPE.GOGOGO);
		}
		if(stopSe){
			soundManager.StopLoopSE(SE_PTN_TYPE.GOGOGO);
		}

		//表示中だが、破棄して次の予告アニメに値を渡さなくてはならない
		if(	cngForced ||
			(dispSec == 9999 && 
			 !billBoard.IsAnimeForAlpha() &&
			 !billBoard.IsAnimeForColor() &&
			 !billBoard.IsAnimeForPos() &&
			 !billBoard.IsAnimeForRot() &&
			 !billBoard.IsAnimeForScale()
			) ||
			(!noResidual && dispSec > 0 &&
			 billBoard.IsAnimeForAlpha() &&
			 !billBoard.IsAnimeForColor() &&
			 !billBoard.IsAnimeForPos() &&
			 !billBoard.IsAnimeForRot() &&
			 !billBoard.IsAnimeForScale()
			)
		){
			// The timer is cleared when the entry is forced, when a 9999 entry has finished all
			// its tweens, or when a residual entry has only its alpha tween left.
			timer.ClearTimer();

			if(!noResidual){
				// Zeroing dispSec makes the second and third conditions false on later ticks, so
				// this residual billboard is not cleared again by them.
				timer.hashTable["dispSec"] = "0";
			}
		}
		return true;
	}

}
