/*
 * Serializable item record; only its ItemRarity is stored here.
 */
using System;

namespace PRIDALIN.DQ2
{
    [Serializable]
    public class ItemDef
    {
        public ItemRarity rarity;
    }
}
