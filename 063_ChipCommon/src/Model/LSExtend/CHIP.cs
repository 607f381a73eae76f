namespace ChipCommon.Model.LSExtend
{
    /// <summary>
    /// Chip numbers of the native LS SDK for the chips ChipLSExtendProperty treats specially
    /// (those whose IC number must be set).
    /// </summary>
    public enum CHIP
    {
        ICN2038S = 1,
        ICN2037S = 2,
        ICN2153S = 3,
        ICN2019S = 4,
        ICN2053 = 5,
        ICN2053P = 6
    }
}
