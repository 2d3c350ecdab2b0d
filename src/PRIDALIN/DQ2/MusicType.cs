/*
 * NONE is the only member and the default value.
 */
namespace PRIDALIN.DQ2
{
    public enum MusicType
    {
        NONE
    }
}
