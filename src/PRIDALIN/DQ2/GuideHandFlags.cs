/*
 * Bits combine with |; FromCenter | EndOnHover gives 5, and None gives 0.
 */
using System;

namespace PRIDALIN.DQ2
{
    [Flags]
    public enum GuideHandFlags
    {
        None = 0,
        FromCenter = 1,
        HideShield = 2,
        EndOnHover = 4
    }
}
