using System;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// -1 for startingNodeId or endingNodeId means the area's first AreaStart or AreaEnd node.
    /// </summary>
    [Serializable]
    public class MapAreaDef
    {
        public int id;
        public int startingNodeId = -1;
        public int endingNodeId = -1;
    }
}
