/*
 * Cycles through a list of AdObj banners that all share one frame rectangle, drawing only the
 * current one. Each Disp call draws that banner and moves on to the next one when it reports its
 * display time is over. Disp does nothing while Global.hideAds is set, unless a hide effect is
 * still running. Setting hideEffect to true also arms a one-shot start flag, which AdObj reads to
 * begin its fade.
 */
using System.Collections;
using Rectangle = UnityEngine.Rect;
using UnityEngine;

public class AdManager : CommonBase
{
	private ArrayList arrayList;
	private int valCurrentIndex;
	private AdObj adCurrentObj;
	private Rectangle rectFrame = new Rectangle(0,0,0,0);

	private bool flgHideEffect = false;
	private bool flgHideEffectStart = false;

	public CallBackFunc delegateSceneChangeFunc = null;
	public AdManager(Rectangle rect){
		rectFrame = rect;
	}
	//--------------------------------------------------------
	// Add
	//--------------------------------------------------------
	public void Add(string resName,float dispTime,string urlAddr){
		if(arrayList == null){
			arrayList = new ArrayList();
		}

		AdObj obj = new AdObj(resName,rectFrame,dispTime,urlAddr);
		obj.adManager = this;
		arrayList.Add(obj);
		// The first ad added becomes the current one, so Disp has a target before any index is
		// set.
		if(arrayList.Count == 1){
			adCurrentObj = obj;
		}
	}
	//--------------------------------------------------------
	// Disp
	//--------------------------------------------------------
	public void Disp(){
		if(Global.hideAds && flgHideEffect==false){
			return;
		}

		adCurrentObj.selectLocked = selectLocked;
		adCurrentObj.Disp();

		if(adCurrentObj.IsFinish(true) == true){
			// The setter wraps the index. With 3 ads, index 2 plus one becomes 3 % 3 = 0.
			curentIndex++;
		}


	}
	public bool IsHideEffectStart(bool reset){
		bool flg = flgHideEffectStart;
		// Reading clears the flag, so only the first caller after hideEffect turns true sees it.
		if(flg){flgHideEffectStart=false;}
		return flg;
	}
	//--------------------------------------------------------
	// プロパティ
	//--------------------------------------------------------
	public int curentIndex
	{
		get {
			return valCurrentIndex;
		}
		set {

			valCurrentIndex = value;
			valCurrentIndex %= arrayList.Count;
			adCurrentObj = arrayList[valCurrentIndex] as AdObj;
		}
	}

	public bool hideEffect
	{
		get {
			return flgHideEffect;
		}
		set {
			flgHideEffect = value;
			if(flgHideEffect){
				flgHideEffectStart = true;
			}
		}
	}

	public Rectangle rect
	{
		get {
			return rectFrame;
		}
	}
}
