/*
 * Serializable set of three AnimationCurves kept as data, not code.
 */
using System;
using UnityEngine;

namespace PRIDALIN.DQ2
{
    [Serializable]
    public class GameCurves
    {
        public AnimationCurve hugeOverShoot;
        public AnimationCurve smoothParabola;
        public AnimationCurve transIn;
    }
}
