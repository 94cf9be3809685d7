// Stand-in for Google Mobile Ads' AdRequest: what a load asks for; nothing to set here.
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}
}
