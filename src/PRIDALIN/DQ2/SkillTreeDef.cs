/*
 * Editor-creatable asset holding tree nodes; GetAllNodes returns the list itself, not a copy, so
 * edits by callers alter it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PRIDALIN.DQ2
{
    [CreateAssetMenu(fileName = "SkillTreeDef", menuName = "DQ2/Defs/SkillTreeDef")]
    public class SkillTreeDef : ScriptableObject
    {
        public List<SkillTreeNodeDef> nodes = new List<SkillTreeNodeDef>();

        public List<SkillTreeNodeDef> GetAllNodes()
        {
            return nodes;
        }
    }
}
