/*
 * Serializable font, size, color and effect settings for one in-game label type, returned by
 * UIStyle.GetDamageStyle.
 */
using System;
using UnityEngine;

[Serializable]
public class UIInGameLabelStyle
{
  public UIInGameLabelType type;
  public int fontSize = 0;
  public UIFont font = null;
  public Color fontColor = Color.black;
  [Header("Effect")]
  public UILabel.Effect effect = UILabel.Effect.None;
  public Vector2 effectDistance;
  public Color effectColor = Color.black;
}
