using System;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// Sprite names shown one after the other, frameTime seconds each.
    /// </summary>
    [Serializable]
    public class UITinyAnimClip
    {
        public string[] frames;
        public float frameTime = 0.1f;
    }
}
