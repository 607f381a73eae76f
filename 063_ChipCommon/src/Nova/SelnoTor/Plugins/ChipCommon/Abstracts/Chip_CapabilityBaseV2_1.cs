namespace Nova.SelnoTor.Plugins.ChipCommon.Abstracts
{
    /// <summary>
    /// Base of the capabilities of the V2.1 frame-rate framework (ChipAbstract2 chips); the
    /// steps are those of Chip_CapabilityBase.
    /// </summary>
    public abstract class Chip_CapabilityBaseV2_1 : Chip_CapabilityBase
    {
    }
}
