/*
 * Moves objects along an arc toward a target point. A GatherAnimation keeps them in a table keyed
 * by index strings. Each GatherAnimation.Update passes down the effect callback and steps every
 * object: first a delay, during which the callback attaches an effect object, then an accelerating
 * flight with a sine-shaped vertical lift. When an object stops getting closer, it snaps to the
 * target, waits four seconds and reports finished. Update then removes it and destroys its effect.
 * When the table goes from non-empty to empty, the empty callback runs once.
 */
using UnityEngine;
using System.Collections;

public class GatherAnimObj:MonoBehaviour
{
	public GatherAnimation.CallBackFunc delegateRegistEffectCallBackFunc = null;
	public int index;

	private GameObject objParent;
	private GameObject objAttach;
	private GameObject objPuzzleContainer;
	private GameObject objAttachBody;
	private bool flgFinished = false;
	/// <summary>
	/// Threshold for the delay countdown: the effect is attached once the remaining delay drops to
	/// 25 or below.
	/// </summary>
	private float valLateHalf = 0;
	private float valLate = 0;

	private float vecDistTarget = 0;


	private float valMarkPosZ = 0;
	private float valParticleSize = 0;
	private float valWait = 0;
	/// <summary>
	/// Holds the previous frame's distance to the target. It starts very large, so the first frame
	/// never triggers the snap.
	/// </summary>
	private float valDistBack = 99999.0f;
	private Vector3 vecPosTarget = new Vector3(0,0,0);
	private Vector3 vecPosOfs = new Vector3(0,0,0);
	private Vector3 vecPosAdd = new Vector3(0,0,0);
	private Vector3 vecPosDir = new Vector3(0,0,0);
	private Vector3 vecPosWork = new Vector3(0,0,0);
	private Vector3 vecPos = new Vector3(0,0,0);


	public GatherAnimObj(){
	}
	public void Set(GameObject objectParent,GameObject objectAttach,GameObject puzzleContainer,Vector3 targetPos,Vector3 fineness,float late,float particleSize){

		this.objParent = objectParent;
		this.objAttach = objectAttach;
		this.objPuzzleContainer = puzzleContainer;
		// Start and target are expected to differ. With zero distance, the normalized direction
		// and the progress ratio in UpdateForPos give NaN.
		vecPos = new Vector3(objectParent.transform.position.x,objectParent.transform.position.y,objectParent.transform.position.z);
		vecPosWork = new Vector3(vecPos.x,vecPos.y,vecPos.z);
		vecPosTarget = targetPos;
		vecPosDir =Vector3.Normalize( vecPosTarget-vecPos);
		valLate = late;
		valLateHalf = 25;
		valParticleSize = particleSize;

		vecDistTarget = Vector3.Distance(vecPos,vecPosTarget);
		// Reparents the moving object under the container, so its position is set in world space.
		objectParent.transform.parent = objPuzzleContainer.transform;
	}
	public void Update()
	{
		if(valLate > 0){
			// The delay drops by 10 per second. For example, a late of 35 attaches the effect
			// after about one second and starts the flight after about 3.5 seconds.
			valLate -= (10*Time.deltaTime);
			if(objAttachBody == null && valLate <= valLateHalf && delegateRegistEffectCallBackFunc!= null){
				objAttachBody = delegateRegistEffectCallBackFunc(objParent,objAttach);

				valMarkPosZ = objAttachBody.transform.position.z;
				// The effect's z is recorded here, and the particle size is three times the given
				// size.
				objAttachBody.particleSystem.startSize = (3*valParticleSize);
			}
			return;
		}


		if(flgFinished == false){
			if(objAttachBody != null){
				Vector3 vec = objAttachBody.transform.position;
				// Pins the effect back to its recorded z on every frame of the flight.
				vec.z = valMarkPosZ;
				objAttachBody.transform.position = vec;
			}
			UpdateForPos();
		}
	}
	public void RemoveForAttach(){
		if(objAttachBody != null){
			// DetachChildren releases every child of the parent, not only the effect object,
			// before the effect is destroyed.
			objParent.transform.DetachChildren();
			GameObject.Destroy(objAttachBody);
			objAttachBody = null;
		}
	}

	//--------------------------------------------------------
	//
	//--------------------------------------------------------

	public void UpdateForPos()
	{
		// After the snap, this counts down four seconds of real time and then sets the finished
		// flag.
		if(valWait > 0){
			valWait -= Time.deltaTime;
			if(valWait <= 0){
				valWait = 0;
				flgFinished = true;
			}
			return;
		}

		// 移動予測値
		//============================================
		vecPosOfs.y = Mathf.Sin( Mathf.PI * ((vecDistTarget-Vector3.Distance(vecPosTarget,vecPosWork)) / vecDistTarget)  )*1;

		//============================================

		float vecBase = 0.1f/valParticleSize;
		// With particleSize 1, speed grows by 4×deltaTime each frame until its length reaches 1.5.
		// The per-frame step is not scaled by time.
		float dmax = 1.5f/valParticleSize;
		float addForce = 40;
		if(Mathf.Sqrt(vecPosAdd.x*vecPosAdd.x + vecPosAdd.y*vecPosAdd.y + vecPosAdd.z*vecPosAdd.z) < dmax){
			vecPosAdd += vecPosDir*vecBase*addForce*Time.deltaTime;
		}
		vecPosWork += vecPosAdd;

		// テレポート
		float distCurr = Vector3.Distance(vecPosTarget,vecPosWork);
		// A distance that has not shrunk means the object passed or stalled at the target, so it
		// is snapped to the target and the wait starts.
		if(valDistBack <= distCurr){
			valWait = 4;
			objParent.transform.position= vecPosTarget;
		}else{
			objParent.transform.position = new Vector3(vecPosWork.x+vecPosOfs.x,vecPosWork.y+vecPosOfs.y,vecPosWork.z+vecPosOfs.z);
		}
		valDistBack = distCurr;
	}
	public bool IsFinish()
	{
		return flgFinished;
	}
}

public class GatherAnimation
{
	public CallBackFunc				delegateRegistEffectCallBackFunc = null;
	public delegate GameObject CallBackFunc(GameObject objParent,GameObject objAttach);
	public SimpleCallBackFunc		delegateTargetPieceEmptyBackFunc = null;
	public delegate void 			SimpleCallBackFunc();
	private bool flgStocking = false;
	//--------------------------------------------------------
	// GatherAnimation
	//--------------------------------------------------------
	private Hashtable hashList = new Hashtable();
	//--------------------------------------------------------
	// GatherAnimation
	//--------------------------------------------------------
	public GatherAnimation(){

	}
	//--------------------------------------------------------
	//
	//--------------------------------------------------------
	public bool IsTargetPiece(){
		return (hashList.Count>0) ? true :false;
	}
	//--------------------------------------------------------
	//
	//--------------------------------------------------------
	public void Reset(){

		// Copies the keys first, because Remove changes the table while it is being walked.
		ArrayList keys = new ArrayList(hashList.Keys);
		foreach(string key in keys){
			Remove(int.Parse(key));
		}
	}
	//--------------------------------------------------------
	//
	//--------------------------------------------------------
	public void Remove(int index=0){
		// An index that is not present gives null, so removing it only removes a key that is
		// already absent.
		GatherAnimObj gat = hashList[index.ToString()] as GatherAnimObj;
		if(!object.ReferenceEquals(gat, null)){
			gat.RemoveForAttach();
		}
		hashList.Remove(index.ToString());
	}
	//--------------------------------------------------------
	//
	//--------------------------------------------------------
	public void Add(GameObject objectParent,GameObject objectAttach,GameObject puzzleContainer,Vector3 targetPos,Vector3 fineness,float late,float particleSize){
		GatherAnimObj gat = new GatherAnimObj();
		// Indexes start from the current count and skip any key that is still live.
		gat.index = hashList.Count;
		while(hashList.ContainsKey(gat.index.ToString())){
			gat.index++;
		}
		gat.Set(objectParent,objectAttach,puzzleContainer,targetPos,fineness,late,particleSize);
		hashList.Add(gat.index.ToString(),gat);
	}

	//--------------------------------------------------------
	//
	//--------------------------------------------------------
	public void Update(){

		ArrayList arrayRemove = new ArrayList();
		foreach(string key in hashList.Keys){
			GatherAnimObj gat = hashList[key] as GatherAnimObj;
			// Passed down on every Update, so a change to the callback reaches objects that are
			// already flying.
			gat.delegateRegistEffectCallBackFunc = this.delegateRegistEffectCallBackFunc;
			gat.Update();

			if(gat.IsFinish() == true){
				arrayRemove.Add(gat);
			}
		}

		// 消滅処理
		foreach(GatherAnimObj gat in arrayRemove){
			gat.RemoveForAttach();
			hashList.Remove(gat.index.ToString());
		}

		// 空確認
		if(IsTargetPiece()==true){
			flgStocking = true;
		}else{
			// flgStocking records that the table was non-empty at the last Update. So the callback
			// runs once, on the Update that first finds the table empty, including when Remove or
			// Reset emptied it.
			if(flgStocking == true){
				// 空コールバック発動
				if(delegateTargetPieceEmptyBackFunc != null){
					delegateTargetPieceEmptyBackFunc();

				}
			}
			flgStocking = false;
		}
	}
	public int Count{
		get {
			return hashList.Count;
		}
	}

}
