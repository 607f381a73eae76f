using Chip_MBI5264_Pro.SupportFrequency2_1;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;

namespace Chip_MBI5264_ND_Pro.SupportFrequency3_0
{
    /// <summary>
    /// The MBI5264_ND chip of the frame-rate framework 3.0, as the 2.1 capability meets it: the
    /// selected chip it reads its presets from (CardParam, FrequencyDefaults). The 3.0 plug-in itself
    /// (its own assembly, capability and [ChipPlugin]) is not in this repository; this carries only
    /// what the capability's lines use.
    /// </summary>
    public class Chip_MBI5264_ND : ChipAbstract<Chip_MBI5264_ND_Capability>
    {
    }
}
