using UnityEngine;
using System.Runtime.InteropServices;


/// <summary>
/// Static wrappers over functions linked into the iOS app. Each call is skipped when running in the
/// Mac editor, where no native symbol exists, and then returns false, 0 or string.Empty. The guard
/// checks only for the Mac editor, so any other non-iOS platform still makes the native call.
/// </summary>
public class BindAddTool {
	/// <summary>
	/// "__Internal" binds to symbols linked statically into the player binary, so these names must
	/// match the native plugin's exported C functions exactly.
	/// </summary>
	[DllImport("__Internal")] private static extern void _ShowWebActivity(  string url );
	[DllImport("__Internal")] private static extern void _CloseWebView();
	[DllImport("__Internal")] private static extern void _SetShowWebActivity(  bool show );
	[DllImport("__Internal")] private static extern bool _IsShowWebActivity();
	
	[DllImport("__Internal")] private static extern void 	_InitBeadAd();
	[DllImport("__Internal")] private static extern void 	_ShowBeadAd();
	[DllImport("__Internal")] private static extern  bool 	_IsShownBeadAd();
	
	[DllImport("__Internal")] private static extern void 	_InitWallAd();
	[DllImport("__Internal")] private static extern void 	_ShowWallAd();
	[DllImport("__Internal")] private static extern  bool 	_IsShownWallAd();
	
	[DllImport("__Internal")] private static extern void _StartBannerToBottom();
	[DllImport("__Internal")] private static extern void _StartBanner();
	[DllImport("__Internal")] private static extern void _StopBanner();
	
	/// <summary>
	/// User ID lookup is a polled async request: call _StartGetUserId, poll _IsInGetUserId until
	/// false, then check _IsSuccededGetUserId before reading _GetUserId.
	/// </summary>
	[DllImport("__Internal")] private static extern void 	_StartGetUserId();
	[DllImport("__Internal")] private static extern  bool 	_IsInGetUserId();
	[DllImport("__Internal")] private static extern  bool 	_IsSuccededGetUserId();
	[DllImport("__Internal")] private static extern  string _GetUserId();
	
	/// <summary>
	/// Each present check follows the same pattern: Start, poll IsIn... until false, then read the
	/// result, item number and count.
	/// </summary>
	[DllImport("__Internal")] private static extern void 	_StartHasIntroducePresent();
	[DllImport("__Internal")] private static extern  bool 	_IsInHasIntroducePresent();
	[DllImport("__Internal")] private static extern  bool 	_GetResultForHasIntroducePresent();
	[DllImport("__Internal")] private static extern  string  _GetItemNoForHasIntroducePresent();
	[DllImport("__Internal")] private static extern  int 	_GetItemCountForHasIntroducePresent();
	
	[DllImport("__Internal")] private static extern void 	_StartHasFriendPresent( string inputId );
	[DllImport("__Internal")] private static extern  bool 	_IsInHasFriendPresent();
	[DllImport("__Internal")] private static extern  bool 	_GetResultForHasFriendPresent();
	[DllImport("__Internal")] private static extern  string  _GetItemNoForHasFriendPresent();
	[DllImport("__Internal")] private static extern  int 	_GetItemCountForHasFriendPresent();
	[DllImport("__Internal")] private static extern  int	_GetFriendPresentStatus();
	
	[DllImport("__Internal")] private static extern void 	_StartHasBonusPresent( string inputId );
	[DllImport("__Internal")] private static extern  bool 	_IsInHasBonusPresent();
	[DllImport("__Internal")] private static extern  bool 	_GetResultForHasBonusPresent();
	[DllImport("__Internal")] private static extern  string  _GetItemNoForHasBonusPresent();
	[DllImport("__Internal")] private static extern  int 	_GetItemCountForHasBonusPresent();
	[DllImport("__Internal")] private static extern  int 	_GetBonusPresentStatus();
	
	/// <summary>
	/// Unlike the other present checks, the other-app check has no boolean result function, only
	/// item, count and status.
	/// </summary>
	[DllImport("__Internal")] private static extern void 	_StartHasOtherAppPresent( string inputId );
	[DllImport("__Internal")] private static extern  bool 	_IsInHasOtherAppPresent();
	[DllImport("__Internal")] private static extern  string  _GetItemNoForHasOtherAppPresent();
	[DllImport("__Internal")] private static extern  int 	_GetItemCountForHasOtherAppPresent();
	[DllImport("__Internal")] private static extern  int 	_GetOtherAppPresentStatus();
	
	/// <summary>
	/// The int returned by the native copy is discarded by CopyText.
	/// </summary>
	[DllImport("__Internal")] private static extern  int 	_CopyText( string inputText );
	
	// nend
	[DllImport("__Internal")] private static extern void _StartExternalBanner();
	[DllImport("__Internal")] private static extern void _EndExternalBanner();
	[DllImport("__Internal")] private static extern void _UpdateExternalBanner();
	[DllImport("__Internal")] private static extern bool _IsNendDown();
	
	/// <summary>
	/// Determines if has notification.
	/// </summary>
	/// <returns><c>true</c> if has notification; otherwise, <c>false</c>.</returns>
    public static bool hasNotification() {
		// Always false; nothing native is consulted.
		return false;
	}
	
	/// <summary>
	/// Clears the has notification.
	/// </summary>
	public static void clearHasNotification() {
	}
	
	/// <summary>
	/// Shows the web view.
	/// </summary>
	public static void showWebView(string url) {
		// Skipping in the editor means web view calls have no visible effect there.
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			_ShowWebActivity( url );
		}
	}
	
	/// <summary>
	/// Closes the web view.
	/// </summary>
	public static void closeWebView() {
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			_CloseWebView();
		}
	}
	
	/// <summary>
	/// Ises the show web view.
	/// </summary>
	/// <returns><c>true</c>, if show web view was ised, <c>false</c> otherwise.</returns>
	public static bool IsShowWebView(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			return _IsShowWebActivity();
		}
		// In the editor the web view always reports as not showing.
		return false;
	}
	
	/// <summary>
	/// Sets the show web view.
	/// </summary>
	/// <param name="show">If set to <c>true</c> show.</param>
	public static void SetShowWebView( bool show ){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			_SetShowWebActivity( show );
		}
	}
	
	/// <summary>
	/// Inits the bead ad.
	/// </summary>
	public static void InitBeadAd(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			_InitBeadAd();
		}
	}

	/// <summary>
	/// Ises the showned bead ad.
	/// </summary>
	/// <returns><c>true</c>, if showned bead ad was ised, <c>false</c> otherwise.</returns>
	public static bool IsShownBeadAd(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			return _IsShownBeadAd();
		}
		return false;
	}
	/// <summary>
	/// Shows the bead ad.
	/// </summary>
	public static void ShowBeadAd(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			_ShowBeadAd();
		}
	}	
	
	/// <summary>
	/// Inits the wall ad.
	/// </summary>
	public static void InitWallAd(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			_InitWallAd();
		}
	}

	/// <summary>
	/// Ises the showned wall ad.
	/// </summary>
	/// <returns><c>true</c>, if showned wall ad was ised, <c>false</c> otherwise.</returns>
	public static bool IsShownWallAd(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			return _IsShownWallAd();
		}
		return false;
	}
	/// <summary>
	/// Shows the wall ad.
	/// </summary>
	public static void ShowWallAd(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			_ShowWallAd();
		}
	}	
	
	/// <summary>
	/// Starts the banner.
	/// </summary>
	public static void StartBanner(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			_StartBanner();
		}
	}

	/// <summary>
	/// Starts the banner to bottom.
	/// </summary>
	public static void StartBannerToBottom(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			_StartBannerToBottom();
		}
	}
	
	/// <summary>
	/// Stops the banner.
	/// </summary>
	public static void StopBanner(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			_StopBanner();
		}
	}
	
	/// <summary>
	/// Start GET_INFO to Server.
	/// </summary>
	public static void StartGetUserId(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			_StartGetUserId();
		}
	}
	
	/// <summary>
	/// Check exec GET_INfO.
	/// </summary>
	/// <returns><c>true</c>, if in progress, <c>false</c> otherwise.</returns>
	public static bool IsInGetUserId(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			// In the editor this returns false at once, so a polling loop ends on its first check
			// and then sees a failed lookup.
			bool result = _IsInGetUserId();
			return result;
		}
		return false;
	}
	
	/// <summary>
	/// Determines whether is successed get UserId.
	/// </summary>
	/// <returns><c>true</c> if is successed get user id; otherwise, <c>false</c>.</returns>
	public static bool IsSuccededGetUserId(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			return _IsSuccededGetUserId();
		}
		return false;
	}
	
	/// <summary>
	/// Gets the user identifier.
	/// </summary>
	/// <returns>The user identifier.</returns>
	public static string GetUserId(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			return _GetUserId();
		}
		// Callers get string.Empty, not null, in the editor, so an emptiness check covers that
		// case.
		return string.Empty;
	}
	
	/// <summary>
	/// Starts the has introduce present.
	/// </summary>
	public static void StartHasIntroducePresent(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			_StartHasIntroducePresent();
		}
	}
	
	/// <summary>
	/// Check exec HAS_INTRODUCE_PRESENT.
	/// </summary>
	/// <returns><c>true</c>, if in has introduce present, <c>false</c> otherwise.</returns>
	public static bool IsInHasIntroducePresent(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			bool result = _IsInHasIntroducePresent();
			return result;
		}
		return false;
	}
	
	/// <summary>
	/// Gets the result for HAS_INTRODUCE_PRESENT.
	/// </summary>
	/// <returns><c>true</c>, if result for has introduce present was gotten, <c>false</c> otherwise.</returns>
	public static bool GetResultForHasIntroducePresent(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			return _GetResultForHasIntroducePresent();
		}
		return false;
		
	}
	
	/// <summary>
	/// Gets the item no for HAS_INTRODUCE_PRESENT.
	/// </summary>
	/// <returns>The item no for HAS_INTRODUCE_PRESENT.</returns>
	public static string GetItemNoForHasIntroducePresent(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			return _GetItemNoForHasIntroducePresent();
		}
		return string.Empty;
	}
	/// <summary>
	/// Gets the item count for has introduce present.
	/// </summary>
	/// <returns>The item count for has introduce present.</returns>
	public static int GetItemCountForHasIntroducePresent(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			return _GetItemCountForHasIntroducePresent();
		}
		// Editor default of 0 items; with the result flag false this reads as no present.
		return 0;
	}
	/// <summary>
	/// Starts the has friend present.
	/// </summary>
	/// <param name="inputId">Input identifier.</param>
	public static void StartHasFriendPresent( string inputId ){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			// inputId is passed through unchecked; empty or null handling is left to the native
			// side.
			_StartHasFriendPresent( inputId );
		}
	}
	/// <summary>
	/// Check exec HAS_FRIEND_PRESENT.
	/// </summary>
	/// <returns><c>true</c>, if in has friend present, <c>false</c> otherwise.</returns>
	public static bool IsInHasFriendPresent(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			bool result = _IsInHasFriendPresent();
			return result;
		}
		return false;
	}
	
	/// <summary>
	/// Gets the result for HAS_FRIEND_PRESENT.
	/// </summary>
	/// <returns><c>true</c>, if result for has friend present was gotten, <c>false</c> otherwise.</returns>
	public static bool GetResultForHasFriendPresent(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			return _GetResultForHasFriendPresent();
		}
		return false;
		
	}
	
	/// <summary>
	/// Gets the item no for HAS_FRIEND_PRESENT.
	/// </summary>
	/// <returns>The item no for HAS_FRIEND_PRESENT.</returns>
	public static string GetItemNoForHasFriendPresent(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			return _GetItemNoForHasFriendPresent();
		}
		return string.Empty;
	}
	/// <summary>
	/// Gets the item count for has friend present.
	/// </summary>
	/// <returns>The item count for has friend present.</returns>
	public static int GetItemCountForHasFriendPresent(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			return _GetItemCountForHasFriendPresent();
		}
		return 0;
	}
	/// <summary>
	/// Gets the friend present status.
	/// </summary>
	/// <returns>The friend present status.</returns>
	public static int GetFriendPresentStatus(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			return _GetFriendPresentStatus();
		}
		// The status codes come from native code; 0 is only the editor default here.
		return 0;
	}
	/// <summary>
	/// Starts the has bonus present.
	/// </summary>
	/// <param name="inputId">Input identifier.</param>
	public static void StartHasBonusPresent( string inputId ){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			_StartHasBonusPresent( inputId );
		}
	}
	/// <summary>
	/// Check exec HAS_BONUS_PRESENT.
	/// </summary>
	/// <returns><c>true</c>, if in has bonus present, <c>false</c> otherwise.</returns>
	public static bool IsInHasBonusPresent(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			bool result = _IsInHasBonusPresent();
			return result;
		}
		return false;
	}
	
	/// <summary>
	/// Gets the result for HAS_BONUS_PRESENT.
	/// </summary>
	/// <returns><c>true</c>, if result for has bonus present was gotten, <c>false</c> otherwise.</returns>
	public static bool GetResultForHasBonusPresent(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			return _GetResultForHasBonusPresent();
		}
		return false;
		
	}
	
	/// <summary>
	/// Gets the item no for HAS_BONUS_PRESENT.
	/// </summary>
	/// <returns>The item no for HAS_BONUS_PRESENT.</returns>
	public static string GetItemNoForHasBonusPresent(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			return _GetItemNoForHasBonusPresent();
		}
		return string.Empty;
	}
	/// <summary>
	/// Gets the item count for has bonus present.
	/// </summary>
	/// <returns>The item count for has bonus present.</returns>
	public static int GetItemCountForHasBonusPresent(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			return _GetItemCountForHasBonusPresent();
		}
		return 0;
	}
	/// <summary>
	/// Gets the bonus present status.
	/// </summary>
	/// <returns>The bonus present status.</returns>
	public static int GetBonusPresentStatus(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			return _GetBonusPresentStatus();
		}
		return 0;
	}
	/// <summary>
	/// Starts the has other app present.
	/// </summary>
	/// <param name="inputId">Input identifier.</param>
	public static void StartHasOtherAppPresent( string inputId ){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			_StartHasOtherAppPresent( inputId );
		}
	}
	/// <summary>
	/// Check exec HAS_OTHER_APP_PRESENT.
	/// </summary>
	/// <returns><c>true</c>, if in has other app present, <c>false</c> otherwise.</returns>
	public static bool IsInHasOtherAppPresent(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			bool result = _IsInHasOtherAppPresent();
			return result;
		}
		return false;
	}
	/// <summary>
	/// Gets the item no for HAS_OTHER_APP_PRESENT.
	/// </summary>
	/// <returns>The item no for HAS_OTHER_APP_PRESENT.</returns>
	public static string GetItemNoForHasOtherAppPresent(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			return _GetItemNoForHasOtherAppPresent();
		}
		return string.Empty;
	}
	/// <summary>
	/// Gets the item count for has other app present.
	/// </summary>
	/// <returns>The item count for has other app present.</returns>
	public static int GetItemCountForHasOtherAppPresent(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			return _GetItemCountForHasOtherAppPresent();
		}
		return 0;
	}
	/// <summary>
	/// Gets the other app present status.
	/// </summary>
	/// <returns>The other app present status.</returns>
	public static int GetOtherAppPresentStatus(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			return _GetOtherAppPresentStatus();
		}
		return 0;
	}
	
	/// <summary>
	/// Copies the text.
	/// </summary>
	/// <param name="inputId">Input identifier.</param>
	public static void CopyText( string inputId ){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			// The name says identifier, but the string is the text placed on the clipboard.
			_CopyText( inputId );
		}
	}
	
	/// <summary>
	/// Starts the ExternalBanner.
	/// </summary>
	public static void StartExternalBanner(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			_StartExternalBanner();
		}
	}
	
	/// <summary>
	/// End the ExternalBanner.
	/// </summary>
	public static void EndExternalBanner(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			_EndExternalBanner();
		}
	}
	
	/// <summary>
	/// Update the ExternalBanner.
	/// </summary>
	public static void UpdateExternalBanner(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			_UpdateExternalBanner();
		}
	}
	/// <summary>
	/// Is the ExternalBanner down.
	/// </summary>
	public static bool IsNendDown(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			// Returns false in the editor, so the external banner is treated as up there.
			return _IsNendDown();
		}
		return false;
	}
	
}
