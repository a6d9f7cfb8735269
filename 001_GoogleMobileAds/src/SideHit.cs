/*
 * Uses item 0 through MainGame when a click is released over this object's collider, unless a
 * blocking global flag is set.
 */
using UnityEngine;

public class SideHit : MonoBehaviour {
	
	bool mTap;
	MainGame mainGame = null;
	
	void Start () {
		GameObject mainCamera = GameObject.Find("Main Camera");
		mainGame = (MainGame)mainCamera.GetComponent("MainGame");
	}
	void Update () {
	}
	
	void OnMouseUp() {
		if (!mTap || Global.dispItemButton || Global.mIsPlayNervousbreakdown || Global.showLoading) {
			return;
		}
		// Input.mousePosition counts y from the screen bottom, so clicks below 230 scaled pixels
		// are ignored.
		float boardY = 230f*Global.GetHeightOfScreenRatio(true);
		if (Input.mousePosition.y<boardY) {
			return;
		}
		
		mainGame.UesItem(0);
	}
	
	void OnMouseOver() {
		mTap = true;
	}
	
	void OnMouseExit() {
		mTap = false;
	}
}
