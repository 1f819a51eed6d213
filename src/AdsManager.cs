/*
 * Shows a bottom smart banner and preloads a rewarded video each time the component is enabled,
 * and destroys the banner when it is disabled. OnEnable calls InitAds, which initializes the
 * Mobile Ads SDK with the app id and then runs RequestBanner and RequestRewardBasedVideo in that
 * order. The bannerView field is shared by banner creation, HandleOnAdLoaded and OnDisable. The
 * other handlers only write to the Unity log.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour
{
    private BannerView bannerView;
    /// <summary>
    /// Holds the SDK's shared RewardBasedVideoAd.Instance; no handlers are attached to it here, so
    /// this class does not observe its load results.
    /// </summary>
    private RewardBasedVideoAd rewardBasedVideo;

    public void OnEnable()
    {
        InitAds();
    }



    /// <summary>
    /// Handlers are detached before Destroy so the released banner no longer calls back into this
    /// component. Runs on every disable and before destroy, so each enable's banner is released;
    /// relies on OnEnable having created bannerView.
    /// </summary>
    public void OnDisable()
    {
        bannerView.OnAdLoaded -= HandleOnAdLoaded;
        bannerView.OnAdFailedToLoad -= HandleOnAdFailedToLoad;
        bannerView.OnAdOpening -= HandleOnAdOpened;
        bannerView.OnAdClosed -= HandleOnAdClosed;
        bannerView.OnAdLeavingApplication -= HandleOnAdLeavingApplication;

        bannerView.Destroy();
    }

    private void InitAds()
    {
        string appID = "YOUR_ADMOB_APP_ID";
        // Initialization comes before both requests so that the loads below go to an initialized
        // SDK.
        MobileAds.Initialize(appID);

        RequestBanner();
        RequestRewardBasedVideo();
    }

    private void RequestBanner()
    {
        string adsID = "YOUR_BANNER_AD_UNIT_ID";

        bannerView = new BannerView(adsID, AdSize.SmartBanner, AdPosition.Bottom);


        //Add Events Methods for Banner
        bannerView.OnAdLoaded += HandleOnAdLoaded;
        bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        bannerView.OnAdOpening += HandleOnAdOpened;
        bannerView.OnAdClosed += HandleOnAdClosed;
        bannerView.OnAdLeavingApplication += HandleOnAdLeavingApplication;

        //Create Empty Request
        AdRequest request = new AdRequest.Builder().Build();
       
        //load the banner with the request
        bannerView.LoadAd(request);
        // Show is called right after LoadAd and again from HandleOnAdLoaded once the ad arrives.
        bannerView.Show();
    }

    private void RequestRewardBasedVideo()
    {
        string adsID = "YOUR_REWARDED_AD_UNIT_ID";

        this.rewardBasedVideo = RewardBasedVideoAd.Instance;
        AdRequest request = new AdRequest.Builder().Build();
        // Unlike the banner, the ad unit id is passed with the load call rather than at
        // construction.
        this.rewardBasedVideo.LoadAd(request, adsID);
    }

    public  void HandleOnAdLoaded(object sender, EventArgs args)
    {
        Debug.Log("HandleAdLoaded event received");
        bannerView.Show();
    }
    public void HandleOnAdLoadedIntertial(object sender, EventArgs args)
    {
        Debug.Log("HandleAdLoaded event received");
    }
    public  void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        Debug.Log("HandleAdOpened event received");
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        Debug.Log("HandleAdClosed event received");
    }

    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
        Debug.Log("HandleAdLeavingApplication event received");
    }
}
