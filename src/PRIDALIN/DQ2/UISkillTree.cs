/*
 * Builds a skill-tree view. SetContent clears the slots and lines spawned before, then spawns one
 * CmpSkillSlot for each usable node at that node's stored position. It then draws a CmpLine from
 * each slot to every slot whose skill id equals its parent id. Awake caches the transform and sets
 * the UIPanel above it to soft clipping.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PRIDALIN.DQ2
{
  [RequireComponent(typeof(BoxCollider2D), typeof(UIDragScrollView))]
  [ExecuteInEditMode]
  public class UISkillTree : MonoBehaviour
  {
    UIPanel _parentPanel;
    Transform _transform;
    [NonSerialized]
    public UISkillTreeEditorMode editMode;
    [NonSerialized]
    public VisualSkillTreeDef editorCurrentDef;
    public SkillTreeDef treeDef;

    [NonSerialized]
    public List<CmpSkillSlot> currentSkills = new List<CmpSkillSlot>();
    [NonSerialized]
    public List<CmpLine> currentLines = new List<CmpLine>();

    void Awake()
    {
      _transform = gameObject.transform;
      _parentPanel = GetComponentInParent<UIPanel>();
      _parentPanel.clipping = UIDrawCall.Clipping.SoftClip;
    }
    void Cleanup()
    {
      UIComponents.CleanupTinyCmpList(currentSkills);
      UIComponents.CleanupTinyCmpList(currentLines);
    }
    public void SetContent(SkillTreeDef treeDef)
    {
      this.treeDef = treeDef;

      // Clearing first keeps repeated SetContent calls from stacking old slots and lines in the
      // reused lists.
      Cleanup();

      CharacterClassInst currentClass = PlayerManager.CurrentClassInst;

      List<SkillTreeNodeDef> allNodes = this.treeDef.GetAllNodes();
      for (int nodeIndex = 0; nodeIndex < allNodes.Count; nodeIndex++)
      {
        SkillTreeNodeDef treeNodeDef = allNodes[nodeIndex];
        // Skipped nodes get no slot, so a child whose parent was skipped gets no line either.
        if (treeNodeDef.requiredLevel > DefManager.MaxLevel || treeNodeDef.disabled)
          continue;

        SkillDef skillDef = DefManager.GetSkillDef((Skill)treeNodeDef.skillDefId);

        CmpSkillSlot skill = CmpSkillSlot.Spawn(
          _transform,
          new Vector2(
            treeNodeDef.positionX,
            treeNodeDef.positionY
          )
        );
        skill.SetContent(treeNodeDef, skillDef, currentClass);
        currentSkills.Add(skill);
      }

      // now go ahead and link all the nodes together with lines
      for (int i = 0; i < currentSkills.Count; i++)
      {
        CmpSkillSlot currentSkill = currentSkills[i];
        SkillTreeNodeDef currentNode = currentSkill.treeNodeDef;
        // A parent id of -1 marks a root node with no line.
        if (currentNode.parentSkillDefId != -1)
        {
          int parentNodeSkillId = currentNode.parentSkillDefId;

          // find the other skill
          for (int j = 0; j < currentSkills.Count; j++)
          {
            CmpSkillSlot searchNode = currentSkills[j];
            SkillTreeNodeDef searchNodeDef = searchNode.treeNodeDef;
            if (searchNodeDef.skillDefId == parentNodeSkillId)
            {
              // create the line
              Vector2 fromPosition = currentSkill.transform.localPosition;
              Vector2 toPosition = searchNode.transform.localPosition;
              CmpLine line = CmpLine.Spawn(_transform, fromPosition, toPosition);
              currentLines.Add(line);
            }
          }
        }
      }
    }
  }
}
