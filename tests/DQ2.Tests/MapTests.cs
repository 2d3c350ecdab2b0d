/*
 * Tests the map graph lookups and the node components that place entities, split paths and monster
 * spawners into a running world. World boots the game and sets the statics these rely on
 * (Map.CurrentMap, Map.currentNode, Game.state and the HUD), so it runs before any component is
 * spawned. Section places a MapSection at a given height with the listed paths, and Enemies
 * collects spawned enemies by def id. Components go through TrySpawn, which activates them once
 * their conditions, delay and position allow, then Tick, which moves an active one on to Dead.
 * Positions are chosen against the camera's top edge and each component's radius.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace PRIDALIN.DQ2.Tests
{
    public class MapTests : EngineTest
    {
        /// <summary>
        /// A booted game with the camera at the origin (its top edge at y = 5), the HUD, the
        /// player and the test map.
        /// </summary>
        static Player World()
        {
            new GameObject("Camera").AddComponent<Camera>();
            Booted();
            new GameObject("HUD").AddComponent<ScreenHUD>();
            Player player = new GameObject("Player").AddComponent<Player>();
            // The breakable's extra enemy in the spawn test takes this area id of 4.
            player.currentArea = new MapAreaDef { id = 4 };
            Map.CurrentMap = Game.LoadRes<MapNodesDef>("Tests/Map");
            // Node 1 is the start for the split-path test, whose Left and Right choices lead to
            // nodes 2 and 3.
            Map.currentNode = Map.CurrentMap.GetMapNode(1);
            Game.state = GameState.Playing;
            return player;
        }

        static MapSection Section(float y, params MapPathType[] paths)
        {
            MapSection section = new GameObject("Section").AddComponent<MapSection>();
            section.transform.position = new Vector3(0, y);
            section.paths = paths.Select(type => new MapPath { type = type }).ToList();
            return section;
        }

        static Enemy[] Enemies(int id)
        {
            return Object.FindObjectsOfType<Enemy>().Where(e => e.def.id == id).ToArray();
        }

        [Fact]
        public void MapNodesDefIndexesNodesAreasAndComponents()
        {
            MapNodesDef map = Game.LoadRes<MapNodesDef>("Tests/Map");
            MapNodeDef first = map.GetMapNode(1), second = map.GetMapNode(2), third = map.GetMapNode(3);
            Assert.Equal(1, first.areaId);
            // Nodes 1 and 2 form area 1, and area 2 also has two nodes. An unknown area gives
            // null, not an empty list.
            Assert.Equal(new[] { first, second }, map.GetAreaNodes(1));
            Assert.Equal(2, map.GetAreaNodes(2).Count);
            Assert.Null(map.GetAreaNodes(9));

            // Component ids are looked up across the whole map: 100 is node 1's breakable and 101
            // its prop. allComponents lists breakables before props, and the fourth node def in
            // the list has none.
            Assert.Same(first.breakables[0], map.GetNodeComponent(100));
            Assert.Same(first.props[0], map.GetNodeComponent(101));
            Assert.Null(map.GetNodeComponent(102));
            Assert.Equal(new NodeComponent[] { first.breakables[0], first.props[0] }, first.allComponents);
            Assert.Empty(map.mapNodeDefs[3].allComponents);

            // Area 1 has no starting node (-1). Its first node is node 2 and its last is node 1,
            // the reverse of the order GetAreaNodes lists. Area 3 gives null for both.
            Assert.Equal(-1, map.GetMapArea(1).startingNodeId);
            // Node 1's Left link leads to node 2; node 3 has no Left link, so the result is null.
            Assert.Same(second, map.GetNextNode(first, MapPathType.Left, out NodeLink link));
            Assert.Equal(2, link.toNodeId);
            Assert.Null(map.GetNextNode(third, MapPathType.Left, out link));

            Assert.Same(second, map.GetFirstNodeOfArea(map.GetMapArea(1)));
            Assert.Same(first, map.GetLastNodeOfArea(map.GetMapArea(1)));
            Assert.Same(third, map.GetFirstNodeOfArea(map.GetMapArea(2)));
            Assert.Null(map.GetFirstNodeOfArea(map.GetMapArea(3)));
            Assert.Null(map.GetLastNodeOfArea(map.GetMapArea(3)));
        }

        [Fact]
        public void NodeComponentsSpawnTheirEntitiesWhenReady()
        {
            Player player = World();
            MapSection section = Section(3);
            var breakable = new BreakableNC
            {
                localPosition = new Vector2(0, 1),
                visualMapSection = section,
                activationConditions = { new Condition { minLevel = 2 } },
                onActivateSpawnables = new Spawnables { monsterIds = { 0 } },
                curActivationDelay = 0.2f
            };
            // At the player's starting level the minLevel 2 condition fails, and the 0.2 s delay
            // is left untouched.
            breakable.TrySpawn(0.1f);
            Assert.Equal((NodeComponent.State.NotActive, 0.2f), (breakable.state, breakable.curActivationDelay));

            player.level = 2;
            // At level 2 the delay counts down. 0.2 - 0.1 leaves 0.1, so the component stays
            // inactive; the second 0.1 step activates it.
            breakable.TrySpawn(0.1f);
            Assert.Equal(NodeComponent.State.NotActive, breakable.state);
            breakable.TrySpawn(0.1f);
            Assert.True(breakable.state == NodeComponent.State.Active && breakable.spawnedIntoWorldAtSomePoint);
            GameObject entity = GameObject.Find("Breakable");
            // The section at y 3 plus localPosition (0, 1) puts the entity at (0, 4). The extra
            // monster 0 spawns there too, in the player's area 4.
            Assert.Equal(new Vector3(0, 4), entity.transform.position);
            Assert.Same(breakable, entity.GetComponent<MapEntity>().nodeComponent);
            Enemy extra = Assert.Single(Enemies(0));
            Assert.Equal((4, new Vector3(0, 4)), (extra.areaId, extra.transform.position));

            var kinds = new Dictionary<string, NodeComponent>
            {
                ["Switch"] = new SwitchNC(), ["Obstacle"] = new ObstacleNC(), ["Merchant"] = new MerchantNC(),
                ["Emberprint"] = new EmberprintNC(), ["Trunk"] = new TrunkNC(), ["Pickup"] = new PickupNC(), ["Prop"] = new PropNC()
            };
            // Every other component kind spawns an object named after it.
            foreach (var kind in kinds)
            {
                kind.Value.visualMapSection = section;
                kind.Value.TrySpawn(0.1f);
                Assert.NotNull(GameObject.Find(kind.Key));
            }

            var far = new PickupNC { visualMapSection = section, localPosition = new Vector2(0, 10) };
            // At y 13 the pickup lies far above the camera's top edge, so it does not spawn.
            far.TrySpawn(0.1f);
            Assert.Equal(NodeComponent.State.NotActive, far.state);

            Game.state = GameState.CreditsRoll;
            var obstacle = new ObstacleNC { visualMapSection = section };
            var prop = new PropNC { visualMapSection = section };
            obstacle.TrySpawn(0.1f);
            prop.TrySpawn(0.1f);
            // Under CreditsRoll the obstacle does not spawn while the prop still does. The state
            // is set back afterwards because Game.state is shared.
            Assert.Equal((NodeComponent.State.NotActive, NodeComponent.State.Active), (obstacle.state, prop.state));
            Game.state = GameState.Playing;
        }

        [Fact]
        public void SplitPathShowsArrowsAndSwitchesToThePlayersLane()
        {
            Player player = World();
            MapSection section = Section(10, MapPathType.Left, MapPathType.Right);
            var split = new SplitPathChoiceNC { radius = 2, visualMapSection = section };
            player.transform.position = new Vector3(0, 7);
            // The split sits at y 10 with radius 2, so at y 7 the player is outside it. At 8.5 the
            // player is inside, and arrows for both paths show at (0, 12): the section's y plus
            // the radius.
            split.TrySpawn(0.1f);
            Assert.Equal(NodeComponent.State.NotActive, split.state);

            player.transform.position = new Vector3(0, 8.5f);
            split.TrySpawn(0.1f);
            Assert.Equal(NodeComponent.State.Active, split.state);
            Assert.Equal(new[] { MapPathType.Left, MapPathType.Right }, ScreenHUD.instance.shownPathArrows);
            Assert.Equal(new Vector2(0, 12), ScreenHUD.instance.pathArrowPosition);

            // The first tick, with the player still at 8.5, keeps the split active. Once the
            // player passes y 12 in the left lane, it dies, clears the arrows, takes the Left path
            // and moves the current node to 2.
            split.Tick(0.1f);
            Assert.Equal(NodeComponent.State.Active, split.state);
            player.currentLane = LanePosition.LeftLane;
            player.transform.position = new Vector3(0, 13);
            split.Tick(0.1f);
            Assert.Equal(NodeComponent.State.Dead, split.state);
            Assert.Empty(ScreenHUD.instance.shownPathArrows);
            Assert.Equal((MapPathType.Left, 2), (section.currentPath.type, Map.currentNode.id));

            Map.currentNode = Map.CurrentMap.GetMapNode(1);
            MapSection centre = Section(10, MapPathType.Left, MapPathType.Right);
            split = new SplitPathChoiceNC { radius = 2, visualMapSection = centre };
            // From the centre lane no path is chosen, and the node stays at 1.
            player.currentLane = LanePosition.CenterLane;
            player.transform.position = new Vector3(0, 9);
            split.TrySpawn(0.1f);
            player.transform.position = new Vector3(0, 13);
            split.Tick(0.1f);
            Assert.Equal((null, 1), (centre.currentPath, Map.currentNode.id));

            MapSection single = Section(10, MapPathType.Left, MapPathType.Right);
            // With Left ignored, only Right remains and no arrows are shown, so the split stays
            // inactive. Passing the section still takes Right and moves node 1 on to node 3.
            split = new SplitPathChoiceNC { radius = 2, visualMapSection = single, ignoredPathTypes = { MapPathType.Left } };
            player.transform.position = new Vector3(0, 9);
            split.TrySpawn(0.1f);
            Assert.Equal(NodeComponent.State.NotActive, split.state);
            player.transform.position = new Vector3(0, 13);
            split.Tick(0.1f);
            Assert.Equal((MapPathType.Right, 3), (single.currentPath.type, Map.currentNode.id));
        }

        [Fact]
        public void MonsterSpawnerSpawnsBatchesUntilItsCount()
        {
            Player player = World();
            player.level = 8;
            var spawner = new SpawnerNC
            {
                visualMapSection = Section(8),
                mapNodeId = 2,
                monsterSpawnIDs = { new MonsterSpawnParams { monsterID = 1, chance = 1, alternatePalette = 3 } },
                spawnAmount = 2, spawnRate = 1, spawnCount = 2, spawnDelay = 0.5f, radius = 1, disableRewards = true,
                onSpawnSpawnables = new Spawnables { monsterIds = { 0 } }
            };
            // Being in an outpost blocks spawning. Reset prepares the counters before the first
            // TrySpawn.
            player.InOutpost = true;
            Assert.False(spawner.CanSpawn());
            player.InOutpost = false;
            spawner.Reset();
            spawner.TrySpawn(0.1f);
            Assert.Equal(NodeComponent.State.Active, spawner.state);

            // Nothing spawns after 1 s. After another 0.5 s the first batch of spawnAmount 2
            // appears within radius 1 of (0, 8), in node 2's area 1 with palette 3.
            // onSpawnSpawnables adds two monster 0 enemies, one per enemy in the batch.
            spawner.Tick(1f);
            Assert.Empty(Enemies(1));
            spawner.Tick(0.5f);
            Enemy[] batch = Enemies(1);
            Assert.Equal(2, batch.Length);
            Assert.All(batch, e => Assert.Equal((5, 1, 3, true, true), (e.level, e.areaId, e.palette, e.disableRewards, e.fromSpawner)));
            Assert.All(batch, e => Assert.InRange(Vector2.Distance(e.transform.position, new Vector2(0, 8)), 0, 1));
            Assert.Equal(2, Enemies(0).Length);
            Assert.Equal(NodeComponent.State.Active, spawner.state);

            // A second batch after another 1 s brings the count to 4 and reaches spawnCount 2, so
            // the spawner dies and can't spawn again.
            spawner.Tick(1f);
            Assert.Equal((4, NodeComponent.State.Dead), (Enemies(1).Length, spawner.state));
            Assert.False(spawner.CanSpawn());
        }

        [Fact]
        public void SpawnerRulesOnEmptyListsResetAndTheCamera()
        {
            World();
            var empty = new SpawnerNC { visualMapSection = Section(20), mapNodeId = 1, spawnAmount = 0, spawnRate = 0, spawnCount = 1 };
            // Reset raises a zero spawnAmount and spawnRate to 1 and sets the timer to 1. With no
            // monster ids, a tick still counts one spawn, and spawnCount 1 ends the spawner.
            empty.Reset();
            Assert.Equal((1, 1f, 1f), (empty.spawnAmount, empty.spawnRate, empty.curSpawnTime));
            empty.Tick(1f);
            Assert.Equal((1, NodeComponent.State.Dead), (empty.curSpawnCount, empty.state));

            // This section sits at y 6, just above the camera's top edge. A default spawn entry
            // gives monster 0, placed exactly at the section's position, and one 2 s tick both
            // spawns it and ends the spawner.
            var nearCamera = new SpawnerNC { visualMapSection = Section(6), mapNodeId = 1, monsterSpawnIDs = { new MonsterSpawnParams() } };
            nearCamera.Reset();
            nearCamera.Tick(2f);
            Assert.Equal((NodeComponent.State.Dead, 1), (nearCamera.state, Enemies(0).Length));
            Assert.Equal(new Vector3(0, 6), Enemies(0)[0].transform.position);
        }
    }
}
