/*
 * Holds chip-specific helpers for a receiver card: conversions between GCLK codes, sub-field
 * indexes and frequency multipliers; filling fixed and derived bytes into a CBB buffer from the
 * card's capability values; and building the register write sequence for bad-point detection.
 * SetBadPointRegiser first stores fixed pattern words on the card, then passes the rows from
 * GetBadPoint into the card's ChipRegisterBadPoint groups. GetBadPoint reads the register groups
 * of the card held by CommonConstValue.Instance, not the card passed to SetBadPointRegiser. Each
 * row is eight bytes: the red, green and blue 16-bit words in little-endian order, then two zero
 * bytes. The last two helpers count flash-reported buses and read the scan type from cabinet data.
 */
using ChipCommon.Helper;
using ChipCommon.Model;
using Chip_ICND2167_Pro.SupportFrequency2_1;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.CabinetConstruction;
using Nova.DMLayer.Object.ModuleFlash;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;
using System;
using System.Collections.Generic;

namespace Chip_ICND2167_Pro
{
    /// <summary>
    /// Holds no fields, so its only state is the card objects it is given and the shared card that
    /// GetBadPoint reads.
    /// </summary>
    static class ChipHelper
    {
        /// <summary>
        /// Maps a one-hot GCLK code to a small index: 0xFF gives 0, 0x80 gives 1, and each halving
        /// adds one, down to 0x08 giving 5. Any other value, including 0x04 or 0x00, falls to 6.
        /// For example, 0x20 returns 3.
        /// </summary>
        public static byte GetSubFieldByGclkNum(byte GclkNum)
        {
            byte subFieldV = 0x00;

            switch (GclkNum)
            {
                case 0xFF:
                    subFieldV = 0x00;
                    break;
                case 0x80:
                    subFieldV = 0x01;
                    break;
                case 0x40:
                    subFieldV = 0x02;
                    break;
                case 0x20:
                    subFieldV = 0x03;
                    break;
                case 0x10:
                    subFieldV = 0x04;
                    break;
                case 0x08:
                    subFieldV = 0x05;
                    break;
                default:
                    subFieldV = 0x06;
                    break;
            }

            return subFieldV;
        }

        /// <summary>
        /// Takes a power-of-two value rather than the 0–6 index returned above. 1, 2, 4, 8 and 16
        /// map to 0xFF, 0x80, 0x40, 0x20 and 0x10. For example, 8 returns 0x20, while 3 or 32
        /// return 0.
        /// </summary>
        public static byte GetGclkNumBySubField(byte subFiled)
        {

            byte gclkNum = 0x00;
            switch (subFiled)
            {
                case 1:
                    gclkNum = 0xFF;
                    break;
                case 2:
                    gclkNum = 0x80;
                    break;
                case 4:
                    gclkNum = 0x40;
                    break;
                case 8:
                    gclkNum = 0x20;
                    break;
                case 16:
                    gclkNum = 0x10;
                    break;
                default:
                    break;
            }

            return gclkNum;
        }

        /// <summary>
        /// Register value 3 gives a multiplier of 4 and 2 gives 2. Every other value, including 0
        /// and 1, gives 1.
        /// </summary>
        public static byte RegValueToGclkFreqN(byte regVal)
        {
            if (regVal == 3)
            {
                return 4;
            }
            else if (regVal == 2)
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// 填充特有的CBB数据
        /// </summary>
        /// <param name="data"></param>
        public static void IReplacecbbData(byte[] data,ReceiverCard receiverCard)
        {
            // A null buffer or one shorter than 0x3F8 (1016) bytes is left untouched with no
            // error, so callers cannot tell whether anything was written.
            if (data == null ||
                data.Length < 0x3F8)
            {
                return;
            }
            // The calculator is created per call, and GetLineOpUnitNumPerScan is called four times
            // below, once for each byte written.
            Chip_ICND2167_Caculator iCND2167_Caculator = new Chip_ICND2167_Caculator();
            // Two-byte fields are stored little-endian, with the low byte at the lower index and
            // the high byte obtained with >> 8.
            data[56] = 64;
            data[57] = 0x00;
            // The shift unit count goes into bytes 62–63 and again into bytes 76–77. Only its low
            // 16 bits survive.
            data[62] = (byte)receiverCard.ConstData.CapabilityParam.ShiftUnitCount;
            data[63] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 8);

            // The double cast makes the division fractional so Math.Ceiling can round up. For
            // example, BlankTime 1010 over DclkUnitCycle 40 is 25.25, which becomes 26, while
            // 1000/40 stays 25.
            int blankingUnitCount = (int)Math.Ceiling((double)receiverCard.ConstData.DecodeParamCBB.BlankTime / receiverCard.ConstData.CapabilityParam.DclkUnitCycle);
            data[64] = (byte)blankingUnitCount;
            data[65] = (byte)(blankingUnitCount >> 8);

            // The (int) cast drops any fraction. For example, 2500 over a cycle of 40 is 62.5,
            // which stores 62 (0x3E, 0x00).
            int wtUnitCount = (int)(2500 / receiverCard.ConstData.CapabilityParam.DclkUnitCycle);
            data[66] = (byte)wtUnitCount;
            data[67] = (byte)(wtUnitCount >> 8);

            data[76] = (byte)receiverCard.ConstData.CapabilityParam.ShiftUnitCount;
            data[77] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 8);

            // Subtraction binds tighter than >>, so both bytes come from the count minus 2. For
            // example, 1024 becomes 1022 = 0x03FE, giving data[91]=0xFE and data[92]=0x03.
            data[91] = (byte)((int)receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan - 2);
            data[92] = (byte)((int)receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan - 2 >> 8);

            // The same line-op unit count is written to bytes 93–94 and to bytes 105–106.
            data[93] = (byte)iCND2167_Caculator.GetLineOpUnitNumPerScan(receiverCard);
            data[94] = (byte)(iCND2167_Caculator.GetLineOpUnitNumPerScan(receiverCard) >> 8);

            data[105] = (byte)iCND2167_Caculator.GetLineOpUnitNumPerScan(receiverCard);
            data[106] = (byte)(iCND2167_Caculator.GetLineOpUnitNumPerScan(receiverCard) >> 8);

            data[111] = 0x00;
            data[112] = 0x00;

            data[123] = 0x3C;
            data[129] = 0x1B;
            data[130] = 0x02;
            // RefNumPerVs is truncated to 16 bits before being split into bytes 141 and 142. Bytes
            // 134 and 140 are written after it, but all these indexes are distinct, so the order
            // does not matter.
            ushort vgClkRefs = (ushort)receiverCard.ConstData.CapabilityParam.RefNumPerVs;
            data[141] = (byte)vgClkRefs;
            data[142] = (byte)(vgClkRefs >> 8);

            data[134] = 0x01;
            data[140] = 0x07;

            // Only the low byte of DclkUnitCycle fits here; a cycle above 255 wraps, so 300 stores
            // 44.
            data[159] = (byte)receiverCard.ConstData.CapabilityParam.DclkUnitCycle;

            data[161] = 0x00;

            // Bytes 164 through 168 are cleared together as one five-byte zero field.
            data[164] = 0x00;
            data[165] = 0x00;
            data[166] = 0x00;
            data[167] = 0x00;
            data[168] = 0x00;

            data[169] = 0x01;
            data[173] = 0x01;

            data[230] = 0x26;
        }


        public static void SetBadPointRegiser(ReceiverCard receiverCard)
        {

            // Nothing is changed unless the card has a ChipRegisterBadPoint array with at least 16
            // groups.
            if (receiverCard == null ||
                receiverCard.ConstData.ChipRegisterBadPoint == null ||
                receiverCard.ConstData.ChipRegisterBadPoint.Length < 16)
            {
                return;
            }

            // The first two pattern words, 0x00AA and 0x01AA per colour, match the first two fixed
            // rows of GetBadPoint. The fifth and sixth words, 0x0055 and 0x0155, match its 0x55
            // rows.
            receiverCard.Scanboard02Info.FirstConfigRegister = new short[] { 0xAA, 0xAA, 0xAA, 0x00 };
            receiverCard.Scanboard02Info.SecondConfigRegister = new short[] { 0x01AA, 0x01AA, 0x01AA, 0x00 };

            receiverCard.Scanboard02Info.FifthConfigRegister = new short[] { 0x55, 0x55, 0x55 };
            receiverCard.Scanboard02Info.SixthConfigRegister = new short[] { 0x0155, 0x0155, 0x0155 };

            // The target groups come from the receiver card argument, but the source values inside
            // GetBadPoint come from the shared card instance.
            WriteRegisterHelper.ConvertByteArraysToRegValueGroups(receiverCard.ConstData.ChipRegisterBadPoint, GetBadPoint());

        }

        /// <summary>
        /// Builds a fixed sequence of 33 rows with no branches. The rows apply temporary bit
        /// changes to selected register groups between fixed pattern rows, then write back values
        /// that undo those changes.
        /// </summary>
        public static List<byte[]> GetBadPoint()
        {

            List<byte[]> path = new List<byte[]>();

            // The highest index read is 46, so the shared card must hold at least 47 register
            // groups, or an index exception is thrown.
            RegValueGroup[] regValueGroups = CommonConstValue.Instance.ReceiverCardInstance.ConstData.ChipRegisterGroups;

            // One line-address field per colour is taken from the VRed word of groups 5, 6 and 7.
            // Later only its bit 8 and its low byte are used.
            uint vRedLineAddr = UIntOperation.GetBitsValue(regValueGroups[5].VRed, 15, 7);
            uint vGreenLineAddr = UIntOperation.GetBitsValue(regValueGroups[6].VRed, 15, 7);
            uint vBlueLineAddr = UIntOperation.GetBitsValue(regValueGroups[7].VRed, 15, 7);

            // These group 22 fields are saved so that the later restore row can put them back into
            // bits 7..4.
            byte redL4 = (byte)UIntOperation.GetBitsValue(regValueGroups[22].Red, 7, 4);
            byte greenL4 = (byte)UIntOperation.GetBitsValue(regValueGroups[22].Green, 7, 4);
            byte blueL4 = (byte)UIntOperation.GetBitsValue(regValueGroups[22].Blue, 7, 4);

            // These fields from the VRed words of groups 12–14 replace group 22 bits 7..4 during
            // the temporary phase. Only their low 4 bits are used.
            byte vRedL4 = (byte)UIntOperation.GetBitsValue(regValueGroups[12].VRed, 7, 4);
            byte vGreenL4 = (byte)UIntOperation.GetBitsValue(regValueGroups[13].VRed, 7, 4);
            byte vBlueL4 = (byte)UIntOperation.GetBitsValue(regValueGroups[14].VRed, 7, 4);

            // Group 0 bits 7..6 are shifted above bit 8 and combined with group 3's low byte. Only
            // the part above bit 8 is used later.
            uint vRedClkAddr = UIntOperation.GetBitsValue(regValueGroups[0].Red, 7, 6) << 8 | UIntOperation.GetBitsValue(regValueGroups[3].Red, 7, 0);
            uint vGreenClkAddr = UIntOperation.GetBitsValue(regValueGroups[0].Green, 7, 6) << 8 | UIntOperation.GetBitsValue(regValueGroups[3].Green, 7, 0);
            uint vBlueClkAddr = UIntOperation.GetBitsValue(regValueGroups[0].Blue, 7, 6) << 8 | UIntOperation.GetBitsValue(regValueGroups[3].Blue, 7, 0);

            // Every row lists red, green and blue words low byte first; here each colour gets the
            // fixed word 0x00AA, then 0x01AA.
            path.Add(new byte[] { 0xAA, 0x00, 0xAA, 0x00, 0xAA, 0x00, 0x00, 0x00 });
            path.Add(new byte[] { 0xAA, 0x01, 0xAA, 0x01, 0xAA, 0x01, 0x00, 0x00 });

            // The OR sets bits 2–4 and the mask clears bit 1 and anything above bit 15. For
            // example, 0x1200 becomes 0x121C.
            uint redLowAddr = (regValueGroups[11].Red | 0x1C) & 0xFFFD;
            uint greenLowAddr = (regValueGroups[11].Green | 0x1C) & 0xFFFD;
            uint blueLowAddr = (regValueGroups[11].Blue | 0x1C) & 0xFFFD;

            path.Add(new byte[]
            {
                (byte)redLowAddr,
                (byte)(redLowAddr >> 8),
                (byte)greenLowAddr,
                (byte)(greenLowAddr >> 8),
                (byte)blueLowAddr,
                (byte)(blueLowAddr >> 8),
                0x00,
                0x00
            });

            // Clears bit 2 of group 21 and keeps the rest.
            uint redLowAddr_2 = regValueGroups[21].Red & 0xFFFB;
            uint greenLowAddr_2 = regValueGroups[21].Green & 0xFFFB;
            uint blueLowAddr_2 = regValueGroups[21].Blue & 0xFFFB;

            path.Add(new byte[]
             {
                (byte)redLowAddr_2,
                (byte)(redLowAddr_2>>8),
                (byte)greenLowAddr_2,
                (byte)(greenLowAddr_2>>8),
                (byte)blueLowAddr_2,
                (byte)(blueLowAddr_2>>8),
                0x00,
                0x00
             });

            // Clears bits 7..6 of group 0; the original field is restored near the end from
            // vRedClkAddr.
            uint redH01 = regValueGroups[0].Red & 0xFF3F;
            uint greenH01 = regValueGroups[0].Green & 0xFF3F;
            uint blueH01 = regValueGroups[0].Blue & 0xFF3F;

            path.Add(new byte[]
             {
                (byte)redH01,
                (byte)(redH01>>8),
                (byte)greenH01,
                (byte)(greenH01>>8),
                (byte)blueH01,
                (byte)(blueH01>>8),
                0x00,
                0x00
             });

            // Keeps only the high byte of group 3, so the written low byte is zero.
            uint redH23 = regValueGroups[3].Red & 0xFF00;
            uint greenH23 = regValueGroups[3].Green & 0xFF00;
            uint blueH23 = regValueGroups[3].Blue & 0xFF00;

            path.Add(new byte[]
             {
                (byte)redH23,
                (byte)(redH23>>8),
                (byte)greenH23,
                (byte)(greenH23>>8),
                (byte)blueH23,
                (byte)(blueH23>>8),
                0x00,
                0x00
             });

            // Sets bit 3 and clears bit 7 of group 17. For example, 0x00F0 becomes 0x0078.
            uint redL10 = (regValueGroups[17].Red|0x08) & 0xFF7F;
            uint greenL10 = (regValueGroups[17].Green | 0x08) & 0xFF7F;
            uint blueL10 = (regValueGroups[17].Blue | 0x08)& 0xFF7F;

            path.Add(new byte[]
             {
                (byte)redL10,
                (byte)(redL10>>8),
                (byte)greenL10,
                (byte)(greenL10>>8),
                (byte)blueL10,
                (byte)(blueL10>>8),
                0x00,
                0x00
             });

            // & binds tighter than |, so bits 7 and 0 are cleared and then bit 0 is set. For
            // example, 0x0080 becomes 0x0001.
            uint redL32 = regValueGroups[45].Red & 0xFF7E | 0x0001;
            uint greenL32 = regValueGroups[45].Green & 0xFF7E | 0x0001;
            uint blueL32 = regValueGroups[45].Blue & 0xFF7E | 0x0001;
            path.Add(new byte[]
             {
                (byte)redL32,
                (byte)(redL32>>8),
                (byte)greenL32,
                (byte)(greenL32>>8),
                (byte)blueL32,
                (byte)(blueL32>>8),
                0x00,
                0x00
             });

            // Forces bits 2 and 3 of group 46 to 1; the row built at 431 clears them again.
            uint redL32_2 = regValueGroups[46].Red & 0xFFF3 | 0x000C;
            uint greenL32_2 = regValueGroups[46].Green & 0xFFF3 | 0x000C;
            uint blueL32_2 = regValueGroups[46].Blue & 0xFFF3 | 0x000C;
            path.Add(new byte[]
             {
                (byte)redL32_2,
                (byte)(redL32_2>>8),
                (byte)greenL32_2,
                (byte)(greenL32_2>>8),
                (byte)blueL32_2,
                (byte)(blueL32_2>>8),
                0x00,
                0x00
             });

            // Bit 6 of group 19 is replaced by bit 8 of the line address, shifted down by 2. For
            // example, line address 0x0123 gives 0x0100 >> 2 = 0x40.
            uint redH = (regValueGroups[19].Red & 0xFFBF) | (vRedLineAddr & 0x0100) >> 2;
            uint greenH = (regValueGroups[19].Green & 0xFFBF) | (vGreenLineAddr & 0x0100) >> 2;
            uint blueH = (regValueGroups[19].Blue & 0xFFBF) | (vBlueLineAddr & 0x0100) >> 2;

            path.Add(new byte[]
             {
                (byte)redH,
                (byte)(redH>>8),
                (byte)greenH,
                (byte)(greenH>>8),
                (byte)blueH,
                (byte)(blueH>>8),
                0x00,
                0x00
             });

            // The low byte of group 20 is replaced by the line address's low byte. For example,
            // 0x0123 puts 0x23 there.
            uint redL = (regValueGroups[20].Red & 0xFF00) | (vRedLineAddr & 0x00FF);
            uint greenL = (regValueGroups[20].Green & 0xFF00) | (vGreenLineAddr & 0x00FF);
            uint blueL = (regValueGroups[20].Blue & 0xFF00) | (vBlueLineAddr & 0x00FF);

            path.Add(new byte[]
             {
                (byte)redL,
                (byte)(redL>>8),
                (byte)greenL,
                (byte)(greenL>>8),
                (byte)blueL,
                (byte)(blueL>>8),
                0x00,
                0x00
             });

            // Bits 7..4 of group 22 take the low 4 bits of the field read from groups 12–14.
            uint redL43 = (regValueGroups[22].Red & 0xFF0F) | (((uint)(vRedL4) << 4) & 0xF0);
            uint greenL43 = (regValueGroups[22].Green & 0xFF0F) | (((uint)(vGreenL4) << 4) & 0xF0);
            uint blueL43 = (regValueGroups[22].Blue & 0xFF0F) | (((uint)(vBlueL4) << 4) & 0xF0);

            path.Add(new byte[]
             {
                (byte)redL43,
                (byte)(redL43>>8),
                (byte)greenL43,
                (byte)(greenL43>>8),
                (byte)blueL43,
                (byte)(blueL43>>8),
                0x00,
                0x00
             });

            // Sets bit 7 of group 14; the row built at 447 clears it.
            uint redL14 = regValueGroups[14].Red | 0x80;
            uint greenL14 = regValueGroups[14].Green | 0x80;
            uint blueL14 = regValueGroups[14].Blue | 0x80;

            path.Add(new byte[]
             {
                (byte)redL14,
                (byte)(redL14>>8),
                (byte)greenL14,
                (byte)(greenL14>>8),
                (byte)blueL14,
                (byte)(blueL14>>8),
                0x00,
                0x00
             });

            // Fixed words 0x0055 and 0x0155, then 0x00AA and 0x01AA, for every colour.
            path.Add(new byte[]
            { 0x55, 0x00, 0x55, 0x00, 0x55, 0x00, 0x00, 0x00 });
            path.Add(new byte[]
            { 0x55, 0x01, 0x55, 0x01, 0x55, 0x01, 0x00, 0x00 });
            path.Add(new byte[]
            { 0xAA, 0x00, 0xAA, 0x00, 0xAA, 0x00, 0x00, 0x00 });
            path.Add(new byte[]
            { 0xAA, 0x01, 0xAA, 0x01, 0xAA, 0x01, 0x00, 0x00 });

            // Unlike the earlier group 11 row, 0x1D also sets bit 0. For example, 0x1200 now
            // becomes 0x121D instead of 0x121C.
            redLowAddr = (regValueGroups[11].Red | 0x1D) & 0xFFFD;
            greenLowAddr = (regValueGroups[11].Green | 0x1D) & 0xFFFD;
            blueLowAddr = (regValueGroups[11].Blue | 0x1D) & 0xFFFD;

            path.Add(new byte[]
            {
                (byte)redLowAddr,
                (byte)(redLowAddr >> 8),
                (byte)greenLowAddr,
                (byte)(greenLowAddr >> 8),
                (byte)blueLowAddr,
                (byte)(blueLowAddr >> 8),
                0x00,
                0x00
            });

            // The same four fixed pattern rows are repeated after the second group 11 row.
            path.Add(new byte[]
            { 0x55, 0x00, 0x55, 0x00, 0x55, 0x00, 0x00, 0x00 });
            path.Add(new byte[]
            { 0x55, 0x01, 0x55, 0x01, 0x55, 0x01, 0x00, 0x00 });
            path.Add(new byte[]
            { 0xAA, 0x00, 0xAA, 0x00, 0xAA, 0x00, 0x00, 0x00 });
            path.Add(new byte[]
            { 0xAA, 0x01, 0xAA, 0x01, 0xAA, 0x01, 0x00, 0x00 });

            // Clears bit 0 and sets bit 7 of group 45; the ushort cast keeps 16 bits.
            ushort redL32_3 = (ushort)(regValueGroups[45].Red & 0xFFFE | 0x80);
            ushort greenL32_3 = (ushort)(regValueGroups[45].Green & 0xFFFE | 0x80);
            ushort blueL32_3 = (ushort)(regValueGroups[45].Blue & 0xFFFE | 0x80);

            path.Add(new byte[]
             {
                (byte)redL32_3,
                (byte)(redL32_3>>8),
                (byte)greenL32_3,
                (byte)(greenL32_3>>8),
                (byte)blueL32_3,
                (byte)(blueL32_3>>8),
                0x00,
                0x00
             });

            // Clears bits 2 and 3 of group 46, reversing the forced 1s from the earlier row.
            ushort redL32_4 = (ushort)(regValueGroups[46].Red & 0xFFF3);
            ushort greenL32_4 = (ushort)(regValueGroups[46].Green & 0xFFF3);
            ushort blueL32_4 = (ushort)(regValueGroups[46].Blue & 0xFFF3);

            path.Add(new byte[]
             {
                (byte)redL32_4,
                (byte)(redL32_4>>8),
                (byte)greenL32_4,
                (byte)(greenL32_4>>8),
                (byte)blueL32_4,
                (byte)(blueL32_4>>8),
                0x00,
                0x00
             });

            // Clears bit 7 of group 14, reversing the earlier row that set it.
            ushort redL14_2 = (ushort)(regValueGroups[14].Red & 0xFF7F);
            ushort greenL14_2 = (ushort)(regValueGroups[14].Green & 0xFF7F);
            ushort blueL14_2 = (ushort)(regValueGroups[14].Blue & 0xFF7F);

            path.Add(new byte[]
             {
                (byte)redL14_2,
                (byte)(redL14_2>>8),
                (byte)greenL14_2,
                (byte)(greenL14_2>>8),
                (byte)blueL14_2,
                (byte)(blueL14_2>>8),
                0x00,
                0x00
             });

            // Groups 19 and 20 are written back unchanged, undoing the line-address bits inserted
            // earlier.
            uint redExtH = regValueGroups[19].Red;
            uint greenExtH = regValueGroups[19].Green;
            uint blueExtH = regValueGroups[19].Blue;

            path.Add(new byte[]
             {
                (byte)redExtH,
                (byte)(redExtH>>8),
                (byte)greenExtH,
                (byte)(greenExtH>>8),
                (byte)blueExtH,
                (byte)(blueExtH>>8),
                0x00,
                0x00
             });

            uint redExtL = regValueGroups[20].Red;
            uint greenExtL = regValueGroups[20].Green;
            uint blueExtL = regValueGroups[20].Blue;

            path.Add(new byte[]
             {
                (byte)redExtL,
                (byte)(redExtL>>8),
                (byte)greenExtL,
                (byte)(greenExtL>>8),
                (byte)blueExtL,
                (byte)(blueExtL>>8),
                0x00,
                0x00
             });

            // Group 22 bits 7..4 are refilled from its own saved field, reversing the values taken
            // from groups 12–14.
            uint redL43_2 = (regValueGroups[22].Red & 0xFF0F) | (((uint)(redL4) << 4) & 0xF0);
            uint greenL43_2 = (regValueGroups[22].Green & 0xFF0F) | (((uint)(greenL4) << 4) & 0xF0);
            uint blueL43_2 = (regValueGroups[22].Blue & 0xFF0F) | (((uint)(blueL4) << 4) & 0xF0);

            path.Add(new byte[]
             {
                (byte)redL43_2,
                (byte)(redL43_2>>8),
                (byte)greenL43_2,
                (byte)(greenL43_2>>8),
                (byte)blueL43_2,
                (byte)(blueL43_2>>8),
                0x00,
                0x00
             });

            // Bits 7..6 are cleared, and the group 0 field captured in vRedClkAddr goes back into
            // bits 7..6.
            uint redH0 = (regValueGroups[0].Red & 0xFF3F) | (((vRedClkAddr >> 8) & 0x0003) << 6);
            uint greenH0 = (regValueGroups[0].Green & 0xFF3F) | (((vGreenClkAddr >> 8) & 0x0003) << 6);
            uint blueH0 = (regValueGroups[0].Blue & 0xFF3F) | (((vBlueClkAddr >> 8) & 0x0003) << 6);

            path.Add(new byte[]
              {
                (byte)redH0,
                (byte)(redH0>>8),
                (byte)greenH0,
                (byte)(greenH0>>8),
                (byte)blueH0,
                (byte)(blueH0>>8),
                0x00,
                0x00
              });

            // Group 3 is written back unchanged, including the low byte zeroed earlier.
            uint redL0 = regValueGroups[3].Red;
            uint greenL0 = regValueGroups[3].Green;
            uint blueL0 = regValueGroups[3].Blue;

            path.Add(new byte[]
             {
                (byte)redL0,
                (byte)(redL0>>8),
                (byte)greenL0,
                (byte)(greenL0>>8),
                (byte)blueL0,
                (byte)(blueL0>>8),
                0x00,
                0x00
             });

            // Each colour gets the fixed word 0x0D02 (low byte 0x02, high byte 0x0D).
            path.Add(new byte[]
             {
                0x02,
                0x0D,
                0x02,
                0x0D,
                0x02,
                0x0D,
                0x00,
                0x00
             });

            // The sequence ends with the 0x0055 and 0x0155 pattern rows.
            path.Add(new byte[]
            { 0x55, 0x00, 0x55, 0x00, 0x55, 0x00, 0x00, 0x00 });
            path.Add(new byte[]
            { 0x55, 0x01, 0x55, 0x01, 0x55, 0x01, 0x00, 0x00 });

            return path;
        }

        public static RegValueGroup[] GetPointDetectRegGroups()
        {
            // Builds 128 groups whose four channels share one word, 0x7200 combined with 0x80 plus
            // the index. For example, i=5 gives 0x7285, and i=127 gives 0x72FF.
            RegValueGroup[] regValueGroups = new RegValueGroup[128];
            for (int i = 0; i < regValueGroups.Length; i++)
            {
                regValueGroups[i] = new RegValueGroup();
                regValueGroups[i].Red = (uint)(0x7200 | (0x80 + i));
                regValueGroups[i].Green = (uint)(0x7200 | (0x80 + i));
                regValueGroups[i].Blue = (uint)(0x7200 | (0x80 + i));
                regValueGroups[i].VRed = (uint)(0x7200 | (0x80 + i));
            }

            return regValueGroups;
        }

        /// <summary>
        /// 获取当前接收厂的组数
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <returns></returns>
        public static int GetBusNumber(ReceiverCard receiverCard)
        {
            // Returns 0 for a null card, missing flash info, or an empty message array.
            if (receiverCard == null ||
                  receiverCard.ConstData.ModuleFlashInfo?.FlashMessages == null ||
                  receiverCard.ConstData.ModuleFlashInfo?.FlashMessages.Length <= 0)
            {
                return 0;
            }
            int busNumber = 0;
            foreach (FlashMessageInfo item in receiverCard.ConstData.ModuleFlashInfo?.FlashMessages)
            {
                // BusIndex 0x00 and 0xFF are skipped. Entries are counted, not distinct indexes,
                // so {0, 1, 1, 0xFF, 2} gives 3.
                if (item.BusIndex == 0xFF || item.BusIndex == 0x00)
                    continue;
                busNumber++;
            }
            return busNumber;
        }

        /// <summary>
        /// 获取当前接收厂的扫描数
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <returns></returns>
        public static int GetScanCount(ReceiverCard receiverCard)
        {
            // Defaults to 1 when ModuleInfos is null or empty. Otherwise only the first module's
            // ScanType is used, cut to a byte, so values above 255 wrap.
            int scanNum = 1;
            if (receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos?.Length > 0)
            {
                scanNum = (byte)receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            }

            return scanNum;
        }


    }
}
