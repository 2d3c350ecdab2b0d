/*
 * Serializable font entry; UIStyle.Init runs MakeFontCrispy once on its dynamicFont.
 */
using PRIDALIN.DQ2;
using UnityEngine;

[System.Serializable]
public class UILabelFont
{
  public UILabelFontType type;
  public UIFont font;
  public Font dynamicFont;
  public bool useOverrideColor;
  public bool allowsStrokes = true;

  public Vector2 spacing = Vector2.zero;
  public Color overrideColor = Color.white;
}
