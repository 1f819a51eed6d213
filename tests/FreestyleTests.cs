/*
 * Walks the freestyle menu from the main screen: it lists stages with their stars, selects one,
 * pays for a run with energy and acrobatics, and refills acrobatics by video, by golds or by time
 * away. Time away is faked by writing an exit date into the local data before a wait, and a nearly
 * finished refill by writing the timer's remaining seconds directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FreestyleTests : GameTest
{
    [Fact]
    public void FreestyleListsStagesWithStars_ClickSelects_PlaySlotsByState_SpendsAcrobatics()
    {
        StartGame();
        // Only the first stage gets an explicit best score. Stars are counted as the white images
        // in each display's private list.
        Local.Worlds.Single(w => w.worldName == "Free Style").stages[0]._bestStarsScore = 25;
        Assert.Contains("StageName: Free Style 1\nStageName: Free Style 2\nStageName: Free Style 3\n", Run("click Freestyle"));
        var stars = All<WorldDisplayAcrobatic>().Select(d => ((List<Image>)Get(d, "starImageList")).Count(i => i.color == Color.white));
        Assert.Equal(new[] { 3, 2, 3 }, stars); // each stage's own score
        Assert.Equal(("Free Style", "Free Style 1"), (User.WorldData.SelectedWorld, User.WorldData.SelectedStage));
        Run("click Free Style 2");
        Assert.Equal("Free Style 2", User.WorldData.SelectedStage);
        User.Currencies.Energies = 1;
        // With one energy, the acrobatics label reports the lack of gasoline instead of a count or
        // a timer.
        Assert.Contains("Acrobatics: NOT ENOUGHT GASOLINE\n", Run("wait 0.1"));
        Assert.Contains("== Menu | screen ShopScreen", Run("click Play", "wait 1")); // no gasoline: the shop
        User.Currencies.Energies = 10;
        Assert.Contains("Acrobatics: Full\n", Run("wait 0.1"));
        Run("click Play");
        // Starting the run takes energies from 10 to 8 and leaves acrobatics at 0, and the change
        // is saved at once.
        Assert.Equal((8, 0), (User.Currencies.Energies, User.Currencies.Acrobatics));
        Assert.Contains("\"acrobatics\":0", OnDisk("DATA"));
        Run("wait 1.5");
        Assert.Equal(("Gameplay", GameMode.ACROBATIC), (SceneManager.GetActiveScene().name, Local.GameMode));
        Assert.Equal("Free Style 2", ((MXA_Stage)Get(Find<MXA_GamePlaySetUp>(), "stageConfig"))._name);
        Clean();
    }

    [Fact]
    public void NoAcrobaticsOpensRefill_RewardedVideoRefills_UnityAdsWhenNoGoogleVideo()
    {
        StartGame();
        Run("click Freestyle");
        User.Currencies.Acrobatics = 0;
        // With no acrobatics, Play opens the refill popup, priced at 5 golds, instead of loading a
        // stage.
        Assert.Contains("GoldPrice: 5\n", Run("wait 0.1", "click Play"));
        Assert.Contains("[Log] [Ads] rewarded video shown\n", Run("click WatchVideo"));
        Assert.Equal(3, User.Currencies.Acrobatics);
        User.Currencies.Acrobatics = 0;
        Run("wait 0.6", "click Play");
        var popup = Find<NotEnoughtAcrobaticsPopup>();
        // With the popup's handler unhooked and the loaded Google video shown, none is ready, so
        // WatchVideo takes the other ad path, which still grants the full 3.
        RewardBasedVideoAd.Instance.OnAdRewarded -= popup.HandleRewardBasedVideoRewarded;
        RewardBasedVideoAd.Instance.Show(); // the Google video is used up elsewhere
        Assert.Contains("[Log] [Ads] rewardedVideo shown\n", Run("click WatchVideo"));
        Assert.Equal(3, User.Currencies.Acrobatics);
        Assert.Contains("\"acrobatics\":3", OnDisk("DATA"));
        Run("wait 0.6");
        Assert.Null(Find<NotEnoughtAcrobaticsPopup>());
        Clean();
    }

    [Fact]
    public void AcrobaticsRefill_FullAfterLongAbsence_EachIntervalOfAShorterOne_NotAgainOnReEnable_TicksAndGrants()
    {
        StartGame();
        Run("click Freestyle");
        User.Currencies.Acrobatics = 1;
        Local.DateOfExitAcrobatics = DateTime.Now.AddSeconds(-700).ToString(); // more than 2 x 300 s
        // One acrobatic plus two 300 s intervals reaches the cap of 3.
        Assert.Contains("Acrobatics: Full\n", Run("wait 0.1"));
        Assert.Equal(3, User.Currencies.Acrobatics);
        User.Currencies.Acrobatics = 0;
        Local.DateOfExitAcrobatics = DateTime.Now.AddSeconds(-700).ToString();
        Run("wait 0.1");
        Assert.Equal(2, User.Currencies.Acrobatics); // two intervals, the rest counts on
        // The 100 s left over put the next grant 200 s away, so a second later the timer reads
        // 03:1x.
        Assert.Contains("Acrobatics: 03:1", Run("wait 1"));
        var panel = Find<AcrobaticStageSelectionScreen>().gameObject;
        panel.SetActive(false);
        panel.SetActive(true);
        Run("wait 0.1");
        Assert.Equal(2, User.Currencies.Acrobatics); // the ticked time is not credited again
        Local.RestLifeTimerAcrobatics = 1.5f;
        Assert.Contains("Acrobatics: Full\n", Run("wait 0.6"));
        Assert.Contains("\"acrobatics\":3", OnDisk("DATA"));
        Clean();
    }

    [Fact]
    public void GoldRefill_TakesThePriceInGolds_CutsALongTimer_TooFewGoldsDoNothing()
    {
        StartGame();
        Run("click Freestyle");
        User.Currencies.Acrobatics = 0;
        User.Currencies.Golds = 4;
        Run("wait 0.1", "click Play", "click BuyAcrobatics");
        // Four golds are below the price of 5, so nothing is paid or granted.
        Assert.Equal((0, 4), (User.Currencies.Acrobatics, User.Currencies.Golds));
        Assert.NotNull(Find<NotEnoughtAcrobaticsPopup>()); // still open
        User.Currencies.Golds = 20;
        Local.RestLifeTimerAcrobatics = 11000;
        // With the timer far from done, a purchase only shortens it: 5 golds go, acrobatics stay
        // at 0, and the 11000 s drop to about 212.
        Run("click BuyAcrobatics");
        Assert.Equal((0, 15), (User.Currencies.Acrobatics, User.Currencies.Golds));
        Assert.InRange(Local.RestLifeTimerAcrobatics, 200, 212); // 10788 s taken off
        Run("wait 0.6", "click Play", "click BuyAcrobatics");
        // Once the timer is short, the next purchase fills acrobatics to 3 for another 5 golds,
        // taking 15 down to 10.
        Assert.Equal((3, 10), (User.Currencies.Acrobatics, User.Currencies.Golds));
        Assert.Contains("\"golds\":10", OnDisk("DATA"));
        Clean();
    }
}
