// Stand-in for the Android in-app billing plugin's IABAndroidManager, written from AndroidShopForMainGame:
// the result events it subscribes to, and the market-support flag. Only IABAndroid.purchaseProduct raises
// an event (purchaseCancelledEvent).
using System;
using System.Collections;

public static class IABAndroidManager
{
	public static bool flgMarketNotSupport;

	public static Action<Hashtable> purchaseSignatureVerifiedEvent;
	public static Action<Hashtable> purchaseSignatureVerificationFailedEvent;
	public static Action<string, string> purchaseSucceededEvent;
	public static Action<string, string> purchaseCancelledEvent;
	public static Action<string, string> confirmationFailedEvent;
	public static Action<string, string> purchaseRefundedEvent;
	public static Action<string, string> purchaseFailedEvent;
	public static Action transactionsRestoredEvent;
	public static Action<string> transactionRestoreFailedEvent;
}
