/*
 * Serializable animation record holding one FgBgClips reference.
 */
using System;

namespace PRIDALIN.DQ2
{
    [Serializable]
    public class MinecartAnim
    {
        public FgBgClips clips;
    }
}
