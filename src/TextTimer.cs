using PriledexStore;
using TMPro;
using UnityEngine;

/// <summary>
/// Run time in scaled seconds, so it stands still while the game is paused.
/// </summary>
public class TextTimer : Singleton<TextTimer>
{
    [SerializeField] private TextMeshProUGUI textTime;

    private float currentTime;

    public float CurrentTime { get { return currentTime; } }

    private void Update()
    {
        currentTime += Time.deltaTime;
        textTime.text = TimeHelper.FloatToTime(currentTime, "#0:00:00");
    }

    public void ResetTime()
    {
        currentTime = 0;
    }
}
