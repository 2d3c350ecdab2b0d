/*
 * Serializable color entry; UIStyle.GetLabelColor finds it by its array position.
 */
using PRIDALIN.DQ2;
using UnityEngine;

[System.Serializable]
public class UILabelColor
{
  public UILabelColorType type;
  public Color color;
}
