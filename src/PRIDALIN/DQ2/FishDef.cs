/*
 * Serializable fish record; IconName builds the sprite name from id, so id 7 gives "icon_fish_7".
 */
using System;

namespace PRIDALIN.DQ2
{
    [Serializable]
    public class FishDef
    {
        public int id;
        public float maxWeight;
        public float maxLength;
        public ItemDef ItemDef;

        public string IconName
        {
            get { return "icon_fish_" + id; }
        }
    }
}
