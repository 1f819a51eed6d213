// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): a plain ad service, no network.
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
