/*
 * No members declared; default(NodeCmpType) equals 0.
 */
namespace PRIDALIN.DQ2
{
    public enum NodeCmpType
    {
    }
}
