using System;

namespace PRIDALIN.DQ2
{
    [Serializable]
    public class CharacterLevelUpData
    {
        public int levelsGained;

        /// <summary>
        /// True when the level-up grants nothing.
        /// </summary>
        public bool IsEmpty()
        {
            return levelsGained == 0;
        }
    }
}
