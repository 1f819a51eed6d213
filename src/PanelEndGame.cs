/*
 * Settles the end of a run. On Start it pays the current game mode's rewards into the user's
 * currencies, saves them, and hides the buttons and texts that the mode does not use. In
 * tournament mode it also moves the user's selected stage, or world, forward so the Next button
 * leads on, and it fires OnCompleteAllLevels after the last world. OnEnable shows the score from
 * the TextScore singleton. Every frame, Update refreshes the tournament time and switches Next
 * between its normal listeners and a fallback listener, depending on how many energies remain.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Newtonsoft.Json;
using PriledexStore;

public class PanelEndGame : Panel
{

    [SerializeField] private ScriptableLocal scriptableLocal;
    [SerializeField] private ScriptableUser scriptableUser;

    [SerializeField] private TextMeshProUGUI textTime;
    [SerializeField] private TextMeshProUGUI textScore;

    [SerializeField] private Button buttonNext;
    [SerializeField] private Button buttonRetry;


    [SerializeField] private GameObject textTimer;
    [SerializeField] private GameObject textTimes;

    [SerializeField] public UnityEvent OnCompleteAllLevels;


    private float time;


   

    void Start()
    {
        CheckGameMode();
        
    }

    private void CheckGameMode() {

        // Rewards are paid once, at Start. Acrobatic hides both buttons, race keeps only Retry,
        // and tournament keeps Next only if CheckNext finds somewhere to go.
        switch (scriptableLocal.GameMode) {
            case GameMode.ACROBATIC:
                CheckAcrobaticScore();
                buttonRetry.gameObject.SetActive(false);
                buttonNext.gameObject.SetActive(false);
                textTimer.gameObject.SetActive(false);
                textTimes.gameObject.SetActive(false);
                break;
            case GameMode.RACE:
                CheckRaceScore();
                textTimer.gameObject.SetActive(false);
                textTimes.gameObject.SetActive(false);
                buttonNext.gameObject.SetActive(false);
                break;
            case GameMode.TOURNAMENT:
                buttonRetry.gameObject.SetActive(false);
                CheckTournamentScore();
                CheckNext();
                break;
        }
    }

    private void OnEnable() {
        ShowScore();
    }

    void Update()
    {
        ShowTime();
        CheckFuels();
    }

    /// <summary>
    /// This relies on Next having at least five persistent listeners set in the inspector. With
    /// zero or fewer energies only listener 4 runs; otherwise listeners 0 to 3 run and listener 4
    /// is off. Running every frame keeps this in step after SpendEnergies lowers the count.
    /// </summary>
    private void CheckFuels() {
        if (scriptableUser.Currencies.Energies <= 0)
        {
            buttonNext.onClick.SetPersistentListenerState(0, UnityEventCallState.Off);
            buttonNext.onClick.SetPersistentListenerState(1, UnityEventCallState.Off);
            buttonNext.onClick.SetPersistentListenerState(2, UnityEventCallState.Off);
            buttonNext.onClick.SetPersistentListenerState(3, UnityEventCallState.Off);
            buttonNext.onClick.SetPersistentListenerState(4, UnityEventCallState.RuntimeOnly);
        }
        else
        {
            buttonNext.onClick.SetPersistentListenerState(0, UnityEventCallState.RuntimeOnly);
            buttonNext.onClick.SetPersistentListenerState(1, UnityEventCallState.RuntimeOnly);
            buttonNext.onClick.SetPersistentListenerState(2, UnityEventCallState.RuntimeOnly);
            buttonNext.onClick.SetPersistentListenerState(3, UnityEventCallState.RuntimeOnly);
            buttonNext.onClick.SetPersistentListenerState(4, UnityEventCallState.Off);
        }
    }

    /// <summary>
    /// Takes one energy and saves at once.
    /// </summary>
    public void SpendEnergies() {
        scriptableUser.Currencies.Energies -= 1;
        scriptableUser.Save();
    }


    /// <summary>
    /// Other modes leave the time text untouched.
    /// </summary>
    private void ShowTime() {

        if(scriptableLocal.GameMode == GameMode.TOURNAMENT) {
            time = TextTimer.Instance.CurrentTime;
            textTime.text = TimeHelper.FloatToTime(time, "#0:00:00");
        }
    }

    private void ShowScore() {
        textScore.text = TextScore.Instance.Score.ToString();
    }


    private void CheckNext() {

        WorldStages currentWorld = scriptableLocal.Worlds.FirstOrDefault(w => w.worldName == scriptableUser.WorldData.SelectedWorld);
        // If the selected stage is not found, IndexOf gives -1, so index+1 picks the first stage.
        // Example: with stages A, B, C and B selected, index is 1 and next is C. With C selected,
        // position 3 is past the end, so next is null.
        int index = currentWorld.stages.IndexOf(currentWorld.stages.FirstOrDefault(s => s._name == scriptableUser.WorldData.SelectedStage));
        MXA_Stage next = currentWorld.stages.ElementAtOrDefault(index+1);

        if (next != null)
        {
            // The user's selection is advanced now, before Next is pressed.
            scriptableUser.WorldData.SelectedStage = next._name; ;
            buttonNext.gameObject.SetActive(true);
        }
        else {
            
            buttonNext.gameObject.SetActive(false);
            // Last stage of the world: select the first stage of the following world and pay the
            // world-completion bonus.
            int worldIndex = scriptableLocal.Worlds.IndexOf(currentWorld);
            WorldStages nextWorld = scriptableLocal.Worlds.ElementAtOrDefault(worldIndex + 1);
            if (nextWorld != null)
            {
                scriptableUser.WorldData.SelectedWorld = nextWorld.worldName;
                scriptableUser.WorldData.SelectedStage = nextWorld.stages.ElementAtOrDefault(0)._name;

                buttonNext.gameObject.SetActive(true);
                CheckScoreForCompleteWorld();
            }
            else
            {
                // No world follows, so Next stays hidden and the all-levels listeners run.
                OnCompleteAllLevels.Invoke();
            }
        }
    }


    /// <summary>
    /// Acrobatic pays a fixed gold win plus the score as coins.
    /// </summary>
    private void CheckAcrobaticScore() {
        scriptableUser.Currencies.Golds += scriptableLocal.AcrobaticsLingotesWin;
        scriptableUser.Currencies.Coins += TextScore.Instance.Score;
        scriptableUser.Save();
    }

    private void CheckTournamentScore()
    {
        scriptableUser.Currencies.Golds += scriptableLocal.TournamentLingotesWin;
        scriptableUser.Currencies.Coins += scriptableLocal.TournamenCoinWin + TextScore.Instance.Score;
        scriptableUser.Save();
    }

    /// <summary>
    /// Race pays half the tournament gold and coin wins, plus the score as coins.
    /// </summary>
    private void CheckRaceScore()
    {
        scriptableUser.Currencies.Golds += scriptableLocal.TournamentLingotesWin / 2;
        scriptableUser.Currencies.Coins += scriptableLocal.TournamenCoinWin / 2 + TextScore.Instance.Score;
        scriptableUser.Save();
    }

    private void CheckScoreForCompleteWorld() {
        scriptableUser.Currencies.Golds += scriptableLocal.TournamentLingotesCompleteWorld;
        scriptableUser.Currencies.Coins += scriptableLocal.TournamenCoinCompleteWorld;
        scriptableUser.Save();
    }


}
