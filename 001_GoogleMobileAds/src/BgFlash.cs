/*
 * Fades a white overlay from fully opaque to transparent. StartFlash sets alpha to 1 and Update
 * lowers it by 0.05 per frame, so one flash lasts 20 frames.
 */
using UnityEngine;

public class BgFlash : MonoBehaviour 
{
	float valFlashCnt = 0;
	float valFlashCntAdd = 0;
	Renderer mRenderer;

	// Use this for initialization
	void Start () 
	{
		mRenderer = renderer;
		mRenderer.material.color = new Color(1,1,1,0);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(valFlashCntAdd != 0)
		{
			valFlashCnt += valFlashCntAdd;
			// Clamps alpha to the 0..1 range and zeroes the step, which stops further colour
			// updates.
			if(valFlashCnt >= 1)
			{
				valFlashCnt = 1;
				valFlashCntAdd = 0;
			}
			if(valFlashCnt <= 0)
			{
				valFlashCnt = 0;
				valFlashCntAdd = 0;
			}

			mRenderer.material.color = new Color(1,1,1,valFlashCnt);
		}
	}

	public void StartFlash()
	{
		valFlashCnt = 1;
		valFlashCntAdd = -0.05f;
	}
}
