/*
 * Recomputes a receiver card's scan-board parameters after module or scan settings change. Each
 * update entry point first checks that the card has at least one module info. It then runs
 * Chip_HX8066_Caculator.UpdateCapability on the card and writes the first module's scan type into
 * the ScanCount register field. Only the initial fill also sets driver-dependent group and
 * shift-unit defaults beforehand and forces AddrExtend afterwards.
 */
using Chip_HX8066_Pro.Utils;
using ChipCommon.Helper;
using Nova.DMLayer.Object.ScanBoard;
using Nova.DMLayer.Object.CapabilityParam;
using ChipCommon.Interfaces;
using Common.Log;
using Nova.DMLayer.Object.RegValue;
using Chip_HX8066_Pro.SupportFrequency2_1;
using Nova.DMLayer.Common;

namespace Chip_HX8066_Pro.Utils
{
    public static class SmartSetting
    {
        private const int MaxScanCount = 64;
        private const uint DefaultShiftUnitConcurrent = 320u;
        private const uint DefaultShiftUnitSerial = 960u;
        private const int DefaultLogicalGroupConcurrent = 16;
        private const int DefaultLogicalGroupSerial = 32;
        private const byte DefaultAddrExtend = 5;

        private static bool IsModuleInfoValid(ReceiverCard receiverCard)
        {
            // True only when the module info array exists and has at least one entry. The index-0
            // reads in the private helpers depend on this check having passed.
            return receiverCard?.ConstData?.CabinetConstructionInfo?.ModuleInfos != null
                && receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos.Length > 0;
        }

        public static bool FilledModuleInfoToScanBoardProperty(ReceiverCard receiverCard)
        {
            if (!IsModuleInfoValid(receiverCard))
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "SmartSetting.FilledModuleInfoToScanBoardProperty",
                    Content = "ModuleInfos is null or empty",
                    ErrLevel = ErrLevel.Debug
                });
                return false;
            }

            // Order matters here. The defaults are in place before UpdateCapability runs, and
            // AddrExtend is assigned afterwards, so it ends as 5 whatever the calculation left
            // there.
            ApplyDriverTypeDefaults(receiverCard);
            Chip_HX8066_Caculator cacu = new Chip_HX8066_Caculator();
            cacu.UpdateCapability<ModuleChipType>(receiverCard, 20f, false);
            receiverCard.ConstData.CapabilityParam.AddrExtend = DefaultAddrExtend;
            UpdateScanTypeToReg(receiverCard);
            return true;
        }

        public static bool UpdateScanBoardParamAfterScanSetting(ReceiverCard receiverCard)
        {
            // Both post-setting updates share one path and pass 60 as the frequency argument,
            // while the initial fill and the pre-return update pass 20.
            return UpdateScanBoardParamCore(receiverCard, 60f);
        }

        public static bool UpdateScanBoardParamAfterDistributionFinish(ReceiverCard receiverCard)
        {
            return UpdateScanBoardParamCore(receiverCard, 60f);
        }

        public static void UpdateScanParamBeforeReturnScanSetting(ReceiverCard receiverCard)
        {
            if (!IsModuleInfoValid(receiverCard))
            {
                return;
            }

            Chip_HX8066_Caculator cacu = new Chip_HX8066_Caculator();
            cacu.UpdateCapability<bool>(receiverCard, 20f, false);
            UpdateScanTypeToReg(receiverCard);
        }

        public static int GetMaxScanCount(ReceiverCard scan)
        {
            // A fixed limit of 64; the card argument is not used.
            return MaxScanCount;
        }

        private static bool UpdateScanBoardParamCore(ReceiverCard receiverCard, float freq)
        {
            if (!IsModuleInfoValid(receiverCard))
            {
                return false;
            }

            Chip_HX8066_Caculator cacu = new Chip_HX8066_Caculator();
            cacu.UpdateCapability<bool>(receiverCard, freq, false);
            UpdateScanTypeToReg(receiverCard);
            return true;
        }

        /// <summary>
        /// 根据模组驱动类型应用LogicalDataGroupCount和ShiftUnitCount默认值
        /// </summary>
        private static void ApplyDriverTypeDefaults(ReceiverCard receiverCard)
        {
            // Only the first module's driver type decides. Serial data-scan gets 32 logical groups
            // and 960 shift units; any other type gets 16 and 320.
            if (receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScreenDriverType
                == ModuleScreenDriverType.SeriseDriver_DataScan)
            {
                receiverCard.VarData.LogicalDataGroupCount = (ushort)DefaultLogicalGroupSerial;
                receiverCard.ConstData.CapabilityParam.ShiftUnitCount = DefaultShiftUnitSerial;
            }
            else
            {
                receiverCard.VarData.LogicalDataGroupCount = (ushort)DefaultLogicalGroupConcurrent;
                receiverCard.ConstData.CapabilityParam.ShiftUnitCount = DefaultShiftUnitConcurrent;
            }
        }

        /// <summary>
        /// 将扫描类型减 1 后写入寄存器 ScanCount，扫描类型为 0 时按 1 处理
        /// </summary>
        private static void UpdateScanTypeToReg(ReceiverCard receiverCard)
        {
            // The register field holds the scan type minus one, so 16 is written as 15. A scan
            // type of 0 is treated as 1, so the subtraction writes 0 instead of going negative.
            // The value is written for all colour channels.
            byte scanType = (byte)receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            if (scanType == 0)
            {
                scanType = 1;
            }

            WriteRegisterHelper.WriteReceiverRegister(receiverCard, RGBType.All,
                (ushort)RegisterMapper.ScanCount.Address,
                (byte)RegisterMapper.ScanCount.StartBit,
                (byte)RegisterMapper.ScanCount.EndBit,
                (uint)(scanType - 1));
        }
    }
}
