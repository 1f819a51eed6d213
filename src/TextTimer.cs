using PriledexStore;
using TMPro;
using UnityEngine;

/// <summary>
/// Run time in scaled seconds, so it stands still while the game is paused; it stops when the level
/// is complete and counts again from zero on ResetTime.
/// </summary>
public class TextTimer : Singleton<TextTimer>
{
    [SerializeField] private TextMeshProUGUI textTime;

    private float currentTime;
    private bool counting = true;

    public float CurrentTime { get { return currentTime; } }

    protected override void Awake()
    {
        base.Awake();
        EndTrigger.OnCompleteLevel += Stop;
    }

    private void OnDestroy()
    {
        EndTrigger.OnCompleteLevel -= Stop;
    }

    private void Update()
    {
        if (counting)
            currentTime += Time.deltaTime;
        textTime.text = TimeHelper.FloatToTime(currentTime, "#0:00:00");
    }

    private void Stop()
    {
        counting = false;
    }

    public void ResetTime()
    {
        currentTime = 0;
        counting = true;
    }
}
