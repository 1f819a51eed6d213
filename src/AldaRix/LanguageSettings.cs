/*
 * Asset that holds the included languages and every translation entry, and LanguageManager loads
 * it. Each time the asset is edited, every entry gains an empty text slot for each included
 * language it lacks.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AldaRix
{
    [CreateAssetMenu(fileName = "NewLanguageSettings", menuName = "")]
    public class LanguageSettings : ScriptableObject
    {
        public List<SystemLanguage> includedLanguages;
        public List<TranslationEntry> translationEntries;

        void OnValidate ()
        {
            UpdateTranslationEntryLanguages ();
        }

        void UpdateTranslationEntryLanguages ()
        {
            foreach (var translationEntry in translationEntries)
            {
                translationEntry.AddMissingLanguages (includedLanguages);
            }
        }
    } // public class LanguageSettings.cs
}
