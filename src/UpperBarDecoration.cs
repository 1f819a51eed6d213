/*
 * Top bar that shows gold, coins and an energy gauge, and regains energy over time, including for
 * time the app was away. Timer state lives in scriptableLocal: RestLifeTimer, DateOfExit, the
 * energy cap and the parts of the period. Counts live in scriptableUser.Currencies. DateOfExit is
 * stamped on pause, quit and disable. When startTimer is false, CheckHearts first credits the time
 * away through CheckPassedTime, then ticks TimeCount each frame and formats the countdown. It
 * reports itself visible on every screen.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

public class UpperBarDecoration : BaseDecoration
{
    [SerializeField]
    private ScriptableUser scriptableUser;

    [SerializeField]
    private ScriptableLocal scriptableLocal;

    [SerializeField]
    private Image gasolineDisplayFill;

    [SerializeField]
    private TextMeshProUGUI hardCurrencyText;

    [SerializeField]
    private TextMeshProUGUI softCurrencyText;

    [SerializeField]
    private TextMeshProUGUI energyTimer;

    [SerializeField]
    private GameObject energyClock;

    private static float TimeLeft;

    /// <summary>
    /// False after enable or resume, which makes CheckHearts credit the time away again before the
    /// per-frame ticking resumes.
    /// </summary>
    private bool startTimer;
    /// <summary>
    /// Seconds per energy. It is 300 until Start reads the configured period.
    /// </summary>
    private float TotalTimeForRestLife = 300f;
    DateTime templateTime;

    private void Start()
    {
        InitTime();
    }

    private void OnEnable()
    {
        startTimer = false;
    }

    private void OnDisable()
    {
        scriptableLocal.DateOfExit = DateTime.Now.ToString();
        scriptableUser.Save();
    }

    private void Update()
    {
        CheckHearts();
        ShowEnergies();
    }

    private void CheckData()
    {
        hardCurrencyText.text = scriptableUser.Currencies.Golds.ToString();
        softCurrencyText.text = scriptableUser.Currencies.Coins.ToString();
        // Each energy adds 0.1, so ten energies fill the gauge.
        gasolineDisplayFill.fillAmount = 0.1f * scriptableUser.Currencies.Energies;
    }

    private void InitTime()
    {
        // For example, 0 h, 5 min and 0 s give 0 + 300 + 0 = 300 s.
        TotalTimeForRestLife = (scriptableLocal.TotalTimeForRestLifeHours * 60 * 60) + (scriptableLocal.TotalTimeForRestLifeMin * 60) + scriptableLocal.TotalTimeForRestLifeSec;
    }

    private void ShowEnergies()
    {
        gasolineDisplayFill.fillAmount = 0.1f * scriptableUser.Currencies.Energies;
    }

    private void CheckHearts()
    {
        if (!startTimer && System.DateTime.Now.Subtract(System.DateTime.Now).Days == 0)
        {
            // Thanks to &&, CheckPassedTime runs only below the cap. A false result means it has
            // already refilled energy.
            if (scriptableUser.Currencies.Energies < scriptableLocal.CapOfEnergies && CheckPassedTime())
            {
                startTimer = true;
            }
            else
            {
                // Full energy owes no time, so the exit time follows now until energy is spent.
                scriptableLocal.DateOfExit = DateTime.Now.ToString();
            }
        }
        // Once started, the timer loses each frame's deltaTime.
        if (startTimer) TimeCount(Time.deltaTime);

        if (gameObject.activeSelf)
        {
            if (scriptableUser.Currencies.Energies < scriptableLocal.CapOfEnergies)
            {
                // The hour form is chosen by whether the configured period has hours, not by how
                // much time remains.
                if (scriptableLocal.TotalTimeForRestLifeHours > 0)
                {
                    // For 3725.4 s: hr = 1, min = floor(125.4 / 60) = 2, sec = floor(5.4) = 5,
                    // giving "01:02:05".
                    int hr = Mathf.FloorToInt(scriptableLocal.RestLifeTimer / (60 * 60));
                    int min = Mathf.FloorToInt((scriptableLocal.RestLifeTimer - (hr * 60 * 60)) / 60f);
                    int sec = Mathf.FloorToInt((scriptableLocal.RestLifeTimer - (hr * 60 * 60) - (min * 60)));

                    energyTimer.enabled = true;
                    energyTimer.text = string.Format("{0:00}:{1:00}:{2:00}", hr, min, sec);
                }
                else
                {
                    // For 125.7 s: min = 2, sec = floor(5.7) = 5, giving "02:05".
                    int min = Mathf.FloorToInt(scriptableLocal.RestLifeTimer / 60f);
                    int sec = Mathf.FloorToInt((scriptableLocal.RestLifeTimer - min * 60));

                    energyTimer.enabled = true;
                    energyTimer.text = string.Format("{0:00}:{1:00}", min, sec);
                }
            }
            else
            {
                energyTimer.text = "   Full";
            }
        }
    }

    private bool CheckPassedTime()
    {
        // A missing stamp, or one equal to a default DateTime, is treated as now, so zero seconds
        // have passed.
        if (string.IsNullOrEmpty(scriptableLocal.DateOfExit) || scriptableLocal.DateOfExit == new DateTime().ToString())
        {
            scriptableLocal.DateOfExit = DateTime.Now.ToString();
        }

        // ToString and Parse both use the current culture, so the stamp has to be read under the
        // culture it was written in.
        DateTime oldDate = DateTime.Parse(scriptableLocal.DateOfExit);

        var currentDate = DateTime.Now;

        var secondsAfterCloseGame = currentDate.Subtract(oldDate).TotalSeconds;

        //After Energies end restore
        if (secondsAfterCloseGame > TotalTimeForRestLife * (scriptableLocal.CapOfEnergies - scriptableUser.Currencies.Energies))
        {
            // For example, with a period of 300, a cap of 5 and 2 energies, any absence over 900 s
            // refills to 5 and resets the timer.
            scriptableUser.Currencies.Energies = scriptableLocal.CapOfEnergies;
            scriptableLocal.RestLifeTimer = 0;
            scriptableLocal.DateOfExit = DateTime.Now.ToString();
            scriptableUser.Save();
            return false;
        }
        // Otherwise the whole absence goes into one tick, which grants an energy for each period
        // it spans.
        TimeCount((float)secondsAfterCloseGame);
        return true;
    }

    private void TimeCount(float tick)
    {
        if (scriptableLocal.RestLifeTimer <= 0)
        {
            // A timer at or below zero restarts at a full period. From 0 with a tick of 0.02, it
            // becomes 299.98.
            ResetTimer();
        }

        scriptableLocal.RestLifeTimer -= tick;

        // The threshold is 1 s, not 0, so the display never sits on 00:00 before the energy is
        // granted; the time past it counts toward the next energy.
        while (scriptableLocal.RestLifeTimer <= 1f && scriptableUser.Currencies.Energies < scriptableLocal.CapOfEnergies)
        {
            // For a period of 300, a timer of 280 and a tick of 700: the timer drops to -420,
            // gains an energy and becomes -121, gains another and becomes 178, and the loop stops.
            // That is two energies.
            scriptableUser.Currencies.Energies++;
            scriptableLocal.RestLifeTimer += TotalTimeForRestLife - 1f;
            scriptableUser.Save();
        }
    }

    private void ResetTimer()
    {
        scriptableLocal.RestLifeTimer = TotalTimeForRestLife;
    }
    
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            // Pausing stamps the time away, and resuming re-arms the catch-up in CheckHearts.
            scriptableLocal.DateOfExit = DateTime.Now.ToString();
        }
        else
        {
            startTimer = false;
        }
    }

    private void OnApplicationQuit()
    {
        scriptableLocal.DateOfExit = DateTime.Now.ToString();
    }

    private void FixedUpdate()
    {
        // Currency text and the gauge refresh at the fixed physics rate.
        CheckData();
    }

    public void OnSettingsButtonClicked()
    {
        PopupManager.Instance.ShowPopup<SettingsPopup>();
    }

    public void OnShopButtonClicked()
    {
        if (GarageScreen.me != null)
        {
            // The garage's items are cleared through its static instance, when one exists, before
            // the shop is requested.
            GarageScreen.me.DestroyItems();
        }
        ScreenManager.Instance.ShowScreen<ShopScreen>();
    }

    public override bool VisibleInScreen(Type screenType)
    {
        // Returning true keeps ScreenManager from ever hiding this bar and lets
        // GetDecorationOfType find it on any screen.
        return true;
    }
}
