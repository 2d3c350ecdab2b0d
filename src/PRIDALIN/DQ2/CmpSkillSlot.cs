/*
 * Spawn places an icon sprite at a local position under the parent, with no sprite name yet.
 * SetContent later records the node and skill, and it names the sprite from the node's skillDefId,
 * not from the SkillDef passed in.
 */
using UnityEngine;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// A skill's slot in the skill tree: its icon at the node's position.
    /// </summary>
    public class CmpSkillSlot : MonoBehaviour
    {
        public SkillTreeNodeDef treeNodeDef;
        public SkillDef skillDef;
        UISprite _icon;

        public static CmpSkillSlot Spawn(Transform parent, Vector2 localPos)
        {
            GameObject go = new GameObject("CmpSkillSlot");
            go.transform.SetParent(parent, false);
            go.transform.localPosition = localPos;
            CmpSkillSlot slot = go.AddComponent<CmpSkillSlot>();
            slot._icon = go.AddComponent<UISprite>();
            return slot;
        }

        public void SetContent(SkillTreeNodeDef node, SkillDef skill, CharacterClassInst classInst)
        {
            treeNodeDef = node;
            skillDef = skill;
            // Example: skillDefId 12 gives "icon_skill_12".
            _icon.spriteName = "icon_skill_" + node.skillDefId;
        }
    }
}
