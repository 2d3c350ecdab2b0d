/*
 * Single member PlayerHitsTrigger, which is also the default.
 */
namespace PRIDALIN.DQ2
{
    public enum MapPathTriggerType
    {
        PlayerHitsTrigger
    }
}
