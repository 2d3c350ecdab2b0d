using System;
using System.Collections;
using UnityEngine;

namespace PRIDALIN.DQ2.Utils
{
    /// <summary>
    /// Tweens run as coroutines; each sets its start value at once, steps by Game.dt each frame
    /// and ends on its end value, or, for Tint and Move with a curve, on the curve's last value.
    /// </summary>
    public static class Coroutines
    {
        public static IEnumerator Fade(UIWidget widget, float from, float to, float time)
        {
            float t = 0;
            while (t < time)
            {
                widget.alpha = Mathf.Lerp(from, to, t / time);
                yield return null;
                t += Game.dt;
            }
            widget.alpha = to;
        }

        /// <summary>
        /// The colour goes from -> to by the curve's value, so a curve that returns to 0 ends on from.
        /// </summary>
        public static IEnumerator Tint(UIWidget widget, Color from, Color to, float time, AnimationCurve curve)
        {
            float t = 0;
            while (t < time)
            {
                widget.color = Color.LerpUnclamped(from, to, curve.Evaluate(t / time));
                yield return null;
                t += Game.dt;
            }
            widget.color = Color.LerpUnclamped(from, to, curve.Evaluate(1));
        }

        public static IEnumerator Move(Transform t, Vector3 from, Vector3 to, float time, AnimationCurve curve = null)
        {
            float elapsed = 0;
            while (elapsed < time)
            {
                float amount = elapsed / time;
                t.localPosition = Vector3.LerpUnclamped(from, to, curve != null ? curve.Evaluate(amount) : amount);
                yield return null;
                elapsed += Game.dt;
            }
            t.localPosition = Vector3.LerpUnclamped(from, to, curve != null ? curve.Evaluate(1) : 1);
        }

        /// <summary>
        /// Moves the world position to the target, which may move meanwhile; a time of 0 places it
        /// at once. A null target leaves the position as it is.
        /// </summary>
        public static IEnumerator MoveItWorld(Transform t, Func<Vector3?> getTargetPos, float time)
        {
            Vector3 start = t.position;
            float elapsed = 0;
            while (elapsed < time)
            {
                Vector3? target = getTargetPos();
                if (target.HasValue)
                {
                    t.position = Vector3.Lerp(start, target.Value, elapsed / time);
                }
                yield return null;
                elapsed += Game.dt;
            }

            Vector3? end = getTargetPos();
            if (end.HasValue)
            {
                t.position = end.Value;
            }
        }
    }
}
