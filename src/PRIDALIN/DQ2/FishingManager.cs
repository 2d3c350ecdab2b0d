using UnityEngine;

namespace PRIDALIN.DQ2
{
    public static class FishingManager
    {
        public static AnglerData anglerData = new AnglerData();
        public static PopupCaughtAFish popupCaughtAFish;

        /// <summary>
        /// The player is done with the catch popup: the fish is landed.
        /// </summary>
        public static void CaughtFishPopupCallback()
        {
            anglerData.fishLanded++;
        }

        public static void ShowLeaderBoard()
        {
            Social.ShowLeaderboardUI();
        }

        /// <summary>
        /// Reports the angler's haul.
        /// </summary>
        public static void TakeStock()
        {
            Debug.Log("Fish landed: " + anglerData.fishLanded + ", kinds caught: " + anglerData.bestScores.Count);
        }
    }
}
