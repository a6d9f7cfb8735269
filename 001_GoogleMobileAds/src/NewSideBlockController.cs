/*
 * Moves a spawned side-block object up and down between three heights with iTween, and plays a
 * sound effect whenever a state change is accepted. Start spawns the block and places it at once.
 * After a two-second delay, Update lowers it by 0.2 units for each Global.mCountSideFall while it
 * is neither shown nor moving. Show raises it to the use height or returns it to the default
 * height. Inflame is ignored while the block is shown; it sends the block down to the under height
 * or back up. SaveSideStateForTroll copies Inflame into SaveManager.
 */
using UnityEngine;


public class NewSideBlockController : MonoBehaviour
{
	
    private const float SIDE_POS_USE = -10.0f;		// 使用時位置
    private const float SIDE_POS_DEFAULT = -20.0f;	// デフォルト位置
    private const float SIDE_POS_UNDER = -60.0f;	// 別回避時の位置
	
	private GameObject mObjSideBlock;	// サイドブロック
	
	private SoundManager soundManager;
	
	private bool mSideBlockShow = false;	// 使用時のフラグ
	private bool mSideBlockInfame = true;	// 強の状態フラグ
	private bool mMoveNow = false;			// 移動中
	
	private int mOldCntSideFall;			// 保存用
	
	private float mStartTime = 0.0f;
    
	// Use this for initialization
	void Start () {
		GameObject obj = Resources.Load("Prefabs/SideBlock") as GameObject;
		mObjSideBlock = (GameObject)Instantiate(obj, new Vector3(100f,-30f,-4.309165f), obj.transform.rotation);
		
		// SEを再生するために必要
		obj = GameObject.Find("Sound Manager") as GameObject;
		soundManager = obj.GetComponent("SoundManager") as SoundManager;
		
		ResetShow((Global.sideBlockLifeCnt > 0)? true : false);
		mSideBlockInfame = true;
		mMoveNow = false;
		iTween.Clear();
		
		mStartTime = 2.0f;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Update does no tweening during the first 2 seconds after Start.
		if (mStartTime > 0) {
			mStartTime -= Time.deltaTime;
			return;
		}
		// 最新情報に更新
		if (mOldCntSideFall != Global.mCountSideFall && !mMoveNow && iTween.Count() == 0 && !mSideBlockShow) {
			// Recording the count makes each change start exactly one tween; e.g. a count of 5
			// targets y = -20 - 1.0 = -21.
			mOldCntSideFall = Global.mCountSideFall;
		
			float workValue = 0.2f * Global.mCountSideFall;
			
			iTween.MoveTo(mObjSideBlock, iTween.Hash("y", SIDE_POS_DEFAULT - workValue, "time",0.1f,"easeType",iTween.EaseType.linear));

		}
	}
	
	public void SaveSideStateForTroll() {
		
		SaveManager.sideTroll = Inflame;
	}
	
	private void ResetShow(bool show)
	{
		if (show) {
			mObjSideBlock.transform.position = new Vector3(mObjSideBlock.transform.position.x, SIDE_POS_USE, mObjSideBlock.transform.position.z);
		} else if (Global.mCountSideFall > 0) {
			mOldCntSideFall = Global.mCountSideFall;
		
			float workValue = 0.2f * Global.mCountSideFall;
			mObjSideBlock.transform.position = new Vector3(mObjSideBlock.transform.position.x, SIDE_POS_DEFAULT - workValue, mObjSideBlock.transform.position.z);
		} else {
			mObjSideBlock.transform.position = new Vector3(mObjSideBlock.transform.position.x, SIDE_POS_DEFAULT, mObjSideBlock.transform.position.z);
		}
		mSideBlockShow = show;
	}

	public bool Show {
		get {
			return mSideBlockShow;
		}
		
		set {
			if (mSideBlockShow == value) {
				return;
			}
			soundManager.PlayOneShotForSE(SE_PTN_TYPE.SIDE_BLOCK);
			mSideBlockShow = value;
			if (mSideBlockShow) {
				mMoveNow = false;
				iTween.MoveTo(mObjSideBlock, iTween.Hash("y", SIDE_POS_USE, "time",2f,"easeType",iTween.EaseType.linear));
			} else {
				iTween.MoveTo(mObjSideBlock, iTween.Hash("y", SIDE_POS_DEFAULT, "time",2f,"easeType",iTween.EaseType.linear));
			}
		}
	}
	
	public bool Inflame {
		get {
			return mSideBlockInfame;
		}
		set {
			if (mSideBlockShow) {
				return;
			}
			// While a drop to the under height is under way, changes are refused until y reaches
			// -60 or below.
			if (mMoveNow) {
				if (mObjSideBlock.transform.position.y > SIDE_POS_UNDER) {
					return;
				}
			}
			
			mMoveNow = false;
			// mMoveNow is cleared before this check, so a change refused here still ends the
			// moving state.
			if (mSideBlockInfame == value || Global.nextButtonUseWall) {
				return;
			}
		
			soundManager.PlayOneShotForSE(SE_PTN_TYPE.SIDE_BLOCK);
			mSideBlockInfame = value;
			if (mSideBlockInfame) {
				iTween.MoveTo(mObjSideBlock, iTween.Hash("y", SIDE_POS_DEFAULT, "time",3f,"easeType",iTween.EaseType.linear));
			} else {
				mMoveNow = true;
				iTween.MoveTo(mObjSideBlock, iTween.Hash("y", SIDE_POS_UNDER, "time",3f,"easeType",iTween.EaseType.linear));
			}
		}
	}
}
