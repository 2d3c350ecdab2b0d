using System.Collections.Generic;
using UnityEngine;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// String tables, one per language, as "key=value" lines in Resources/Localization/&lt;Language&gt;.
    /// </summary>
    public static class LocalizationManager
    {
        public static LocalizedLanguage currentLanguage;
        static Dictionary<string, string> _texts;

        public static void LoadLanguage(LocalizedLanguage lang, bool save)
        {
            _texts = new Dictionary<string, string>();
            TextAsset table = Game.LoadRes<TextAsset>("Localization/" + lang);
            foreach (string line in table.text.Split('\n'))
            {
                int split = line.IndexOf('=');
                if (split > 0)
                {
                    _texts[line.Substring(0, split).Trim()] = line.Substring(split + 1).TrimEnd('\r');
                }
            }
            currentLanguage = lang;
        }

        /// <summary>
        /// The current language's text for the token, or the token itself when the table lacks it.
        /// </summary>
        public static string GetText(string token)
        {
            if (_texts == null)
            {
                LoadLanguage(currentLanguage, false);
            }
            string text;
            return _texts.TryGetValue(token, out text) ? text : token;
        }
    }
}
