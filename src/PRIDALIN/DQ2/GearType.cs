namespace PRIDALIN.DQ2
{
    /// <summary>
    /// Body is not named by the code: it lets a gear def be other than head gear.
    /// </summary>
    public enum GearType
    {
        Head,
        Body
    }
}
