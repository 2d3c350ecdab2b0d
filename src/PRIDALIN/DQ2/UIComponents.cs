using System.Collections.Generic;
using UnityEngine;

namespace PRIDALIN.DQ2
{
    public static class UIComponents
    {
        /// <summary>
        /// Destroys the object of each component in the list, then empties the list.
        /// </summary>
        public static void CleanupTinyCmpList<T>(List<T> list) where T : Component
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null)
                {
                    Object.Destroy(list[i].gameObject);
                }
            }
            list.Clear();
        }
    }
}
