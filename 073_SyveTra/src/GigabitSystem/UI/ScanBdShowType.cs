namespace SyveTra.GigabitSystem.UI
{
    /// <summary>How the screen configuration shows the receiving cards found.</summary>
    public enum ScanBdShowType
    {
        Normal,
        NormalScanBd,
        CommonNewScanBd
    }
}
