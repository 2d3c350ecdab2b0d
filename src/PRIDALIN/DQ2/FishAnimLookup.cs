/*
 * Serializable pairing of an integer id with one animation clip.
 */
using System;

namespace PRIDALIN.DQ2
{
    [Serializable]
    public class FishAnimLookup
    {
        public int id;
        public UITinyAnimClip clip;
    }
}
