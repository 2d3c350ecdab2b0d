/*
 * Indexes map nodes, map areas and their node components by id, and defines the node components
 * that spawn things into the world when their conditions are met. When the MapNodesDef asset
 * loads, OnEnable builds the id dictionaries, and the getters and the area start/end and next-node
 * queries read from them. Each NodeComponent moves from NotActive to Active through TrySpawn,
 * which runs CanSpawn, an activation delay and a credits check, then calls Spawn. Subclasses
 * override CanSpawn, Spawn, Tick and Reset: most hand their section position to a Game factory,
 * SplitPathChoiceNC switches map paths by the player's lane, and SpawnerNC spawns monsters in
 * timed waves.
 */
using System;
using System.Collections.Generic;
using Random = System.Random;
using UnityEngine;

namespace PRIDALIN.DQ2
{
    [CreateAssetMenu(fileName = "MapNodesDef", menuName = "DQ2/Defs/MapNodesDef")]
    public class MapNodesDef : ScriptableObject
    {
        public int startingAreaId;
        public MapNodeDef[] mapNodeDefs;
        public MapAreaDef[] mapAreaDefs;

        /// <summary>
        /// Built only by OnEnable. The getters read these dictionaries without null checks, so
        /// OnEnable must first run with a non-null mapNodeDefs, and also a non-null mapAreaDefs for
        /// areaIdLookup.
        /// </summary>
        private Dictionary<int, MapNodeDef> nodeIdLookup;
        private Dictionary<int, MapAreaDef> areaIdLookup;

        /// <summary>
        /// compIdLookup maps each NodeComponent to its globalId. areaNodesLookup groups nodes by
        /// areaId, and because grouping happens before the duplicate-id check in OnEnable, it also
        /// holds nodes whose id was already taken.
        /// </summary>
        private Dictionary<long, NodeComponent> compIdLookup;
        private Dictionary<int, List<MapNodeDef>> areaNodesLookup;

        /// <summary>
        /// Returns the list stored in the dictionary itself, so a caller that changes it changes
        /// the index. An area with no nodes gives null.
        /// </summary>
        public List<MapNodeDef> GetAreaNodes(int areaId)
        {
            areaNodesLookup.TryGetValue(areaId, out List<MapNodeDef> nodes);

            return nodes;
        }

        /// <summary>
        /// On a miss, TryGetValue leaves comp at its default, so an unknown globalId returns null.
        /// </summary>
        public NodeComponent GetNodeComponent(long id)
        {
            compIdLookup.TryGetValue(id, out NodeComponent comp);

            return comp;
        }

        /// <summary>
        /// Unknown node ids return null. GetNextNode and both area start/end lookups resolve their
        /// results through this.
        /// </summary>
        public MapNodeDef GetMapNode(int id)
        {
            nodeIdLookup.TryGetValue(id, out MapNodeDef mapNode);

            return mapNode;
        }

        /// <summary>
        /// Follows the fromNode link for fromPath to the node it points at. When there is no link,
        /// both the result and link are null. When the link names an id that is not indexed, link
        /// is set but the result is null.
        /// </summary>
        public MapNodeDef GetNextNode(MapNodeDef fromNode, MapPathType fromPath, out NodeLink link)
        {
            MapNodeDef nextNode = null;

            link = fromNode.GetLinkFromPath(fromPath);
            if(link != null)
            {
                nextNode = GetMapNode(link.toNodeId);
            }

            return nextNode;
        }

        /// <summary>
        /// Unknown area ids return null. This works only if mapAreaDefs was non-null when OnEnable
        /// ran.
        /// </summary>
        public MapAreaDef GetMapArea(int id)
        {
            areaIdLookup.TryGetValue(id, out MapAreaDef mapArea);

            return mapArea;
        }

        /// <summary>
        /// An explicit startingNodeId takes priority. At -1, mapNodeDefs is scanned in array order
        /// for the first AreaStart node of this area, and null is returned if none is found.
        /// </summary>
        public MapNodeDef GetFirstNodeOfArea(MapAreaDef area)
        {
            if(area.startingNodeId != -1)
            {
                return GetMapNode(area.startingNodeId);
            }

            for (int i = 0; i < mapNodeDefs.Length; i++)
            {
                MapNodeDef node = mapNodeDefs[i];
                if(node.areaId == area.id &&
                    node.areaPosition == MapNodeAreaPosition.AreaStart)
                {
                    return node;
                }
            }

            return null;
        }

        /// <summary>
        /// Mirrors GetFirstNodeOfArea: endingNodeId wins unless it is -1, otherwise the first
        /// AreaEnd node of the area in array order is returned.
        /// </summary>
        public MapNodeDef GetLastNodeOfArea(MapAreaDef area)
        {
            if(area.endingNodeId != -1)
            {
                return GetMapNode(area.endingNodeId);
            }

            for (int i = 0; i < mapNodeDefs.Length; i++)
            {
                MapNodeDef node = mapNodeDefs[i];
                if(node.areaId == area.id &&
                    node.areaPosition == MapNodeAreaPosition.AreaEnd)
                {
                    return node;
                }
            }

            return null;
        }

        /// <summary>
        /// Unity calls OnEnable when the asset loads, so every index is rebuilt from scratch on
        /// each call, and null entries in mapNodeDefs are skipped.
        /// </summary>
        public void OnEnable()
        {
            // Loop through all unique NodeComponents in the game. This will
            // allow us to do faster look ups of NodeComponents using a unique id instead of having
            // to perform FindObjectsOfType all the time.
            //
            // But a unique index must be assigned to all the NodeComponents of each MapNodeDef. Hopefully
            // through a robust editor script so this doesn't prove to be an issue longterm.
            if(mapNodeDefs == null)
                return;


            // New dictionaries replace any left from an earlier OnEnable call, so stale entries
            // cannot survive a reload.
            compIdLookup = new Dictionary<long, NodeComponent>();
            nodeIdLookup = new Dictionary<int, MapNodeDef>();
            areaNodesLookup = new Dictionary<int, List<MapNodeDef>>();

            for (int i = 0; i < mapNodeDefs.Length; i++)
            {
                MapNodeDef node = mapNodeDefs[i];

                if(node == null)
                    continue;

                // Creates the area's bucket the first time one of its nodes is seen.
                if(!areaNodesLookup.TryGetValue(node.areaId, out List<MapNodeDef> nodes))
                {
                    nodes = new List<MapNodeDef>();
                    areaNodesLookup[node.areaId] = nodes;
                }

                nodes.AddIfNotExists(node);

                // Reset on every pass so that repeated OnEnable calls do not add the same
                // components twice.
                node.allComponents = new List<NodeComponent>();

                // Try an ensure that all NodeComponents on MapNodeDefs all have a unique id
                // For a duplicate node id the first node wins: later ones are not indexed and
                // their components are neither collected nor registered, and their allComponents
                // list stays empty.
                if(!nodeIdLookup.ContainsKey(node.id))
                {
                    nodeIdLookup.Add(node.id, node);

                    // Each component the node yields is added to allComponents. When two
                    // components share a globalId, only the first is indexed in compIdLookup, but
                    // both stay in their node's list.
                    node.RunFuncOnLists(cmp =>
                    {
                        node.allComponents.Add(cmp);

                        if(!compIdLookup.ContainsKey(cmp.globalId))
                        {
                            compIdLookup.Add(cmp.globalId, cmp);
                        }
                    });
                }
            }
            
            // Areas are optional. When mapAreaDefs is null, areaIdLookup is not assigned on this
            // call.
            if(mapAreaDefs == null)
                return;

            areaIdLookup = new Dictionary<int, MapAreaDef>();

            for (int i = 0; i < mapAreaDefs.Length; i++)
            {
                MapAreaDef area = mapAreaDefs[i];
                // Duplicate area ids keep the first entry in array order.
                if(!areaIdLookup.ContainsKey(area.id))
                {
                    areaIdLookup.Add(area.id, area);
                }
            }
            
        }
    }

    /// <summary>
    /// Base for placed world entities. state moves from NotActive to Active in TrySpawn, and
    /// subclasses may set it to Dead. Subclasses customise CanSpawn, Spawn, Tick and Reset.
    /// </summary>
    [Serializable]
    public class NodeComponent : ICloneable, INodeComponent
    {
        // NodeComponents define where certain entities in the world
        // will spawn and what they will be. Each NodeComponent can be
        // staticly assigned a unique id throughout the editor so that
        // we dont have to call the expensive FindObjectOfType function
        // to search for GameObject references to these NodeComponents.
        public Color alternateColor = Color.clear;
        /// <summary>
        /// Read by subclasses: SplitPathChoiceNC uses it as the trigger distance and arrow offset,
        /// and SpawnerNC uses it as the scatter radius when above zero.
        /// </summary>
        public float radius;

        [HideAttribute]
        public List<Condition> activationConditions = new List<Condition>();

        /// <summary>
        /// TrySpawn sets it on activation, and nothing in this class clears it.
        /// </summary>
        [NonSerialized] public bool spawnedIntoWorldAtSomePoint;
        
        // This isn't actually a sectionId, but a unique id given to NodeComponents
        // to allow them to be identified by the component. This is done so we don't need
        // to do FindObject lookups to find instances of NodeComponents in the game
        [HideAttribute] public long globalId;
        /// <summary>
        /// mapNodeId is resolved through Map.CurrentMap in AreaId. localPosition is relative to
        /// visualMapSection's transform.
        /// </summary>
        [HideAttribute] public int mapNodeId;
        [HideAttribute] public Vector2 localPosition;
        [HideAttribute] public NodeCmpType type;

        public float activationDelay;
        public Spawnables onActivateSpawnables;
        /// <summary>
        /// Runtime only. While it is null, both position getters return the origin.
        /// </summary>
        [NonSerialized] public MapSection visualMapSection;
        public float alternateRadius = 1.3f;

        /// <summary>
        /// Not serialized, so a deserialized component starts at NotActive with zero delay.
        /// </summary>
        [NonSerialized] public State state; 
        [NonSerialized] public float curActivationDelay;

        /// <summary>
        /// Resolves the owning node in the current map on each read, so mapNodeId must exist there
        /// or the lookup result is null.
        /// </summary>
        public int AreaId
        {
            get
            {
                MapNodeDef mapNode = Map.CurrentMap.GetMapNode(mapNodeId);
                return mapNode.areaId;
            }
        }

        /// <summary>
        /// Converts localPosition to world space through the section's transform. The Vector3
        /// result is narrowed to Vector2, dropping z.
        /// </summary>
        public Vector2 GetWorldPosFromSection()
        {
            return visualMapSection != null ? visualMapSection.transform.TransformPoint(localPosition) : Vector3.zero;
        }

        /// <summary>
        /// Needs the conditions to pass, the component not to be Dead, and the point one unit below
        /// it to sit under the camera's top edge. For example, y=10 with bounds max y 9.5 gives 9
        /// &lt; 9.5, so it can spawn.
        /// </summary>
        public bool GenericCanSpawn()
        {
            bool allConditionsPassed = MeetsConditionalCheck();

            bool result = allConditionsPassed && (state != State.Dead);

            return result && ((GetWorldPosFromSection().y - 1.0f) < CameraController.worldBounds.max.y);
        }

        /// <summary>
        /// An empty condition list passes without consulting ConditionManager.
        /// </summary>
        public bool MeetsConditionalCheck()
        {
            bool allConditionsPassed = true;

            if(activationConditions.Count > 0)
            {
                allConditionsPassed = ConditionManager.MeetsAllConditions(Game.player, activationConditions);
            }

            return allConditionsPassed;
        }

        /// <summary>
        /// Gives the same value as GetWorldPosFromSection. TrySpawn uses it to place
        /// onActivateSpawnables.
        /// </summary>
        public Vector2 WorldPos
        {
            get
            {
               return visualMapSection != null ? visualMapSection.transform.TransformPoint(localPosition) : Vector2.zero;
            }
        }

        public enum State
        {
            NotActive,
            Active,
            Dead
        }
        
        /// <summary>
        /// MemberwiseClone is shallow, so the clone shares reference fields such as
        /// activationConditions and onActivateSpawnables with the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Does nothing unless the state is NotActive, so a component activates at most once until
        /// something sets its state back.
        /// </summary>
        public void TrySpawn(float dt)
        {
            if (state == State.NotActive)
            {
                bool correctConditions = CanSpawn();
                // The delay only counts down on calls where CanSpawn passes, so time spent with
                // failing conditions does not use up the delay.
                bool readyTimeDelay = correctConditions ? NoSpawnDelay(dt) : false;
    
                if (correctConditions && readyTimeDelay)
                {
                    // Returns before the state changes, so during the credits the component stays
                    // NotActive and is checked again on the next call.
                    if (Game.state == GameState.CreditsRoll && !CanSpawnDuringCredits())
                    {
                        return;
                    }
                    
                    state = State.Active;
    
                    // The extra spawnables need the player's current area id. Without an area they
                    // are skipped, but activation still goes ahead.
                    if(onActivateSpawnables != null && Game.player.currentArea != null)
                    {
                        onActivateSpawnables.Spawn(WorldPos, Game.player.currentArea.id);
                    }

                    spawnedIntoWorldAtSomePoint = true;
                    // The returned GameObject is discarded here.
                    Spawn();
                }
            }
        }

        public virtual void Reset() {}

        public virtual bool CanSpawn()
        {
            return GenericCanSpawn();
        }

        /// <summary>
        /// Takes dt from the remaining delay on each call. For example, a delay of 0.5 with dt 0.2
        /// gives 0.3, 0.1, then -0.1, so it returns true on the third call.
        /// </summary>
        public bool NoSpawnDelay(float dt)
        {
            curActivationDelay -= dt;
            return (curActivationDelay <= 0.0f);
        }

        /// <summary>
        /// By default nothing activates during the credits. BreakableNC and PropNC override this to
        /// true.
        /// </summary>
        public virtual bool CanSpawnDuringCredits() {
            return false;
        }

        /// <summary>
        /// The base component spawns nothing.
        /// </summary>
        public virtual GameObject Spawn()
        {
            return null;
        }

        public virtual void Tick(float dt) {}
    }

    /// <summary>
    /// A breakable object made by Game.CreateBreakable. It may appear during the credits.
    /// </summary>
    [Serializable]
    public class BreakableNC : NodeComponent
    {
        public BreakableType breakableType;
        public SessionSecretType secretType;
        [NonSerialized] public bool broken;

        public List<int> onBreakCmpsToDisable;

        public override bool CanSpawnDuringCredits() {
            return true;
        }

        /// <summary>
        /// Clears broken so a freshly spawned breakable starts intact.
        /// </summary>
        public override GameObject Spawn()
        {
            broken = false;
            return Game.CreateBreakable(GetWorldPosFromSection(), this).gameObject;
        }
    }

    /// <summary>
    /// A trigger at a path fork. While the player is inside its radius it shows direction arrows,
    /// and when the player leaves it picks the map path matching the player's lane.
    /// </summary>
    [Serializable]
    public class SplitPathChoiceNC : NodeComponent
    {
        public MapPathTriggerType triggerType;
        public bool dontShowUIArrows;
        /// <summary>
        /// Runtime list of the fork's available path types, rebuilt by CanSpawn and read by Spawn
        /// and Tick.
        /// </summary>
        [NonSerialized] public List<MapPathType> currentPathTypes = new List<MapPathType>();
        public List<MapPathType> ignoredPathTypes = new List<MapPathType>();

        /// <summary>
        /// Replaces GenericCanSpawn entirely, so the camera-edge check is not applied. It passes
        /// only while the player is within radius and at least two non-ignored paths remain.
        /// </summary>
        public override bool CanSpawn()
        {
            bool spawn = false;

            if(state == State.NotActive)
            {
                // Calls MeetsAllConditions directly, even when activationConditions is empty.
                bool correctConditions = ConditionManager.MeetsAllConditions(Game.player, activationConditions);
                if(WithinMapPathTrigger()
                    && MeetsMapPathRequirement(triggerType)
                    && correctConditions)
                {
                    currentPathTypes.Clear();

                    List<MapPath> subPaths = visualMapSection.paths;
                    for (int i = 0; i < visualMapSection.paths.Count; i++)
                    {
                        MapPath p = subPaths[i];

                        if(ignoredPathTypes.Contains(p.type))
                            continue;

                        currentPathTypes.Add(p.type);
                    }

                    // A single remaining path does not activate the arrows.
                    if(currentPathTypes.Count > 1)
                    {
                        spawn = true;
                    }
                }
            }
            
            return spawn;
        }

        /// <summary>
        /// Places the distance marker radius units beyond the node, on the side away from the
        /// player. For example, a node at (0,10), a player at (0,7) and radius 2 give (0,12). It
        /// returns null, so nothing is created in the world.
        /// </summary>
        public override GameObject Spawn()
        {
            if(Game.player != null)
            {
                Vector2 arrowPos = GetWorldPosFromSection() + ((GetWorldPosFromSection() - Game.player.transform.position.Vec2()).normalized * radius);
                if(!dontShowUIArrows)
                {
                    if(currentPathTypes.Count > 1 && ScreenHUD.instance)
                    {
                        // Hides every arrow first, then shows only the current path types, so
                        // arrows from an earlier fork do not linger.
                        ScreenHUD.instance.ShowPathArrows(ScreenHUD.allMapPathTypes, false);
                        ScreenHUD.instance.ShowPathArrows(currentPathTypes, true);
                        ScreenHUD.instance.SetPathRemainingDistance(arrowPos);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Acts only once the player has left the trigger radius: it marks the component Dead,
        /// hides the arrows for the player's lane, then tries to switch the section to a path.
        /// </summary>
        public override void Tick(float dt)
        {
            if(!WithinMapPathTrigger())
            {
                state = State.Dead;
                LanePosition playerLane = Game.player.currentLane;
                if(!dontShowUIArrows)
                {
                    ScreenHUD.instance.HideArrows(playerLane);
                }
                // Only bother trying to change the current map section correctly if there are
                // multiple path options detected. If there's only one, then we only need to 
                // call TrySwitchPathByType once.

                bool switchedMapSections = false;

                // With several paths, the right lane takes Right and the left lane takes Left. A
                // successful TrySwitchPathByType also swaps in the node section of that type.
                if(currentPathTypes.Count > 1)
                {
                    for (int i = 0; i < currentPathTypes.Count && !switchedMapSections; i++)
                    {
                        MapPathType currentPath = currentPathTypes[i];
                        switch (playerLane)
                        {
                            case LanePosition.RightLane:
                            if(currentPath == MapPathType.Right)
                            {
                                switchedMapSections = visualMapSection.TrySwitchPathByType(currentPath);
                            }
                            break;
                            case LanePosition.CenterLane:
                            // The center lane matches no path here, so no switch happens.
                            break;
                            case LanePosition.LeftLane:
                            if(currentPath == MapPathType.Left)
                            {
                                switchedMapSections = visualMapSection.TrySwitchPathByType(currentPath);
                            }
                            break;
                            default:
                            break;
                        }

                        // If we successfully switched sections, then break out
                        // of this loop becuase we don't to continue trying to find
                        // a becuase the condition was successful.
                        if(switchedMapSections)
                        {
                            Map.SwapInNodeSectionOfType(currentPath);
                            break;
                        }
                    }
                }
                else
                {
                    // With exactly one path it is switched to whatever the player's lane. With
                    // zero paths nothing happens.
                    if(currentPathTypes.Count == 1)
                    {
                        MapPathType newPath = currentPathTypes[0];

                        switchedMapSections = visualMapSection.TrySwitchPathByType(newPath);

                        if(switchedMapSections)
                        {
                            Map.SwapInNodeSectionOfType(newPath);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The distance is measured in 2D, so the player's z position is ignored.
        /// </summary>
        public bool WithinMapPathTrigger()
        {
            float playerDist = Vector2.Distance(GetWorldPosFromSection(), Game.player.transform.position);
            return playerDist <= radius;
        }

        /// <summary>
        /// Always returns true. The PlayerHitsTrigger case adds no extra requirement.
        /// </summary>
        public bool MeetsMapPathRequirement(MapPathTriggerType type)
        {
            bool meetsReq = true;

            switch (type)
            {
                case MapPathTriggerType.PlayerHitsTrigger:
                
                break;
            }

            return meetsReq;
        }
    }

    /// <summary>
    /// A lane switch made by Game.CreateSwitch. The per-lane flags and positions are read by the
    /// object that factory builds.
    /// </summary>
    [Serializable]
    public class SwitchNC : NodeComponent
    {
        public SwitchType switchType;
        public Vector3 leftLaneLocalPos;
        public Vector3 rightLaneLocalPos;
        public bool isPositiveSwitch = true;

        public bool isSilent;
        public bool leftLaneCorrect;
        public bool centerLaneCorrect;
        public bool rightLaneCorrect;
        public SessionSecretType secretType;
        public SoundFXType positiveSoundOverride;
        public bool leftLane = true;
        public bool centerLane = true;
        public bool rightLane = true;

        /// <summary>
        /// Runtime results of the player's choice, not saved with the asset.
        /// </summary>
        [NonSerialized] public bool correctChoice;
        [NonSerialized] public bool wrongChoice;

        /// <summary>
        /// Hands the section world position and this component to the Game factory and returns the
        /// GameObject it creates.
        /// </summary>
        public override GameObject Spawn()
        {
            return Game.CreateSwitch(GetWorldPosFromSection(), this).gameObject;
        }
    }

    [Serializable]
    public class ObstacleNC : NodeComponent
    {
        public ObstacleType obstacleType;

        /// <summary>
        /// Like the other factory-backed components, it creates the object at the section world
        /// position and passes itself, so the spawned object can read obstacleType.
        /// </summary>
        public override GameObject Spawn()
        {
            return Game.CreateObstacle(GetWorldPosFromSection(), this).gameObject;
        }
    }

    [Serializable]
    public class MerchantNC : NodeComponent
    {
        public MerchantType merchantType;
        
        public override GameObject Spawn()
        {
            // Builds the merchant through Game.CreateMerchant at the section position.
            return Game.CreateMerchant(GetWorldPosFromSection(), this).gameObject;
        }
    }

    [Serializable]
    public class EmberprintNC : NodeComponent
    {
        public bool loopBonusPrint;
        public EmberprintType emberprintType;
        
        public override GameObject Spawn()
        {
            // Builds the emberprint through Game.CreateEmberprint at the section position.
            return Game.CreateEmberprint(GetWorldPosFromSection(), this).gameObject;
        }
    }
    
    [Serializable]
    public class TrunkNC : NodeComponent
    {
        public TrunkType trunkType;
        
        public override GameObject Spawn()
        {
            // Builds the trunk through Game.CreateTrunk at the section position.
            return Game.CreateTrunk(GetWorldPosFromSection(), this).gameObject;
        }
    }

    [Serializable]
    public class PickupNC : NodeComponent
    {
        public PickupType pickupType;

        public override GameObject Spawn()
        {
            // Builds the pickup through Game.CreatePickup at the section position.
            return Game.CreatePickup(GetWorldPosFromSection(), this).gameObject;
        }
    }

    /// <summary>
    /// One weighted entry in a spawner's monster table. chance is its weight.
    /// </summary>
    [Serializable]
    public class MonsterSpawnParams : ICloneable
    {
        /// <summary>
        /// Runtime only, so it is not saved with the asset.
        /// </summary>
        [NonSerialized] public int selectedMonsterIndex;
        public int monsterID;
        public int chance;
        public MonsterStateDef alternateStateDef;
        public int alternatePalette = -1;

        /// <summary>
        /// Copies each entry's chance into an array in list order and returns the entry at the
        /// index Utils.Array.Weights picks from it. SpawnerNC.Tick calls this only with a non-empty
        /// list.
        /// </summary>
        public static MonsterSpawnParams GetRandomSpawnParam(List<MonsterSpawnParams> paramList)
        {
            int[] chances = new int[paramList.Count];

            for (int i = 0; i < paramList.Count; i++)
            {
                chances[i] = paramList[i].chance;
            }

            int spawnIndex = Utils.Array.Weights(chances);
            return paramList[spawnIndex];
        }

        /// <summary>
        /// Clamps the player's level into [minLevel, maxLevel], then raises it to at least 1. For
        /// example, level 7 with range 1 to 5 gives 5, and level 0 with range 0 to 5 gives 1.
        /// </summary>
        public static int GetMonsterSpawnLevel(int minLevel, int maxLevel, int levelOffset)
        {
            int playerlevel = Game.player.GetLevel();

            playerlevel = Mathf.Clamp(playerlevel, minLevel, maxLevel);

            playerlevel = Mathf.Max(playerlevel, 1);

            return playerlevel;
        }
        
        /// <summary>
        /// A typed shallow copy: alternateStateDef stays shared with the source.
        /// </summary>
        public MonsterSpawnParams CloneIt()
        {
            return Clone() as MonsterSpawnParams;
        }
        
        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// A monster spawner. After TrySpawn activates it, each Tick counts down spawnRate and spawns a
    /// wave of spawnAmount monsters until its count, the camera or a state change stops it.
    /// </summary>
    [Serializable]
    public class SpawnerNC : NodeComponent
    {
        public List<MonsterSpawnParams> monsterSpawnIDs = new List<MonsterSpawnParams>();
        public Color spawnerColor = Color.black;
        public float spawnActivationOffset = 1.0f;
        public float spawnActivationRadius = 2.0f;
        public float spawnDelay;
        public float spawnRate = 2f;
        /// <summary>
        /// -1 means unlimited waves. Otherwise it is the number of waves before the spawner marks
        /// itself Dead.
        /// </summary>
        public int spawnCount = -1;
        public int spawnAmount = 1;
        public int minLevel = 1;
        public int maxLevel = 5;
        public int levelOffset = 0;

        public bool spawnsWithinCameraBounds;
        /// <summary>
        /// Radius of the activation circle at the top-centre of the camera view, used in CanSpawn.
        /// </summary>
        public const float MAX_TRIGGER_RADIUS = 5f;

        public bool disableRewards;

        public Spawnables onSpawnSpawnables;

        /// <summary>
        /// Runtime wave timer and wave counter, set by Reset.
        /// </summary>
        [NonSerialized] public float curSpawnTime;
        [NonSerialized] public int curSpawnCount;

        /// <summary>
        /// Activates when a circle of spawnActivationRadius, centred spawnActivationOffset below
        /// the node, passes Game.CircleWithinCircle against the MAX_TRIGGER_RADIUS circle at the
        /// camera's top-centre. The wave limit must not be reached, the conditions must hold and
        /// the player must not be in an outpost.
        /// </summary>
        public override bool CanSpawn()
        {
            Vector2 worldPos = GetWorldPosFromSection();
            Bounds worldBounds = Game.mainCamera.ToWorldBounds();
            float offset = worldPos.y - spawnActivationOffset;

            bool spawnObjectWithinBounds = Game.CircleWithinCircle(worldBounds.center.SetY(worldBounds.max.y), worldPos.SetY(offset), MAX_TRIGGER_RADIUS, spawnActivationRadius);
            bool correctSpawnCount = spawnCount == -1 || curSpawnCount < spawnCount;
            bool correctConditions = ConditionManager.MeetsAllConditions(Game.player, activationConditions);

            bool inCamp = Game.player.InOutpost;

            return spawnObjectWithinBounds && correctSpawnCount && !inCamp && correctConditions;
        }

        public override GameObject Spawn()
        {
            return null;
        }
        
        public override void Tick(float dt)
        {
            curSpawnTime -= dt;
    
            if(curSpawnTime <= 0.0f)
            {
                // The wave is counted even when the monster list is empty and nothing spawns.
                curSpawnCount++;
                int monsterLevel = MonsterSpawnParams.GetMonsterSpawnLevel(minLevel, maxLevel, levelOffset);
                Vector3 spawnPosition = GetWorldPosFromSection();
    
                if(monsterSpawnIDs != null && monsterSpawnIDs.Count > 0)
                {
                    // One weighted pick per wave, so every monster in a wave is of the same type,
                    // level and palette.
                    MonsterSpawnParams msp = MonsterSpawnParams.GetRandomSpawnParam(monsterSpawnIDs);
                    MonsterDef monsterDef = Game.Def.MonsterDefs.GetDefOfId(msp.monsterID);

                    for (int i = 0; i < spawnAmount; i++)
                    {
                        // With a positive radius each monster gets its own random position.
                        // Otherwise all share the node position. Either way, spawnPosition ends up
                        // as the last spawn's position for the camera checks below.
                        if(radius > 0.0f)
                        {
                            spawnPosition = MapSection.GetRandomSpawnPosition(GetWorldPosFromSection(), radius);
                        }
    
                        Game.SpawnEnemy(
                            monsterDef,
                            spawnPosition,
                            monsterLevel,
                            AreaId,
                            msp.alternateStateDef,
                            true,
                            disableRewards,
                            msp.alternatePalette);

                        if(onSpawnSpawnables != null)
                        {
                            onSpawnSpawnables.Spawn(spawnPosition, AreaId);
                        }
                    }
                }




                // The wave limit is checked after incrementing. For example, spawnCount 3 makes
                // the third wave the last.
                if(spawnCount != -1 && curSpawnCount >= spawnCount)
                {
                    state = State.Dead;
                }

                Bounds cameraBounds = CameraController.worldBounds;

                // Unless spawnsWithinCameraBounds is set, the spawner stops once the spawn point
                // is less than two units above the camera's top edge. It also always stops once
                // the point is below the camera's bottom edge.
                if(!spawnsWithinCameraBounds)
                {
                    if((spawnPosition.y - 2.0f) < cameraBounds.max.y)
                    {
                        state = State.Dead;
                    }
                }

                if(spawnPosition.y < cameraBounds.min.y)
                {
                    state = State.Dead;
                }
    
                // Later waves follow at spawnRate intervals. Only the first wave includes
                // spawnDelay.
                curSpawnTime = spawnRate;
                    
            }
        }
        
        /// <summary>
        /// Raises nonpositive spawnAmount to 1 and spawnRate to 1.0, changing those configured
        /// fields, then arms the timer. For example, a rate of 2 with a delay of 1 gives the first
        /// wave after 3 seconds of Ticks.
        /// </summary>
        public override void Reset()
        {
            if(spawnAmount <= 0)
            {
                spawnAmount = 1;
            }

            if(spawnRate <= 0.0f)
            {
                spawnRate = 1.0f;
            }
            
            curSpawnTime = spawnRate;
            curSpawnTime += spawnDelay;
            curSpawnCount = 0;
        }
    }

    /// <summary>
    /// A visual prop built by Game.CreateProp. It may appear during the credits.
    /// </summary>
    [Serializable]
    public class PropNC : NodeComponent {
        public GenEffectType genEffectType;
        public bool flipOnX;
        public bool destroyWhenFinished;

        public int paletteOverride = -1;


        /// <summary>
        /// Behaves the same as the base: conditions, not Dead, and below the camera's top edge.
        /// </summary>
        public override bool CanSpawn()
        {
            return GenericCanSpawn();
        }

        public override bool CanSpawnDuringCredits() {
            return true;
        }

        public override GameObject Spawn()
        {
            return Game.CreateProp(GetWorldPosFromSection(), this).gameObject;
        }

        /// <summary>
        /// Tick and Reset only forward to the empty base versions.
        /// </summary>
        public override void Tick(float dt) {
            base.Tick(dt);
        }
        
        public override void Reset()
        {
            base.Reset();
        }
        
    }
}
