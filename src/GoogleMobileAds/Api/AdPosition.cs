/*
 * Screen edge for a banner view: Top is 0, Bottom is 1.
 */
namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Top,
		Bottom
	}
}
