/*
 * Shows a regenerating count of Acrobatics attempts capped at CapOfAcrobatics, and lists the
 * stages of the free-style world as WorldDisplayAcrobatic entries. Each Update writes the count
 * and then calls CheckHearts. On the first frame after enabling or resuming while below the cap,
 * CheckPassedTime credits the time since DateOfExitAcrobatics. After that, TimeCount subtracts
 * each frame's delta from RestLifeTimerAcrobatics, the seconds left until the next attempt.
 * DateOfExitAcrobatics is stamped on disable, pause, quit, destroy and spend, so each catch-up
 * measures from the last stamp. The play button's persistent listeners 0 to 3 are switched on or
 * off to match the attempt and energy state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
public class AcrobaticStageSelectionScreen : Panel
{
    /// <summary>
    /// Set to this instance in Start; a later started instance replaces it.
    /// </summary>
    public static AcrobaticStageSelectionScreen me;
    #region FIELDS
    #region HEADER_SCRIPTABLES
    [Header ("SCRIPTABLES")]
    [SerializeField] ScriptableLocal scriptableLocal;
    [SerializeField] ScriptableUser scriptableUser;
    [SerializeField] GameMode gameMode;
    #endregion HEADER_SCRIPTABLES

    [SerializeField] Transform worldDisplayHolder;
    [SerializeField] WorldDisplayAcrobatic worldDisplayPrefab;

    [SerializeField] TextMeshProUGUI energyTimer;
    [SerializeField] Button buttonPlay;

    private bool startTimer;
    
    #endregion FIELDS

    #region UNITY_CALLS
    /// <summary>
    /// SetUpAcrobatics reads the stages of the first world in scriptableLocal.Worlds whose
    /// worldName equals this value.
    /// </summary>
    [SerializeField] string freeStyleId = "Free Style";
    void Start()
    {
        me = this;
        scriptableLocal.GameMode = GameMode.ACROBATIC;
        SetUpAcrobatics();
    }
    void OnEnable () {
        // Clearing the flag makes the first Update after each enable run the CheckPassedTime
        // catch-up again, provided attempts are below the cap.
        startTimer = false;
    }

    /// <summary>
    /// Frame ticks have counted the time up to now, so the catch-up on the next enable starts here.
    /// </summary>
    void OnDisable () {
        scriptableLocal.DateOfExitAcrobatics = System.DateTime.Now.ToString();
    }

    /// <summary>
    /// Stamps the exit time as OnDisable does, and also saves the user data.
    /// </summary>
    void OnDestroy() {
        scriptableLocal.DateOfExitAcrobatics = System.DateTime.Now.ToString();
        scriptableUser.Save();
    }

    void Update()
    {
        ShowAcrobatics();
        // Runs after ShowAcrobatics, and while the object is active each of its branches
        // overwrites the count text written there.
        CheckHearts();
    }
    #endregion UNITY_CALLS

    #region METHODS
    void ShowAcrobatics()
    {
        energyTimer.text = scriptableUser.Currencies.Acrobatics.ToString();
    }

    /// <summary>
    /// This method checks the waiting time for the hearts to return.
    /// </summary>
    private void CheckHearts()
    {
        // The catch-up runs once per enable or resume because it needs the flag clear and attempts
        // below the cap. CheckPassedTime returns false when it refilled straight to the cap, which
        // leaves the flag clear.
        if (!startTimer&&
            System.DateTime.Now.Subtract(System.DateTime.Now).Days == 0&&
            scriptableUser.Currencies.Acrobatics < scriptableLocal.CapOfAcrobatics&&
            CheckPassedTime())
        {
            startTimer = true;
        }
        // From then on each frame's elapsed seconds move the countdown.
        if (startTimer) TimeCount(Time.deltaTime);
        if (gameObject.activeSelf)
        {
            if (scriptableUser.Currencies.Acrobatics < scriptableLocal.CapOfAcrobatics)
            {
                // The format follows the configured hours setting, not the size of the remaining
                // time. For example, 5000 seconds left gives hours 1, minutes (5000 − 3600) / 60 =
                // 23 and seconds 1400 − 1380 = 20, shown as 01:23:20.
                if (scriptableLocal.TotalTimeForRestAcrobaticsHours > 0)
                {
                    int hours = Mathf.FloorToInt(scriptableLocal.RestLifeTimerAcrobatics / 3600);
                    int minutes = Mathf.FloorToInt((scriptableLocal.RestLifeTimerAcrobatics - hours * 3600) / 60);
                    int seconds = Mathf.FloorToInt(scriptableLocal.RestLifeTimerAcrobatics - hours * 3600 - minutes * 60);
                    energyTimer.enabled = true;

                    energyTimer.text = String.Format("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);
                }
                else
                {
                    // Minutes are not capped at 59 here: 125 seconds shows as 02:05, and 3725
                    // seconds as 62:05.
                    int minutes = Mathf.FloorToInt(scriptableLocal.RestLifeTimerAcrobatics / 60);
                    int seconds = Mathf.FloorToInt(scriptableLocal.RestLifeTimerAcrobatics - minutes * 60);
                    energyTimer.enabled = true;

                    energyTimer.text = String.Format("{0:00}:{1:00}", minutes, seconds);
                }
                // Below the cap only persistent listener 1 is invoked, at runtime only.
                buttonPlay.onClick.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
                buttonPlay.onClick.SetPersistentListenerState(1, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
                buttonPlay.onClick.SetPersistentListenerState(2, UnityEngine.Events.UnityEventCallState.Off);
                buttonPlay.onClick.SetPersistentListenerState(3, UnityEngine.Events.UnityEventCallState.Off);
            }
            else
            {
                // At the cap, play needs at least 2 energies, the amount SpendAcrobatics deducts;
                // with fewer, only listener 3 is active.
                if(scriptableUser.Currencies.Energies < 2)
                {
                    energyTimer.text = CheckLenguage() == SystemLanguage.Spanish ? "NO TIENES GASOLINA" : "NOT ENOUGHT GASOLINE";
                    buttonPlay.onClick.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
                    buttonPlay.onClick.SetPersistentListenerState(1, UnityEngine.Events.UnityEventCallState.Off);
                    buttonPlay.onClick.SetPersistentListenerState(2, UnityEngine.Events.UnityEventCallState.Off);
                    buttonPlay.onClick.SetPersistentListenerState(3, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
                    // Returning keeps the warning text instead of the later Full label.
                    return;
                }
                // With enough energy, listeners 0 and 2 are active.
                buttonPlay.onClick.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
                buttonPlay.onClick.SetPersistentListenerState(1, UnityEngine.Events.UnityEventCallState.Off);
                buttonPlay.onClick.SetPersistentListenerState(2, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
                buttonPlay.onClick.SetPersistentListenerState(3, UnityEngine.Events.UnityEventCallState.Off);
                energyTimer.text = "Full";
            }
        }
    }

    /// <summary>
    /// Any active language other than Spanish or English falls back to English with a log message.
    /// </summary>
    private SystemLanguage CheckLenguage()
    {
        switch (AldaRix.LanguageManager.ActiveLanguage)
        {
            case SystemLanguage.Spanish:
                return SystemLanguage.Spanish;
            case SystemLanguage.English:
                return SystemLanguage.English;
            default:
                Debug.Log("Nothing Lenguage");
                return SystemLanguage.English;
        }
    }
    /// <summary>
    /// Takes 2 energies and every attempt, and zeroes the countdown so the next TimeCount restarts
    /// it at a full interval through ResetTimer. Stamping the exit time makes the next catch-up
    /// measure from this moment, and dropping below the cap lets CheckHearts start one on the next
    /// frame if the flag is clear.
    /// </summary>
    public void SpendAcrobatics()
    {
        scriptableUser.Currencies.Energies -= 2;
        scriptableUser.Currencies.Acrobatics = 0;
        scriptableLocal.RestLifeTimerAcrobatics = 0;
        scriptableLocal.DateOfExitAcrobatics = System.DateTime.Now.ToString();
        scriptableUser.Save();
    }
    private bool CheckPassedTime()
    {
        // A missing stamp, or one equal to the default DateTime text, is replaced by now, so the
        // elapsed time comes out near zero.
        if (string.IsNullOrEmpty(scriptableLocal.DateOfExitAcrobatics) ||
            scriptableLocal.DateOfExitAcrobatics == new DateTime().ToString())
            scriptableLocal.DateOfExitAcrobatics = System.DateTime.Now.ToString();

        // The stamp is written and read with the current culture's default DateTime format.
        DateTime dateOfExit = System.DateTime.Parse(scriptableLocal.DateOfExitAcrobatics);
        // The refill threshold is one full interval per missing attempt, without counting progress
        // already in RestLifeTimerAcrobatics. With TotalTimeForRestLife 600, cap 5 and 3 attempts,
        // being away more than 1200 seconds refills to 5 at once.
        if (System.DateTime.Now.Subtract(dateOfExit).TotalSeconds > scriptableLocal.TotalTimeForRestLife * (scriptableLocal.CapOfAcrobatics - scriptableUser.Currencies.Acrobatics))
        {
            scriptableUser.Currencies.Acrobatics = scriptableLocal.CapOfAcrobatics;
            scriptableUser.Save();
            scriptableLocal.RestLifeTimerAcrobatics = 0;
            scriptableLocal.DateOfExitAcrobatics = System.DateTime.Now.ToString();
            // False leaves startTimer clear; at the cap the catch-up condition stays false until
            // attempts drop again.
            return false;
        }
        // Otherwise the whole elapsed time is fed as one tick; TimeCount grants an attempt for each
        // interval it covers.
        TimeCount((float)System.DateTime.Now.Subtract(dateOfExit).TotalSeconds);
        return true;
    }
    /// <summary>
    /// Counts the timer down by tick and converts it into attempts. Example with
    /// TotalTimeForRestLife 600 and the timer at 0: ResetTimer sets 600, and a 1300-second tick
    /// leaves −700. The loop grants one attempt and adds 599 (−101), then grants a second and adds
    /// 599 (498), stopping early if the cap is reached.
    /// </summary>
    private void TimeCount(float tick)
    {
        if (scriptableLocal.RestLifeTimerAcrobatics <= 0) ResetTimer();
        scriptableLocal.RestLifeTimerAcrobatics -= tick;
        // The threshold is 1 second, not 0, so an attempt is granted when a second or less
        // remains; the time past it counts toward the next attempt.
        while (scriptableLocal.RestLifeTimerAcrobatics <= 1 && scriptableUser.Currencies.Acrobatics < scriptableLocal.CapOfAcrobatics)
        {
            scriptableUser.Currencies.Acrobatics = scriptableUser.Currencies.Acrobatics + 1;
            scriptableUser.Save();
            scriptableLocal.RestLifeTimerAcrobatics += scriptableLocal.TotalTimeForRestLife - 1;
        }
    }
    private void ResetTimer()
    {
        scriptableLocal.RestLifeTimerAcrobatics = scriptableLocal.TotalTimeForRestLife;
    }

    /// <summary>
    /// Pausing stamps the exit time; resuming clears the flag so the next Update credits the time
    /// spent away, measured from that stamp.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            scriptableLocal.DateOfExitAcrobatics = System.DateTime.Now.ToString();
        }
        else
        {
            startTimer = false;
        }
    }

    void OnApplicationQuit()
    {
        scriptableLocal.DateOfExitAcrobatics = System.DateTime.Now.ToString();
    }
    /// <summary>
    /// Builds one display per stage of the free-style world under worldDisplayHolder, and makes
    /// that world and its first stage the user's selection. Locked stages show 0 stars; an unlocked
    /// stage with best score 12 shows 12 / 5 = 2 stars by integer division.
    /// </summary>
    void SetUpAcrobatics()
    {
        WorldStages freeStyleWorld = scriptableLocal.Worlds.FirstOrDefault(w => w.worldName == freeStyleId);
        bool first = true;
        scriptableUser.WorldData.SelectedWorld = freeStyleWorld.worldName;
        foreach (var stage in freeStyleWorld.stages)
        {
            WorldDisplayAcrobatic worldDisplay = Instantiate(worldDisplayPrefab, worldDisplayHolder);
            int stars = 0;
            if (stage._unlocked)
            {
                stars += stage._bestStarsScore;
            }
            // Every 5 points of the stage's best score light one star.
            stars = stars / 5;
            worldDisplay.Title = stage._name;
            worldDisplay.SetUp(false, true , stars, stage._preview, stage._name);
            // Only the first stage in list order becomes SelectedStage.
            if (first) scriptableUser.WorldData.SelectedStage = stage._name;
            first = false;
        }
    }
    #endregion METHODS
}
