// Stand-in for Google Mobile Ads' GoogleMobileAds.Api.AdRequest (an ad request; only the vendored client interfaces in GoogleMobileAds/Common name it).
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
	}
}
