namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Scan mode of a LED module.</summary>
    public enum ScanType
    {
        ST_1_8ScanWith32PixelWidth = 0,
    }
}
