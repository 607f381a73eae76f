using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;

namespace Chip_DP3369S_ND_Pro.SupportFrequency
{
    /// <summary>
    /// Capability of one DP3369S_ND preset on the DP capability base (as the DP siblings 025, 058
    /// and 013): the view model takes the selected chip as ChipAbstract of it. The chip's plug-in
    /// class and calculator are not in this repository, so it adds nothing to the base.
    /// </summary>
    public class Chip_DP3369S_ND_Capability : Chip_DP_CapabilityBase
    {
    }
}
