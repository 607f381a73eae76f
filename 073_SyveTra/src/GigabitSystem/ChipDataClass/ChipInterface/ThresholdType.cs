namespace SyveTra.GigabitSystem.ChipDataClass.ChipInterface
{
    /// <summary>Threshold a point detection uses: none, three grades, or a gray level.</summary>
    public enum ThresholdType
    {
        None = 0,
        Three = 1,
        Gray = 2,
    }
}
