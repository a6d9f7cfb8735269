// Stand-in for the i-mobile ad SDK's size helper (IMobileAdExtension), written from MainGame and ShopForAndroid.
// The stand-in screen has density 1, so screen pixels and the SDK's dp are the same.
public static class IMobileAdExtension
{
	public static float getScreenSize(int size) { return size; }

	// 広告の高さ (dp)
	public static float getAdHeight(IMobileSdkAdsUnityPlugin.AdType adType, IMobileIconParams iconParams)
	{
		switch (adType) {
		case IMobileSdkAdsUnityPlugin.AdType.Rectangle:	return 250f;
		case IMobileSdkAdsUnityPlugin.AdType.Icon:		return 75f;
		default:										return 50f;
		}
	}
}
