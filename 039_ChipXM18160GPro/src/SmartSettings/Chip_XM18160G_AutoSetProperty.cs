using ChipCommon.Helper;
using ChipCommon.Interfaces;
using Chip_XM18160G_Pro.SupportFrequency2_1;
using Chip_XM18160G_Pro.Utils;
using Common.Log;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;

namespace Chip_XM18160G_Pro.SmartSettings
{
    /// <summary>
    /// Smart-setting steps of the XM18160G, called by Chip_XM18160G's overrides after the base steps
    /// (the role SmartSetting plays in 022 and 030): fill the module figures, recalculate the
    /// capability (20 Hz while the module is set up, 60 Hz after scan setting and distribution) and
    /// write the scan count into the chip's ScanCount register, as the extend view model does.
    /// </summary>
    public static class Chip_XM18160G_AutoSetProperty
    {
        /// <summary>The ScanCount register field is six bits wide.</summary>
        public const int MaxScanCount = 64;

        /// <summary>
        /// Only the first module is read: 16 logical data groups and 320 shift units, the capability at
        /// 20 Hz, address extension 5 and the scan count into its register. False (and a warning) when
        /// the card has no module.
        /// </summary>
        public static bool FilledModuleInfoToScanBoardProperty(ReceiverCard receiverCard)
        {
            var moduleInfos = receiverCard?.ConstData?.CabinetConstructionInfo?.ModuleInfos;
            if (moduleInfos == null || moduleInfos.Length == 0 || moduleInfos[0] == null)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "Chip_XM18160G_AutoSetProperty.FilledModuleInfoToScanBoardProperty",
                    Content = "ModuleInfos is null or empty",
                    ErrLevel = ErrLevel.Warn
                });
                return false;
            }
            receiverCard.VarData.LogicalDataGroupCount = 16;
            receiverCard.ConstData.CapabilityParam.ShiftUnitCount = 320;
            UpdateCapability(receiverCard, 20f);
            receiverCard.ConstData.CapabilityParam.AddrExtend = 0x05;
            UpdateScanTypeToReg(receiverCard);
            return true;
        }

        public static bool UpdateScanBoardParamAfterScanSetting(ReceiverCard receiverCard)
        {
            return UpdateScanBoardParamCore(receiverCard, 60f);
        }

        public static bool UpdateScanBoardParamAfterDistributionFinish(ReceiverCard receiverCard)
        {
            return UpdateScanBoardParamCore(receiverCard, 60f);
        }

        public static void UpdateScanParamBeforeReturnScanSetting(ReceiverCard receiverCard)
        {
            UpdateScanBoardParamCore(receiverCard, 20f);
        }

        /// <summary>Most scan lines the chip takes (the six-bit ScanCount field), also for a card not yet read.</summary>
        public static int GetMaxScanCount(ReceiverCard receiverCard)
        {
            return MaxScanCount;
        }

        private static bool UpdateScanBoardParamCore(ReceiverCard receiverCard, float frameRate)
        {
            var moduleInfos = receiverCard?.ConstData?.CabinetConstructionInfo?.ModuleInfos;
            if (moduleInfos == null || moduleInfos.Length == 0 || moduleInfos[0] == null)
            {
                return false;
            }
            UpdateCapability(receiverCard, frameRate);
            UpdateScanTypeToReg(receiverCard);
            return true;
        }

        private static void UpdateCapability(ReceiverCard receiverCard, float frameRate)
        {
            new Chip_XM18160G_Caculator().UpdateCapability<bool>(receiverCard, frameRate);
        }

        /// <summary>The module's scan count into the ScanCount field of every colour and V, as the extend view model writes it.</summary>
        private static void UpdateScanTypeToReg(ReceiverCard receiverCard)
        {
            uint scanCount = (uint)(int)receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            RegisterAddressHelper.SaveRecValue(receiverCard, RegisterMapper.ScanCount, RGBType.AllWithV, scanCount);
        }
    }
}
