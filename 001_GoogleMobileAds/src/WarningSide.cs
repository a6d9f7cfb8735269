/*
 * Pulses two child warning images while Global.mTrollSide is set. Start places the object and
 * hides both images at alpha 0. Update shows them when the flag turns on, then moves alpha by 0.05
 * per frame between 0 and 1. It hides them again only after the flag clears and alpha has faded to
 * 0, so the current pulse fades out first.
 */
using UnityEngine;

public class WarningSide : MonoBehaviour {

	GameObject mObjChildWarningLeft;	//警告用左画像
	GameObject mObjChildWarningRigth;	//警告用右画像

		
	float mAlpha;			//画像のアルファ値

	bool  mChange;			//警備開始
	bool mWarning;			//警告中

	void Start () {
		gameObject.transform.position = new Vector3(100f , -5f , -9.372974f);
		
		//子オブジェクト取得
		mObjChildWarningLeft	= gameObject.transform.Find("WarningLeft").gameObject; 
		mObjChildWarningRigth	= gameObject.transform.Find("WarningRigth").gameObject; 
		
		//初期化
		mObjChildWarningLeft.renderer.sharedMaterial.color = new Color(1f ,1f ,1f ,0f);
		// sharedMaterial changes the material asset itself, so every renderer that uses it shows
		// the same alpha.
		mObjChildWarningRigth.renderer.sharedMaterial.color = new Color(1f ,1f ,1f ,0f);
		
		mObjChildWarningLeft.renderer.enabled	= false; 
		mObjChildWarningRigth.renderer.enabled	= false; 
	}
	void Update () {
		
		//警告開始状態
		if(	mWarning	==	false
			&& Global.mTrollSide )
		{
				mWarning	=	true ;
				
				mObjChildWarningLeft.renderer.enabled	= true; 
				mObjChildWarningRigth.renderer.enabled	= true; 
		}
		
		//警告中状態
		if(	mWarning )
		{
			//フラグにより、アルファ値の変化量を変更
			if(mChange	==	false )
			{
				// About 20 frames up and 20 down; reaching a limit snaps alpha to it exactly and
				// reverses the direction.
				if(mAlpha	<	1f)
				{
					mAlpha += 0.05f;	
				}
				else
				{
					mAlpha = 1f ;
					mChange = true;
				}
			}
			else
			{
				if(mAlpha	>	0f)
				{
					mAlpha -= 0.05f;	
				}
				else
				{
					mAlpha = 0f ;
					mChange = false;
				}
			}
			
			//警告終了状態
			if(Global.mTrollSide == false && mAlpha <= 0f )
			{
				mWarning = false ;
				
				mObjChildWarningLeft.renderer.enabled	= false; 
				mObjChildWarningRigth.renderer.enabled	= false; 
			}
			
			mObjChildWarningLeft.renderer.sharedMaterial.color = new Color(1f ,1f ,1f ,mAlpha);
			mObjChildWarningRigth.renderer.sharedMaterial.color = new Color(1f ,1f ,1f ,mAlpha);
		}
	}
}
