/*
 * Serializable struct that pairs a key with its per-language texts. GetText picks the text of the
 * first entry for the requested language, and the add and remove helpers bring languageTexts in
 * line with a given list of languages.
 */
using System;
using System.Collections.Generic;
using AldaRix.Extensions;
using UnityEngine;
namespace AldaRix
{
    [Serializable]
    public struct TranslationEntry
    {
        public string key;

        public List<LanguageText> languageTexts;

        public string GetText (SystemLanguage language)
        {
            // Uses the IListExtensions Find, so the first text whose language matches is the one
            // returned.
            return languageTexts.Find (translation => translation.language == language).text;
        }

        public void RemoveNotIncludedLanguages (List<SystemLanguage> includedLanguages)
        {
            languageTexts.RemoveAllByPredicate (languageText => includedLanguages.Contains (languageText.language) == false);
        }

        /// <summary>
        /// This works even on a copy of the struct, since the copy refers to the same languageTexts
        /// list; each new slot gets only its language set.
        /// </summary>
        public void AddMissingLanguages (List<SystemLanguage> includedLanguages)
        {
            foreach (var includedLanguage in includedLanguages)
            {
                if (HasLanguage (includedLanguage) == false)
                {
                    var languageText = new LanguageText ();
                    languageText.language = includedLanguage;
                    languageTexts.Add (languageText);
                }
            }
        }

        public bool HasLanguage (SystemLanguage language)
        {
            return languageTexts.Exists (languageText => languageText.language == language);
        }
    } // public struct TranslationEntry
}
