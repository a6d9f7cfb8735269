/*
 * Drives the first-play guide: five child images fade in together after a two-second delay, bob or
 * pulse in place, and fade out on a tap. Nothing happens until an object named
 * "StandPusher(Clone)" exists. After that, each frame runs the fade in UpdateForFinish and then
 * the motion in UpdateForAnime. When the fade-out ends, the object destroys itself and sets
 * Global.collectionIs, which starts CollectionGuide. It also sets Global.mAllGuideEnd when
 * Global.mCollectionGuid is false.
 */
using UnityEngine;

public class GameGuide : MonoBehaviour {
	private GameObject	objPusher;
	private GameObject	objChildForDropAndGet;	// 落とす
	private GameObject	objChildForSlotAndRotate;	// 回す
	private GameObject	objChildForTapAndShoot;	// シュート
	private GameObject	objChildHaveCoin;
	private GameObject	objChildForPoolCoin;
	
	private	float	valRot;
	private	float	valRotAdd = 0.1f;
	
	private Vector3	vecPusherPos = new Vector3(0.0f, 0.0f, 0.0f);
	private Vector3	vecDropPos = new Vector3(0.0f, 0.0f, 0.0f);
	private Vector3	vecTapScale = new Vector3(0.0f, 0.0f, 0.0f);
	private Vector3	vecTapPos = new Vector3(0.0f, 0.0f, 0.0f);
	private Vector3	vecHavePos = new Vector3(0.0f, 0.0f, 0.0f);
	private Vector3	vecPoolPos = new Vector3(0.0f, 0.0f, 0.0f);
	
	private	float	valAlpha;
	private	float	valAlphaAdd;
	
	private	float	valTimeWait = 2.0f;

	void Start () {
		objChildForDropAndGet = transform.FindChild("DropAndGet").gameObject;
		objChildForSlotAndRotate = transform.FindChild("SlotAndRotate").gameObject;
		objChildForTapAndShoot = transform.FindChild("TapAndShoot").gameObject;
		objChildHaveCoin = transform.FindChild("HaveCoinGuide").gameObject;
		objChildForPoolCoin = transform.FindChild("PoolCoinGuide").gameObject;
		
		// These base values let UpdateForAnime rebuild each pose from scratch every frame, so the
		// sine offsets never accumulate.
		vecPusherPos = objChildForSlotAndRotate.transform.position;
		vecDropPos = objChildForDropAndGet.transform.position;
		vecTapScale = objChildForTapAndShoot.transform.localScale;
		vecTapPos = objChildForTapAndShoot.transform.position;
		vecHavePos = objChildHaveCoin.transform.position;
		vecPoolPos = objChildForPoolCoin.transform.position;
	}
	
	void Update () {
		// 本体が生成されていなければ検索する
		if( objPusher == null ){
			// The name lookup repeats every frame until the pusher has been spawned.
			objPusher = GameObject.Find("StandPusher(Clone)");
		}
		if( objPusher != null ){
			UpdateForFinish();			// 終了時の処理
			UpdateForAnime();
		}
	}
	
	// 終了時の処理
	private	void	UpdateForFinish(){
		// Only the alpha step pauses while Global.fadeInLock is set; the countdown below keeps
		// running.
		if( !Global.fadeInLock ){
			if( valAlphaAdd != 0.0f ){
				valAlpha += valAlphaAdd;
				if( valAlpha < 0.0f ){
					valAlpha = 0.0f;
					valAlphaAdd = 0.0f;
					Destroy(gameObject);
					Global.collectionIs = true;		// 図鑑に行く操作をONに
					if( !Global.mCollectionGuid ){
						Global.mAllGuideEnd = true;
					}
				}
				if( valAlpha >= 1.0f ){
					valAlpha = 1.0f;
					valAlphaAdd = 0.0f;
					valTimeWait = 15.0f;
				}
			}
		}
		if( valTimeWait > 0.0f ){
			valTimeWait -= Time.deltaTime;
			if( valTimeWait <= 0.0f ){
				// After the 2-second wait, alpha rises by 0.05 per frame, so the fade-in takes 20
				// frames.
				if( valAlpha == 0.0f ){
					valTimeWait = 0.0f;
					valAlphaAdd = 0.05f;
				}
			}
		}
		// Unlike CollectionGuide, this does not wait for the fade-in to finish. A tap during the
		// initial wait makes alpha -0.1 on the next unlocked frame, which destroys the guide at
		// once.
		if( Input.GetMouseButtonDown(0) ){
			if( !Global.fadeInLock && !Global.showLoading ){
				valAlphaAdd = -0.1f;
			}
		}
		Color	colorWork = new Color(1.0f, 1.0f, 1.0f, valAlpha);
		objChildForDropAndGet.transform.renderer.material.color = colorWork;
		objChildForSlotAndRotate.transform.renderer.material.color = colorWork;
		objChildForTapAndShoot.transform.renderer.material.color = colorWork;
		objChildHaveCoin.transform.renderer.material.color = colorWork;
		objChildForPoolCoin.transform.renderer.material.color = colorWork;
	}
	
	// ガイド画像のアニメーション
	private	void	UpdateForAnime(){
		// 初期化
		Vector3	vecWork = new Vector3(0.0f, 0.0f, 0.0f);
		// The pusher guide keeps the x read in Start but is pinned to this fixed y and z.
		vecPusherPos.y = -6.0212f;
		vecPusherPos.z = -14.785f;
		objChildForSlotAndRotate.transform.position = vecPusherPos;

		valRot += valRotAdd;
		if( valRot >= Mathf.PI *2.0f ){
			valRot -= Mathf.PI *2.0f;
		}
		vecWork = vecDropPos;
		// The base height depends on whether ads are hidden; the sine adds up to ±0.1 around it.
		vecWork.y = Global.hideAds ? 0.95f : 2.25f;
		vecWork.y += Mathf.Sin( valRot ) *0.1f;
		objChildForDropAndGet.transform.position = vecWork;
		
		vecWork = vecHavePos;
		vecWork.y = Global.hideAds ? 3.95f : 4.25f;
		vecWork.y += Mathf.Sin( valRot ) *0.1f;
		objChildHaveCoin.transform.position = vecWork;
		
		vecWork = vecPoolPos;
		vecWork.y = Global.hideAds ? 3.7f : 5.05f;
		vecWork.y += Mathf.Sin( valRot ) *0.1f;
		objChildForPoolCoin.transform.position = vecWork;
		
		// The tap guide pulses in size instead of bobbing: x and z scale swing ±0.1 around the
		// Start scale, and its position is held at the Start position.
		vecWork = vecTapScale;
		vecWork.x += Mathf.Sin( valRot ) *0.1f;
		vecWork.z += Mathf.Sin( valRot ) *0.1f;
		objChildForTapAndShoot.transform.localScale = vecWork;
		objChildForTapAndShoot.transform.position = new Vector3( vecTapPos.x, vecTapPos.y, vecTapPos.z );
	}
}
