/*
 * Three placements; None is 0, so a fresh value means None.
 */
namespace PRIDALIN.DQ2
{
    public enum UIPosition
    {
        None,
        TopCenter,
        BottomCenter
    }
}
