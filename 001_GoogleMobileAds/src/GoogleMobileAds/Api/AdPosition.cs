using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// AdPosition enum.
	/// </summary>
	public enum AdPosition : int
	{
		/// <summary>
		/// Explicit values fix the int passed across to native ad code; keep them stable.
		/// </summary>
		Top = 0,
		Bottom = 1
	}
}
