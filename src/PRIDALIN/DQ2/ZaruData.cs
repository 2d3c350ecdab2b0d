/*
 * Holds tuning values for one boss's attacks as an asset created from the Unity Create menu under
 * DQ2/Boss. It adds only serialized fields to TinyData and has no logic. Each Header attribute
 * groups the fields of one attack in the Inspector.
 */
using UnityEngine;

namespace PRIDALIN.DQ2
{
    [CreateAssetMenu(fileName = "ZaruData", menuName = "DQ2/Boss/ZaruData")]
    public class ZaruData : TinyData
    {
        [Header("Fireball (Yellow)")]
        public Vector2 fireballSpawnOffsetC;
        public Vector2 fireballSpawnOffsetR;
        public DamageData fireballDamageData;

        [Header("Crush (Red)")]
        public Vector2 crushDamageOffset;
        public float crushDamageRadius;

        [Header("Bite (Red)")]
        public Vector2 biteDamageOffset;
        public float biteDamageRadius;

        [Header("FlameWave (Red)")]
        public Vector2 flameWaveFxOffset;

        [Header("Condemn")]
        public float condemnShootWait;
        public float condemnEndWait;

        [Header("BonePillar")]
        public float bonePillarSpawnYOffset;

        [Header("BonePillar (Blue)")]
        public float boneTunnelTurnDist = 1f;
        public Vector2 boneTunnelStartPos;
        public float boneTunnelSpawnSpeed;
        public float boneTunnelSpawnDist;
        public Vector2 boneTunnelSpacing;
        public float boneTunnelFinishedCastWait = 2f;

        [Header("Heart (Magenta)")]
        public float heartHealth = 50f;
        public float heartShowingTime = 6f;
        public TinySprite.HighlightArgs heartDamageHighlight;
        public float heartHitRadius = 1f;
        public Vector2 heartHitOffset;
        public Vector2 heartSpawnOffset;
        public float heartMoveSpeed = 1f;
        public float heartMoveToLeftRightTime = 0.3f;
        public Vector2 heartMovePosRight;
        public float heartYOffset = 0.8f;

        [Header("Inferno")]
        public float infernoShootTime = 3f;
        public float infernoPercentHPDmg = 10f; 
        public float infernoDmgTickTime = 0.3f; 
    }
}
