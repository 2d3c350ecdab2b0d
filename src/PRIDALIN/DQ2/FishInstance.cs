using System;
using UnityEngine;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// A caught fish. Its score is weight + length + a rarity part, which is 0 for VeryCommon and
    /// grows by RARITY_SCORE with each rarity step.
    /// </summary>
    [Serializable]
    public class FishInstance
    {
        public const int RARITY_SCORE = 50;

        public int defId;
        public float Weight;
        public float Length;

        public FishDef Def
        {
            get { return Game.Def.fishDefs.Find(def => def.id == defId); }
        }

        public string LocalizedName
        {
            get { return LocalizationManager.GetText("fish_name_" + defId); }
        }

        int RarityScore
        {
            get { return (int)Def.ItemDef.rarity * RARITY_SCORE; }
        }

        public int CalculateScore()
        {
            return Mathf.RoundToInt(Weight + Length) + RarityScore;
        }

        /// <summary>
        /// The score of the largest fish of this kind.
        /// </summary>
        public int CalculateMaxScore()
        {
            return Mathf.RoundToInt(Def.maxWeight + Def.maxLength) + RarityScore;
        }
    }
}
