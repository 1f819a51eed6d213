/*
 * Popup that restores Acrobatics attempts either for gold or for a rewarded video. Start loads a
 * Google Mobile Ads rewarded video and subscribes to its reward event. OnClickRewardedVideo shows
 * that ad when it is loaded and otherwise falls back to the Unity Ads rewardedVideo placement. The
 * gold purchase, the Google reward and a finished Unity ad all apply the same rule to
 * RestLifeTimerAcrobatics, then save and close.
 */
using UnityEngine;
using TMPro;
using GoogleMobileAds.Api;
using AldaRix;
using System;
using UnityEngine.Advertisements;
public class NotEnoughtAcrobaticsPopup : Panel
{

    public TextMeshProUGUI title;
    public TextMeshProUGUI caption;
    public ScriptableUser scriptableUser;
    public ScriptableLocal scriptableLocal;
    public TextMeshProUGUI button1Text, button2Text;
    public TextMeshProUGUI rewardText, rewardText2;
    public TextMeshProUGUI lingoteText;

    RewardBasedVideoAd rewardBasedVideo;

    #region UNITY_CALLS
    void Awake()
    {
        // The gold price label is filled in Awake, before the first frame.
        SetUp();
    }
    void Start()
    {
        // The request assigns rewardBasedVideo, which the subscription on the next line needs.
        RequestRewardBasedVideo();
        // Called when the user should be rewarded for interacting with the ad.
        rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
    }
    void OnDestroy()
    {
        // Unsubscribes from the shared ad instance so it stops calling this popup.
        rewardBasedVideo.OnAdRewarded -= this.HandleRewardBasedVideoRewarded;
    }
    #endregion

    #region RewardBasedVideoAds
    private void RequestRewardBasedVideo()
    {
        string adUnitId = "YOUR_AD_UNIT_ID";
        // Get singleton reward based video ad reference.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();

        // Load the rewarded video ad with the request.
        this.rewardBasedVideo.LoadAd(request, adUnitId);
    }
    #endregion

    #region METHODS
    public void OnBackButtonClicked()
    {
        Close();
    }

    public void SetUp()
    {
        lingoteText.text = scriptableLocal.AcrobaticsLingotesPrice.ToString();
    }
    public void OnClickGoShop()
    {
        // With too little gold nothing changes and the popup stays open.
        if (scriptableUser.Currencies.Golds >= scriptableLocal.AcrobaticsLingotesPrice)
        {
            // If the countdown exceeds 10788 seconds it is shortened by that much, so 12000 leaves
            // 1212. Otherwise attempts are set to AcrobaticReward, the countdown is zeroed and the
            // exit time is stamped, so the next catch-up measures from now.
            if (scriptableLocal.RestLifeTimerAcrobatics - 10788 > 0)
            {
                scriptableLocal.RestLifeTimerAcrobatics = scriptableLocal.RestLifeTimerAcrobatics - 10788;
            }
            else
            {
                scriptableUser.Currencies.Acrobatics = scriptableLocal.AcrobaticReward;
                scriptableLocal.RestLifeTimerAcrobatics = 0;
                scriptableLocal.DateOfExitAcrobatics = System.DateTime.Now.ToString();
            }
            // Gold is charged in both branches.
            scriptableUser.Currencies.Golds -= scriptableLocal.AcrobaticsLingotesPrice;
            scriptableUser.Save();
            Close();
        }
    }
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // Same rule as the gold purchase, with no gold charged and no check of the reward
        // arguments.
        if (scriptableLocal.RestLifeTimerAcrobatics - 10788 > 0)
        {
            scriptableLocal.RestLifeTimerAcrobatics = scriptableLocal.RestLifeTimerAcrobatics - 10788;
        }
        else
        {
            scriptableUser.Currencies.Acrobatics = scriptableLocal.AcrobaticReward;
            scriptableLocal.RestLifeTimerAcrobatics = 0;
            scriptableLocal.DateOfExitAcrobatics = System.DateTime.Now.ToString();

        }
        scriptableUser.Save();
        Close();
    }
    public void OnClickRewardedVideo()
    {
        // If neither ad is ready, nothing happens.
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Only a finished ad grants the reward; skipped or failed ads are logged and leave the
            // popup open.
            case ShowResult.Finished:
                if (scriptableLocal.RestLifeTimerAcrobatics - 10788 > 0)
                {
                    scriptableLocal.RestLifeTimerAcrobatics = scriptableLocal.RestLifeTimerAcrobatics - 10788;
                }
                else
                {
                    scriptableUser.Currencies.Acrobatics = scriptableLocal.AcrobaticReward;
                    scriptableLocal.RestLifeTimerAcrobatics = 0;
                    scriptableLocal.DateOfExitAcrobatics = System.DateTime.Now.ToString();

                }
                scriptableUser.Save();
                Close();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    #endregion METHODS
}
