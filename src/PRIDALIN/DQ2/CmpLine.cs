using UnityEngine;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// A line between two skill slots, drawn as a sprite centred between them and turned to run
    /// from one to the other.
    /// </summary>
    public class CmpLine : MonoBehaviour
    {
        public Vector2 from;
        public Vector2 to;

        public static CmpLine Spawn(Transform parent, Vector2 from, Vector2 to)
        {
            GameObject go = new GameObject("CmpLine");
            go.transform.SetParent(parent, false);
            go.transform.localPosition = (from + to) * 0.5f;
            go.transform.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(to.y - from.y, to.x - from.x) * Mathf.Rad2Deg);
            CmpLine line = go.AddComponent<CmpLine>();
            line.from = from;
            line.to = to;
            go.AddComponent<UISprite>().width = (int)Vector2.Distance(from, to);
            return line;
        }
    }
}
