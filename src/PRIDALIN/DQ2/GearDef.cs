/*
 * Serializable gear record: an id with a type and subtype.
 */
using System;

namespace PRIDALIN.DQ2
{
    [Serializable]
    public class GearDef
    {
        public int id;
        public GearType type;
        public GearSubtype subtype;
    }
}
