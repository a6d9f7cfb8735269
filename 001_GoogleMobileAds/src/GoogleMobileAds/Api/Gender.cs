namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Describes gender options for a user.
	/// </summary>
	public enum Gender : int { Unknown, Male, Female }
}
