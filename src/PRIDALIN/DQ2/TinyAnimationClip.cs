using System;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// A named animation clip; TinyAnimator holds clips under the names it is given.
    /// </summary>
    [Serializable]
    public class TinyAnimationClip
    {
        public string Name;
    }
}
