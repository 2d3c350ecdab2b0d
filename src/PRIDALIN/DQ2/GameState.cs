namespace PRIDALIN.DQ2
{
    /// <summary>
    /// Playing is not named by the code: the state the game is in when the credits don't roll.
    /// </summary>
    public enum GameState
    {
        Playing,
        CreditsRoll
    }
}
