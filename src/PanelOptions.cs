/*
 * Switches the active language between English and Spanish and greys out the button of the
 * language already active, both on enable and after each click.
 */
using UnityEngine;
using UnityEngine.UI;
using AldaRix;




public class PanelOptions : Panel
{

    [SerializeField] private Button buttonEnglish;
    [SerializeField] private Button buttonSpanish;



    private void OnEnable()
    {
        CheckLenguaje();
    }

    public void OnEnglishButtonClicked()
    {
        LanguageManager.ActiveLanguage = SystemLanguage.English;
        CheckLenguaje();
    }

    public void OnSpanishButtonClicked()
    {
        LanguageManager.ActiveLanguage = SystemLanguage.Spanish;
        CheckLenguaje();
    }

    public void CheckLenguaje()
    {

        switch (LanguageManager.ActiveLanguage)
        {
            case SystemLanguage.Spanish:
                ToggleButtons(true);
                break;
            case SystemLanguage.English:
                ToggleButtons(false);
                break;
            // Any other language logs a message and leaves both buttons as they were.
            default:
                Debug.Log("Nothing Lenguage");
                break;

        }

    }
    /// <summary>
    /// true enables English and disables Spanish; false does the reverse.
    /// </summary>
    private void ToggleButtons(bool active)
    {
        buttonEnglish.interactable = active;
        buttonSpanish.interactable = !active;
    }

}
