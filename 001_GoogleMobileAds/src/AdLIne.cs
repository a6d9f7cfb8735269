/*
 * Shows a rotating banner ad near the bottom of the screen, sized from a 640 by 100 base scaled to
 * the screen ratio. The first Disp builds an AdManager from the AdsInfo entries, numbered from 1,
 * and resumes at the index kept in Global. Later Disp calls pass selectLocked through and draw the
 * current ad. SaveCurrentIndex, hideEffect and rect read the manager, so they need a Disp call
 * first.
 */
using System.Collections;
using Rectangle = UnityEngine.Rect;
using UnityEngine;

public class AdLIne
{
	/// <summary>
	/// Copied to the manager only when the first Disp builds it, so assigning it later has no
	/// effect.
	/// </summary>
	public CommonBase.CallBackFunc delegateSceneChangeFunc = null;
	public bool selectLocked = false;

	private float valSizeWidth = 0;
	private float valSizeHeight = 0;
	private float valPosOfsY;
	private float valWidth;
	private float valHeight;

	private AdManager adManager;


	public AdLIne(bool bottom=false){
		float ratioWidth = Global.GetWidthOfScreenRatio(true);
		float ratioHeight = Global.GetHeightOfScreenRatio(true);

		valSizeWidth =			640.0f * ratioWidth;
		valSizeHeight =			100.0f * ratioHeight;
		valWidth =				valSizeWidth;
		valHeight =				valSizeHeight;
		// With ratioHeight 1, the default gives an offset of -(100+82) = -182, so the banner top
		// sits 182 pixels above the screen bottom; bottom=true leaves a 5 pixel gap instead.
		if(bottom==false){
			valPosOfsY =	-(valHeight+82.0f * ratioHeight);
		}else{
			valPosOfsY =	-(valHeight+5.0f * ratioHeight);
		}
	}
	//--------------------------------------------------------
	// Disp
	//--------------------------------------------------------
	public void Disp(){
		if(adManager == null){
			adManager= new AdManager(new Rectangle(
				(Screen.width-valWidth)/2,
				Screen.height+valPosOfsY,
				valWidth,
				valHeight
			));
			// 広告画像情報の取り出し
			Hashtable ads_info = null;
			int i = 1;
			// Reads entries 1, 2, 3… until GetAdsInfo returns null, so the numbering must have no
			// gaps.
			do{

				ads_info = AdsInfo.GetAdsInfo(i++);
				if(ads_info != null){

					string resName = ads_info["resName"] as string;
					string waitSec = ads_info["waitSec"] as string;
					string url = ads_info["url"] as string;
					// waitSec is stored as a string and must parse as an integer, or int.Parse
					// throws.
					adManager.Add(resName,int.Parse(waitSec),url);
				}
			}while(ads_info != null);

			// The index setter wraps the value by the ad count, so at least one entry must have
			// been added before this line.
			adManager.curentIndex = Global.currentIndexForAds;
			adManager.delegateSceneChangeFunc = this.delegateSceneChangeFunc;
		}

		if(adManager != null){
			adManager.selectLocked = this.selectLocked;
			adManager.Disp();

		}
	}
	//--------------------------------------------------------
	// SaveCurrentIndex
	//--------------------------------------------------------
	public void SaveCurrentIndex(){
		Global.currentIndexForAds = adManager.curentIndex;
	}
	public bool hideEffect
	{
		get {
			return adManager.hideEffect;
		}
		set {
			adManager.hideEffect = value;
		}
	}
	public Rectangle rect
	{
		get {
			return adManager.rect;
		}
	}
}
