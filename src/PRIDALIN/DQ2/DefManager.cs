using System.Collections.Generic;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// Lookups over the loaded defs, built once by Init.
    /// </summary>
    public static class DefManager
    {
        static Dictionary<int, GearDef> _gearDefs;
        static Dictionary<int, SkillDef> _skillDefs;

        public static int MaxLevel { get; private set; }

        public static void Init(GameDefs defs)
        {
            _gearDefs = new Dictionary<int, GearDef>();
            for (int i = 0; i < defs.gearDefs.Count; i++)
            {
                _gearDefs[defs.gearDefs[i].id] = defs.gearDefs[i];
            }
            _skillDefs = new Dictionary<int, SkillDef>();
            for (int i = 0; i < defs.skillDefs.Count; i++)
            {
                _skillDefs[defs.skillDefs[i].id] = defs.skillDefs[i];
            }
            MaxLevel = defs.maxLevel;
        }

        /// <summary>
        /// Null for an unknown id.
        /// </summary>
        public static GearDef GetGearDef(int id)
        {
            GearDef def = null;
            _gearDefs.TryGetValue(id, out def);
            return def;
        }

        /// <summary>
        /// Null for a skill without a def.
        /// </summary>
        public static SkillDef GetSkillDef(Skill skill)
        {
            SkillDef def = null;
            _skillDefs.TryGetValue((int)skill, out def);
            return def;
        }
    }
}
