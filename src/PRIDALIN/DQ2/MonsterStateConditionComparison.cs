/*
 * Declares no members, so default(MonsterStateConditionComparison) is 0.
 */
namespace PRIDALIN.DQ2
{
    public enum MonsterStateConditionComparison
    {
    }
}
