using System;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// One skill's place in a tree; parentSkillDefId is -1 for a root.
    /// </summary>
    [Serializable]
    public class SkillTreeNodeDef
    {
        public int skillDefId;
        public int parentSkillDefId = -1;
        public float positionX;
        public float positionY;
        public int requiredLevel;
        public bool disabled;
    }
}
