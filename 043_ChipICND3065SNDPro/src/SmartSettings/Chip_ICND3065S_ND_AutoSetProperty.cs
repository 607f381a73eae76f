using ChipCommon.Interfaces;
using Chip_ICND3065S_ND_Pro.SupportFrequency2_1;
using Common.Log;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;

namespace Chip_ICND3065S_ND_Pro.SmartSettings
{
    /// <summary>
    /// Smart-setting steps of the ICND3065S_ND, called by Chip_ICND3065S_ND's overrides after the base
    /// steps (as Chip_ICND1088_AutoSetProperty in 001, Chip_XM18160G_AutoSetProperty in 039): each step
    /// recalculates the card's capability with the chip's calculator, at 20 Hz while the module is set
    /// up or before going back to the scan setting, at 60 Hz after the scan setting and the
    /// distribution, and writes the scan count into register 0 as the extend view model's defaults do.
    /// </summary>
    public static class Chip_ICND3065S_ND_AutoSetProperty
    {
        /// <summary>Register 0 bits 6..0 hold the scan count less one (the view model's SetRegisterDefaultValue).</summary>
        private static readonly RegisterAddressModel ScanCount = new RegisterAddressModel(0, 6, 0);

        /// <summary>False (and a warning) when the card has no module.</summary>
        public static bool FilledModuleInfoToScanBoardProperty(ReceiverCard receiverCard)
        {
            if (!UpdateScanBoardParamCore(receiverCard, 20f))
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "Chip_ICND3065S_ND_AutoSetProperty.FilledModuleInfoToScanBoardProperty",
                    Content = "ModuleInfos is null or empty",
                    ErrLevel = ErrLevel.Warn
                });
                return false;
            }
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

        /// <summary>Most scan lines the seven-bit field of register 0 takes, also for a card not yet read.</summary>
        public static int GetMaxScanCount(ReceiverCard receiverCard)
        {
            return 128;
        }

        private static bool UpdateScanBoardParamCore(ReceiverCard receiverCard, float frameRate)
        {
            var moduleInfos = receiverCard?.ConstData?.CabinetConstructionInfo?.ModuleInfos;
            if (moduleInfos == null || moduleInfos.Length == 0 || moduleInfos[0] == null)
            {
                return false;
            }
            new Chip_ICND3065S_ND_Caculator().UpdateCapability<bool>(receiverCard, frameRate);
            RegisterAddressHelper.SaveRecValue(receiverCard, ScanCount, RGBType.ALL, (uint)(int)moduleInfos[0].ScanType - 1);
            return true;
        }
    }
}
