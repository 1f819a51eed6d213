/*
 * Covers the managers that deal with the platform: language switching and localized text, the ads
 * manager, and the dynamic asset manager loading from Resources and from zip bundles at file URLs.
 * It also covers the game manager's lookups, screen events, screenshot and exit, and saving of the
 * profile. Asset loads report through events, so Assets records each outcome by task id, and
 * Result runs frames until that id appears. Bundle writes a zip with one JSON entry into the
 * test's data folder and returns its file URL for the loaders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using AldaRix;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PlatformTests : GameTest
{
    /// <summary>
    /// Maps a task id to its outcome: the loaded asset, the error text, or "cached". xUnit makes a
    /// new instance for each test, so the map starts empty every time.
    /// </summary>
    readonly Dictionary<int, object> results = new Dictionary<int, object>();

    /// <summary>The asset manager with its events recorded by id: the asset, or the error text.</summary>
    DynamicAssetManager Assets()
    {
        var assets = GameManager.Get<DynamicAssetManager>();
        // Success and error for a task write the same key, so Result returns whichever one
        // arrived.
        assets.OnAssetLoadSuccess += (id, asset) => results[id] = asset;
        assets.OnAssetLoadError += (id, error) => results[id] = error;
        assets.OnBundleCachingSuccess += id => results[id] = "cached";
        assets.OnBundleCachingError += (id, error) => results[id] = error;
        return assets;
    }

    /// <summary>Frames (real time passing for the downloads) until the task reports.</summary>
    object Result(int id)
    {
        // Up to 300 frames with 5 ms sleeps give background downloads at least about 1.5 s. A task
        // that never reports makes the indexer below throw KeyNotFoundException, which fails the
        // test.
        for (int i = 0; i < 300 && !results.ContainsKey(id); i++)
        {
            Host.Frame();
            Thread.Sleep(5);
        }
        return results[id];
    }

    /// <summary>A zip bundle in the data folder with one &lt;asset&gt;.json entry; its file:// address.</summary>
    string Bundle(string file, string asset, string json)
    {
        string path = Path.Combine(Dir, file);
        using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
        using (var writer = new StreamWriter(zip.CreateEntry(asset + ".json").Open()))
            writer.Write(json);
        return new Uri(path).AbsoluteUri;
    }

    [Fact]
    public void LanguageTestButtonsSwitchTexts_ArgumentsKeptOnChange_KeysAndLookups()
    {
        Host.LoadScene("LanguageTest");
        Assert.Contains("HelloText: Hello!", Texts());
        Assert.Contains("HelloText: ¡Hola!", Run("click Spanish"));
        Assert.Matches(@"IsGreatText: ¡\w+ es genial!", Run("click IsGreat"));
        Assert.Matches(@"IsGreatText: \w+ est génial !", Run("click French"));
        Assert.Matches(@"CountablesText: \d+ pommes, \d+ poires et \d+ prunes", Run("click Countables"));
        // The key list holds these six entries in this order, and lookups answer in the active
        // language, here French.
        Assert.Equal(new[] { "SELECTED", "SELECT", "UNLOCK", "COUNTABLES", "IS_GREAT", "HELLO" }, LanguageManager.Keys);
        Assert.Equal("SÉLECTIONNER", LanguageManager.GetTranslatedText("SELECT"));
        LanguageManager.ActiveLanguage = SystemLanguage.German;
        // German is not among the included languages, so the setter logs an error and keeps
        // French.
        Assert.Equal(SystemLanguage.French, LanguageManager.ActiveLanguage);
        Assert.Contains("[Error] Trying to set a language that is not included: German", Host.LogLines);
        Clean();
    }

    [Fact]
    public void LocalizedText_UnknownKeyShowsUndefinedWithWarning_NoTextComponentOrTooManyArgumentsAreReported()
    {
        StartGame();
        ToGarage();
        var label = GarageScreen.me.bikestats.actionText1;
        label.GetComponent<LocalizedText>().ApplyTranslation("NO_SUCH_KEY");
        // An unknown key writes a placeholder instead of leaving the old label.
        Assert.Equal("Undefined text", label.text);
        Assert.Contains(Host.LogLines, l => l.StartsWith("[Warning] Localized key NO_SUCH_KEY was not found."));
        // A LocalizedText on an object without a text component only logs an error.
        new GameObject("Plain").AddComponent<LocalizedText>().ApplyTranslation("HELLO");
        Assert.Contains("[Error] No usable text component attached.", Host.LogLines);
        var text = label.GetComponent<LocalizedText>();
        // Eleven arguments are one over the limit of 10, so a warning is logged, and the text is
        // still applied because HELLO uses none.
        text.UseArguments(Enumerable.Range(0, 11).Cast<object>().ToArray());
        text.ApplyTranslation("HELLO");
        Assert.Equal("Hello!", label.text);
        Assert.Contains("[Warning] Trying to apply more than 10 parameters.", Host.LogLines);
        Clean();
    }

    [Fact]
    public void AdsManagerRequestsBannerAndVideoOnEnable_DetachesOnDestroy()
    {
        // The video ad is one shared instance, so it is used up first to show that startup loads a
        // new one.
        RewardBasedVideoAd.Instance.Show(); // uses up whatever an earlier run loaded
        Assert.False(RewardBasedVideoAd.Instance.IsLoaded());
        StartGame();
        Assert.True(RewardBasedVideoAd.Instance.IsLoaded());
        Assert.Contains("[Log] HandleAdLoaded event received", Host.LogLines);
        Assert.Contains("[Log] [Ads] banner shown", Host.LogLines);
        var ads = GameManager.Get<AdsManager>();
        var banner = (BannerView)Get(ads, "bannerView");
        // Once the manager is destroyed and a frame has passed, a load on its banner must reach
        // none of its old handlers, so the log count stays the same.
        Object.Destroy(ads.gameObject);
        Host.Frame();
        int logs = Host.LogLines.Count;
        banner.LoadAd(new AdRequest.Builder().Build());
        Assert.Equal(logs, Host.LogLines.Count); // no handler of the destroyed manager runs
        Clean();
    }

    [Fact]
    public void AssetsLoadFromResourcesAndBundles_CacheBundle_IsBundleCached()
    {
        StartGame();
        var assets = Assets();
        int bike = assets.LoadAssetAsync<MXA_Bike>(new ResourcePath { location = ResourceLocation.Resources, assetName = "Bikes/Bike2" });
        // The Resources path Bikes/Bike2 holds the bike named Viper 450.
        Assert.Equal("Viper 450", ((MXA_Bike)Result(bike))._name);
        string riders = Bundle("riders.zip", "Rider3", "{\"_name\": \"Zed Ray\", \"_softCost\": 700}");
        int rider = assets.LoadAssetAsync<MXA_Rider>(new ResourcePath { location = ResourceLocation.AssetBundle, bundleUri = riders, assetName = "Rider3" });
        // A bundle asset is read from its JSON entry, so _name and _softCost take the written
        // values.
        Assert.Equal(("Zed Ray", 700), (((MXA_Rider)Result(rider))._name, ((MXA_Rider)Result(rider))._softCost));
        string more = Bundle("more.zip", "Rider4", "{}");
        Assert.False(assets.IsBundleCached(more));
        Assert.Equal("cached", Result(assets.CacheBundle(more)));
        // Loading from a bundle caches it as well, so riders.zip counts as cached without a call
        // to CacheBundle.
        Assert.True(assets.IsBundleCached(more) && assets.IsBundleCached(riders));
        Clean();
    }

    [Fact]
    public void DynamicAssets_ErrorsRaiseLoadError_RealBundleCachedOnce()
    {
        StartGame();
        var assets = Assets();
        Assert.Contains("'Bikes/None' from resources was not loaded", (string)Result(assets.LoadAssetFromResourcesAsync<MXA_Bike>("Bikes/None")));
        // A resource that exists but has another type fails like a missing one.
        Assert.Contains("was not loaded", (string)Result(assets.LoadAssetFromResourcesAsync<MXA_Rider>("Bikes/Bike1"))); // another type
        string missing = new Uri(Path.Combine(Dir, "none.zip")).AbsoluteUri;
        Assert.Contains("Error message:", (string)Result(assets.LoadAssetFromBundleAsync<MXA_Rider>(missing, "Rider3")));
        Assert.Contains("was not cached", (string)Result(assets.CacheBundle(missing)));
        File.WriteAllText(Path.Combine(Dir, "bad.zip"), "not a zip");
        string bad = new Uri(Path.Combine(Dir, "bad.zip")).AbsoluteUri;
        Assert.Contains("The asset bundle cannot be readed.", (string)Result(assets.LoadAssetFromBundleAsync<MXA_Rider>(bad, "Rider3")));
        string good = Bundle("good.zip", "Rider3", "{\"_name\": \"Zed Ray\"}");
        Assert.IsType<MXA_Rider>(Result(assets.LoadAssetFromBundleAsync<MXA_Rider>(good, "Rider3")));
        // With the zip deleted, the next load can only succeed from the cached copy.
        File.Delete(Path.Combine(Dir, "good.zip"));
        Assert.IsType<MXA_Rider>(Result(assets.LoadAssetFromBundleAsync<MXA_Rider>(good, "Rider3"))); // from the cache
        Assert.Contains("The asset was not found inside the bundle.", (string)Result(assets.LoadAssetFromBundleAsync<MXA_Rider>(good, "Rider9")));
        // Two loads of the good bundle leave one cached file for it, next to the bad file.
        Assert.Equal(2, Directory.GetFiles(Path.Combine(Dir, "cache")).Length); // the bad file and the good bundle, once
        Assert.True(assets.IsBundleCached(good));
        // An undefined location value throws at once instead of reporting through the events.
        Assert.Throws<InvalidOperationException>(() => assets.LoadAssetAsync<MXA_Rider>(new ResourcePath { location = (ResourceLocation)9 }));
        Clean();
    }

    [Fact]
    public void GameManagerGetsManagers_Screenshot_AspectAndOrientationEvents_Exit()
    {
        StartGame();
        Assert.Same(Find<DynamicAssetManager>(), GameManager.Get<DynamicAssetManager>());
        Assert.Same(Find<AdsManager>(), GameManager.Get<AdsManager>());
        // PopupManager is not one of the game manager's managers, so Get returns null for it.
        Assert.Null(GameManager.Get<PopupManager>()); // not one of its managers
        var events = new List<object>();
        GameManager.Instance.OnScreenAspectRatioChanged += r => events.Add(r);
        GameManager.Instance.OnScreenOrientationChanged += o => events.Add(o);
        (Screen.width, Screen.height, Screen.orientation) = (1080, 1920, ScreenOrientation.Portrait);
        Run("wait 0.8");
        // 1080 / 1920 = 0.5625, and each event fires once, the aspect ratio before the
        // orientation.
        Assert.Equal(new object[] { 0.5625f, ScreenOrientation.Portrait }, events);
        // HOME points at the data folder so that the screenshot lands in its Pictures folder. The
        // finally block restores HOME even if the click throws.
        string home = Environment.GetEnvironmentVariable("HOME"), pictures = Directory.CreateDirectory(Path.Combine(Dir, "Pictures")).FullName;
        Environment.SetEnvironmentVariable("HOME", Dir);
        try { Run("click Screenshot"); }
        finally { Environment.SetEnvironmentVariable("HOME", home); }
        var shot = Directory.GetFiles(pictures).Single();
        // The file name starts with the screen size, here the portrait 1080x1920 set above.
        Assert.StartsWith("Screenshot 1080x1920 ", Path.GetFileName(shot));
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(shot).Take(4));
        Run("click Exit");
        Assert.True(Host.QuitRequested);
        Clean();
    }

    [Fact]
    public void ProfileSavesLoadsAndResets()
    {
        StartGame();
        User.Currencies.Golds = 99;
        User.CustomizeData.MyBikes[0].SpeedLevel = 3;
        User.Save();
        Assert.Contains("\"golds\":99", OnDisk("DATA"));
        User.Currencies.Golds = 1;
        User.Load();
        // Loading twice must not duplicate owned bikes, so the count stays at 1.
        User.Load();
        Assert.Equal((99, 3, 1), (User.Currencies.Golds, User.CustomizeData.MyBikes[0].SpeedLevel, User.CustomizeData.MyBikes.Count));
        User.Reset();
        // Reset restores the defaults, 20 golds and level 0, and removes DATA from disk.
        Assert.Equal((20, 0), (User.Currencies.Golds, User.CustomizeData.MyBikes[0].SpeedLevel));
        Assert.Null(OnDisk("DATA"));
        Clean();
    }
}
