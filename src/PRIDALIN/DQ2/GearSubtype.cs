/*
 * Hair is the sole member, and therefore the default value.
 */
namespace PRIDALIN.DQ2
{
    public enum GearSubtype
    {
        Hair
    }
}
