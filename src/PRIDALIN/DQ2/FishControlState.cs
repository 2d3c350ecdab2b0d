namespace PRIDALIN.DQ2
{
    /// <summary>
    /// Idle is not named by the code: the control's state before it is told to leave.
    /// </summary>
    public enum FishControlState
    {
        Idle,
        Leave
    }
}
