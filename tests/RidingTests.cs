/*
 * Drives the gameplay scene through scripted commands and checks the bike's build, its controls,
 * scoring, crashes, checkpoints, the camera and the tournament unlocks that follow a finish. Each
 * test reaches gameplay, feeds commands to Run, and reads state off the bike and the singletons or
 * off the log text Run returns. Each test ends with Clean. Ads are counted by matching exact log
 * lines with Count, and saved progress is checked in the DATA string from OnDisk.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RidingTests : GameTest
{
    /// <summary>
    /// Counts exact matches only, so a line with extra text around the ad message is not counted.
    /// </summary>
    static int Count(string log) => Host.LogLines.Count(l => l == log);

    [Fact]
    public void GameplayBuildsSelectedStageBikeRider_TagsGround_TournamentFinishUnlocksAndShowsAd()
    {
        StartGame();
        // The selections are made after StartGame and before ToGameplay, so the bike and rider
        // built on entering gameplay use them.
        User.CustomizeData.SelectedBike = "Viper 450";
        User.CustomizeData.SelectedRider = "Maria Cruz";
        var bike = ToGameplay();
        var stage = Find<MXA_GeneratedStage>();
        Assert.Equal(new Vector3(0, 6, 0), bike.transform.position); // 5 above the start
        Assert.Same(stage.startHolder.transform, bike.lastCheckPoint);
        Assert.Equal("Sky Desert", RenderSettings.skybox.name);
        var frame = bike.transform.Find("Frame");
        Assert.Equal(("Frame Mesh", "Viper 450 Paint"), (frame.GetComponent<MeshFilter>().sharedMesh.name, frame.GetComponent<MeshRenderer>().sharedMaterial.name));
        Assert.Equal("Maria Cruz Suit", bike.rider.sharedMaterial.name);
        var ground = All<Transform>().Where(t => t.CompareTag("Ground")).Select(t => t.name);
        // Sorting ordinally makes the check independent of object order; 'Jump1' comes before
        // 'jump 2' because uppercase letters sort before lowercase ones.
        Assert.Equal(new[] { "Create Mesh (Road)_8_Mesh000", "Jump1", "jump 2" }, ground.OrderBy(n => n, System.StringComparer.Ordinal));
        Run("touch Finish");
        // Finishing the first tournament stage adds the next stage to the saved list.
        Assert.Contains("\"stages\":[\"Desert 1\",\"Desert 2\"]", OnDisk("DATA"));
        // One interstitial is logged over the whole test, after the finish.
        Assert.Equal(1, Count("[Log] [Ads] interstitial shown"));
        Clean();
    }

    [Fact]
    public void InputDrivesAndLeans_FlipsScore_CrashRespawnsAtCheckpoint_RResets_ThirdCrashShowsAd()
    {
        var bike = ToGameplay();
        // Throttle is held for 0.2 s, and the rear wheel's z spin is negative for forward drive;
        // the engine sound's pitch rises above 1.
        Run("axis Vertical 1", "wait 0.2");
        Assert.True(bike.rearWheel.angularVelocity.z < 0); // driven forward
        Assert.True(bike.body.GetComponent<AudioSource>().pitch > 1);
        // Leaning back in the air gives a backflip and leaning forward a frontflip; together the
        // two leave the score at 100.
        Assert.Contains("TrickName: BACKFLIP\n", Run("axis Vertical 0", "axis Horizontal -1", "wait 1.2"));
        Assert.Contains("TrickName: FRONTFLIP\n", Run("axis Horizontal 1", "wait 2"));
        Assert.Equal(100, TextScore.Instance.Score);
        Run("axis Horizontal 0");
        // Each of the six crashes starts from the same raised spot, so a respawn shows as a clear
        // jump in position.
        for (int crash = 1; crash <= 6; crash++)
        {
            bike.body.transform.position = new Vector3(20, 9, 0);
            Run("contact BodyTrigger on", "wait 2.9");
            // After 2.9 s the bike is still dead in place, and after another 0.2 s it has
            // respawned, so the reset comes between 2.9 and 3.1 s after the crash.
            Assert.Equal((true, 9f), (bike.animator.GetBool("Dead2"), bike.body.transform.position.y)); // down until deadresetTime
            Run("wait 0.2");
            Assert.Equal(new Vector3(0, 5, 0), bike.body.transform.position); // 4 above the last checkpoint
        }
        // Six crashes at one ad per third crash give 6 / 3 = 2.
        Assert.Equal(2, Count("[Log] [Ads] interstitial shown")); // one a third crash
        bike.body.transform.position = new Vector3(30, 9, 0);
        // R sends the body to the last checkpoint at once, to the same spot a respawn uses,
        // without a crash timer.
        Run("key R");
        Assert.Equal(new Vector3(0, 5, 0), bike.body.transform.position);
        Clean();
    }

    [Fact]
    public void CheckpointSetsRespawnAndResetsTimer_HelmetScoresOnce_FinishWinsAndHoldsStill()
    {
        var bike = ToGameplay();
        // Touching a checkpoint makes it the respawn point.
        Run("touch CheckPoint1");
        Assert.Equal("CheckPoint1", bike.lastCheckPoint.name);
        // The small upper bound allows for the frame in which the touch ran.
        Assert.InRange(TextTimer.Instance.CurrentTime, 0, 0.05f); // tournament
        Run("touch Helmet1");
        // One helmet gives 50 points and 200 trick meter.
        Assert.Equal((50, 200), (TextScore.Instance.Score, SliderTrick.Instance.CurrentTrick));
        // A picked helmet is gone, so a second touch finds no object and scores nothing.
        Assert.Contains("no object Helmet1\n", Run("touch Helmet1"));
        Assert.Contains("| PanelEndGame\n", Run("touch Finish"));
        // Velocity set after the win is cleared on the next step even under throttle.
        bike.body.velocity = new Vector3(5, 5, 0);
        Run("axis Vertical 1", "wait 0.1");
        Assert.Equal(Vector3.zero, bike.body.velocity);
        Assert.True(bike.animator.GetBool("Win"));
        Clean();
    }

    [Fact]
    public void CameraFollowsBody_CrashEffectStopsItself()
    {
        var bike = ToGameplay();
        var camera = Camera.main.GetComponent<SmoothFollow>();
        Assert.Same(bike.body.transform, camera.target);
        Run("wait 0.1");
        // After a tenth of a second of following, the camera sits 2 up and 12 back from the body.
        Assert.Equal(bike.body.transform.position + new Vector3(0, 2, -12), camera.transform.position);
        Run("contact BodyTrigger on");
        // A body crash turns on and plays the grow effect, which stops by itself within 2.6 s.
        Assert.True(bike.grow.gameObject.activeSelf && bike.grow.isPlaying);
        Run("wait 2.6");
        Assert.False(bike.grow.isPlaying);
        Clean();
    }

    [Fact]
    public void Trick_PaysOnIdleLanding_LandingMidTrickCrashes_NeedsMeterAndAir()
    {
        var bike = ToGameplay();
        Assert.DoesNotContain("TrickName: NAC-NAC\n", Run("key Y")); // no meter
        Run("touch Helmet1", "contact RearWheel on", "key Y");
        Assert.Equal(200, SliderTrick.Instance.CurrentTrick); // not on the ground
        // A real Collision with a Ground-tagged object goes straight to the wheel, so it counts as
        // on the road apart from the scripted contact.
        var road = Host.Objects.First(go => go.CompareTag("Ground")).transform;
        bike.rearWheel.SendMessage("OnCollisionEnter", new Collision(road));
        Run("contact RearWheel off", "key Y");
        Assert.Equal(200, SliderTrick.Instance.CurrentTrick); // still on the road
        bike.rearWheel.SendMessage("OnCollisionExit", new Collision(road));
        // Restored to 0.02 right after, so later waits use the usual step.
        Time.fixedDeltaTime = 0.1f; // the key's frame has no physics step
        Run("key Y");
        Time.fixedDeltaTime = 0.02f;
        Assert.Equal(0, SliderTrick.Instance.CurrentTrick);
        Assert.Equal(50, TextScore.Instance.Score); // paid only on landing
        // A trick held 1.1 s pays +500 on landing: 50 + 500 = 550.
        Assert.Contains("ScorePopup: +500\n", Run("wait 1.1", "contact RearWheel on"));
        Assert.Equal(550, TextScore.Instance.Score);
        // A second helmet brings the score to 550 + 50 = 600 and refills the meter. Touching down
        // on the front wheel mid-trick then crashes.
        Run("contact RearWheel off", "touch Helmet2", "key Y", "contact FrontWheel on");
        Assert.True(bike.animator.GetBool("Dead") && bike.explosion.gameObject.activeSelf);
        Assert.Equal(600, TextScore.Instance.Score); // the trick's points are lost
        bike.body.transform.position = new Vector3(20, 9, 0);
        // 3.1 s is past the reset delay, which the six-crash test bounds between 2.9 and 3.1 s.
        Run("wait 3.1");
        Assert.Equal(new Vector3(0, 5, 0), bike.body.transform.position); // respawned
        Clean();
    }

    [Fact]
    public void TournamentCompleteLevel_UnlocksNextStageOnce_ThenNextWorld_OnlyInTournament()
    {
        StartGame();
        // Two tournament finishes on Desert 1 and a race finish on Desert 2: the repeat and the
        // race add no stage, leaving exactly two.
        foreach (var (mode, stage) in new[] { (GameMode.TOURNAMENT, "Desert 1"), (GameMode.TOURNAMENT, "Desert 1"), (GameMode.RACE, "Desert 2") })
        {
            User.WorldData.SelectedStage = stage;
            Local.GameMode = mode;
            Host.LoadScene("Gameplay");
            Run("touch Finish");
        }
        Assert.Equal(new[] { "Desert 1", "Desert 2" }, User.WorldData.Myworlds.Single().Stages);
        User.WorldData.SelectedWorld = "Desert";
        User.WorldData.SelectedStage = "Desert 2";
        Local.GameMode = GameMode.TOURNAMENT;
        Host.LoadScene("Gameplay");
        // A tournament finish on Desert 2 adds the Forest world with only its first stage.
        Run("touch Finish");
        Assert.Contains("{\"worldId\":\"Forest\",\"stages\":[\"Forest 1\"]}", OnDisk("DATA"));
        Clean();
    }
}
