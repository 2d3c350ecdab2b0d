using System;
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

        public HUDElementType shownElements;
        public FishControlState fishControl;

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
    }
}
