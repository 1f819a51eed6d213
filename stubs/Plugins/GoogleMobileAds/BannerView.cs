// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): a plain ad service, no network.
using System;

namespace GoogleMobileAds.Api
{
    public class BannerView : AdBase
    {
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base("banner")
        {
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }

        public void Destroy()
        {
        }
    }
}
