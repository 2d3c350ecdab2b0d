using UnityEngine;

namespace PRIDALIN.DQ2
{
    public static class CameraController
    {
        /// <summary>
        /// What the main camera sees, in world units.
        /// </summary>
        public static Bounds worldBounds
        {
            get { return Game.mainCamera.ToWorldBounds(); }
        }
    }
}
