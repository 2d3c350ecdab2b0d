/*
 * Three states; Inactive is 0, so a new field starts inactive.
 */
namespace PRIDALIN.DQ2
{
    public enum GuideHandState
    {
        Inactive,
        Moving,
        AtTarget
    }
}
