/*
 * Empty enum; any value stored in it is a cast integer.
 */
namespace PRIDALIN.DQ2
{
    public enum MonsterStateAction
    {
    }
}
