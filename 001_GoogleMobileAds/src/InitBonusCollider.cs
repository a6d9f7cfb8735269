/*
 * Stretches a collider's y scale from 2.842203 toward 10 by 1 per frame at a slightly randomised
 * x. Once it reaches full height it moves to (50,0,0) and stops updating.
 */
using System;
using UnityEngine;

public class InitBonusCollider :
	MonoBehaviour
{

	private	float				valScaleAdd;
	private	float				valScale = 2.842203f;
	private	float				valScaleMax = 10f;
	private	Vector3				vecPos = new Vector3(0f, 0f, 0f);
	private	Transform			mTransform;
	private	bool				endFlag = false;

	// Use this for initialization
	void Start ()
	{
		mTransform = this.transform;
		// Random.value is in 0..1, so x lands within ±0.25 of 91.36076.
		vecPos = new Vector3(
			91.36076f + (UnityEngine.Random.value * 0.5f) - 0.25f,
			-3.945033f,
			-4.706432f);
		valScaleAdd = 1f;
		
		endFlag = false;

	}
	
	// Update is called once per frame
	void Update ()
	{

		if(endFlag) return;

		// From 2.842203 the cap of 10 is reached on the 8th frame, where 10.842203 is clamped
		// down.
		valScale += valScaleAdd;
		
		if(valScale >= valScaleMax) {
		
			valScale = valScaleMax;
			
			valScaleAdd = 0f;
		}
		
		mTransform.localScale = new Vector3(3.268263f, valScale, 3.268263f);
	
		if(valScale >= valScaleMax) {
		
			endFlag = true;
			valScale = 2.842203f;
		
			vecPos = new Vector3(
				50f,
				0f,
				0f);
		}
		
		mTransform.position = vecPos;
	}
}
