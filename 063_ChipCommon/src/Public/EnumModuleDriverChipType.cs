namespace ChipCommon.Public
{
    /// <summary>
    /// Driver chips that the cabinet library treats specially. The chip's code is not in this
    /// repository's chip catalogue, so it gets a code no catalogue chip has (-1): the library's
    /// HX130 → NX130 rename then applies to no cabinet until the real code is entered here.
    /// </summary>
    public enum EnumModuleDriverChipType
    {
        DM13A_BA112 = -1,
    }
}
