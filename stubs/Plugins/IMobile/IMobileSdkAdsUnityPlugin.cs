// Stand-in for the i-mobile ad SDK's Unity plugin (IMobileSdkAdsUnityPlugin), written from its callers
// (AdSplash, MainGame, ShopForAndroid). Nothing is drawn: it keeps the registered spots and the visibility
// of each shown ad, prints each ad that show(...) puts on the screen ("ad: <spot id>"), and calls back by
// method name on the observer object as the SDK does.
// Rule: show(spot) of a registered full-screen spot sends imobileSdkAdsSpotDidReady and then
// imobileSdkAdsSpotDidClose at once (the ad is shown and closed); an unregistered spot sends
// imobileSdkAdsSpotDidFail. With no network, start(spot) of a full-screen spot sends imobileSdkAdsSpotDidFail
// (the ad cannot be fetched) and show(...) shows nothing. Inline spots (banner, rectangle, icons) get an id
// from show(...).
using UnityEngine;
using System.Collections.Generic;

public class IMobileSdkAdsUnityPlugin
{
	public enum AdType { Banner, Rectangle, Icon }
	public enum AdAlignPosition { Center }
	public enum AdValignPosition { Bottom }

	//------------------------------------------------------------------
	// 状態
	//------------------------------------------------------------------
	private static string strObserver;										// 通知先オブジェクト名
	private static Dictionary<string, bool> spots = new Dictionary<string, bool>();	// 登録スポット (true = 全画面)
	public static Dictionary<int, bool> visibility = new Dictionary<int, bool>();	// show で渡した id と表示状態
	private static int valLastId;

	//------------------------------------------------------------------
	// 登録
	//------------------------------------------------------------------
	public static void addObserver(string gameObjectName) { strObserver = gameObjectName; }
	public static void registerFullScreen(string publisherId, string mediaId, string spotId) { spots[spotId] = true; }
	public static void registerInline(string publisherId, string mediaId, string spotId) { spots[spotId] = false; }

	// 広告の取得は即時に終わったものとする (通信できなければ全画面広告は失敗)
	public static void start(string spotId)
	{
		bool fullScreen;
		if (Application.internetReachability == NetworkReachability.NotReachable && spots.TryGetValue(spotId, out fullScreen) && fullScreen) {
			Send("imobileSdkAdsSpotDidFail", spotId);
		}
	}
	public static void stop() { }

	//------------------------------------------------------------------
	// 表示
	//------------------------------------------------------------------
	public static void show(string spotId)
	{
		if (!spots.ContainsKey(spotId)) {
			Send("imobileSdkAdsSpotDidFail", spotId);
			return;
		}
		if (!Shown(spotId)) return;
		Send("imobileSdkAdsSpotDidReady", spotId);
		Send("imobileSdkAdsSpotDidClose", spotId);
	}

	public static int show(string spotId, AdType adType, AdAlignPosition align, AdValignPosition valign) { Shown(spotId); return NewId(); }
	public static int show(string spotId, AdType adType, AdAlignPosition align, int y, IMobileIconParams iconParams) { Shown(spotId); return NewId(); }

	// 通信できれば広告が画面に出る
	private static bool Shown(string spotId)
	{
		if (Application.internetReachability == NetworkReachability.NotReachable) return false;
		Debug.Log("ad: " + spotId);
		return true;
	}

	public static void setVisibility(int adViewId, bool visible)
	{
		if (visibility.ContainsKey(adViewId)) {
			visibility[adViewId] = visible;
		}
	}

	private static int NewId()
	{
		visibility[++valLastId] = true;
		return valLastId;
	}

	private static void Send(string methodName, string spotId)
	{
		GameObject obj = strObserver == null ? null : GameObject.Find(strObserver);
		if (obj != null) {
			obj.SendMessage(methodName, spotId, SendMessageOptions.DontRequireReceiver);
		}
	}
}
