namespace PRIDALIN.DQ2
{
    /// <summary>
    /// Exactly seven values; MinecartDef.GetKeysAndClips uses their names as animation keys.
    /// </summary>
    public enum MinecartAnimType
    {
        Idle,
        Push,
        Jump,
        Duck,
        Hit,
        LeanLeft,
        LeanRight
    }
}
