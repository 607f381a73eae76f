/*
 * Static helpers for one chip type that map small register codes to counts, build the register
 * command lists this chip needs, and patch fixed offsets of a caller's byte buffer (at least 1016
 * bytes) with values from a ReceiverCard. IReplacecbbData and IReplacecbbPointDetect write into
 * the same kind of buffer and share offsets 56 and 123, so whichever runs later decides those
 * bytes. SetBadPointRegiser changes the card's Scanboard02Info registers and hands GetBadPoint's
 * command list, together with the card's bad-point array, to WriteRegisterHelper.
 * IReplacecbbPointDetect uses GetScanCount for its last byte. The class keeps no state of its own
 * and changes only the arrays and card objects passed to it.
 */
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using Chip_ICND3069_ND_Pro.SupportFrequency2_1;
using Common.Params;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ModuleFlash;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;
using Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation;
using System;
using System.Collections.Generic;

namespace Chip_ICND3069_ND_Pro
{
    internal static class ChipHelper
    {
        #region 内码获取时通过子场获取Gclk数量
        /// <summary>
        /// Each case code times its result is 1024 (0x02→512, 0x04→256, 0x08→128, 0x10→64). Any
        /// other code, including 0x00, 0x01 or 0x20, gives 0, so a caller that divides by the
        /// result must handle 0.
        /// </summary>
        public static ushort GetGclkNumBySubField(byte subFiled)
        {
            ushort gclkNum = 0;
            switch (subFiled)
            {
                case 0x02:
                    gclkNum = 512;
                    break;
                case 0x04:
                    gclkNum = 256;
                    break;
                case 0x08:
                    gclkNum = 128;
                    break;
                case 0x10:
                    gclkNum = 64;
                    break;
                default:
                    break;
            }

            return gclkNum;
        }
        #endregion

        #region 根据配置寄存器，计算1个Gclk刷新像素中的N值
        /// <summary>
        /// 0x03 gives 4 and 0x02 gives 2. Every other value, including 0x00, 0x01 and anything
        /// above 0x03, falls through to 1.
        /// </summary>
        public static byte RegValueToGclkFreqN(byte regVal)
        {
            if (regVal == 0x03)
            {
                return 4;
            }
            else if (regVal == 0x02)
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }
        #endregion

        #region 更改cbb数据
        /// <summary>
        /// 做特定芯片cbb中数据的替换
        /// </summary>
        /// <param name="data"></param>
        /// <param name="receiverCard"></param>
        public static void IReplacecbbData(byte[] data, ReceiverCard receiverCard)
        {
            // A null buffer or one shorter than 1016 bytes is left untouched without any error.
            // The highest offset written below is 180, so this length check covers every write.
            if (data == null || data.Length < 1016)
                return;
            // GetLineOpUnitNumPerScan is called four times below on this one calculator, and each
            // call works out its value again.
            Chip_ICND3069_ND_Caculator jrsCaculator = new Chip_ICND3069_ND_Caculator();

            data[56] = 0x00;
            // Two-byte values are stored low byte first. For example, ShiftUnitCount 300 (0x012C)
            // gives data[76]=0x2C and data[77]=0x01. The byte casts drop any bits above 16, and
            // offsets 91/92, 93/94, 105/106 and 111/112 use the same layout.
            data[62] = (byte)receiverCard.ConstData.CapabilityParam.ShiftUnitCount;
            data[63] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 8);
            data[76] = (byte)receiverCard.ConstData.CapabilityParam.ShiftUnitCount;
            data[77] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 8);
            data[91] = (byte)receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan;
            data[92] = (byte)(receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan >> 8);
            data[93] = (byte)jrsCaculator.GetLineOpUnitNumPerScan(receiverCard);
            data[94] = (byte)(jrsCaculator.GetLineOpUnitNumPerScan(receiverCard) >> 8);
            data[105] = (byte)jrsCaculator.GetLineOpUnitNumPerScan(receiverCard);
            data[106] = (byte)(jrsCaculator.GetLineOpUnitNumPerScan(receiverCard) >> 8);
            data[111] = (byte)receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan;
            data[112] = (byte)(receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan >> 8);
            data[123] = 0x60;
            data[134] = 0x01;
            data[140] = 0x07;
            // Only the low byte of DclkUnitCycle is kept, because this field is a single byte.
            data[159] = (byte)receiverCard.ConstData.CapabilityParam.DclkUnitCycle;//eclk时间循环数
            data[161] = 0x00;
            data[164] = 0x00;
            data[166] = 0x00;
            data[167] = 0x00;
            data[168] = 0x00;
            data[169] = 0x01;

            // Offsets 179 and 180 are written only when this flag is set. Otherwise they keep
            // whatever the caller's buffer already held.
            if (ConstFunctionList.Instance.IsSupportScanP615)
            {
                // Worked example: ShiftUnitCount 100 gives 49 + 500 = 549 (0x225), and adding
                // 0x8000 sets bit 15 to give 0x8225. That stores data[179]=0x25 and
                // data[180]=0x82.
                uint dataLenBit = (uint)(49 + (receiverCard.ConstData.CapabilityParam.ShiftUnitCount * 5) + 0x8000);
                data[179] = (byte)dataLenBit;
                data[180] = (byte)(dataLenBit >> 8);
            }
        }
        #endregion

        #region 设置坏点寄存器
        public static void SetBadPointRegiser(ReceiverCard receiverCard)
        {
            // With no card, or a null or empty bad-point array, nothing on the card is changed.
            if (receiverCard == null || receiverCard.ConstData.ChipRegisterBadPoint == null || receiverCard.ConstData.ChipRegisterBadPoint.Length == 0)
            {
                return;
            }
            // The first two register arrays get four entries ending in 0, while the fifth and
            // sixth get three entries each.
            receiverCard.Scanboard02Info.FirstConfigRegister = new short[] { 0xAA, 0xAA, 0xAA, 0 };
            receiverCard.Scanboard02Info.SecondConfigRegister = new short[] { 0x1AA, 0x1AA, 0x1AA, 0 };
            receiverCard.Scanboard02Info.FifthConfigRegister = new short[] { 0x55, 0x55, 0x55 };
            receiverCard.Scanboard02Info.SixthConfigRegister = new short[] { 0x155, 0x155, 0x155 };
            // The command list comes from GetBadPoint, which reads the shared CommonConstValue
            // card instance rather than this receiverCard argument.
            WriteRegisterHelper.ConvertByteArraysToRegValueGroups(receiverCard.ConstData.ChipRegisterBadPoint, GetBadPoint());
        }

        /// <summary>
        /// Builds eighteen eight-byte commands in a fixed order. Each command is three
        /// value/second-byte pairs followed by two zero bytes.
        /// </summary>
        public static List<byte[]> GetBadPoint()
        {
            List<byte[]> badPointDatas = new List<byte[]>();
            //默认也操作的第一套寄存器组（印刷机出货的方式，不修改卡的扫描板模组颜色，只添加坏点数据）
            byte[] cmd_ReOpenLightReg = new byte[] { 0xAA, 0x00, 0xAA, 0x00, 0xAA, 0x00, 0x00, 0x00 };
            byte[] cmd_ReGclkLightReg = new byte[] { 0xAA, 0x01, 0xAA, 0x01, 0xAA, 0x01, 0x00, 0x00 };
            // Register groups are read from the shared instance up to index 38, so
            // ChipRegisterGroups needs at least 39 entries or the indexing throws.
            ReceiverCardConstData constData = CommonConstValue.Instance.ReceiverCardInstance.ConstData;
            // Takes bits 15..8, the high byte, of VRed from groups 2, 3 and 4, and pairs each one
            // with 0x2A.
            byte[] cmd_ReVRedReg = new byte[] {
                    (byte)UIntOperation.GetBitsValue(constData.ChipRegisterGroups[2].VRed, (byte)15, (byte)8),0x2A,
                    (byte)UIntOperation.GetBitsValue(constData.ChipRegisterGroups[3].VRed, (byte)15, (byte)8),0x2A,
                    (byte)UIntOperation.GetBitsValue(constData.ChipRegisterGroups[4].VRed, (byte)15, (byte)8),0x2A,0,0
            };
            //P6Reg,26，27
            byte[] cmd_Re1Reg = new byte[] { 0x55, 0x00, 0x55, 0x00, 0x55, 0x00, 0x00, 0x00 };
            byte[] cmd_Re2Reg = new byte[] { 0x55, 0x01, 0x55, 0x01, 0x55, 0x01, 0x00, 0x00 };
            byte[] cmd_Re3Reg = new byte[] { 0xAA, 0x00, 0xAA, 0x00, 0xAA, 0x00, 0x00, 0x00 };
            byte[] cmd_Re4Reg = new byte[] { 0xAA, 0x01, 0xAA, 0x01, 0xAA, 0x01, 0x00, 0x00 };
            byte[] cmd_Re5Reg = new byte[] { 0x01, 0x16, 0x01, 0x16, 0x01, 0x16, 0x00, 0x00 };
            //P6Reg,24,25
            byte rRByte = (byte)UIntOperation.GetBitsValue(constData.ChipRegisterGroups[38].Red, (byte)7, (byte)0);
            byte gRByte = (byte)UIntOperation.GetBitsValue(constData.ChipRegisterGroups[38].Green, (byte)7, (byte)0);
            byte bRByte = (byte)UIntOperation.GetBitsValue(constData.ChipRegisterGroups[38].Blue, (byte)7, (byte)0);
            // Forces bit 2 of each colour byte to 1. For example, 0x10 becomes 0x14.
            rRByte = ByteOperation.SetBitsValue(rRByte, 2, 2, 1);
            gRByte = ByteOperation.SetBitsValue(gRByte, 2, 2, 1);
            bRByte = ByteOperation.SetBitsValue(bRByte, 2, 2, 1);
            byte[] cmd_Re6Reg = new byte[] { rRByte, 0x2D, gRByte, 0x2D, bRByte, 0x2D, 0x00, 0x00 };

            //P6Reg,29，30
            byte[] cmd_Re7Reg = new byte[] { 0x55, 0x00, 0x55, 0x00, 0x55, 0x00, 0x00, 0x00 };
            byte[] cmd_Re8Reg = new byte[] { 0x55, 0x01, 0x55, 0x01, 0x55, 0x01, 0x00, 0x00 };

            //P6Reg,2a,2b
            byte[] cmd_Re9Reg = new byte[] { 0xAA, 0x00, 0xAA, 0x00, 0xAA, 0x00, 0x00, 0x00 };
            byte[] cmd_Re10Reg = new byte[] { 0xAA, 0x01, 0xAA, 0x01, 0xAA, 0x01, 0x00, 0x00 };
            byte[] cmd_Re11Reg = new byte[] { 0x02, 0x16, 0x02, 0x16, 0x02, 0x16, 0x00, 0x00 };
            // Starts from the bytes already changed above and clears bit 2 again. As a result,
            // cmd_Re12Reg differs from cmd_Re6Reg only in bit 2 of its three colour bytes, for
            // example 0x14 back to 0x10.
            byte rGRByte = ByteOperation.SetBitsValue(rRByte, 2, 2, 0);
            byte gGRByte = ByteOperation.SetBitsValue(gRByte, 2, 2, 0);
            byte bGRByte = ByteOperation.SetBitsValue(bRByte, 2, 2, 0);
            byte[] cmd_Re12Reg = new byte[] { rGRByte, 0x2D, gGRByte, 0x2D, bGRByte, 0x2D, 0x00, 0x00 };

            // Items are added in this exact order, and the three below follow as items sixteen to
            // eighteen.
            badPointDatas.Add(cmd_ReOpenLightReg);
            badPointDatas.Add(cmd_ReGclkLightReg);
            badPointDatas.Add(cmd_ReVRedReg);
            badPointDatas.Add(cmd_Re1Reg);
            badPointDatas.Add(cmd_Re2Reg);
            badPointDatas.Add(cmd_Re3Reg);
            badPointDatas.Add(cmd_Re4Reg);
            badPointDatas.Add(cmd_Re5Reg);
            badPointDatas.Add(cmd_Re6Reg);
            badPointDatas.Add(cmd_Re7Reg);
            badPointDatas.Add(cmd_Re8Reg);
            badPointDatas.Add(cmd_Re9Reg);
            badPointDatas.Add(cmd_Re10Reg);
            badPointDatas.Add(cmd_Re11Reg);
            badPointDatas.Add(cmd_Re12Reg);


            //13，14
            byte[] cmd_Re13Reg = new byte[] {
                    (byte)UIntOperation.GetBitsValue(constData.ChipRegisterGroups[35].Red,(byte)7,(byte)0),0x2A,
                    (byte)UIntOperation.GetBitsValue(constData.ChipRegisterGroups[35].Green,(byte)7,(byte)0),0x2A,
                    (byte)UIntOperation.GetBitsValue(constData.ChipRegisterGroups[35].Blue,(byte)7,(byte)0),0x2A,0x00,0x00
            };
            //15，16
            byte[] cmd_Re14Reg = new byte[] { 0x55, 0x00, 0x55, 0x00, 0x55, 0x00, 0x00, 0x00 };
            byte[] cmd_Re15Reg = new byte[] { 0x55, 0x01, 0x55, 0x01, 0x55, 0x01, 0x00, 0x00 };

            badPointDatas.Add(cmd_Re13Reg);
            badPointDatas.Add(cmd_Re14Reg);
            badPointDatas.Add(cmd_Re15Reg);
            return badPointDatas;
        }
        #endregion

        #region 获取点检寄存器
        public static RegValueGroup[] GetPointDetectRegGroups()
        {
            // Makes 0x80 (128) groups, and all four channels of a group hold the same value. 29184
            // is 0x7200, whose low byte is zero, and 128+i stays within 128..255, so the OR equals
            // an addition. For example, i=0 gives 29312 (0x7280) and i=127 gives 29439 (0x72FF).
            RegValueGroup[] pointDetects = new RegValueGroup[0x80];
            for (int i = 0; i < pointDetects.Length; i++)
            {
                pointDetects[i] = new RegValueGroup();
                pointDetects[i].Red = (uint)(29184 | (128 + i));
                pointDetects[i].Green = (uint)(29184 | (128 + i));
                pointDetects[i].Blue = (uint)(29184 | (128 + i));
                pointDetects[i].VRed = (uint)(29184 | (128 + i));
            }

            return pointDetects;
        }
        #endregion

        #region 更改点检数据
        public static void IReplacecbbPointDetect(byte[] data, ReceiverCard receiverCard)
        {
            if (data == null || data.Length < 1016)
                return;
            // Group index 4 is read below, so at least five groups are needed.
            if (receiverCard?.ConstData?.ChipRegisterGroups == null || receiverCard.ConstData.ChipRegisterGroups.Length <= 4)
            {
                return;
            }
            //P5Reg,00，01
            for (int i = 8; i < 16; i += 2)
            {
                data[i] = 0xAA;
                data[i + 1] = 0;
            }

            //P5Reg,02，03
            for (int i = 16; i < 24; i += 2)
            {
                data[i] = 0xAA;
                data[i + 1] = 1;
            }

            //P5Reg,08，09
            for (int i = 32; i < 40; i += 2)
            {
                data[i] = 0xF1;
                data[i + 1] = 0;
            }

            //P5Reg,0A，0B
            for (int i = 40; i < 48; i += 2)
            {
                data[i] = 0xF2;
                data[i + 1] = 0;
            }

            // Both SetSync calls act on this returned array, and group 4 is read straight after
            // each one. The order matters: the first snapshot goes to offsets 24..31 and the
            // second to 48..55.
            RegValueGroup[] newRegGroups = WriteRegisterHelper.CopyRegValueGroup(receiverCard.ConstData.ChipRegisterGroups);
            WriteRegisterHelper.SetSync(newRegGroups, RGBType.VRed, 4, (byte)2, (byte)2, 1);
            byte[] p4Regs = ChipRegisterHelper.GetOneChipRegisterBytes(newRegGroups[4]);
            // Math.Min stops at 8 bytes so the copy cannot run into the next field. A shorter
            // result leaves the remaining bytes of the slot unchanged.
            Array.Copy(p4Regs, 0, data, 24, Math.Min(p4Regs.Length, 8));
            WriteRegisterHelper.SetSync(newRegGroups, RGBType.VRed, 4, (byte)2, (byte)2, 0);
            p4Regs = ChipRegisterHelper.GetOneChipRegisterBytes(newRegGroups[4]);
            Array.Copy(p4Regs, 0, data, 48, Math.Min(p4Regs.Length, 8));
            // These bytes overwrite the value IReplacecbbData puts at offset 56 when both methods
            // run on the same buffer in that order.
            data[56] = 0xFF;
            data[57] = 0x07;
            int totalCount = GetScanCount(receiverCard);
            // Only the low byte of the scan count is stored, which replaces the 0x60 that
            // IReplacecbbData writes here.
            data[123] = (byte)totalCount;
        }
        #endregion

        #region 获取总线数量
        public static int GetBusNumber(ReceiverCard receiverCard)
        {
            // Any missing link in the chain, or an empty message array, gives 0.
            if (receiverCard?.ConstData?.ModuleFlashInfo?.FlashMessages == null || receiverCard.ConstData.ModuleFlashInfo.FlashMessages.Length == 0)
            {
                return 0;
            }

            int busCount = 0;
            foreach (FlashMessageInfo messageInfo in receiverCard.ConstData.ModuleFlashInfo.FlashMessages)
            {
                // Entries with BusIndex 0xFF are skipped. The count is of entries, not of distinct
                // indices, so two entries with the same index count twice.
                if (messageInfo.BusIndex != 0xFF)
                {
                    busCount++;
                }
            }

            return busCount;
        }
        #endregion

        #region 获取扫时
        public static int GetScanCount(ReceiverCard receiverCard)
        {
            // The default of 1 is used when the card or its module list is missing or empty.
            // Otherwise only the first module's ScanType is used, and the byte cast keeps just its
            // low eight bits.
            int scanCount = 1;
            if (receiverCard?.ConstData?.CabinetConstructionInfo?.ModuleInfos?.Length > 0)
            {
                scanCount = (byte)receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            }

            return scanCount;
        }
        #endregion
    }
}
