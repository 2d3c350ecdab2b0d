/*
 * Stateless extension helpers for transforms, vectors, cameras, lists, components and widgets. Pop
 * is the one that reaches outward: it runs its coroutine through Game.Run, so the Game behaviour
 * of the boot scene must exist and stay active. ClampWithinCamXBounds reads the UI width from
 * Game.Def.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PRIDALIN.DQ2
{
    public static class Extensions
    {
        /// <summary>
        /// A null array counts as empty, so callers need no separate null check.
        /// </summary>
        public static bool IsNullOrEmpty<T>(this T[] array)
        {
            return array == null || array.Length == 0;
        }

        /// <summary>
        /// Rotation is left as it was.
        /// </summary>
        public static void Reset(this Transform t)
        {
            t.localPosition = Vector3.zero;
            t.localScale = Vector3.one;
        }

        public static void Show(this Transform t)
        {
            t.gameObject.SetActive(true);
        }

        public static void Hide(this Transform t)
        {
            t.gameObject.SetActive(false);
        }

        public static void SetXY(this Transform t, float x, float y)
        {
            t.localPosition = new Vector3(x, y, t.localPosition.z);
        }

        public static void SetY(this Transform t, float y)
        {
            t.localPosition = t.localPosition.SetY(y);
        }

        public static void IncLocalY(this Transform t, float dy)
        {
            t.localPosition = t.localPosition.SetY(t.localPosition.y + dy);
        }

        /// <summary>
        /// Scales up by amount and back to normal over time, run on Game.
        /// </summary>
        public static void Pop(this Transform t, float amount, float time)
        {
            Game.Run(PopCR(t, amount, time));
        }

        /// <summary>
        /// Scale follows a triangle: 1 at the start, 1 + amount halfway, and back to 1 at the end.
        /// Example with amount 0.2 and time 0.4: elapsed 0.1 gives 1 + 0.2 * (1 - |0.5 - 1|) = 1.1,
        /// and elapsed 0.2 gives 1.2.
        /// </summary>
        static IEnumerator PopCR(Transform t, float amount, float time)
        {
            float elapsed = 0;
            while (elapsed < time)
            {
                float scale = 1 + amount * (1 - System.Math.Abs(2 * elapsed / time - 1));
                t.localScale = new Vector3(scale, scale, 1);
                // Yielding before adding dt makes the first frame show scale 1.
                yield return null;
                elapsed += Game.dt;
            }
            // Snaps to exactly 1 after the last step overshoots; a time of 0 or less skips the
            // loop and only does this.
            t.localScale = Vector3.one;
        }

        public static Color GetRarityColor(this ItemRarity rarity)
        {
            switch (rarity)
            {
                case ItemRarity.Rare:
                    return new Color(0.3f, 0.55f, 1f);
                default:
                    return Color.white;
            }
        }

        public static Vector3 SetY(this Vector3 v, float y)
        {
            return new Vector3(v.x, y, v.z);
        }

        public static Vector2 SetY(this Vector2 v, float y)
        {
            return new Vector2(v.x, y);
        }

        public static Vector2 Vec2(this Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        /// <summary>
        /// The rectangle an orthographic camera sees, in world units.
        /// </summary>
        public static Bounds ToWorldBounds(this Camera cam)
        {
            // orthographicSize is half the view height. Example: size 5 and aspect 1.6 give a 16
            // by 10 box centred on the camera, with zero depth.
            float height = cam.orthographicSize * 2f;
            return new Bounds(cam.transform.position, new Vector3(height * cam.aspect, height));
        }

        public static void AddIfNotExists<T>(this List<T> list, T item)
        {
            if (!list.Contains(item))
            {
                list.Add(item);
            }
        }

        public static void SetActive(this Component c, bool active)
        {
            c.gameObject.SetActive(active);
        }

        public static void SetActiveIfNot(this GameObject go, bool active)
        {
            // Checks activeSelf, the object's own flag, so a child of an inactive parent still
            // counts as active and is left alone.
            if (go.activeSelf != active)
            {
                go.SetActive(active);
            }
        }

        public static T GetOrAddComponent<T>(this Component c) where T : Component
        {
            T component = c.GetComponent<T>();
            if (component == null)
            {
                component = c.gameObject.AddComponent<T>();
            }
            return component;
        }

        /// <summary>
        /// Moves the widget along x so its whole width stays inside the screen's width.
        /// </summary>
        public static void ClampWithinCamXBounds(this UIWidget w)
        {
            // Treats x as centred on 0 in the units of uiSettings.Width. Example: width 320 and a
            // 100-wide widget clamp x into [-110, 110].
            float halfScreen = Game.Def.uiSettings.Width * 0.5f;
            float halfWidth = w.width * 0.5f;
            Vector3 pos = w.transform.position;
            pos.x = Mathf.Clamp(pos.x, -halfScreen + halfWidth, halfScreen - halfWidth);
            w.transform.position = pos;
        }
    }
}
