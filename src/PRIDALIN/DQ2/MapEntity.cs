using UnityEngine;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// An entity put into the world for a node component, carrying it.
    /// </summary>
    public class MapEntity : MonoBehaviour
    {
        public NodeComponent nodeComponent;
    }
}
