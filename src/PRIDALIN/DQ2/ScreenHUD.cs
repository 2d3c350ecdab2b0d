using System;
using System.Collections.Generic;
using UnityEngine;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// The in-game HUD: which of its elements are shown and the fishing control's state.
    /// </summary>
    public class ScreenHUD : MonoBehaviour
    {
        [Flags]
        public enum HUDElementType
        {
            FishingRodControls = 1,
            FishingControl = 2,
            FishingHUDButtons = 4
        }

        public static ScreenHUD instance;
        public static List<MapPathType> allMapPathTypes = new List<MapPathType>((MapPathType[])Enum.GetValues(typeof(MapPathType)));

        public HUDElementType shownElements;
        public FishControlState fishControl;
        /// <summary>
        /// The path arrows shown at a split, where they point, and the lane the player last chose.
        /// </summary>
        public List<MapPathType> shownPathArrows = new List<MapPathType>();
        public Vector2 pathArrowPosition;
        public LanePosition chosenLane;

        void Awake()
        {
            instance = this;
        }

        public void ShowElementBits(HUDElementType bits)
        {
            shownElements |= bits;
        }

        public void SetFishControl(FishControlState state)
        {
            fishControl = state;
        }

        public void ShowPathArrows(List<MapPathType> types, bool show)
        {
            for (int i = 0; i < types.Count; i++)
            {
                shownPathArrows.Remove(types[i]);
                if (show)
                {
                    shownPathArrows.Add(types[i]);
                }
            }
        }

        public void SetPathRemainingDistance(Vector2 pos)
        {
            pathArrowPosition = pos;
        }

        public void HideArrows(LanePosition lane)
        {
            chosenLane = lane;
            shownPathArrows.Clear();
        }
    }
}
