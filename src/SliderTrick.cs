/*
 * Holds the trick count as an integer and shows it on a slider as a fraction of maxTrick; every
 * change goes through the CurrentTrick setter.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Trick meter: helmets fill it and tricks spend it, never below 0.
/// </summary>
public class SliderTrick : Singleton<SliderTrick>
{
    [SerializeField] private Slider sliderTrick;
    [SerializeField] private int maxTrick = 1000;

    private int currentTrick;

    /// <summary>
    /// Example: with maxTrick 1000, a count of 250 shows as 0.25, and decrementing 300 from it
    /// stores 0.
    /// </summary>
    public int CurrentTrick { get { return currentTrick; } private set { currentTrick = Mathf.Max(value, 0); sliderTrick.value = (float)currentTrick / maxTrick; } }

    private void Start()
    {
        CurrentTrick = 0;
    }

    public void IncrementTrick(int trick)
    {
        CurrentTrick += trick;
    }

    public void DecrementTrick(int trick)
    {
        CurrentTrick -= trick;
    }
}
