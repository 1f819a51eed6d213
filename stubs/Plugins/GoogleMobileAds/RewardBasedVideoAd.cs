// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): a plain ad service, no network.
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// One shared rewarded video for the whole game.
    /// </summary>
    public class RewardBasedVideoAd : AdBase
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public event EventHandler<Reward> OnAdRewarded;

        private RewardBasedVideoAd() : base("rewarded video")
        {
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Load();
        }

        protected override void GiveReward()
        {
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
        }
    }
}
