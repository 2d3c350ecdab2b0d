/*
 * Nine damage kinds; Physical is 0 and so the default.
 */
namespace PRIDALIN.DQ2
{
    public enum DamageType
    {
        Physical,
        Magical,
        Fire,
        Ice,
        Lightning,
        Poison,
        Earth,
        Light,
        Dark
    }
}
