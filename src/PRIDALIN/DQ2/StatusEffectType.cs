/*
 * None is the only member, and the default.
 */
namespace PRIDALIN.DQ2
{
    public enum StatusEffectType
    {
        None
    }
}
