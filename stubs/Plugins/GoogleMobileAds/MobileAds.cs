// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): a plain ad service, no network.
namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }
}
