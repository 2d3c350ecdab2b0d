using UnityEngine;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// A monster put into the world, with what it was spawned with.
    /// </summary>
    public class Enemy : MonoBehaviour
    {
        public MonsterDef def;
        public int level;
        public int areaId;
        public MonsterStateDef stateDef;
        public bool fromSpawner;
        public bool disableRewards;
        public int palette;
    }
}
