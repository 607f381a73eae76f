using System;

namespace SyveTra.GigabitSystem.Common.ChipCommon.Reflection
{
    /// <summary>
    /// Marks a chip data class that the chip makers find by reflection (ScanBoardProperty's
    /// chip property factory, ChipDataMaker) and that is serialized inside ScanBoardProperty.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class NeedReflectAttribute : Attribute
    {
    }
}
