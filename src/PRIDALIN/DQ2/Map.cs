namespace PRIDALIN.DQ2
{
    /// <summary>
    /// The loaded map and the node the player is in.
    /// </summary>
    public static class Map
    {
        public static MapNodesDef CurrentMap;
        public static MapNodeDef currentNode;

        /// <summary>
        /// The current node becomes the one its path of that type leads to.
        /// </summary>
        public static void SwapInNodeSectionOfType(MapPathType type)
        {
            NodeLink link;
            currentNode = CurrentMap.GetNextNode(currentNode, type, out link);
        }
    }
}
