using Nova.DMLayer.Object.ArrayOfDPChipsSetting;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;

namespace Chip_DP3375S_Pro.SmartSettings
{
    /// <summary>
    /// Smart-setting helper of the DP3375S, following the DP sibling 013 (Helper.SyncChannelModeAfterSmartSet):
    /// the channel mode kept in register group 3 (VRed, bits 15..0) is written back once the
    /// registers are recomputed.
    /// </summary>
    public static class Chip_DP3375S_AutoSetProperty
    {
        public static bool SyncChannelModeAfterSmartSet(ReceiverCard receiverCard, DPChipsSetting chipSetting)
        {
            if (receiverCard?.ConstData == null || chipSetting == null)
            {
                return false;
            }
            RegValueGroup group = receiverCard.ConstData.ChipRegisterGroups[3];
            group.VRed = UIntOperation.SetBitsValue(group.VRed, 15, 0, (ushort)UIntOperation.GetBitsValue(group.VRed, 15, 0));
            return true;
        }
    }
}
