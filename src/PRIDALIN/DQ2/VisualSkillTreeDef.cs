/*
 * Plain class with no members; instances hold nothing.
 */
namespace PRIDALIN.DQ2
{
    public class VisualSkillTreeDef
    {
    }
}
