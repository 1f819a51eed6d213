/*
 * Button handlers for a demo scene: three switch the active language, and two give LocalizedText
 * components random format arguments and then apply their translation again.
 */
using UnityEngine;

namespace AldaRix
{
    public class LanguageTest : MonoBehaviour
    {
        public LocalizedText countablesText;
        public LocalizedText isGreatText;

        public void OnEnglishButtonClicked()
        {
            // If a language is not in the settings' included list, the setter logs an error and
            // keeps the current language.
            LanguageManager.ActiveLanguage = SystemLanguage.English;
        }

        public void OnSpanishButtonClicked()
        {
            LanguageManager.ActiveLanguage = SystemLanguage.Spanish;
        }

        public void OnFrenchButtonClicked()
        {
            LanguageManager.ActiveLanguage = SystemLanguage.French;
        }

        public void OnCountablesButtonClicked()
        {
            //Generating some random parameters for LocalizedText
            int randomCount1 = Random.Range (1, 300);
            // Random.Range with int bounds leaves out the maximum, so each count is between 1 and
            // 299.
            int randomCount2 = Random.Range (1, 300);
            int randomCount3 = Random.Range (1, 300);

            countablesText.UseArguments (randomCount1, randomCount2, randomCount3);
            countablesText.ApplyTranslation ();
        }

        public void OnIsGreatClicked()
        {
            string[] celebrities = { "George", "Peter", "Sandra", "Agatha", "Lumi", "Pocoyo", "Brandom", "Barbara", "Robert" };

            //Generating random parameter for LocalizedText
            isGreatText.UseArguments (celebrities [Random.Range (0, celebrities.Length)]);
            // The arguments stay on the component, so later language changes keep formatting with
            // this same name.
            isGreatText.ApplyTranslation ();
        }
    } // public class LanguageTest .cs
}
