// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): a plain ad service, no network.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// What every ad kind shares: LoadAd makes it loaded; Show of a loaded ad opens it, hands out
    /// the reward (rewarded video only) and closes it, after which it must be loaded again. Show of
    /// an unloaded ad does nothing.
    /// </summary>
    public abstract class AdBase
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        private readonly string kind;
        private bool loaded;

        protected AdBase(string kind)
        {
            this.kind = kind;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Debug.Log("[Ads] " + kind + " shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            GiveReward();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        protected void Load()
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void GiveReward()
        {
        }
    }
}
