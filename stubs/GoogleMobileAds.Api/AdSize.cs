// Stand-in for Google Mobile Ads' AdSize.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}
}
