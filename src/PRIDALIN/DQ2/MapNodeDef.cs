/*
 * Each node serializes its components in one list per kind. RunFuncOnLists walks all of them in a
 * fixed order, and GetLinkFromPath picks the onward link for a path. allComponents is not
 * serialized, so its contents never come from saved data.
 */
using System;
using System.Collections.Generic;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// One node of the map: its area, its links to the next nodes and its components, one list
    /// per kind.
    /// </summary>
    [Serializable]
    public class MapNodeDef
    {
        public int id;
        public int areaId;
        public MapNodeAreaPosition areaPosition;
        public List<NodeLink> links = new List<NodeLink>();

        public List<BreakableNC> breakables = new List<BreakableNC>();
        public List<SplitPathChoiceNC> splitPathChoices = new List<SplitPathChoiceNC>();
        public List<SwitchNC> switches = new List<SwitchNC>();
        public List<ObstacleNC> obstacles = new List<ObstacleNC>();
        public List<MerchantNC> merchants = new List<MerchantNC>();
        public List<EmberprintNC> emberprints = new List<EmberprintNC>();
        public List<TrunkNC> trunks = new List<TrunkNC>();
        public List<PickupNC> pickups = new List<PickupNC>();
        public List<SpawnerNC> spawners = new List<SpawnerNC>();
        public List<PropNC> props = new List<PropNC>();

        [NonSerialized] public List<NodeComponent> allComponents = new List<NodeComponent>();

        /// <summary>
        /// Null when no link follows that path.
        /// </summary>
        public NodeLink GetLinkFromPath(MapPathType path)
        {
            // The first link of that type wins; later links with the same path type are never
            // returned.
            return links.Find(link => link.pathType == path);
        }

        public void RunFuncOnLists(Action<NodeComponent> fn)
        {
            // The order is fixed, breakables first and props last, and fn sees every component of
            // one kind before the next kind.
            breakables.ForEach(fn);
            splitPathChoices.ForEach(fn);
            switches.ForEach(fn);
            obstacles.ForEach(fn);
            merchants.ForEach(fn);
            emberprints.ForEach(fn);
            trunks.ForEach(fn);
            pickups.ForEach(fn);
            spawners.ForEach(fn);
            props.ForEach(fn);
        }
    }
}
