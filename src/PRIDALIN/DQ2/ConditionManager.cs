/*
 * True only when every condition passes for the player; an empty list passes.
 */
using System.Collections.Generic;

namespace PRIDALIN.DQ2
{
    public static class ConditionManager
    {
        public static bool MeetsAllConditions(Player player, List<Condition> conditions)
        {
            return conditions.TrueForAll(condition => condition.IsMet(player));
        }
    }
}
