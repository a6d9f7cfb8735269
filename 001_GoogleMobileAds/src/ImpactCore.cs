/*
 * Grows an object's y scale from 10 by 2 each frame, held at a fixed position, until it reaches 20
 * plus 20×Global.mSpStandSwingPowerAdd. It then moves the object to (50,0,0) and stops updating.
 */
using UnityEngine;

public class ImpactCore :
	MonoBehaviour
{
	public SE_PTN_TYPE			sePtnTypeFall = SE_PTN_TYPE.NONE;
	public SE_PTN_TYPE			sePtnTypeFallen = SE_PTN_TYPE.NONE;
	
	private	float				valScaleAdd;
	private	float				valScale = 10f;
	private	float				valScaleMax = 20f;
	private	Vector3				vecPos = new Vector3(0f, 0f, 0f);
	private	Transform			mTransform;
	private	bool				endFlag = false;

	// Use this for initialization
	void Start ()
	{
		mTransform = this.transform;
		vecPos = new Vector3(
			100f,
			-14.4f,
			-17.49f);
		valScaleAdd = 2f;
		
		endFlag = false;

	}
	
	// Update is called once per frame
	void Update ()
	{

		if(endFlag) return;

		valScale += valScaleAdd;
		
		// With a power add of 0.5 the cap is 30, reached after 10 frames. The clamp keeps the
		// scale from overshooting the cap.
		if(valScale >= valScaleMax + valScaleMax * Global.mSpStandSwingPowerAdd) {
		
			valScale = valScaleMax + valScaleMax * Global.mSpStandSwingPowerAdd;
			
			valScaleAdd = 0f;
		}

		mTransform.localScale = new Vector3(12f, valScale, 12f);
		
		if(valScale > 10f) {
		
			vecPos = new Vector3(
				100f,
				-14.4f,
				-17.49f);
		}

		// This runs in the same frame as the clamp, so the object moves to x 50 as soon as it
		// reaches full size. The reset valScale is never applied, because later frames return
		// early.
		if(valScale >= valScaleMax + valScaleMax * Global.mSpStandSwingPowerAdd) {
		
			endFlag = true;
			valScale = 10f;
		
			vecPos = new Vector3(
				50f,
				0f,
				0f);
		}
		
		mTransform.position = vecPos;
	}
}
