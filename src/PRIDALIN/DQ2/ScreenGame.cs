using UnityEngine;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// The main game screen's measures: its rectangle is UISettings Width x Height around the origin.
    /// </summary>
    public class ScreenGame
    {
        public static UIInnerScreen selectedInnerScreen;

        public static float WidthNoPad
        {
            get { return Game.Def.uiSettings.Width; }
        }

        public static float HeightNoPad
        {
            get { return Game.Def.uiSettings.Height; }
        }

        public static bool IsVisible(Bounds bounds)
        {
            return new Bounds(Vector3.zero, new Vector3(WidthNoPad, HeightNoPad)).Intersects(bounds);
        }
    }
}
