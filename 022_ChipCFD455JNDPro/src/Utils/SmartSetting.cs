/*
 * Sets up a receiver card for this driver chip at set stages of scan configuration. The
 * scan-setting entry points run Chip_CFD455J_ND_Caculator.CreateInitialized with a frequency
 * value, then write the first module's scan type into the ScanCount register through
 * UpdateScanTypeToReg. Only FilledModuleInfoToScanBoardProperty checks that module info exists;
 * the other methods index ModuleInfos[0] directly.
 */
using Chip_CFD455J_ND_Pro.SupportFrequency2_1;
using Common.Log;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using static Chip_CFD455J_ND_Pro.Utils.RegisterMapper;
using static Chip_CFD455J_ND_Pro.Utils.PackageBuilder;

namespace Chip_CFD455J_ND_Pro.Utils
{
    public static class SmartSetting
    {
        /// <summary>
        /// Returns false with a warning log when the cabinet has no module info, leaving the card
        /// unchanged. Otherwise it picks sizes from the first module's driver type.
        /// </summary>
        public static bool FilledModuleInfoToScanBoardProperty(ReceiverCard receiverCard)
        {
            var moduleInfos = receiverCard.ConstData.CabinetConstructionInfo?.ModuleInfos;
            if (moduleInfos == null || moduleInfos.Length == 0)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "SmartSetting.FilledModuleInfoToScanBoardProperty",
                    Content = "ModuleInfos is null or empty",
                    ErrLevel = ErrLevel.Warn
                });
                return false;
            }
            // CD13V510 modules get 32 logical data groups and 960 shift units, and every other
            // driver type gets 16 and 320.
            if (moduleInfos[0].ScreenDriverType == ModuleScreenDriverType.CD13V510)
            {
                receiverCard.VarData.LogicalDataGroupCount = 32;
                receiverCard.ConstData.CapabilityParam.ShiftUnitCount = 960;
            }
            else
            {
                receiverCard.VarData.LogicalDataGroupCount = 16;
                receiverCard.ConstData.CapabilityParam.ShiftUnitCount = 320;
            }

            // Initialised with 20 here and in UpdateScanParamBeforeReturnScanSetting, but with 60
            // by the two UpdateScanBoardParamAfter methods.
            Chip_CFD455J_ND_Caculator.CreateInitialized(receiverCard, 20);
            receiverCard.ConstData.CapabilityParam.AddrExtend = 0x05;
            // The enum is cast through int to byte, and UpdateScanTypeToReg then keeps six bits,
            // so scan type 32 is written as 31.
            byte scanType = (byte)(int)(receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType);
            UpdateScanTypeToReg(receiverCard, scanType);

            return true;
        }

        /// <summary>
        /// Has the same body as UpdateScanBoardParamAfterDistributionFinish, and both always return
        /// true.
        /// </summary>
        public static bool UpdateScanBoardParamAfterScanSetting(ReceiverCard receiverCard)
        {
            UpdateScanBoardParamCore(receiverCard, 60);
            return true;
        }

        public static bool UpdateScanBoardParamAfterDistributionFinish(ReceiverCard receiverCard)
        {
            UpdateScanBoardParamCore(receiverCard, 60);
            return true;
        }

        public static void UpdateScanParamBeforeReturnScanSetting(ReceiverCard receiverCard)
        {
            Chip_CFD455J_ND_Caculator.CreateInitialized(receiverCard, 20);
            //更新扫描叔
            byte scanType = (byte)(int)(receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType);
            UpdateScanTypeToReg(receiverCard, scanType);
        }

        /// <summary>
        /// 获取最大扫码数
        /// </summary>
        /// <param name="scan"></param>
        /// <returns></returns>
        public static int GetMaxScanCount(ReceiverCard scan)
        {
            // With no card it falls back to 64; otherwise a DriverTypePro of 0 allows 128 and any
            // other value allows 64.
            if (scan == null)
                return 64;
            var driverTypePro = scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverTypePro;
            return driverTypePro == 0 ? 128 : 64;
        }

        /// <summary>
        /// The frequency is passed straight to CreateInitialized; the callers ignore the returned
        /// true.
        /// </summary>
        private static bool UpdateScanBoardParamCore(ReceiverCard receiverCard, float freq)
        {
            Chip_CFD455J_ND_Caculator.CreateInitialized(receiverCard, freq);
            //更新扫描叔
            byte scanType = (byte)(int)(receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType);
            UpdateScanTypeToReg(receiverCard, scanType);
            return true;
        }
    }
}
