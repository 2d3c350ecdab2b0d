using System.Collections.Generic;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// Lookups over the loaded defs, built once by Init.
    /// </summary>
    public static class DefManager
    {
        static Dictionary<int, GearDef> _gearDefs;

        public static void Init(GameDefs defs)
        {
            _gearDefs = new Dictionary<int, GearDef>();
            for (int i = 0; i < defs.gearDefs.Count; i++)
            {
                _gearDefs[defs.gearDefs[i].id] = defs.gearDefs[i];
            }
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
    }
}
