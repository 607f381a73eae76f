namespace Chip_SM16380SK_Pro.Utils
{
    /// <summary>
    /// Codes of the RefreshNum register field (register 01, bits 7..6) and the refresh count per
    /// field each stands for: 0 = 64, 2 = 32, 1 (and 3) = 128, as PackageBuilder reads the field.
    /// </summary>
    public enum RegisterValue
    {
        Bit64 = 0,
        Bit128 = 1,
        Bit32 = 2
    }
}
