using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AldaRix;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test: a fresh data folder, a reset engine, the example's scenes, English, normal time, a landscape screen.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string Dir = Path.Combine(Path.GetTempPath(), "mx-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Directory.CreateDirectory(Dir);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Dir);
        Host.EchoLogs = false;
        Host.Reset();
        Scenes.Register();
        LanguageManager.ActiveLanguage = SystemLanguage.English;
        Time.timeScale = 1;
        (Screen.width, Screen.height, Screen.orientation) = (1920, 1080, ScreenOrientation.LandscapeLeft);
    }

    public void Dispose()
    {
        Host.Reset();
        Directory.Delete(Dir, true);
    }

    protected static ScriptableUser User => Resources.Load<ScriptableUser>("ScriptableUser");
    protected static ScriptableLocal Local => Resources.Load<ScriptableLocal>("ScriptableLocal");
    protected static ScreenManager Screens => Object.FindObjectOfType<ScreenManager>();
    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    protected static List<T> All<T>() where T : Component => Host.Objects.SelectMany(go => go.GetComponents<T>()).ToList();

    /// <summary>The report's lines: new logs, what is open, every text on show.</summary>
    protected static string[] Texts() => Report().Split('\n');

    /// <summary>Preloader, then frames until the menu shows MainScreen.</summary>
    protected static void StartGame()
    {
        Host.LoadScene("Preloader");
        for (int i = 0; i < 500 && Find<MainScreen>() == null; i++) Host.Frame();
        Assert.NotNull(Find<MainScreen>());
    }

    /// <summary>Runs typed commands, one a line; returns the last report.</summary>
    protected static string Run(params string[] lines)
    {
        string report = "";
        foreach (var line in lines) report = Commands.Run(line);
        return report;
    }

    protected static string Report() => Commands.Report();

    /// <summary>A garage freshly opened from the main screen.</summary>
    protected static string ToGarage() => Run("click Garage", "wait 1");

    /// <summary>The Gameplay scene of the saved stage (Desert 1) in tournament mode, half a second in; its bike.</summary>
    protected static Motorcycle_Controller ToGameplay()
    {
        StartGame();
        Local.GameMode = GameMode.TOURNAMENT;
        Host.LoadScene("Gameplay");
        Host.Run(0.5f);
        return Find<Motorcycle_Controller>();
    }

    /// <summary>A field's value, private ones too, as the Inspector sees it.</summary>
    protected static object Get(object target, string field) => Scenes.Field(target.GetType(), field).GetValue(target);

    /// <summary>A value in the PlayerPrefs file on disk (e.g. the profile JSON under DATA).</summary>
    protected string OnDisk(string key)
    {
        string file = Path.Combine(Dir, "PlayerPrefs.json");
        return File.Exists(file) && JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(file)).TryGetValue(key, out var v) ? v.ToString() : null;
    }

    /// <summary>The flow ran without an exception.</summary>
    protected static void Clean() => Assert.DoesNotContain(Host.LogLines, l => l.StartsWith("[Exception]"));
}
