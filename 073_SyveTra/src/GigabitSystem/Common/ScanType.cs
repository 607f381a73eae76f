namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Scan mode of a LED module; the value is the number of scan lines.</summary>
    public enum ScanType
    {
        S1 = 1,
        ST_1_8ScanWith32PixelWidth = 8,
        ScanType16 = 16,
        S32 = 32,
    }
}
