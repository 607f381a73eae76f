namespace SyveTra.GigabitSystem.Common
{
    /// <summary>How the smart-setting wizard runs: cancelled, the full run or the short run.</summary>
    public enum SmartSetRunMode
    {
        Cancel = 0,
        SmartSetFullMode = 1,
        SmartSetShortMode = 2,
    }
}
