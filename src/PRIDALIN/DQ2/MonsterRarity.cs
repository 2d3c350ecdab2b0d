/*
 * Five members numbered 0 to 4, Basic first and Boss last.
 */
namespace PRIDALIN.DQ2
{
    public enum MonsterRarity
    {
        Basic,
        Elite,
        Rare,
        Unique,
        Boss
    }
}
