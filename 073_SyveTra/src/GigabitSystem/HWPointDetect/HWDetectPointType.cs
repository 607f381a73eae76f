namespace SyveTra.GigabitSystem.HWPointDetect
{
    /// <summary>What the receiving cards' own point detection looks for.</summary>
    public enum HWDetectPointType
    {
        /// <summary>Pixels stuck on.</summary>
        HWDetectPointType_Jam,
        /// <summary>Pixels that stay dark.</summary>
        HWDetectPointType_Black
    }
}
