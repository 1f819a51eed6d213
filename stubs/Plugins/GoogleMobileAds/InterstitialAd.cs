// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): a plain ad service, no network.
namespace GoogleMobileAds.Api
{
    public class InterstitialAd : AdBase
    {
        public InterstitialAd(string adUnitId) : base("interstitial")
        {
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }
    }
}
