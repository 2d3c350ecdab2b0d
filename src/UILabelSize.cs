/*
 * Serializable size entry that UIStyle.GetLabelSize reads by array position.
 */
using PRIDALIN.DQ2;
using UnityEngine;

[System.Serializable]
public class UILabelSize
{
  public UILabelSizeType type;
  public int size;
  public Vector2 strokeSize;
}
