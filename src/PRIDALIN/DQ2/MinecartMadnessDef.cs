/*
 * Holds tuning data for a minecart minigame: the cart's motion, collider placement, slowdown per
 * obstacle size and animations, plus hearts, combo, scoring and pickup values. GetKeysAndClips
 * turns the cart animation list into parallel arrays of names and clips.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PRIDALIN.DQ2
{
    [Serializable]
    public class MinecartDef
    {
        public float acceleration;
        public float maxSpeed;
        public Vec2 playerPos;
        public Vec2 boxColliderPos;
        public Vec2 boxColliderSize;

        [Range(0, 1)]
        public float smlObstacleSlowReduction;
        [Range(0, 1)]
        public float medObstacleSlowReduction;
        [Range(0, 1)]
        public float lrgObstacleSlowReduction;

        public List<MinecartAnim> mineCartAnims;

        /// <summary>
        /// Pairs the first seven animation entries with the names of enum values 0 to 6, so keys[i]
        /// labels clips[i]. mineCartAnims needs at least seven entries or the indexing throws.
        /// </summary>
        public void GetKeysAndClips(out string[] keys, out List<FgBgClips> clips)
        {
            clips = new List<FgBgClips>();
            var count = 7;
            keys = new string[count];
            for (int i = 0; i < count; i++)
            {
                keys[i] = ((MinecartAnimType)i).ToString();
                clips.Add(mineCartAnims[i].clips);
            }
        }
    }

    [Serializable]
    public class MinecartMadnessDef
    {
        [Header("Main")]
        public int typeId;
        public MinecartDef minecartDef;

        [Header("Difficulty")]
        public float onLoopSpeedIncrease;
        public int maxHearts = 4;
        public int comboCoinsReq = 6;
        public float comboMultiplier = .5f;
        public int comboMaxLevel = 4;

        [Header("Scoring")]
        public int pointsPerMeter = 1;

        [Header("Pickups")]
        public int pointsPerEmerald = 5;
        public int heartQuartersPerWrench = 4;
        public int pointsPerHeartIfFullHP = 50;
    }
}
