using System;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// Keeps a serialized field out of the node component editor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class HideAttribute : Attribute
    {
    }
}
