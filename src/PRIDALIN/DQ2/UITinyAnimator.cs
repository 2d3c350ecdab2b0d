/*
 * Play resets the clock and arms playback only for a clip that has frames. Each Update shows the
 * frame for the elapsed time, then adds this frame's delta.
 */
using UnityEngine;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// Steps its clip's frames onto its UISprite from the frame after Play.
    /// </summary>
    [RequireComponent(typeof(UISprite))]
    public class UITinyAnimator : MonoBehaviour
    {
        public UITinyAnimClip clip;

        bool _playing;
        bool _loop;
        float _time;

        public void Play(bool loop)
        {
            _loop = loop;
            _time = 0;
            _playing = clip != null && clip.frames.Length > 0;
        }

        void Update()
        {
            if (!_playing)
            {
                return;
            }

            // Example: frameTime 0.1, 4 frames and time 0.45 give frame 4; looping wraps it to 0,
            // otherwise playback stops with frame 3 still showing.
            int frame = (int)(_time / clip.frameTime);
            if (frame >= clip.frames.Length)
            {
                if (!_loop)
                {
                    _playing = false;
                    return;
                }
                frame %= clip.frames.Length;
            }
            GetComponent<UISprite>().spriteName = clip.frames[frame];
            _time += Game.dt;
        }
    }
}
