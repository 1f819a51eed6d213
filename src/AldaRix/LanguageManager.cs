/*
 * Static entry point for localization that lazily loads a LanguageSettings asset from Resources,
 * holds the active language and looks up translated text by key. Setting ActiveLanguage is checked
 * against the settings' included languages, and OnActiveLanguageChange is raised only when the
 * value really changes, which LocalizedText components use to refresh. Every lookup goes through
 * Settings, so the asset has to exist in Resources before any key or language is used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AldaRix
{
    public static class LanguageManager
    {
        /// <summary>
        /// The empty delegate lets the event be invoked with no null check when nothing has
        /// subscribed.
        /// </summary>
        public static event Action OnActiveLanguageChange = delegate {};

        const string SettingsFileName = "LanguageSettings";

        static LanguageSettings settingsReference;
        public static LanguageSettings Settings
        {
            get
            {
                // Loads on first access and caches the result; if the load fails the field stays
                // null, so each later access tries again, logs again and returns null.
                if (settingsReference == null)
                {
                    settingsReference = Resources.Load<LanguageSettings>(SettingsFileName);
                    if (settingsReference == null)
                    {
                        Debug.LogError("No language settings file found. It should be in Resources folder with name " + SettingsFileName + ".");
                    }
                }
                return settingsReference;
            }
        }

        /// <summary>
        /// Starts as English whether or not English is in the included languages, because only the
        /// setter checks that list.
        /// </summary>
        static SystemLanguage activeLanguage = SystemLanguage.English;
        public static SystemLanguage ActiveLanguage
        {
            get
            {
                return activeLanguage;
            }
            set
            {
                // A language outside the included list is rejected with an error and the active
                // language stays as it was.
                if (Settings.includedLanguages.Contains(value))
                {
                    if (value != activeLanguage)
                    {
                        activeLanguage = value;
                        OnActiveLanguageChange();
                    }
                }
                else
                {
                    Debug.LogError("Trying to set a language that is not included: " + GetLanguageName(value));
                }
            }
        }

        public static List<string> Keys
        {
            get
            {
                List<string> keys = new List<string> ();
                foreach (var translationEntry in Settings.translationEntries)
                {
                    keys.Add (translationEntry.key);
                }
                return keys;
            }
        }

        public static bool HasKey (string key)
        {
            return Settings.translationEntries.Exists(translation => translation.key == key);
        }

        public static string GetTranslatedText (string key)
        {
            // Checking first makes a missing key throw ArgumentException instead of calling
            // GetText on the default entry that Find returns on a miss.
            if (!HasKey(key))
            {
                throw new ArgumentException (string.Format ("Localized key {0} was not found.", key), "key");
            }
            return FindTranslationEntry (key).GetText (ActiveLanguage);
        }

        public static string GetLanguageName (SystemLanguage language)
        {
            return Enum.GetName (typeof(SystemLanguage), language);
        }

        public static TranslationEntry FindTranslationEntry (string key)
        {
            // Returns the first entry with this key, so later duplicates are never reached; a
            // missing key gives a default entry.
            return Settings.translationEntries.Find (entry => entry.key == key);
        }
    } // public class LanguageManager.cs
}
