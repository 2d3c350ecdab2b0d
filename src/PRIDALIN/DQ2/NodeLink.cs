using System;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// Where a node's path of the given type leads.
    /// </summary>
    [Serializable]
    public class NodeLink
    {
        public MapPathType pathType;
        public int toNodeId;
    }
}
