using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;


/// <summary>
/// App Store purchase bridge. Unlike the other plugins it calls native code only on iPhone players,
/// so every other platform, the editor included, gets the defaults below.
/// </summary>
public class BindAppStorePaymentPlugin {
	/// <summary>
	/// Results arrive asynchronously through UnitySendMessage to the named GameObject and method,
	/// so the object must exist under that exact name when the callback fires.
	/// </summary>
	[DllImport("__Internal")] private static extern void	_ASPaymentSetNotifyForBuy( string objectName, string methodName );
	[DllImport("__Internal")] private static extern void	_ASPaymentSetNotifyForRestore( string objectName, string methodName );
	[DllImport("__Internal")] private static extern void	_ASPaymentSetNotifyForFinished( string objectName, string methodName );
	[DllImport("__Internal")] private static extern void	_ASPaymentSetNotifyForError( string objectName, string methodName );
	[DllImport("__Internal")] private static extern void	_ASPaymentSetNotifyForItemInfo( string objectName, string methodName );
	[DllImport("__Internal")] private static extern void	_ASPaymentInit();
	[DllImport("__Internal")] private static extern bool	_ASPaymentCheckEnabled();
	[DllImport("__Internal")] private static extern bool	_ASPaymentBuyItem( string itemId );
	[DllImport("__Internal")] private static extern bool	_ASPaymentRequestItemInfo( string itemId);
	[DllImport("__Internal")] private static extern void	_ASPaymentRestore();
	[DllImport("__Internal")] private static extern bool	_ASPaymentIsTransacting();
	[DllImport("__Internal")] private static extern bool	_ASPaymentIsFinished();
	[DllImport("__Internal")] private static extern bool	_ASPaymentIsCanceled();
	[DllImport("__Internal")] private static extern bool	_ASPaymentIsIdling();
	[DllImport("__Internal")] private static extern bool	_ASPaymentIsSuccess();
	[DllImport("__Internal")] private static extern int		_ASPaymentGetErrorCode();
	[DllImport("__Internal")] private static extern string	_ASPaymentGetLastErrorMessage();
	[DllImport("__Internal")] private static extern void	_ASPaymentShowAlert( string textTitle, string textMessage, string textOkButton, string textCancelButton );
	[DllImport("__Internal")] private static extern void	_ASPaymentSetAlertForSelect( string objectName, string methodName );
	
	
	/// <summary>
	/// Notify callback setting for Buy.
	/// </summary>
	/// <param name="objectName">Object name.</param>
	/// <param name="methodName">Method name.</param>
	public static void SetNofityForBuy( string objectName, string methodName ) {
		// Register callbacks before Init, Buy or Restore so no notification goes out before its
		// target is set.
		if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
			_ASPaymentSetNotifyForBuy( objectName, methodName );
		}
	}

	/// <summary>
	/// Notification setting for Restore.
	/// </summary>
	/// <param name="objectName">Object name.</param>
	/// <param name="methodName">Method name.</param>
	public static void SetNotifyForRestore( string objectName, string methodName ) {
		if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
			_ASPaymentSetNotifyForRestore( objectName, methodName );
		}
	}

	/// <summary>
	/// Notification setting for finished.
	/// </summary>
	/// <param name="objectName">Object name.</param>
	/// <param name="methodName">Method name.</param>
	public static void SetNotifyForFinished( string objectName, string methodName ) {
		if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
			_ASPaymentSetNotifyForFinished( objectName, methodName );
		}
	}

	/// <summary>
	/// Notification setting for Error.
	/// </summary>
	/// <param name="objectName">Object name.</param>
	/// <param name="methodName">Method name.</param>
	public static void SetNotifyForError( string objectName, string methodName ) {
		if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
			_ASPaymentSetNotifyForError( objectName, methodName );
		}
	}

	/// <summary>
	/// Notification setting for ItemInfo.
	/// </summary>
	/// <param name="objectName">Object name.</param>
	/// <param name="methodName">Method name.</param>
	public static void SetNotifyForItemInfo( string objectName, string methodName ) {
		if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
			_ASPaymentSetNotifyForItemInfo( objectName, methodName );
		}
	}

	/// <summary>
	/// Callback setting for Select.
	/// </summary>
	/// <param name="objectName">Object name.</param>
	/// <param name="methodName">Method name.</param>
	public static void SetAlertForSelect( string objectName, string methodName ) {
		if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
			_ASPaymentSetAlertForSelect( objectName, methodName );
		}
	}

	/// <summary>
	/// Initialize the system.
	/// </summary>
	public static void Init() {
		if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
			_ASPaymentInit();
		}
	}

	/// <summary>
	/// Displays the warning popup.
	/// </summary>
	/// <param name="textTitle">Text title.</param>
	/// <param name="textMessage">Text message.</param>
	/// <param name="textOkButton">Text ok button.</param>
	/// <param name="textCancelButton">Text cancel button.</param>
	public static void ShowAlert( string textTitle, string textMessage, string textOkButton, string textCancelButton ) {
		if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
			_ASPaymentShowAlert( textTitle, textMessage, textOkButton, textCancelButton );
		}
	}

	/// <summary>
	/// Checks for empty payment.
	/// </summary>
	/// <returns><c>true</c>, if permit is empty or payment, <c>false</c> otherwise.</returns>
	public static bool CheckEnabled(){
		if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
			return _ASPaymentCheckEnabled();
		}
		return false;
	}

	/// <summary>
	/// products of request information.
	/// </summary>
	/// <param name="list">List.</param>
	public static void RequestItemInfo( ArrayList list ){
		if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
			// Joins the IDs with commas, e.g. {"a","b"} becomes "a,b". An empty list sends "".
			string itemIds = string.Empty;
			// Every element must be a string, or the foreach cast throws InvalidCastException.
			foreach( string itemId in list ){
				// The comma goes in only once something has been added, so there is no leading
				// comma. An empty-string ID adds nothing and gets no separator after it.
				if ( itemIds.Length > 0 ){
					itemIds += ",";  
				}
				itemIds += itemId;
			}
			// The bool result is ignored, so a rejected request shows up only through the
			// callbacks.
			_ASPaymentRequestItemInfo( itemIds );
		}
	}

	/// <summary>
	/// products of restore.
	/// </summary>
	public static void Restore(){
		if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
			_ASPaymentRestore();
		}
	}

	/// <summary>
	/// Buy the specified itemId.
	/// </summary>
	/// <param name="itemId">Item identifier.</param>
	public static bool BuyItem( string itemId ){
		if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
			// True means the request was accepted, not that the purchase succeeded; the outcome
			// comes from the state checks or the callbacks.
			return _ASPaymentBuyItem( itemId );
		}
		return false;
	}

	/// <summary>
	/// Check of whether it is in the payment.
	/// </summary>
	/// <returns><c>true</c>, if transacting was ised, <c>false</c> otherwise.</returns>
	public static bool IsTransacting(){
		if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
			return _ASPaymentIsTransacting();
		}
		return false;
	}

	/// <summary>
	/// Check whether the completion of payment.
	/// </summary>
	/// <returns><c>true</c>, if finished was ised, <c>false</c> otherwise.</returns>
	public static bool IsFinished(){
		if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
			return _ASPaymentIsFinished();
		}
		return false;
	}
	
	/// <summary>
	/// It confirmed whether you made a payment cancel.
	/// </summary>
	/// <returns><c>true</c>, if cenceled was ised, <c>false</c> otherwise.</returns>
	public static bool IsCenceled(){
		if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
			return _ASPaymentIsCanceled();
		}
		return false;
	}
	
	/// <summary>
	/// It confirmed whether in a state of standby.
	/// </summary>
	/// <returns><c>true</c>, if idling was ised, <c>false</c> otherwise.</returns>
	public static bool IsIdling(){
		if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
			return _ASPaymentIsIdling();
		}
		return false;
	}

	/// <summary>
	/// Check whether you made a successful purchase.
	/// </summary>
	/// <returns><c>true</c>, if success was ised, <c>false</c> otherwise.</returns>
	public static bool IsSuccess(){
		if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
			return _ASPaymentIsSuccess();
		}
		return false;
	}

	/// <summary>
	/// Gets the error code.
	/// </summary>
	/// <returns>The error code.</returns>
	public static int getErrorCode(){
		if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
			return _ASPaymentGetErrorCode();
		}
		// -1 marks a non-iPhone platform, so it can be told apart from native codes.
		return -1;
	}

	/// <summary>
	/// Gets the last error message.
	/// </summary>
	/// <returns>The last error message.</returns>
	public static string getLastErrorMessage(){
		if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
			return _ASPaymentGetLastErrorMessage();
		}
		// "?" instead of empty means a message is always present to show.
		return "?";
	}
}
