using TMPro;
using UnityEngine;

/// <summary>
/// Points of the current run, shown in its text.
/// </summary>
public class TextScore : Singleton<TextScore>
{
    [SerializeField] private TextMeshProUGUI textScore;

    private int score;

    public int Score { get { return score; } private set { score = value; textScore.text = score.ToString(); } }

    private void Start()
    {
        ResetScore();
    }

    public void AddScore(int points)
    {
        Score += points;
    }

    public void ResetScore()
    {
        Score = 0;
    }
}
