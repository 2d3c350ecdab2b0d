using System;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// A requirement on the player: at least minLevel.
    /// </summary>
    [Serializable]
    public class Condition
    {
        public int minLevel;

        public bool IsMet(Player player)
        {
            return player.GetLevel() >= minLevel;
        }
    }
}
