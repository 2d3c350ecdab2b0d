/*
 * Serializable skill record carrying only an integer id.
 */
using System;

namespace PRIDALIN.DQ2
{
    [Serializable]
    public class SkillDef
    {
        public int id;
    }
}
