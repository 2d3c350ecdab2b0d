namespace PRIDALIN.DQ2
{
    /// <summary>
    /// One value per string table in Resources/Localization; Count stays last.
    /// </summary>
    public enum LocalizedLanguage
    {
        English,
        German,
        Count
    }
}
