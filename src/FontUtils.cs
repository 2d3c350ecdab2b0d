using UnityEngine;

public static class FontUtils
{
  /// <summary>
  /// Point filtering on the font's texture, so pixel fonts stay sharp when scaled.
  /// </summary>
  public static void MakeFontCrispy(Font font)
  {
    font.material.mainTexture.filterMode = FilterMode.Point;
  }
}
