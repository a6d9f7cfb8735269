// Stand-in for Google Mobile Ads' GoogleMobileAds.Api.AdSize (a banner size; only the vendored client interfaces in GoogleMobileAds/Common name it).
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
	}
}
