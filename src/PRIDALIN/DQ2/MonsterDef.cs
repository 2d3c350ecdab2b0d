/*
 * Defines the per-monster configuration data and the assets that index it. MonsterDef carries a
 * monster's movement, combat, defence, AI, boss, visual and reward settings. It also holds smaller
 * serializable groups such as offsets, ranged and ability data, shield stats and damage modifiers,
 * and it derives localization keys and icon names from its id. When a MonsterDefs asset is
 * enabled, it calls Init on each def to build that def's damage-modifier lookup and then indexes
 * the defs by id. Animations are loaded separately on first use through GetAnims and released with
 * UnloadDependencies, while MonsterMasteryKillDef indexes kill thresholds by rarity in the same
 * way.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PRIDALIN.DQ2
{
    public static class AreasExtensions
    {
        /// <summary>
        /// Looks up the localized area name by the enum's integer value, so an area whose value is
        /// 3 reads the key "area_name_3". Renumbering the enum changes which text each area gets.
        /// </summary>
        public static string Name(this Areas area)
        {
            return LocalizationManager.GetText("area_name_" + ((int)area).ToString());
        }
    }

    [Serializable]
    public class MonsterShieldStats
    {
        public int blockChance;
        public float hpBase;
        public float hpGrowth;
        public float defBase;
        public float defGrowth;
        public float mDefBase;
        public float mDefGrowth;
    }

    [Serializable]
    public class MonsterBuddyData
    {
        public Vector2 positionOffset;
        public bool randomXFlip;
        public int count;
        public int monsterDefID;
        public bool disableRewards;
    }

    [Serializable]
    public class MonsterTierValues
    {
        public MonsterTier tier;
        public float rollChance;
        public float baseXp;
        public float lootDropInc = 0.1f;

        public int goldChance;
        public int baseGold;
    }

    /// <summary>
    /// Positions and sizes, relative to the monster, for its collider, body, HP bar, head, death,
    /// hit effect and attack circle; the radii default to 0.5.
    /// </summary>
    [Serializable]
    public class MonsterOffsets
    {
        public float colliderRadius = 0.5f;
        public Vector2 bodySize = new Vector2(0.5f, 0.5f);
        public float hitEffectRadius = 0.5f;
        public float attackRadius = 0.5f;

        public Vector2 originOffset;
        public Vector2 hpBarOffset;
        public Vector2 headOffset;
        public Vector2 colliderOffset;
        public Vector2 bodyOffset;
        public Vector2 deathOffset;
        public Vector2 hitEffectOffset;
        public Vector2 attackCircleOffset;

        /// <summary>
        /// Copies every field into a new instance. The Vector2 fields are structs, so the clone can
        /// be edited without affecting the source.
        /// </summary>
        public MonsterOffsets Clone()
        {
            return new MonsterOffsets
            {
                originOffset = originOffset,
                hpBarOffset = hpBarOffset,
                headOffset = headOffset,
                colliderOffset = colliderOffset,
                colliderRadius = colliderRadius,
                bodySize = bodySize,
                bodyOffset = bodyOffset,
                deathOffset = deathOffset,
                hitEffectOffset = hitEffectOffset,
                hitEffectRadius = hitEffectRadius,
                attackCircleOffset = attackCircleOffset,
                attackRadius = attackRadius
            };
        }
    }

    [Serializable]
    public class MonsterRangeAttackData
    {
        public EnemyProjectileType projectileType;
        public DamageType damageType;
        public float rangedAttackRate = 1;
        public float apCostPerUse;
        public bool randomizeAttackRate;
        public float damageBase;
        public float damageGrowth;
        public float rangeMax;
        public float rangeMin;
        public Vector2 spawnOffset;
    }

    [Serializable]
    public class MonsterAbilityData
    {
        public TinyAnimationClip animation;
        public int weight;

        public float abilityAttackRate = 1;
        public float apCostPerUse;

        public float valueBase;
        public float valueGrowth;

        [Header("Positioning")]
        public bool usePlayerLane;
        public float rangeWidth =1;
        public float rangeMin;
        public float rangeMax;

        [Header("Damage")]
        public float damageMult = 1;
        public DamageType damageType;
    }

    [Serializable]
    public class MonsterSpecialData
    {
        public float specialChance;
        public float cooldown;
        public float specialHpThreshhold;
        public DamageType damageType;

        [Tooltip("The total time they will do the special for / Play the Special Cycle Animation")]
        public float cycleTime;
        public Vector2 mainPosition;
        public Vector2 offset1;
        public Vector2 offset2;

        public StatusEffectType statusEffectType = StatusEffectType.None;
        public int statusEffectLevel = 1;

        [Tooltip("Main Damage multiplier .. Can Do Less")]
        [Range(0, 3)]
        public float damageMod = 1;
    }

    /// <summary>
    /// One entry of the damage-type-to-amount table that MonsterDef.Init turns into a lookup.
    /// </summary>
    [Serializable]
    public class MonsterDamageModifiers
    {
        public DamageType damageType;
        public float amount;

        /// <summary>
        /// Maps each damage type to its icon sprite name; any type without a case yields an empty
        /// string.
        /// </summary>
        public string SpriteName
        {
            get
            {
                switch (damageType)
                {
                    case DamageType.Dark:
                        return "icon_damage_subtype_dark";
                    case DamageType.Earth:
                        return "icon_damage_subtype_earth";
                    case DamageType.Fire:
                        return "icon_damage_subtype_fire";
                    case DamageType.Ice:
                        return "icon_damage_subtype_ice";
                    case DamageType.Light:
                        return "icon_damage_subtype_light";
                    case DamageType.Lightning:
                        return "icon_damage_subtype_lightning";
                    case DamageType.Magical:
                        return "icon_damage_subtype_magic";
                    case DamageType.Physical:
                        return "icon_damage_subtype_physical";
                    case DamageType.Poison:
                        return "icon_damage_subtype_poison";
                    default:
                        return string.Empty;
                }
            }
        }
    }

    [Serializable]
    public class MonsterMasteryRewards
    {
        public MonsterMasteryRewardType tier1Reward;
        public MonsterMasteryRewardType tier2Reward;
        public MonsterMasteryRewardType tier3Reward;
    }

    /// <summary>
    /// One monster's full configuration, in which several stats come as a base value plus a growth
    /// value. Derived data, meaning the damage-modifier lookup and the cached animations, lives in
    /// non-serialized fields filled by Init and GetAnims.
    /// </summary>
    [Serializable]
    public class MonsterDef
    {
        public int id;
        public int sortOrder;
        public Character dialogCharacter = Character.None;

        public MonsterType type;
        public MonsterSubType subtype;
        public MonsterRarity rarity;
        public MonsterTier tier;
        public MonsterAIType aiType;
        public bool isFlying;
        public bool hideInBeastiary;
        public bool InnocentUntilAwaken;
        public float innocentTriggerRadius;

        public float moveSpeed = 1.5f;
        public float moveSpeedOnDmgBonus;
        public float moveSpeedRandOffset = 0.6f;

        public float catchUpSpeedBonus = 0.25f;
        public float catchUpSpeedTimeSeconds = 1.0f;

        public float knockbackMultiplier = 1.0f;
        public float slowdownRadius = 1.5f;
        [Range(0, 2)]
        [Tooltip("Max Amount to slow the player by .. at 1 this is a full stop")]
        public float playerSlowdownAmount = 0.1f;
        [Range(0,0.5f)]
        [Tooltip("This amount will be added to the monsters current slow based off the Game Defs slow Tick")]
        public float slowdownTickAmount = 0.03f;

        public bool useEngagementZone = true;
        public float engageZoneSlowdown = 0.1f;
        public float engageZoneYOffset;
        [Header("MELEE ATTACK")]
        public float meleeAttackDist;
        public float meleeAttackRate = 1;

        [Header("STATUS EFFECTS")]
        public StatusEffectType meleeAttack1StatusEffect = StatusEffectType.None;
        [Range(0, 100)]
        public float statusEffect1Chance = 100f;
        [Range(0, 1)]
        public float statusEffect1LevelMod = 1f;

        public StatusEffectType meleeAttack2StatusEffect = StatusEffectType.None;
        [Range(0, 100)]
        public float statusEffect2Chance = 100f;
        [Range(0, 1)]
        public float statusEffect2LevelMod = 1f;

        public bool immortal;
        public float hp;
        public float hpGrowth;
        public float ap;
        public float apGrowth;
        public float apRegenRate;

        public float damage;
        public float damageGrowth;
        public DamageType damageType;

        [Header("DEFENCE")]
        public float defenseBase;
        public float defenseGrowth;
        public float magicDefenseBase;
        public float magicDefenseGrowth;
        public float dodgeChance;

        [Header("WANDER")]
        public float wanderMinTime;
        public float wanderMaxTime;
        public Vector2 wanderBox;
        public Vector2 wanderBoxOffset;

        public Areas foundIn;

        [Header("VISUAL")]
        public Sprite paletteSprite;
        public int paletteVariation;

        public MonsterOffsets offsets;

        [Header("AI")]
        public MonsterStateDef monsterStateDef;
        public MonsterSummon summonCycle;
        public float summonCooldown;

        [Header("BOSS")]
        public BossDef bossDef;
        public BossDef alternateBossDef;
        public MusicType bossMusic = MusicType.NONE;
        public MusicType deathMusic = MusicType.NONE;

        /// <summary>
        /// Serialized source for the damage-modifier lookup; edits made after Init don't reach
        /// GetDamageModifier until Init runs again.
        /// </summary>
        public MonsterDamageModifiers[] damageModifiers;

        public MonsterSpecialData specialData;

        public float splatRadius;
        [Range(1, 10)]
        [Header("ScreenSplatter")]
        public int splatCountMin = 1;
        [Range(1, 10)]
        public int splatCountMax = 1;
        public List<int> screenSplatterVariants = new List<int>();

        /// <summary>
        /// Loaded on demand by GetAnims and not saved with the def. It is null until first use and
        /// again after UnloadDependencies.
        /// </summary>
        [NonSerialized] private MonsterAnimations cachedAnims;

        public SoundFXType idleLoopSound;

        public MonsterBuddyData monsterBuddy;

        public MonsterMasteryRewards masteryRewards;

        /// <summary>
        /// The default colour is given as 0-255 channel values divided by 255 to fit Unity's 0-1
        /// Color range.
        /// </summary>
        public Color timeLineColor = new Color(233f / 255, 106f / 255, 83f / 255);

        public ParticleTrail trailData;

        [Header("QuestItemDrop")]
        public List<QuestStepSpawnables> questItemDrops;

        /// <summary>
        /// Built by Init from damageModifiers and null until then, so GetDamageModifier can only be
        /// used after Init.
        /// </summary>
        private Dictionary<DamageType, float> _damageModifiers;

        public MonsterAnimations GetAnims()
        {

            // Uses Unity's object truth test, so an unassigned reference and one whose asset has
            // been destroyed or unloaded both count as missing and trigger a reload.
            if (!cachedAnims)
            {
                // The resource path is derived from the id: a def with id 35 loads
                // "MonsterAnims/MonsterAnim_35".
                string path = "MonsterAnims/MonsterAnim_" + id;
                cachedAnims = Game.LoadRes<MonsterAnimations>(path);

                // Init runs once per load, so the animation flags and ability tables are ready
                // before the asset is handed out. A missing resource returns null and is retried
                // on the next call.
                if (cachedAnims != null)
                    cachedAnims.Init();
            }

            return cachedAnims;
        }

        //Properties Localized Here Instead of GameDefs
        public string Name
        {
            // Localization keys are built from the id; for example, id 8 reads "enemy_name_8".
            get { return LocalizationManager.GetText("enemy_name_" + id); }
        }

        public string Description
        {
            get { return LocalizationManager.GetText("enemy_desc_" + id); }
        }

        public string IconSmall
        {
            // Sprite names follow the same id pattern, such as "icon_monster_s_8" and
            // "icon_monster_l_8".
            get { return "icon_monster_s_" + id; }
        }

        public string IconLarge
        {
            get { return "icon_monster_l_" + id; }
        }

        public string SubTitle
        {
            get
            {
                // Keys use the lowercased enum names. The formatted result is the family text,
                // then a space, then the subtype text, since the format string refers only to
                // arguments 1 and 2.
                var rarity = LocalizationManager.GetText("enemy_rarity_" + this.rarity.ToString().ToLower());
                var type = LocalizationManager.GetText("enemy_family_" + this.type.ToString().ToLower());
                var subtype = LocalizationManager.GetText("enemy_subtype_" + this.subtype.ToString().ToLower());
                return string.Format("{1} {2}", rarity, type, subtype);
            }
        }

        public string FoundIn
        {
            get
            {
                return foundIn.Name();
            }
        }

        public int DropletRolls
        {
            get
            {
                // The number of drop rolls grows with rarity, from 2 for Basic to 6 for Boss; a
                // rarity with no case gets 0 rolls.
                switch (rarity)
                {
                    case MonsterRarity.Basic: return 2;
                    case MonsterRarity.Elite: return 3;
                    case MonsterRarity.Rare: return 4;
                    case MonsterRarity.Unique: return 5;
                    case MonsterRarity.Boss: return 6;
                    default: return 0;
                }
            }
        }

        /// <summary>
        /// Builds the lookup from the serialized array, using DamageTypeComparer as the key
        /// comparer. Dictionary.Add throws on a second entry for the same damage type, and a null
        /// array throws as well, so each type may appear at most once.
        /// </summary>
        public void Init()
        {
            _damageModifiers = new Dictionary<DamageType, float>(new DamageTypeComparer());
            for (int i = 0; i < damageModifiers.Length; i++)
            {
                MonsterDamageModifiers modifier = damageModifiers[i];
                _damageModifiers.Add(modifier.damageType, modifier.amount);
            }
        }

        /// <summary>
        /// Returns the configured amount, or 0 for a damage type with no entry.
        /// </summary>
        public float GetDamageModifier(DamageType damageType)
        {
            if (_damageModifiers.ContainsKey(damageType))
                return _damageModifiers[damageType];

            return 0;
        }

        /// <summary>
        /// Releases the animation asset and clears the reference, so the next GetAnims call loads
        /// it afresh.
        /// </summary>
        public void UnloadDependencies()
        {
            if (cachedAnims)
            {
                Game.UnloadRes(cachedAnims);
                cachedAnims = null;
            }
        }

        /// <summary>
        /// Copies only the listed movement, combat and defence fields from another def. The id,
        /// visuals, AI, boss data, damage modifiers and other fields keep this def's values, and
        /// _damageModifiers is not rebuilt.
        /// </summary>
        public void CopyValues(MonsterDef other)
        {
            type = other.type;
            subtype = other.subtype;
            rarity = other.rarity;
            tier = other.tier;
            aiType = other.aiType;
            isFlying = other.isFlying;
            InnocentUntilAwaken = other.InnocentUntilAwaken;
            innocentTriggerRadius = other.innocentTriggerRadius;
            knockbackMultiplier = other.knockbackMultiplier;
            playerSlowdownAmount = other.playerSlowdownAmount;
            moveSpeed = other.moveSpeed;
            moveSpeedOnDmgBonus = other.moveSpeedOnDmgBonus;
            moveSpeedRandOffset = other.moveSpeedRandOffset;
            meleeAttackDist = other.meleeAttackDist;
            hp = other.hp;
            hpGrowth = other.hpGrowth;
            meleeAttackRate = other.meleeAttackRate;
            damage = other.damage;
            damageGrowth = other.damageGrowth;
            defenseBase = other.defenseBase;
            defenseGrowth = other.defenseGrowth;
            magicDefenseBase = other.magicDefenseBase;
            magicDefenseGrowth = other.magicDefenseGrowth;
            dodgeChance = other.dodgeChance;
            immortal = other.immortal;
        }
    }

    [CreateAssetMenu(fileName = "MonsterDefs", menuName = "DQ2/Defs/MonsterDefs")]
    public class MonsterDefs : ScriptableObject
    {
        /// <summary>
        /// Fixed ids for particular monsters; a lookup with one of them only succeeds if a def in
        /// monsterDefs carries the same id.
        /// </summary>
        public const int LIL_GOB_ID = 0;
        public const int RUFFIAN_ID = 1;
        public const int BRUISER_ID = 8;
        public const int ID_REAPER = 20;
        public const int ID_BAT = 35;
        public const int ID_ONE_TOOTH = 87;
        public const int ID_MANDORAS = 88;
        public const int ID_GOLD_SLIME = 99;
        public const int ID_CRUEL_DRAGON = 107;
        public const int ID_RUIN_DRAGON = 108;
        public const int ID_SNAKE = 1006;
        public const int ID_GOBLIN_QUEEN = 10;

        public const int MINI_BUDDY_START_ID = 1000;
        public const int SNAKE_TURRET = 1005;


        // Monster Defs
        public List<MonsterDef> monsterDefs;

        /// <summary>
        /// Rebuilt in OnEnable from monsterDefs; Unity does not serialize Dictionary fields, so it
        /// is never saved.
        /// </summary>
        public Dictionary<int, MonsterDef> monsterDefDic;

        public bool useDeathFlicker = true;
        public float deathFlickerTime = 0.3f;
        public float deathFlickerTotalTime = 2.0f;
        public float deathStartFlickerDelay = 1.0f;

        /// <summary>
        /// Returns null when no def has the given id.
        /// </summary>
        public MonsterDef GetDefOfId(int id)
        {
            monsterDefDic.TryGetValue(id, out MonsterDef def);

            return def;
        }

        /// <summary>
        /// Runs when the asset is enabled, and each def's Init runs before that def is indexed. A
        /// second def with an existing id makes Add throw, which leaves the remaining defs neither
        /// initialized nor indexed.
        /// </summary>
        private void OnEnable()
        {
            monsterDefDic = new Dictionary<int, MonsterDef>();
            for (int i = 0; i < monsterDefs.Count; i++)
            {
                MonsterDef monsterDef = monsterDefs[i];
                monsterDef.Init();
                monsterDefDic.Add(monsterDef.id, monsterDef);
            }
        }
    }



    [Serializable]
    public class QuestStepSpawnables
    {
        public int questId = -1;
        public int stepId = -1;
        public Spawnables spawnables;
    }

    /// <summary>
    /// Kill thresholds for the three mastery tiers of monsters with the given rarity.
    /// </summary>
    [Serializable]
    public class MonsterMasteryKill
    {
        public MonsterRarity rarity;

        public int killsTier1;
        public int killsTier2;
        public int killsTier3;
    }

    [CreateAssetMenu(fileName = "MonsterMasteryKillDef", menuName = "DQ2/Defs/MonsterMasteryKillDef")]
    public class MonsterMasteryKillDef : ScriptableObject
    {
        public MonsterMasteryKill[] data;

        /// <summary>
        /// Rebuilt in OnEnable from data and not serialized.
        /// </summary>
        public Dictionary<MonsterRarity, MonsterMasteryKill> monsterMasteryKillDef;

        /// <summary>
        /// Indexes the thresholds by rarity; when several entries share a rarity, only the first
        /// one is kept.
        /// </summary>
        private void OnEnable()
        {
            monsterMasteryKillDef = new Dictionary<MonsterRarity, MonsterMasteryKill>();
            for (int i = 0; i < data.Length; i++)
            {
                MonsterMasteryKill dat = data[i];
                if (!monsterMasteryKillDef.ContainsKey(dat.rarity))
                {
                    monsterMasteryKillDef.Add(dat.rarity, dat);
                }
            }
        }
    }
}
