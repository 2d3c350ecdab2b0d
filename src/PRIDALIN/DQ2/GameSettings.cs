using System;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// The player's settings, kept as JSON in Application.persistentDataPath.
    /// </summary>
    [Serializable]
    public class GameSettings
    {
        public bool initialLanguageSet;
        public LocalizedLanguage language;
    }
}
