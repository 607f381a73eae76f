namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Mode of the smart settings.</summary>
    public enum SmartSetMode
    {
        SSM_GammaCorrection = 0,
        AutoMode = 1,
    }
}
