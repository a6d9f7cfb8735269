/*
 * Keeps the child "Guide" image invisible until Global.collectionIs is set. It then waits two
 * seconds, fades the image in and bobs it up and down. A tap after the fade-in fades it out, sets
 * Global.mAllGuideEnd and destroys this object.
 */
using UnityEngine;

public class CollectionGuide : MonoBehaviour {
	private GameObject	objChildGuide;

	private	float	valRot;
	private	float	valRotAdd = 0.1f;
	
	private Vector3	vecWork = new Vector3(0.0f, 0.0f, 0.0f);
	
	private	float	valAlpha;
	private	float	valAlphaAdd;
	
	private	float	valTimeWait = 2.0f;

	private	bool	dispFlag;

	void Start () {
		objChildGuide = transform.FindChild("Guide").gameObject;
	}
	
	void Update () {
		if( Global.collectionIs == true ){
			// 全チュートリアルが完了
			if( valAlphaAdd != 0.0f ){
				valAlpha += valAlphaAdd;
				if( valAlpha < 0.0f ){
					valAlpha = 0.0f;
					valAlphaAdd = 0.0f;
					Global.mAllGuideEnd = true;
					Destroy(gameObject);
				}
				if( valAlpha >= 1.0f ){
					dispFlag = true;
					valAlpha = 1.0f;
					valAlphaAdd = 0.0f;
					valTimeWait = 15.0f;
				}
			}
			if( valTimeWait > 0.0f ){
				valTimeWait -= Time.deltaTime;
				if( valTimeWait <= 0.0f ){
					if( valAlpha == 0.0f ){
						valTimeWait = 0.0f;
						valAlphaAdd = 0.05f;
					}
				}
			}
			// dispFlag stays false until the first full fade-in, so taps during the wait or the
			// fade-in are ignored.
			if( Input.GetMouseButtonDown(0) ){
				if( !Global.fadeInLock && !Global.showLoading && dispFlag == true ){
					valAlphaAdd = -0.1f;
				}
			}
			
			valRot += valRotAdd;
			if( valRot >= Mathf.PI *2.0f ){
				valRot -= Mathf.PI *2.0f;
			}
			vecWork = objChildGuide.transform.position;
			vecWork.y = Global.hideAds ? 0.95f : 1.25f;
			vecWork.y += Mathf.Sin( valRot ) *0.1f;
			objChildGuide.transform.position = vecWork;
		}

		// This runs even while collectionIs is false, so the guide sits at alpha 0 until the
		// sequence starts.
		Color	colorWork = new Color(1.0f, 1.0f, 1.0f, valAlpha);
		objChildGuide.transform.renderer.material.color = colorWork;
	}

}
