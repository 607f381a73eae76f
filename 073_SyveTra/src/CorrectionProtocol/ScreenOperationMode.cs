namespace SyveTra.CorrectionProtocol
{
    /// <summary>What the screen view is being used for; 255 means none.</summary>
    public enum ScreenOperationMode
    {
        MutilCabinet = 0,
        SBMaintenance = 1,
    }
}
