/*
 * Serializable pair of a gear rarity with its font and effect colors.
 */
using PRIDALIN.DQ2;
using UnityEngine;

[System.Serializable]
public class UIGearRarityStyle
{
  public Rarity gearRarity;
  public Color fontColor = Color.black;
  public Color effectColor = Color.black;
}
