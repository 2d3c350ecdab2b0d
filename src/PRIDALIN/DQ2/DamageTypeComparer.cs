using System.Collections.Generic;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// Compares DamageType keys without boxing them.
    /// </summary>
    public class DamageTypeComparer : IEqualityComparer<DamageType>
    {
        public bool Equals(DamageType x, DamageType y)
        {
            return x == y;
        }

        public int GetHashCode(DamageType obj)
        {
            return (int)obj;
        }
    }
}
