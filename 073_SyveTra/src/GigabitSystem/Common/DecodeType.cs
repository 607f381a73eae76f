namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Row decoding of a LED module (decoder chip or scan decoding scheme).</summary>
    public enum DecodeType
    {
        DT_Scan_4_4_2 = 0,
        DT_103 = 1,
        // Decoder chips of the WinForms chip slices (their DecodeChipParamBase classes); the
        // code is the decode type byte (byte 15 of 0x02000000) the program writes for them.
        EnumDecTypeDP3202_ND = 40,
        DecMBS7986 = 41,
        MBS7986 = DecMBS7986,
        CFD2138SPC = 42,
        MBI5988ND = 43,
        DP32019ND = 44,
        ChipLS9716NDCommonT300 = 45,
        ICN2013 = 46,
        DECODE_TYPE_HX6016ND = 47,
        /// <summary>Decode type 9, the 9739 decoder: line blanking voltage and the two scan start rows (GS6112 panel and smart setting).</summary>
        DECODE_TYPE_9 = 9,
        Render9739 = DECODE_TYPE_9,
        DECODE_TYPE_2 = 2,
        // Serial (74HC595 shift-register) decoders; no line gives their codes: the next free ones.
        DecodeHC595FWBarely8x4 = 48,
        DecodeHC595FWBarely4x4 = 49,
    }
}
