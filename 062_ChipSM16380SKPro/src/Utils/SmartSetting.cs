/*
 * Refreshes a card's scan capability through Chip_SM16380SK_Caculator.UpdateCapability at steps of
 * the scan-setting flow. It passes 20.0f when filling module info and before returning to scan
 * setting, and 60.0f after scan setting or distribution. The fill and after-scan paths then write
 * the first module's scan count into the ScanCount register field, so that field follows the
 * current ScanType.
 */
using System.Diagnostics.CodeAnalysis;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;
using Chip_SM16380SK_Pro.SupportFrequency2_1;
using Nova.DMLayer.Object.RegValue;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.DMLayer.Object;
using ChipCommon.Interfaces;

namespace Chip_SM16380SK_Pro.Utils
{
    public static class SmartSetting
    {
        /// <summary>
        /// 信息填充-人工 +智能设置
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <returns></returns>
        public static bool FilledModuleInfoToScanBoardProperty(ReceiverCard receiverCard)
        {
            Chip_SM16380SK_Caculator calculator = new Chip_SM16380SK_Caculator();

            calculator.UpdateCapability<bool>(receiverCard, 20.0f, false);

            //fill chip addr
            receiverCard.ConstData.CapabilityParam.AddrExtend = 0x05;

            // Only the first module's driver type decides the counts. ModuleScreenDriverType.One
            // gives 32 logical groups and a ShiftUnitCount of 960, which ReplaceCbbData writes as
            // 0xC0, 0x03.
            if (receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScreenDriverType == ModuleScreenDriverType.One)
            {
                receiverCard.VarData.LogicalDataGroupCount = 32;
                receiverCard.ConstData.CapabilityParam.ShiftUnitCount = 6 * 160; // allow client changed
            }
            else
            {
                receiverCard.VarData.LogicalDataGroupCount = 16;
                receiverCard.ConstData.CapabilityParam.ShiftUnitCount = 2 * 160; // allow client changed
            }
            SaveScanCountToReg(receiverCard);
            return true;
        }


        /// <summary>
        /// 扫描设置后更新扫描属性和N5S校验码
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <returns></returns>
        public static bool UpdateScanBoardParamAfterScanSetting(ReceiverCard receiverCard)
        {
            Chip_SM16380SK_Caculator calculator = new Chip_SM16380SK_Caculator();
            calculator.UpdateCapability<bool>(receiverCard, 60.0f, false);
            SaveScanCountToReg(receiverCard);
            return true;
        }

        /// <summary>
        /// 调节页可能更新部分参数也输出了分布文件,分布完成后需要重新计算扫描能力
        /// 并刷新灰度等级页对应的能力参数值
        /// </summary>
        public static bool UpdateScanBoardParamAfterDistributionFinish(ReceiverCard receiverCard)
        {
            // Does the same work as the after-scan-setting update, including the 60.0f capability
            // pass.
            return UpdateScanBoardParamAfterScanSetting(receiverCard);
        }

        public static void UpdateScanParamBeforeReturnScanSetting(ReceiverCard receiverCard)
        {
            Chip_SM16380SK_Caculator calculator = new Chip_SM16380SK_Caculator();
            calculator.UpdateCapability<bool>(receiverCard, 20.0f, false);
        }

        private static void SaveScanCountToReg(ReceiverCard receiverCard)
        {
            if ((receiverCard == null) || (receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos == null) || (receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos.Length == 0))
            {
                return;
            }
            // Stores ScanType minus one, so 16 becomes 15. In the default unchecked context, a
            // ScanType of 0 wraps to 255.
            byte scanCount = (byte)(((byte)receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType) - 1);

            RegisterAddressHelper.SaveRecValue(receiverCard, RegisterMapper.ScanCount, RGBType.Common, (uint)scanCount);
        }
    }
}
