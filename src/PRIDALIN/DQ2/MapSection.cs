using System.Collections.Generic;
using UnityEngine;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// A piece of the world's track; where it splits, its paths, one of which is taken.
    /// </summary>
    public class MapSection : MonoBehaviour
    {
        public List<MapPath> paths = new List<MapPath>();
        public MapPath currentPath;

        public bool TrySwitchPathByType(MapPathType type)
        {
            MapPath path = paths.Find(p => p.type == type);
            if (path == null)
            {
                return false;
            }

            currentPath = path;
            return true;
        }

        /// <summary>
        /// A random point within radius of the center.
        /// </summary>
        public static Vector3 GetRandomSpawnPosition(Vector2 center, float radius)
        {
            float angle = Random.value * 2f * Mathf.PI;
            float distance = radius * Mathf.Sqrt(Random.value);
            return center + new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * distance;
        }
    }
}
