using UnityEngine;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// The top info bar.
    /// </summary>
    public class CmpTopInfo : MonoBehaviour
    {
        public static CmpTopInfo instance;

        void Awake()
        {
            instance = this;
        }
    }
}
