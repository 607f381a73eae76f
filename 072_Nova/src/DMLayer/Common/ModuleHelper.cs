using Nova.DMLayer.Object.ChipManager;
using Singleton;

namespace Nova.DMLayer.Common
{
    /// <summary>
    /// What the run-line calculation (028 RunLineDataCalculateOperate) asks about a module's
    /// driver chip, from the chip's base properties (ChipManager.GetChipBaseProp).
    /// </summary>
    public static class ModuleHelper
    {
        /// <summary>Outputs (channels) of one driver chip; 0 when the chip is unknown.</summary>
        public static int GetChipChannelCnt(ushort driverChipType)
        {
            var prop = NormalSingleton<ChipManager>.Instance.GetChipBaseProp((ModuleChipType)driverChipType);
            return prop == null ? 0 : prop.ChannelCnt;
        }

        /// <summary>
        /// Whether a data group's points are the module's own point count (a specially drawn
        /// line) rather than driver chips × channels per chip: so for a chip whose channel count
        /// is not known.
        /// </summary>
        public static bool IsNeedSpecialDrawedLine(ushort driverChipType)
        {
            return GetChipChannelCnt(driverChipType) <= 0;
        }
    }
}
