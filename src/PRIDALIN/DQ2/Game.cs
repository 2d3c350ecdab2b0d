using UnityEngine;
using Object = UnityEngine.Object;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// The one MonoBehaviour of the boot scene.
    /// </summary>
    public class Game : MonoBehaviour
    {
        public static T LoadRes<T>(string path) where T : Object
        {
            return Resources.Load<T>(path);
        }

        public static void UnloadRes(Object obj)
        {
            Resources.UnloadAsset(obj);
        }
    }
}
