/*
 * No members except an empty, serializable nested HighlightArgs class.
 */
using System;

namespace PRIDALIN.DQ2
{
    public class TinySprite
    {
        [Serializable]
        public class HighlightArgs
        {
        }
    }
}
