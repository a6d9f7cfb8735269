/*
 * Animates a point marker that rises from where it spawned, then fades out and destroys itself.
 * Start records the base position and sets the angle to π/2. Each Update lowers the angle by one
 * per second and sets the height to the base plus cos(angle)×7, so the marker climbs 7 units over
 * about 1.57 s.
 */
using System;
using UnityEngine;

public class GetPoint
	:
		MonoBehaviour
{

	private float valRotAngle;
	private float valRotAngleAdd;
	private float valRotAngleTarget;
	public long index;
	private Transform mTransform;
	private Renderer mRenderer;
	private float valAlpha = 1f;


	private	Vector3	vecPosBack = new Vector3(0f, 0f, 0f);

	// Use this for initialization
	void Start ()
	{
		mTransform = this.transform;
		mRenderer = this.renderer;
		valRotAngle = (float)Math.PI / 2f;
		valRotAngleAdd = -1.0f;
		valRotAngleTarget = -1.0f;
		vecPosBack = mTransform.position;
	}

	// Update is called once per frame

	void Update ()
	{
		// 回転角度
		
		if(valRotAngle > valRotAngleTarget){

			valRotAngle += valRotAngleAdd * Time.deltaTime;
			if(valRotAngle <= 0f) {

				// Alpha falls by 17 per radian below zero. At angle -0.05 it is 0.15, and it
				// reaches 0 near -0.059, about 0.06 s after the peak, when the object is
				// destroyed.
				valAlpha = 1f + valRotAngle * 17f;
				
				if(valAlpha < 0f) {
				
					valAlpha = 0f;
					Destroy(this.gameObject);
				}
			}
		}
		
		float	valSinPosY = Mathf.Cos(valRotAngle) * 7f;
		
		long	longIndex = 0;

		mRenderer.material.color = new Color(1f, 1f, 1f, valAlpha);
		
		mTransform.position = new Vector3(
			vecPosBack.x,
			vecPosBack.y + valSinPosY,
			vecPosBack.z + (longIndex) * 0.1f);
	}
}
