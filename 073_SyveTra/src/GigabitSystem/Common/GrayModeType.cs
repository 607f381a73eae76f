namespace SyveTra.GigabitSystem.Common
{
    /// <summary>How gray levels are mapped.</summary>
    public enum GrayModeType
    {
        GMT_Gamma = 0,
        BrigtnessFirst = 1,
        GS_Mode = 2,
    }
}
