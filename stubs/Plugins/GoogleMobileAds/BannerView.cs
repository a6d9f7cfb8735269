// Stand-in for Google Mobile Ads' GoogleMobileAds.Api.BannerView (a banner ad; MainGame and ShopForAndroid only declare a field of this type).
namespace GoogleMobileAds.Api
{
	public class BannerView
	{
	}
}
