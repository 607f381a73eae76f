namespace SyveTra.GigabitSystem.Common
{
    /// <summary>How gray levels are produced by the driver.</summary>
    public enum GrayRealizeType
    {
        GRT_PWM = 0,
        FastValidSignalRefresh = 1,
    }
}
