/*
 * Component that writes the translation for its key into whichever text component sits on the same
 * GameObject. While enabled it listens to LanguageManager's change event and applies the text
 * again when that event fires; it also applies on enable and after inspector edits. Arguments set
 * through UseArguments are kept and passed to string.Format on every later apply until
 * RemoveArguments clears them.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace AldaRix
{
    public class LocalizedText : MonoBehaviour
    {
        const int MaxParameters = 10;
        public string key;

        object[] arguments;

        public string CurrentTranslation
        {
            // A missing key gives placeholder text and a warning instead of an exception; any
            // other exception type still passes through.
            get
            {
                string translatedText = string.Empty;
                try
                {
                    translatedText = LanguageManager.GetTranslatedText (key);
                }
                catch (System.ArgumentException exception)
                {
                    translatedText = "Undefined text";
                    Debug.LogWarning (exception.Message, this);
                }
                return translatedText;
            }
        }

        public void ApplyTranslation ()
        {
            if (arguments != null)
            {
                // This only warns, and all arguments are still handed to string.Format.
                if (arguments.Length > MaxParameters)
                {
                    Debug.LogWarning(string.Format("Trying to apply more than {0} parameters.", MaxParameters));
                }
                // string.Format throws FormatException when the translation names an index past
                // the supplied arguments, for example {2} with only two arguments.
                ApplyText (string.Format (CurrentTranslation, arguments));
            }
            else
            {
                ApplyText (CurrentTranslation);
            }
        }

        public void ApplyTranslation (string key)
        {
            this.key = key;
            ApplyTranslation ();
        }

        public void RemoveArguments ()
        {
            arguments = null;
        }

        /// <summary>
        /// Called with no arguments, args is an empty array rather than null, so ApplyTranslation
        /// still goes through string.Format.
        /// </summary>
        public void UseArguments (params object[] args)
        {
            arguments = args;
        }

        void ApplyText (string text)
        {
            // Every target found is written. If none is found, an error is logged and nothing is
            // written.
            var uiText = GetComponent<Text> ();
            var textMesh = GetComponent<TextMesh> ();
            //in case of TextMeshPro we need to do it this hacky way since it would produce a build error to reference TMPro in LocalizedText.cs in Editor folder:
            var textMeshPro = GetComponent("TMPro.TextMeshProUGUI");

            if (uiText == null && textMesh == null && textMeshPro == null)
            {
                Debug.LogError ("No usable text component attached.");
            }
            if (uiText != null)
            {
                uiText.text = text;
            }
            if (textMesh != null)
            {
                textMesh.text = text;
            }
            if (textMeshPro != null)
            {
                //see comment above
                var type = textMeshPro.GetType();
                PropertyInfo prop = type.GetProperty ("text");
                prop.SetValue (textMeshPro, text, null);
            }
        }

        /// <summary>
        /// Scans for the literal placeholders {0} to {9} left in the text and logs one warning that
        /// lists them all, so "Hi {0} and {2}" yields "Text with unreplaced parameters{0}{2} found:
        /// Hi {0} and {2}.".
        /// </summary>
        void CheckUnreplacedParameters (string parametrizedText)
        {
            List<int> unreplacedParameterIndex = new List<int> ();
            for (int i = 0; i < MaxParameters; i++)
            {
                if (parametrizedText.Contains ("{" + i + "}"))
                {
                    unreplacedParameterIndex.Add (i);
                }
            }

            if (unreplacedParameterIndex.Count > 0)
            {
                var stringBuilder = new StringBuilder ("Text with unreplaced parameters");
                foreach (var index in unreplacedParameterIndex)
                {
                    // Doubled braces escape to literal braces, so index 3 appends {3}.
                    stringBuilder.Append (string.Format ("{{{0}}}", index));
                }
                Debug.LogWarning (string.Format ("{0} found: {1}.", stringBuilder, parametrizedText));
            }
        }

        void OnActiveLanguageChanged ()
        {
            ApplyTranslation ();
        }

        void OnEnable()
        {
            // Subscribing here and unsubscribing in OnDisable keeps the static event from calling
            // components that are disabled.
            LanguageManager.OnActiveLanguageChange += OnActiveLanguageChanged;
            ApplyTranslation ();
        }

        void OnDisable()
        {
            LanguageManager.OnActiveLanguageChange -= OnActiveLanguageChanged;
        }

        /// <summary>
        /// After an inspector edit, an unknown key clears the shown text instead of showing the
        /// placeholder and logging a warning.
        /// </summary>
        void OnValidate ()
        {
            if (LanguageManager.HasKey(key))
            {
                ApplyTranslation ();
            }
            else
            {
                ApplyText (string.Empty);
            }
        }
    } // public class LocalizedText .cs
}
