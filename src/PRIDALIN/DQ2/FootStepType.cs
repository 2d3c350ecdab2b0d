/*
 * Three footstep kinds; Dust is 0 and the default.
 */
namespace PRIDALIN.DQ2
{
    public enum FootStepType
    {
        Dust,
        Shadow,
        Liquid
    }
}
