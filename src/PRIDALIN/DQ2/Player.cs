using UnityEngine;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// The player in the world; registers itself as Game.player.
    /// </summary>
    public class Player : MonoBehaviour
    {
        public int level = 1;
        public MapAreaDef currentArea;
        public LanePosition currentLane = LanePosition.CenterLane;
        public bool InOutpost;

        void Awake()
        {
            Game.player = this;
        }

        public int GetLevel()
        {
            return level;
        }
    }
}
