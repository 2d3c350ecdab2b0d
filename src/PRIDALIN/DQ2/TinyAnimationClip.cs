using System;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// A named animation clip; TinyAnimator plays clips by this name.
    /// </summary>
    [Serializable]
    public class TinyAnimationClip
    {
        public string Name;
    }
}
