namespace PRIDALIN.DQ2
{
    /// <summary>
    /// Rare is not named by the code: it gives the popup a fish rarer than VeryCommon.
    /// </summary>
    public enum ItemRarity
    {
        VeryCommon,
        Rare
    }
}
