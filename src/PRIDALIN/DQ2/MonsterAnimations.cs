/*
 * Stores one monster's animation clips, with its ranged, block and ability data, as an asset and
 * loads the clips into a TinyAnimator. clipNames and the cached clip array are parallel: the name
 * at each index labels the clip at the same index, which is how SetMonsterAnimationClips and
 * GetClipForEditor match names to clips. Init derives flags and ability weight tables from which
 * optional fields are set, and it must run before those non-serialized fields are read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PRIDALIN.DQ2
{
    [CreateAssetMenu(fileName = "MonsterAnim_ID", menuName = "DQ2/MonsterAnim")]
    public class MonsterAnimations : TinyData
    {
        //clipnames
        public static string[] clipNames = new string[] {
            APPEAR,
            IDLE,
            IDLE_DAMAGED,
            WALK,
            WALK_DAMAGED,
            MELEEATTACK,
            MELEEATTACK2,
            MELEEATTACK_DAMAGED,
            MELEEATTACK2_DAMAGED,
            RANGEATTACK,
            RANGEATTACK_DAMAGED,
            BLOCK,
            SHIELD_BREAK,
            ABILITY_0,
            ABILITY_1,
            SPECIAL_START,
            SPECIAL_CYCLE,
            SPECIAL_END,
            DEATH,
            DEATH_FALLBACK,
            SURPRISE,
            HAPPY,
            FUN_IDLE,
            WAKE
        };
        public const string APPEAR = "appear";
        public const string IDLE = "idle";
        public const string FUN_IDLE = "fun_idle";
        public const string IDLE_DAMAGED = "idledamaged";
        public const string WALK = "walk";
        public const string WALK_DAMAGED = "walkdamaged";
        public const string MELEEATTACK = "meleeattack";
        public const string MELEEATTACK2 = "meleeattack2";
        public const string MELEEATTACK_DAMAGED = "meleeattackdamaged";
        public const string MELEEATTACK2_DAMAGED = "meleeattack2damaged";
        public const string RANGEATTACK = "rangeattack";
        public const string RANGEATTACK_DAMAGED = "rangeattackdamaged";
        public const string BLOCK = "block";
        public const string SHIELD_BREAK = "shieldbreak";
        public const string ABILITY_0 = "ability_0";
        public const string ABILITY_1 = "ability_1";
        public const string SPECIAL_START = "specialStart";
        public const string SPECIAL_CYCLE = "specialCycle";
        public const string SPECIAL_END = "specialEnd";
        public const string DEATH = "death";
        public const string DEATH_FALLBACK = "deathFallback";
        public const string SURPRISE = "surprise";
        public const string HAPPY = "happy";
        public const string WAKE = "wake";

        public TinyAnimationClip appear;
        public TinyAnimationClip idle;
        public TinyAnimationClip funIdle;
        public TinyAnimationClip idledamaged;
        public TinyAnimationClip walk;
        public TinyAnimationClip walkdamaged;

        public TinyAnimationClip meleeattack;
        public TinyAnimationClip meleeattack2;
        public TinyAnimationClip meleeattackdamaged;
        public TinyAnimationClip meleeattack2damaged;
        public TinyAnimationClip rangedattack;
        public TinyAnimationClip rangedattackdamaged;
        public MonsterRangeAttackData rangedData;

        public TinyAnimationClip block;
        public TinyAnimationClip shieldBreak;
        public EffectType shieldBreakEffect;
        public MonsterShieldStats blockStats;

        public float abilityChance;
        public MonsterAbilityData ability_0;
        public MonsterAbilityData ability_1;

        public TinyAnimationClip specialStart;
        public TinyAnimationClip specialCycle;
        public TinyAnimationClip specialEnd;

        public TinyAnimationClip surprise;
        public TinyAnimationClip happy;
        public TinyAnimationClip wake;

        public float deathClipWeight = 30;
        public Sprite deathPalette;
        public int deathPalletteVariation;
        public TinyAnimationClip death;

        public TinyAnimationClip deathFallback;
        public Sprite fallbackDeathPalette;
        public int fallbackDeathPalletteVariation;

        /// <summary>
        /// Filled by Init and not saved with the asset, so they read false, zero or null until Init
        /// runs.
        /// </summary>
        [NonSerialized] public bool hasBlock;
        [NonSerialized] public bool hasDeath;
        [NonSerialized] public bool hasDeathFallback;

        [NonSerialized] public bool hasAbility;
        [NonSerialized] public int abilityCount;
        [NonSerialized] public int[] abilityWeights;
        [NonSerialized] public string[] abilityChoices;

        /// <summary>
        /// Built lazily, and because it is non-serialized it starts empty each time the asset
        /// loads.
        /// </summary>
        [NonSerialized] private TinyAnimationClip[] _animationClips;

        public void SetMonsterAnimationClips(TinyAnimator tinyAnimator)
        {
            // Clearing first means the animator ends up holding only this monster's clips, not
            // those of whatever used it before.
            tinyAnimator.ClearClips();
            CacheClipArray();
            tinyAnimator.AddClipsIfNotNull(clipNames, _animationClips);
        }
        
        private void CacheClipArray()
        {
            // The array is built once per load, so clips assigned to the fields afterwards are not
            // reflected in it.
            if (_animationClips.IsNullOrEmpty())
            {
                // Each ability contributes its animation clip, or null when the ability data
                // itself is null. This keeps the array at its fixed length of 24, with its indices
                // aligned with clipNames.
                _animationClips = new TinyAnimationClip[]  {
                    appear,
                    idle,
                    idledamaged,
                    walk,
                    walkdamaged,
                    meleeattack,
                    meleeattack2,
                    meleeattackdamaged,
                    meleeattack2damaged,
                    rangedattack,
                    rangedattackdamaged,
                    block,
                    shieldBreak,
                    ability_0?.animation,
                    ability_1?.animation,
                    specialStart,
                    specialCycle,
                    specialEnd,
                    death,
                    deathFallback,
                    surprise,
                    happy,
                    funIdle,
                    wake
                };
            }
        }

        /// <summary>
        /// Finds the name's index in clipNames and returns the clip at that index. It returns null
        /// for an unknown name and also when the matching clip field is unset, so callers can't
        /// tell the two cases apart.
        /// </summary>
        public TinyAnimationClip GetClipForEditor(string clipName)
        {
            CacheClipArray();
            for (int i = 0; i < clipNames.Length; i++)
            {
                if(clipNames[i]== clipName)
                {
                    return _animationClips[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Derives the runtime flags from which optional fields are assigned; GetAnims in
        /// MonsterDef calls this right after loading the asset.
        /// </summary>
        public void Init()
        {
            hasBlock = block != null;
            hasDeath = death != null;
            hasDeathFallback = deathFallback != null;
            abilityCount = 0;
            List<int> abilityWeightList = new List<int>();
            List<string> abilityClipNameList = new List<string>();
            if (ability_0 != null)
            {
                abilityCount++;
                abilityWeightList.Add(ability_0.weight);
                abilityClipNameList.Add(ABILITY_0);
            }
            if (ability_1 != null)
            {
                abilityCount++;
                abilityWeightList.Add(ability_1.weight);
                abilityClipNameList.Add(ABILITY_1);
            }
            hasAbility = abilityClipNameList.Count > 0;
            // The weight and choice arrays are built only when both abilities exist; with one
            // ability they are left untouched, so they are only meaningful when abilityCount is 2.
            // Example: ability_0 with weight 3 and ability_1 with weight 1 give abilityWeights [3,
            // 1] and abilityChoices ["ability_0", "ability_1"].
            if (abilityWeightList.Count > 1)
            {
                abilityWeights = new int[abilityWeightList.Count];
                abilityChoices = new string[abilityWeightList.Count];
                for (int i = 0; i < abilityWeights.Length; i++)
                {
                    abilityWeights[i] = abilityWeightList[i];
                    abilityChoices[i] = abilityClipNameList[i];
                }
            }
        }
    }
}
