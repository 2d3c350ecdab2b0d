using System.Collections.Generic;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// Holds the clips an animated object can play, by name.
    /// </summary>
    public class TinyAnimator
    {
        public Dictionary<string, TinyAnimationClip> clips = new Dictionary<string, TinyAnimationClip>();

        public void ClearClips()
        {
            clips.Clear();
        }

        /// <summary>
        /// Adds names[i] -> clips[i] for every clip that is set; a later clip of the same name wins.
        /// </summary>
        public void AddClipsIfNotNull(string[] names, TinyAnimationClip[] clips)
        {
            for (int i = 0; i < names.Length; i++)
            {
                if (clips[i] != null)
                {
                    this.clips[names[i]] = clips[i];
                }
            }
        }
    }
}
