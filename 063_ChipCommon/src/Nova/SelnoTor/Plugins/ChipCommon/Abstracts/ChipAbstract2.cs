using ChipCommon.Interfaces;
using Nova.DMLayer.Object.Cabinet;
using Nova.DMLayer.Object.ScanBoard;

namespace Nova.SelnoTor.Plugins.ChipCommon.Abstracts
{
    /// <summary>
    /// Base of the V2.1 frame-rate plug-ins: a ChipAbstract whose chip data read back from the
    /// card goes through the V2.1 layout (AnalysisChipRelatedDataV2_1).
    /// </summary>
    public abstract class ChipAbstract2<T> : ChipAbstract<T>
        where T : ICapabilityBase, new()
    {
        // AnalysisChipRelatedDataV2_1 (the hook of the chip data read back in the V2.1 layout) is in
        // ChipAbstract: the ChipAbstract plug-ins of 2.1 (058) override it too.
    }
}
