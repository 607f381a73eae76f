namespace Chip_MBI5253_ND_Pro.SupportFrequency;

using ChipCommon.Attributes;
using Common.Public.Enums;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;

/// <summary>
/// MBI5253_ND chip plug-in (frame-rate framework 2.1), the class ChipFactoryHelper picks from
/// MBI5253_ND_Dic by its [ChipPlugin] version. Written after the sibling on the same bases
/// (046 Chip_C8485: ChipAbstract over a Chip_CapabilityBase capability) with what this part's own
/// lines use of it: the capability reads its presets (CardParam, FrequencyDefaults) from the base.
/// </summary>
[ChipPlugin("MBI5253_ND", "1", true, "1.0.0.1", "222222", VsFreqVersion = FreVerionEnum.V2_1,
    MainFrmDllFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.CommonUI.UC_FrequencyContent",
    UpdateCapabilityFullName = "ChipCommon.dll,ChipCommon.Instances.UpdateCapabilityByCSharp")]
public class Chip_MBI5253_ND : ChipAbstract<Chip_MBI5253_ND_Capability>
{
}
