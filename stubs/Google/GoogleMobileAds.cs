// Stand-in for the Google Mobile Ads plug-in's request and size types: empty, only for src/GoogleMobileAds to compile.
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
	}

	public class AdSize
	{
	}
}
