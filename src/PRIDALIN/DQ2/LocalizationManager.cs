using System;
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
        static Dictionary<SystemLanguage, LocalizedLanguage> _availableLanguages;

        /// <summary>
        /// The system languages that have a string table, with their table's language.
        /// </summary>
        public static Dictionary<SystemLanguage, LocalizedLanguage> availableLanguages
        {
            get
            {
                if (_availableLanguages == null)
                {
                    _availableLanguages = new Dictionary<SystemLanguage, LocalizedLanguage>();
                    for (LocalizedLanguage lang = 0; lang < LocalizedLanguage.Count; lang++)
                    {
                        SystemLanguage systemLanguage;
                        if (Enum.TryParse(lang.ToString(), out systemLanguage) && Game.LoadRes<TextAsset>("Localization/" + lang) != null)
                        {
                            _availableLanguages[systemLanguage] = lang;
                        }
                    }
                }
                return _availableLanguages;
            }
        }

        /// <summary>
        /// Makes lang the current language and keeps it in the game settings, written to disk
        /// when saveSettings is set.
        /// </summary>
        public static void LoadLanguage(LocalizedLanguage lang, bool saveSettings)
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

            if (Game.gameSettings != null)
            {
                Game.gameSettings.language = lang;
                if (saveSettings)
                {
                    Game.SaveGameSettingsToDisk();
                }
            }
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
