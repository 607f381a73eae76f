namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Row decoding of a LED module (decoder chip or scan decoding scheme).</summary>
    public enum DecodeType
    {
        DT_Scan_4_4_2 = 0,
        DT_103 = 1,
    }
}
