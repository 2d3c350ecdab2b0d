/*
 * Two members; AreaStart is 0 and so the default.
 */
namespace PRIDALIN.DQ2
{
    public enum MapNodeAreaPosition
    {
        AreaStart,
        AreaEnd
    }
}
