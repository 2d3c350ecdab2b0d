/*
 * Two members; WaterSplashBG is 0 and so the default value.
 */
namespace PRIDALIN.DQ2
{
    public enum GenEffectType
    {
        WaterSplashBG,
        WaterSplashFG
    }
}
