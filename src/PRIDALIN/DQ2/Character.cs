/*
 * Only None is named, so every default Character equals None.
 */
namespace PRIDALIN.DQ2
{
    public enum Character
    {
        None
    }
}
