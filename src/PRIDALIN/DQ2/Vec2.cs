/*
 * Serializable struct with no fields, so every value is alike.
 */
using System;

namespace PRIDALIN.DQ2
{
    [Serializable]
    public struct Vec2
    {
    }
}
