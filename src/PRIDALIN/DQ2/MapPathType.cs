/*
 * Left is 0 and Right 1; GetLinkFromPath matches links on these.
 */
namespace PRIDALIN.DQ2
{
    public enum MapPathType
    {
        Left,
        Right
    }
}
