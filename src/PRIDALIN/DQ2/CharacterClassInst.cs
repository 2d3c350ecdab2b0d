/*
 * A plain class with no members; instances carry no state.
 */
namespace PRIDALIN.DQ2
{
    public class CharacterClassInst
    {
    }
}
