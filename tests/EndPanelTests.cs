/*
 * Drives the Gameplay scene through typed commands to the end of a run, then checks the end panel,
 * the pause panel and what each mode pays. Finish sets the mode, loads Gameplay, finishes a run
 * and returns the wallet, so the payout tests compare one total with the next. Shown reads
 * visibility from a private field of the end panel.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class EndPanelTests : GameTest
{
    /// <summary>
    /// The field may hold a GameObject or a component, and activeSelf ignores parents, so only the
    /// object's own flag is read.
    /// </summary>
    static bool Shown(string field) => Get(Find<PanelEndGame>(), field) is GameObject go ? go.activeSelf : ((Component)Get(Find<PanelEndGame>(), field)).gameObject.activeSelf;

    static (int golds, int coins) Finish(GameMode mode)
    {
        Local.GameMode = mode;
        Host.LoadScene("Gameplay");
        Run("touch Helmet1", "touch Finish");
        return (User.Currencies.Golds, User.Currencies.Coins);
    }

    [Fact]
    public void EndPanelShowsScoreAndTime_NextSpendsEnergyToNextStage_WithoutEnergyToMenu()
    {
        ToGameplay();
        var lines = Run("touch Helmet1", "wait 1", "touch Finish");
        Assert.Contains("EndScore: 50\n", lines);
        Assert.Matches(@"\nTime: 0:01:\d\d\n", lines);
        Assert.Contains(Regex.Match(lines, @"\nTime: .+\n").Value, Run("wait 1")); // the clock holds after the finish
        Assert.Equal((false, true), (Shown("buttonRetry"), Shown("buttonNext")));
        Assert.Equal("Desert 2", User.WorldData.SelectedStage);
        Run("click Next", "wait 1.5");
        // Energy starts full at 10, so one Next costs 1, and the profile on disk already shows it.
        Assert.Equal(9, User.Currencies.Energies);
        Assert.Contains("\"energies\":9", OnDisk("DATA"));
        Assert.Equal("Desert 2", ((MXA_Stage)Get(Find<MXA_GamePlaySetUp>(), "stageConfig"))._name);
        User.Currencies.Energies = 0;
        // With no energy, Next returns to the menu instead of loading the next stage, and energy
        // stays at 0.
        Run("touch Finish", "click Next", "wait 1.5");
        Assert.Equal(("Menu", 0), (SceneManager.GetActiveScene().name, User.Currencies.Energies));
        Clean();
    }

    [Fact]
    public void PauseTogglesTime_GiveUpShowsGameOver_RestartResetsRun()
    {
        var bike = ToGameplay();
        Run("touch Helmet1", "click Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("GameOverScore: 50\n", Run("click GiveUp"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(Find<PanelGameOver>().transform.Find("Retry").gameObject.activeSelf); // tournament
        Assert.Null(Find<PanelPause>());
        bike.body.transform.position = new Vector3(50, 9, 0);
        Run("click Restart");
        // Restart zeroes the score and moves the bike back to its start even after it was placed
        // at (50, 9, 0).
        Assert.Equal((0, new Vector3(0, 5, 0)), (TextScore.Instance.Score, bike.body.transform.position));
        Assert.InRange(TextTimer.Instance.CurrentTime, 0, 0.05f);
        Clean();
    }

    [Fact]
    public void EndGame_PaysPerMode_AcrobaticRaceTournament()
    {
        StartGame();
        // From the default 20 golds and 3000 coins, acrobatic mode adds 100 golds and 50 coins,
        // the run's score of 50.
        Assert.Equal((120, 3050), Finish(GameMode.ACROBATIC)); // freestyle golds, the score as coins
        Assert.Equal((false, false, false), (Shown("buttonRetry"), Shown("buttonNext"), Shown("textTimer")));
        // From 120 and 3050 this adds 1 gold and 175 coins, that is 125 plus the score of 50.
        Assert.Equal((121, 3225), Finish(GameMode.RACE)); // half the tournament reward, plus the score
        Assert.Equal((true, false, false), (Shown("buttonRetry"), Shown("buttonNext"), Shown("textTimer")));
        // Tournament adds 2 golds and 300 coins, that is 250 plus the score.
        Assert.Equal((123, 3525), Finish(GameMode.TOURNAMENT));
        Assert.Equal((false, true, true), (Shown("buttonRetry"), Shown("buttonNext"), Shown("textTimer")));
        Assert.Contains("\"coins\":3525", OnDisk("DATA"));
        Clean();
    }

    [Fact]
    public void EndGame_LastStageOfWorldGivesBonusAndNextWorld_LastOfLastWorldCompletesAll_ResetGame()
    {
        StartGame();
        User.WorldData.SelectedStage = "Desert 2";
        Assert.Equal((122, 4300), Finish(GameMode.TOURNAMENT)); // 2 + 100 golds, 250 + 50 + 1000 coins
        // Finishing a world's last stage also moves the selection to the next world's first stage.
        Assert.Equal(("Forest", "Forest 1"), (User.WorldData.SelectedWorld, User.WorldData.SelectedStage));
        Assert.True(Shown("buttonNext"));
        User.WorldData.SelectedWorld = "Free Style";
        User.WorldData.SelectedStage = "Free Style 3";
        // On the last stage of the last world, only the plain 2 golds and 300 coins are added, and
        // the game-complete panel opens instead of Next.
        Assert.Equal((124, 4600), Finish(GameMode.TOURNAMENT));
        Assert.Contains("| PanelGameComplete\n", Report());
        Assert.False(Shown("buttonNext"));
        Run("click ResetGame", "wait 1.5");
        // ResetGame restores the default wallet and deletes the saved profile.
        Assert.Equal(("Menu", 20, 3000), (SceneManager.GetActiveScene().name, User.Currencies.Golds, User.Currencies.Coins));
        Assert.Null(OnDisk("DATA"));
        Clean();
    }
}
