using Nova.DMLayer.Common;
using Nova.DMLayer.Object.CapabilityParam;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.DMLayer.Object.ScanBoard;
using Chip_CFD325S_Pro.SupportFrequency2_1;

namespace Chip_CFD325S_Pro.Utils
{
    public static class SmartSetting
    {
        /// <summary>
        /// Used as the logical data group count for CFD328HC_BDS modules. It also equals the
        /// largest scan type the four-bit ScanCount register can hold (16 - 1 = 15).
        /// </summary>
        public const int MaxScanCount = 16;

        /// <summary>
        /// Fills the module info into the receiver card capability, recomputes the capability
        /// and saves the scan count register.
        /// </summary>
        public static bool FilledModuleInfoToScanBoardProperty(ReceiverCard receiverCard)
        {
            // At least one module is required. Only the first module is consulted.
            if (receiverCard?.ConstData?.CabinetConstructionInfo?.ModuleInfos == null
                || receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos.Length == 0)
            {
                return false;
            }

            var property = receiverCard.ConstData.CapabilityParam;
            if (receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScreenDriverType == ModuleScreenDriverType.CFD328HC_BDS)
            {
                receiverCard.VarData.LogicalDataGroupCount = MaxScanCount;
                // 320 * 3 = 960 shift units. PointCountPerDriver is left unchanged in this branch.
                property.ShiftUnitCount = 320 * 3;
            }
            else
            {
                property.ShiftUnitCount = 320;
                property.PointCountPerDriver = 320;
            }

            Chip_CFD325S_Caculator caculator = new Chip_CFD325S_Caculator();
            caculator.UpdateCapability<ModuleChipType>(receiverCard, 20.0f, false);
            // This is set after UpdateCapability, so it replaces any AddrExtend value the
            // recomputation leaves.
            receiverCard.ConstData.CapabilityParam.AddrExtend = 5;

            // Runs after the capability update, so the register is written once the capability is
            // final.
            SaveScanCountToRegister(receiverCard);
            return true;
        }

        /// <summary>
        /// After a scan setting, recomputes the capability and saves the scan count register.
        /// </summary>
        public static bool UpdateScanBoardParamAfterScanSetting(ReceiverCard receiverCard)
        {
            if (receiverCard == null)
                return false;

            Chip_CFD325S_Caculator caculator = new Chip_CFD325S_Caculator();
            // This path passes 60.0f, whereas the other two callers pass 20.0f.
            caculator.UpdateCapability<ModuleChipType>(receiverCard, 60.0f, false);
            SaveScanCountToRegister(receiverCard);
            return true;
        }

        /// <summary>Same capability update as after a scan setting.</summary>
        public static bool UpdateScanBoardParamAfterDistributionFinish(ReceiverCard receiverCard)
        {
            return UpdateScanBoardParamAfterScanSetting(receiverCard);
        }

        /// <summary>
        /// Before returning from the scan setting, recomputes the capability and re-saves the scan count register.
        /// </summary>
        public static void UpdateScanParamBeforeReturnScanSetting(ReceiverCard receiverCard)
        {
            if (receiverCard == null)
                return;

            Chip_CFD325S_Caculator caculator = new Chip_CFD325S_Caculator();
            caculator.UpdateCapability<ModuleChipType>(receiverCard, 20.0f, false);
            SaveScanCountToRegister(receiverCard);
        }

        /// <summary>
        /// Saves ScanType - 1 of the first module to the ScanCount register (bits 9..6).
        /// </summary>
        private static void SaveScanCountToRegister(ReceiverCard receiverCard)
        {
            if (receiverCard?.ConstData?.CabinetConstructionInfo?.ModuleInfos == null
                || receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos.Length == 0)
            {
                return;
            }

            // ScanType must be 1..16 so that ScanType - 1 fits bits 9..6. For example, 16 is saved
            // as 15 (0b1111).
            uint scanType = (uint)receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            RegisterAddressHelper.SaveRecValue(receiverCard, RegisterMapper.ScanCount, ChipCommon.Interfaces.RGBType.SYNC, scanType - 1);
        }
    }
}
