/*
 * Holds the player's footstep effects for dust, shadow and liquid ground, plus a bow offset, and
 * registers their clips with TinyAnimators. GetEffect picks the effect for a footstep type, and
 * each FootstepEffect loads its own idle and running clips into a foreground animator.
 */
using System;
using UnityEngine;

namespace PRIDALIN.DQ2
{
    [CreateAssetMenu(fileName = "PlayerEffectsDef", menuName = "DQ2/Defs/PlayerEffectsDef")]
    public class PlayerEffectsDef : TinyData
    {
        [Header("Footstep")]
        public FootstepEffect dust;
        public FootstepEffect shadow;
        public FootstepEffect liquid;

        [Header("Tool/Hand")]
        public Vector2 bowOffsetPos;
        
        /// <summary>
        /// Registers each effect's playClip under that clip's own Name. All three effects and their
        /// playClip must be assigned, because Name is read before the animator is called.
        /// </summary>
        public void AddClips(TinyAnimator animator)
        {
            animator.AddClipsIfNotNull(new[] { dust.playClip.Name,
                                               shadow.playClip.Name,
                                               liquid.playClip.Name
                                      },
                                       new TinyAnimationClip[] { dust.playClip,
                                                                 shadow.playClip,
                                                                 liquid.playClip
                                      });
        }

        public FootstepEffect GetEffect(FootStepType type)
        {
            // Starts as dust, so any footstep type without a case falls back to the dust effect.
            FootstepEffect result = dust;
            switch (type)
            {
                case FootStepType.Dust:
                    result = dust;
                    break;
                case FootStepType.Shadow:
                    result = shadow;
                    break;
                case FootStepType.Liquid:
                    result = liquid;
                    break;
            }
            return result;
        }
    }

    [Serializable]
    public class FootstepEffect
    {
        public Sprite paletteSprite;
        public TinyAnimationClip playClip;
        public Vector2 offsetPos; 
        public float onEnterYOffset;
        public TinyAnimationClip idle;
        public TinyAnimationClip running;
        public float spawnDist = 0.3f;
        public SoundFXType soundFX = SoundFXType.Footstep;

        [Header("PlayerSurrounding")]
        public GenEffectType onEnterBG = GenEffectType.WaterSplashBG;
        public GenEffectType onEnterFG = GenEffectType.WaterSplashFG;

        /// <summary>
        /// Does nothing for a null animator. Otherwise it clears the animator so it holds only
        /// these two clips, using an empty name for any clip that is unset.
        /// </summary>
        public void AddClips(TinyAnimator animatorFG)
        {
            if (animatorFG != null)
            {
                animatorFG.ClearClips();
                animatorFG.AddClipsIfNotNull(new[] { idle != null ? idle.Name : String.Empty,
                                                     running != null ? running.Name : String.Empty
                                              },
                                             new[] { idle,
                                                     running
                                             });
            }
        }
    }
}
