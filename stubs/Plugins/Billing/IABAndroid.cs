// Stand-in for the Android in-app billing plugin's IABAndroid, written from AndroidShopForMainGame.
// Nothing is paid here: every purchase ends cancelled by the user, reported at once through
// IABAndroidManager.purchaseCancelledEvent.
public static class IABAndroid
{
	public static void purchaseProduct(string productId, string developerPayload)
	{
		if (IABAndroidManager.purchaseCancelledEvent != null) {
			IABAndroidManager.purchaseCancelledEvent(productId, developerPayload);
		}
	}

	// 保留中の購入はない
	public static void removePendingPurchases() { }
}
