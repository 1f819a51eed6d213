/*
 * Covers the menu scene: startup through the preloader and profile loading, the scene transition,
 * the screen manager's navigation and backgrounds, the upper bar's wallet and energy refill, and
 * the options and rate panels. Time away is faked by rewriting the stored exit date before a
 * frame. A restart of the game is faked by resetting the host and registering the scenes again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void PreloaderLoadsProfileThenMenu_LoadingSceneAndTransitionSwitchScenes()
    {
        StartGame();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(3000, User.Currencies.Coins); // the default profile on a first run
        User.Currencies.Coins = 1234;
        User.Save();
        // Resetting the host and registering the scenes again starts a fresh run on the same data
        // folder, so only what was saved survives.
        Host.Reset(); // a new run
        Scenes.Register();
        StartGame();
        Assert.Equal(1234, User.Currencies.Coins);
        Run("click Freestyle", "click Play", "wait 0.25");
        // A quarter second into the change, the transition image is partly faded, and once the
        // change ends the object is gone.
        Assert.InRange(GameObject.Find("Transition").GetComponent<Image>().color.a, 0.2f, 0.8f);
        Run("wait 1.5");
        Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("Transition"));
        Run("click Menu", "wait 0.1");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Clean();
    }

    [Fact]
    public void ScreensOpenByButtonTypeIndexPreviousAndInstantly_WithDecorationAndBackground()
    {
        StartGame();
        var changes = new List<string>();
        Screens.OnScreenChange += s => changes.Add(s.GetType().Name);
        Screens.ShowPreviousScreen(); // none yet: nothing happens
        var background = (Image)Get(Screens, "secondaryBackgroundImage");
        Run("wait 1.1");
        Assert.Equal(("Menu Background", 1f), (background.sprite.name, background.color.a));
        Run("click Garage", "wait 2.6");
        Assert.Equal(("Garage Background", 1f), (background.sprite.name, background.color.a)); // cross-faded
        Run("click Back", "wait 1");
        // Opening by type, opening by index 1 and going back each get a second to finish before
        // the next one starts.
        foreach (Action show in new Action[] { () => Screens.ShowScreen(typeof(ShopScreen)), () => Screens.ShowScreen(1), Screens.ShowPreviousScreen })
        {
            show();
            Host.Run(1);
        }
        Screens.ShowScreenInstantly<MainScreen>();
        Host.Frame();
        // Index 1 opens the garage, going back from it returns to the shop, and the instant switch
        // to the main screen raises the event too.
        Assert.Equal(new[] { "GarageScreen", "MainScreen", "ShopScreen", "GarageScreen", "ShopScreen", "MainScreen" }, changes);
        Host.Run(1.1f);
        Assert.Single(All<BaseScreen>()); // hidden screens are destroyed
        Assert.Same(All<UpperBarDecoration>().Single(), Screens.GetDecorationOfType<UpperBarDecoration>()); // made once, shown
        Clean();
    }

    [Fact]
    public void UpperBarShowsWallet_SavesExitTime_OpensSettingsAndShop()
    {
        StartGame();
        User.Currencies.Energies = 4;
        var lines = Run("wait 0.1");
        Assert.Contains("Golds: 20", lines);
        Assert.Contains("Coins: 3000", lines);
        // 4 energies of a full 10 fill the gasoline bar to 0.4.
        Assert.Equal(0.4f, All<Image>().Single(i => i.name == "GasolineFill").fillAmount, 3);
        // Pausing, quitting and reloading the preloader must each write the exit time to disk. The
        // stored date is blanked first, so each path has to write its own.
        foreach (var leave in new Action[] { () => Host.SendToAll("OnApplicationPause", true), Application.Quit, () => Host.LoadScene("Preloader") })
        {
            Local.DateOfExit = "";
            leave();
            Assert.True((DateTime.Now - DateTime.Parse(OnDisk("dateOfExit"))).TotalSeconds < 5);
        }
        Assert.Contains("\"energies\":4", OnDisk("DATA")); // saved on disable
        StartGame();
        Assert.Contains("== Menu | screen MainScreen | SettingsPopup", Run("click Settings"));
        Assert.Contains("== Menu | screen ShopScreen", Run("click Shop", "wait 1"));
        Clean();
    }

    [Fact]
    public void EnergyRefill_NothingOwedWhileFull_FullAfterLongAbsence_EachPeriodOfAShorterOne_TicksAndGrants()
    {
        StartGame();
        Local.DateOfExit = DateTime.Now.AddSeconds(-1900).ToString(); // an old exit, energy full
        Run("wait 0.1");
        User.Currencies.Energies = 4;
        Run("wait 0.1");
        Assert.Equal(4, User.Currencies.Energies); // spent now: nothing is owed yet
        Host.SendToAll("OnApplicationPause", true);
        Local.DateOfExit = DateTime.Now.AddSeconds(-1900).ToString(); // more than 6 x 300 s away
        // Resuming from the pause is the step that applies the time away and fills energy to 10.
        Host.SendToAll("OnApplicationPause", false);
        Assert.Contains("EnergyTimer:    Full", Run("wait 0.1"));
        Assert.Equal(10, User.Currencies.Energies);
        User.Currencies.Energies = 4;
        Local.DateOfExit = DateTime.Now.AddSeconds(-1000).ToString();
        Run("wait 0.1");
        Assert.Equal(7, User.Currencies.Energies); // three periods, the rest counts on
        // The 100 s left over from 1000 count toward the next period, so the timer is just under
        // 200 s.
        Assert.InRange(Local.RestLifeTimer, 195.5f, 197f);
        Local.RestLifeTimer = 1.5f;
        Run("wait 0.6");
        // When the timer runs out, one energy is granted and the timer restarts at a full 300 s
        // period.
        Assert.Equal((8, 300f), (User.Currencies.Energies, MathF.Round(Local.RestLifeTimer)));
        Assert.Contains("\"energies\":8", OnDisk("DATA"));
        Clean();
    }

    [Fact]
    public void OptionsSwitchLanguage_RateOpensStore_OpenerOpensAndCloses()
    {
        StartGame();
        Run("click Options");
        var options = Find<PanelOptions>();
        Button english = (Button)Get(options, "buttonEnglish"), spanish = (Button)Get(options, "buttonSpanish");
        // The button of the active language is disabled, so only the other language can be picked.
        Assert.Equal((false, true), (english.interactable, spanish.interactable));
        Run("click Spanish");
        Assert.Equal((SystemLanguage.Spanish, true, false), (AldaRix.LanguageManager.ActiveLanguage, english.interactable, spanish.interactable));
        Run("click Close", "wait 0.6");
        Assert.Null(Find<PanelOptions>());
        Run("click Rate", "click Star4", "click Rate");
        Assert.Contains("[Log] [OpenURL] https://play.google.com/store/apps/details?id=" + Application.identifier, Host.LogLines);
        // Rating with four stars opens the store page for this app's identifier and sets
        // RateMeShown to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("RateMeShown"));
        // Closing through the opener named Rate removes the rate panel after a short wait.
        All<PanelOpener>().Single(o => o.name == "Rate").ClosePopup();
        Run("wait 0.6");
        Assert.Null(Find<PanelRate>());
        Clean();
    }

    [Fact]
    public void Rate_StarsLightExactlyTheCount_BelowThreeOpensNothing_FromThreeOpensStore()
    {
        StartGame();
        Run("click Rate", "click Star2");
        var stars = (List<Image>)Get(Find<PanelRate>(), "starImageList");
        // Stars up to the chosen one turn white and the rest turn black.
        Assert.Equal(2, stars.Count(s => s.color == Color.white));
        Assert.Equal(3, stars.Count(s => s.color == Color.black));
        Run("click Rate");
        // Two stars are below three, so rating opens nothing and leaves RateMeShown unset.
        Assert.DoesNotContain(Host.LogLines, l => l.Contains("[OpenURL]"));
        Assert.False(PlayerPrefs.HasKey("RateMeShown"));
        Run("click Star5");
        Assert.All(stars, s => Assert.Equal(Color.white, s.color));
        // Lowering the choice from five stars to three still opens the store.
        Run("click Star3", "click Rate");
        Assert.Contains("[Log] [OpenURL] https://play.google.com/store/apps/details?id=com.standin.motocross", Host.LogLines);
        Clean();
    }
}
