// Stand-in for AdBannerObserver, the Android side of the native ad and device bridge (its iOS counterpart is
// 002_part/src/BindAddTool.cs, which is not used here). Written from its callers (AdWall, DownLoad, Global,
// Help, MainGame, Privilege, ShopForAndroid); it only keeps state:
// - the web view and the wall ad open with ShowWebView/ShowWallAd and stay open until the back key closes them
//   (CloseOnBack, which the player hands to EngineHost.Back): the key then does not reach the game. The wall ad
//   is a full-screen activity over the game: while it is open the game gets no frames (the player hands
//   IsShownWallAd to the engine as EngineHost.HoldsFrames);
// - the copied text and the notification switch are kept in the public fields below; the web view, the wall ad,
//   the clipboard, the external banner and the notification settings are printed to the log.
using UnityEngine;

public static class AdBannerObserver
{
	//------------------------------------------------------------------
	// 状態
	//------------------------------------------------------------------
	public static string strWebViewUrl;			// 最後に開いたページ
	private static bool flgShowWebView;			// Web ビュー表示中
	public static bool flgShownWallAd;			// ウォール広告表示中
	public static string strCopyText;			// クリップボード
	public static bool flgNotification;			// 通知 ON/OFF

	// 画面の密度は 1 (dp = pixel)
	public static int GetDpi(float value) { return (int)value; }

	//------------------------------------------------------------------
	// Web ビュー
	//------------------------------------------------------------------
	public static void ShowWebView(string url)
	{
		strWebViewUrl = url;
		flgShowWebView = true;
		Debug.Log("web view: " + url);
	}
	public static void SetIsShowWebView(bool show) { flgShowWebView = show; }
	public static bool IsShowWebView() { return flgShowWebView; }

	//------------------------------------------------------------------
	// ウォール広告
	//------------------------------------------------------------------
	public static void ShowWallAd() { flgShownWallAd = true; Debug.Log("wall ad"); }
	public static bool IsShownWallAd() { return flgShownWallAd; }

	// 戻るキー: 開いている上の画面を閉じて true (ゲームにはキーが届かない)
	public static bool CloseOnBack()
	{
		if (flgShownWallAd) {
			flgShownWallAd = false;
			Debug.Log("wall ad: closed");
			return true;
		}
		if (flgShowWebView) {
			flgShowWebView = false;
			Debug.Log("web view: closed");
			return true;
		}
		return false;
	}

	//------------------------------------------------------------------
	// 外部バナー
	//------------------------------------------------------------------
	public static void StartExternalBanner() { Debug.Log("external banner: on"); }
	public static void UpdateExternalBanner() { }
	public static void EndExternalBanner() { Debug.Log("external banner: off"); }

	//------------------------------------------------------------------
	// クリップボード・通知
	//------------------------------------------------------------------
	public static void CopyText(string text) { strCopyText = text; Debug.Log("clipboard: " + text); }
	public static void SetNotificationState(bool state) { flgNotification = state; Debug.Log("notification: " + (state ? "on" : "off")); }
	public static void SetSoundCharacterNo(int no) { Debug.Log("notification sound: " + no); }
	public static void SetLocalNotification(int hour, int minute) { Debug.Log("local notification: " + hour + ":" + minute); }
}
