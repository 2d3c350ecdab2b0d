/*
 * Three lanes in left-to-right order; LeftLane is 0.
 */
namespace PRIDALIN.DQ2
{
    public enum LanePosition
    {
        LeftLane,
        CenterLane,
        RightLane
    }
}
