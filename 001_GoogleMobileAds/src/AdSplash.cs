/*
 * Splash scene that shows a full-screen interstitial ad and then moves on to the next scene. Start
 * registers this object as the observer and starts the interstitial spot. OnGUI asks to show it on
 * every call until a close is seen. A close or a failure resets the timers and schedules
 * NextMessage one second later. NextMessage goes to the scene stored in Global.mNextScreenIMobile,
 * or to "Download" when none is stored.
 */
using UnityEngine;

public class AdSplash : CommonObject
{
	private bool mIMobileDisp = false;
	private bool mImobile = false;
	public AdSplash()
	{
	}
	void Awake()
	{
	}
	void Start()
	{

		IMobileSdkAdsUnityPlugin.addObserver (this.gameObject.name);
		IMobileSdkAdsUnityPlugin.registerFullScreen (ResList_Common.IMobile_PublisherId, ResList_Common.IMobile_MediaId, ResList_Common.IMobile_SoptId_Interstitial);
		IMobileSdkAdsUnityPlugin.start (ResList_Common.IMobile_SoptId_Interstitial);
	}

	void imobileSdkAdsSpotDidReady(string value){
		mImobile = true;
		Debug.Log("imobileSdkAdsSpotDidReady:"+value);
	}
	void imobileSdkAdsSpotDidFail(string value){

		TimerManager.Reset();
		// A failure also moves on, so the splash cannot stay on a spot that failed to load.
		TimerManager.Add(new Timer(1f,this.NextMessage,null,false,0,null));
	}

	void imobileSdkAdsSpotDidClose(string value){

		// The close value is matched in two forms, the bare spot id or a JSON object that holds
		// it; either one stops the show requests and schedules the move.
		if(value.Equals(ResList_Common.IMobile_SoptId_Interstitial)){
			Debug.Log("ResList_Common.IMobile_SoptId_Interstitial "+value);
			mIMobileDisp = true;
			TimerManager.Reset();
			TimerManager.Add(new Timer(1f,this.NextMessage,null,false,0,null));

		}

		if(value.Equals("{\"spotid\":"+ResList_Common.IMobile_SoptId_Interstitial+"}")){
			mIMobileDisp = true;
			TimerManager.Reset();
			TimerManager.Add(new Timer(1f,this.NextMessage,null,false,0,null));
		}
		// Set on every close, whether or not the value matched.
		Global.mIMobileBug = true;
	}

	private void imobileSdkAdsSpotIsNotReady(string value){
		Debug.Log("imobileSdkAdsSpotIsNotReady "+value);
	}

	void Update()
	{
	}
	void OnGUI(){

		if(Global.IsInit(true)){
			Global.SetupForInit();
		}

		if(IsInit(true)){
			GC_Memory();
			SetScreenRatioForShare();
			SetFontForShare();
		}
		SpriteRender.Clear();
		SpriteRender.Render();

		// Show is requested on every OnGUI call until a matching close sets mIMobileDisp.
		if(!mIMobileDisp){
			IMobileSdkAdsUnityPlugin.show(ResList_Common.IMobile_SoptId_Interstitial);
		}

	}

	void OnApplicationPause (bool paused) {
	}

	private void SceneChangeNotification()
	{
		TimerManager.Reset();
	}
	private bool NextMessage(float interval,Timer timer){

		Global.showLoading = true;
		if(string.IsNullOrEmpty(Global.mNextScreenIMobile)){
			NextScreen("Download",GL_FADE_TYPE.NORMAL,Global.fadeDuration,false);
		}else{
			string tName = Global.mNextScreenIMobile;
			// "Exit" turns the loading indicator back off; any other stored target keeps it on.
			if(tName.Equals("Exit")){
				Global.showLoading = false;
			}
			// Cleared before the move, so a later visit falls back to "Download".
			Global.mNextScreenIMobile = string.Empty;
			NextScreen(tName,GL_FADE_TYPE.NORMAL,Global.fadeDuration,false);
		}

		return true;
	}
}
