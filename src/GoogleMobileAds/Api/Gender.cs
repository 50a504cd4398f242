/*
 * Gender values, with Unknown as the zero default, then Male and Female.
 */
namespace GoogleMobileAds.Api
{
	public enum Gender
	{
		Unknown,
		Male,
		Female
	}
}
