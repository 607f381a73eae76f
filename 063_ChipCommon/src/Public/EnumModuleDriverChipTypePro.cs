namespace ChipCommon.Public
{
    /// <summary>
    /// Sub-types of <see cref="EnumModuleDriverChipType.DM13A_BA112"/>: the old HX130 is renamed
    /// NX130 when a cabinet is saved or imported. The codes are not in this repository's chip
    /// catalogue; these are the two values after the catalogue's sub-types.
    /// </summary>
    public enum EnumModuleDriverChipTypePro : byte
    {
        HX130 = 0xFE,
        NX130 = 0xFF,
    }
}
