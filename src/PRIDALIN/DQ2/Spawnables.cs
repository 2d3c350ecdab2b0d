using System;
using System.Collections.Generic;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// Monsters that come along when something spawns, at its level.
    /// </summary>
    [Serializable]
    public class Spawnables
    {
        public List<int> monsterIds = new List<int>();
        public int level = 1;

        public void Spawn(UnityEngine.Vector2 pos, int areaId)
        {
            for (int i = 0; i < monsterIds.Count; i++)
            {
                Game.SpawnEnemy(Game.Def.MonsterDefs.GetDefOfId(monsterIds[i]), pos, level, areaId, null, false, false, -1);
            }
        }
    }
}
