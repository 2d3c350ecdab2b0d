/*
 * Pixels is the only member and so the default.
 */
namespace PRIDALIN.DQ2
{
    public enum UIGridType
    {
        Pixels
    }
}
