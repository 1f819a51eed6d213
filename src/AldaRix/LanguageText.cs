using System;
using UnityEngine;
namespace AldaRix
{
    /// <summary>
    /// One language's text inside a TranslationEntry.
    /// </summary>
    [Serializable]
    public class LanguageText
    {
        public SystemLanguage language;
        public string text;
    } // public class LanguageText
}
