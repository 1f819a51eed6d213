/*
 * On enable, hides Retry in acrobatic and tournament modes and shows the score from the TextScore
 * singleton.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
public class PanelGameOver : Panel
{
    [SerializeField] private ScriptableLocal scriptableLocal;
    [SerializeField] private Button buttonRetry;
    [SerializeField] private TextMeshProUGUI textScore;
    private float time;

    private void OnEnable()
    {
        CheckGameMode();
        ShowScore();

    }


    private void CheckGameMode()
    {

        // Race and any other mode have no case here, so Retry keeps whatever active state it
        // already has.
        switch (scriptableLocal.GameMode)
        {
            case GameMode.ACROBATIC:
                buttonRetry.gameObject.SetActive(false);
                break;
            case GameMode.TOURNAMENT:
                buttonRetry.gameObject.SetActive(false);
                break;
        }
    }

    private void ShowScore()
    {
        textScore.text = TextScore.Instance.Score.ToString();
    }
}
