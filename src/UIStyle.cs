/*
 * Style asset with lookup arrays for label fonts, colors, sizes, strokes and damage-label styles,
 * plus button bulge tuning. Each getter casts its enum to int and uses it directly as the array
 * index, so the entries must be in enum order. The entry's own type field is never checked.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "UIStyle", menuName = "TinyUI/UIStyle")]
public class UIStyle : TinyData
{
  public UILabelFont[] fonts;
  public UILabelColor[] labelColors;
  public UILabelSize[] labelSizes;
  public UILabelStroke[] labelStrokes;
  public UIInGameLabelStyle[] dmgLabelStyles;

  [NonSerialized]
  bool HasInit;

  [Header("Tiny Button Settings")]
  public float bulgeSpeed = 0.25f;
  public float bulgeSize = 2.0f; // multiple of widget size

  public void Init()
  {
    // HasInit is not serialized, so it is not saved in the asset; within a session the font pass
    // runs once.
    if (!HasInit)
    {
      if (fonts != null)
      {
        for (int i = 0; i < fonts.Length; i++)
        {
          var labelFont = fonts[i];
          if (labelFont.dynamicFont)
          {
            FontUtils.MakeFontCrispy(labelFont.dynamicFont);
          }
        }
      }

      HasInit = true;
    }
  }

  public UILabelFont GetLabelFont(UILabelFontType type)
  {
    return GetTypeFromList(fonts, (int)type);
  }
  public UILabelColor GetLabelColor(UILabelColorType type)
  {
    return GetTypeFromList(labelColors, (int)type);
  }
  public UILabelSize GetLabelSize(UILabelSizeType type)
  {
    return GetTypeFromList(labelSizes, (int)type);
  }
  public UILabelStroke GetLabelStrokeColor(UILabelStrokeType type)
  {
    return GetTypeFromList(labelStrokes, (int)type);
  }
  public UIInGameLabelStyle GetDamageStyle(UIInGameLabelType type)
  {
    return GetTypeFromList(dmgLabelStyles, (int)type);
  }

  public T GetTypeFromList<T>(T[] list, int index) where T : class
  {
    T result = null;

    // A negative or too-large index returns null instead of throwing; for example, index 3 on a
    // three-element array gives null.
    if (list.Length != 0 && index >= 0 && index < list.Length)
    {
      result = list[index];
    }
    return result;
  }
}
