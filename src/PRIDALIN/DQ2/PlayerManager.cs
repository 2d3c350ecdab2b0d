namespace PRIDALIN.DQ2
{
    public static class PlayerManager
    {
        /// <summary>
        /// The signed-in player's id; 0 until sign-in sets it.
        /// </summary>
        public static int PlayerId { get; set; }

        public static CharacterClassInst CurrentClassInst { get; set; }
    }
}
