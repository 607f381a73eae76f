using Chip_ICND1088_Pro.SupportFrequency2_1;
using Common.Log;
using Nova.DMLayer.Object.ScanBoard;

namespace Chip_ICND1088_Pro.SmartSettings
{
    /// <summary>
    /// Smart-setting steps of the ICND1088, called by Chip_ICND1088's overrides after the base steps
    /// (the role SmartSetting plays in 017 and 030, Chip_XM18160G_AutoSetProperty in 039): each step
    /// recalculates the card's capability with the chip's calculator, at 20 Hz while the module is
    /// set up or before going back to the scan setting, at 60 Hz after the scan setting and the
    /// distribution. The chip-specific defaults of the siblings (shift units, data groups, address
    /// extension) are not the ICND1088's and are not taken over.
    /// </summary>
    public static class Chip_ICND1088_AutoSetProperty
    {
        /// <summary>False (and a warning) when the card has no module.</summary>
        public static bool FilledModuleInfoToScanBoardProperty(ReceiverCard receiverCard)
        {
            if (!HasModule(receiverCard))
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "Chip_ICND1088_AutoSetProperty.FilledModuleInfoToScanBoardProperty",
                    Content = "ModuleInfos is null or empty",
                    ErrLevel = ErrLevel.Warn
                });
                return false;
            }
            UpdateCapability(receiverCard, 20f);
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

        private static bool UpdateScanBoardParamCore(ReceiverCard receiverCard, float frameRate)
        {
            if (!HasModule(receiverCard))
            {
                return false;
            }
            UpdateCapability(receiverCard, frameRate);
            return true;
        }

        private static bool HasModule(ReceiverCard receiverCard)
        {
            var moduleInfos = receiverCard?.ConstData?.CabinetConstructionInfo?.ModuleInfos;
            return moduleInfos != null && moduleInfos.Length > 0 && moduleInfos[0] != null;
        }

        private static void UpdateCapability(ReceiverCard receiverCard, float frameRate)
        {
            new Chip_ICND1088_Caculator().UpdateCapability<bool>(receiverCard, frameRate);
        }
    }
}
