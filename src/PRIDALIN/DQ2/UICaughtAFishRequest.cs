/*
 * A UIRequest that also carries the caught FishInstance.
 */
namespace PRIDALIN.DQ2
{
    public class UICaughtAFishRequest : UIRequest
    {
        public FishInstance caught;
    }
}
