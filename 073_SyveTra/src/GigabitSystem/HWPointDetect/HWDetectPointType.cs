namespace SyveTra.GigabitSystem.HWPointDetect
{
    /// <summary>What the receiving cards' hardware point detection looks for: stuck-on (jam) or dark points.</summary>
    public enum HWDetectPointType
    {
        HWDetectPointType_Jam = 0,
        HWDetectPointType_Black = 1
    }
}
