/*
 * Serializable stroke color entry returned by UIStyle.GetLabelStrokeColor.
 */
using System;
using PRIDALIN.DQ2;
using UnityEngine;

[Serializable]
public class UILabelStroke
{
  public UILabelStrokeType type;
  public Color color;
}
