namespace Nova.SelnoTor.Plugins.ChipCommon.Abstracts
{
    /// <summary>
    /// Base of the capabilities of the DP (Depuw) chips; the steps are those of Chip_CapabilityBase.
    /// </summary>
    public abstract class Chip_DP_CapabilityBase : Chip_CapabilityBase
    {
    }
}
