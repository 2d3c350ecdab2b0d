/*
 * Serializable record whose only field is its MapPathType.
 */
using System;

namespace PRIDALIN.DQ2
{
    [Serializable]
    public class MapPath
    {
        public MapPathType type;
    }
}
