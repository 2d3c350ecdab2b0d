/*
 * An interface requiring nothing, so any class can implement it.
 */
namespace PRIDALIN.DQ2
{
    public interface INodeComponent
    {
    }
}
