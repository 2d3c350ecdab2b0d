/*
 * Component with an empty body: it defines no Unity messages.
 */
using UnityEngine;

namespace PRIDALIN.DQ2
{
    public class TrailEmitter : MonoBehaviour
    {
    }
}
