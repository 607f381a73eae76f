namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Scan mode of a LED module; the value is the number of scan lines.</summary>
    public enum ScanType
    {
        S1 = 1,
        ST_1_8ScanWith32PixelWidth = 8,
        ScanType16 = 16,
        S32 = 32,
        SCANTYPE_32 = S32,
        /// <summary>The GS6112 driver panel's full-colour display mode; no line gives its code: 0xFF, which no scan count takes.</summary>
        COMMON = 0xFF,
    }
}
