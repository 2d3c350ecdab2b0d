using System.Collections.Generic;
using UnityEngine;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// The game's definitions, loaded once at boot and exposed as Game.Def.
    /// </summary>
    [CreateAssetMenu(fileName = "GameDefs", menuName = "DQ2/Defs/GameDefs")]
    public class GameDefs : ScriptableObject
    {
        public UISettings uiSettings;
        public GameCurves curves;
        public MonsterDefs MonsterDefs;
        public List<GearDef> gearDefs = new List<GearDef>();
        public List<SkillDef> skillDefs = new List<SkillDef>();
        public int maxLevel;
        public List<FishDef> fishDefs = new List<FishDef>();
    }
}
