/*
 * Rebuilds and reconciles chip register values held in a ReceiverCard's ConstData, working on the
 * ChipRegisterGroups and ChipRegisterBadPoint arrays of RegValueGroup words. SetSync is the shared
 * write primitive that most edits go through: it replaces a bit range of one color word and stores
 * the result back into the array. IReplacecbbData packs capability values and register bits into
 * fixed offsets of a byte buffer. SetBadPointRegiser builds ChipRegisterBadPoint from
 * ChipRegisterGroups, and RevertReceiverTolist turns it into 8-byte blocks.
 * EnsureFileParameterConsistency runs six private Sync passes in a fixed order, each forcing the
 * Green and Blue copies of a setting to agree with Red; many per-color settings sit at group n for
 * Red, n+31 for Green and n+62 for Blue, such as 12/43/74 and 35/66/97.
 */
using Common.Log;
using Nova.DMLayer.Object.ArrayOfDPChipsSetting;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Chip_DP3378S_Pro.Utils
{
    /// <summary>
    /// Holds no fields: every method works only on the card or array it is passed, so two calls on
    /// the same card see each other's writes in the order they are made.
    /// </summary>
    static class Helper
    {
        /// <summary>
        /// 将外部传入的参数 解为新位置 重新组寄存器值
        /// </summary>
        /// <param name="receiver"></param>
        /// <param name="index"></param>
        /// <param name="startBit"></param>
        /// <param name="endBit"></param>
        /// <param name="value"></param>
        public static void SetSync(RegValueGroup[] receiver, ChipCommon.Interfaces.RGBType rGBType, ushort index, byte startBit, byte endBit, uint value)
        {
            // Writes value into one bit range of one color word of receiver[index], then assigns
            // back what SetBitsValue returns, because a uint extension call hands back a new word
            // rather than changing the stored one. Bounds are passed high bit first everywhere in
            // this file, e.g. (15, 0) for a whole 16-bit word or (7, 7) for a single bit. An
            // RGBType not listed below leaves the array unchanged, and an index past the end
            // throws IndexOutOfRangeException.
            switch (rGBType)
            {
                case ChipCommon.Interfaces.RGBType.Red:
                    {
                        receiver[index].Red = receiver[index].Red.SetBitsValue(startBit, endBit, value);
                        break;
                    }
                case ChipCommon.Interfaces.RGBType.Green:
                    {
                        receiver[index].Green = receiver[index].Green.SetBitsValue(startBit, endBit, value);
                        break;
                    }
                case ChipCommon.Interfaces.RGBType.Blue:
                    {
                        receiver[index].Blue = receiver[index].Blue.SetBitsValue(startBit, endBit, value);
                        break;
                    }
                case ChipCommon.Interfaces.RGBType.VRed:
                    {
                        receiver[index].VRed = receiver[index].VRed.SetBitsValue(startBit, endBit, value);
                        break;
                    }
                // RedGreenBlue writes the same field into Red, Green and Blue of one index and
                // leaves VRed alone; it does not follow the n, n+31, n+62 layout, so callers use
                // it only where one group index is meant for all three colors, as for groups 3, 5,
                // 18 and 30 below.
                case ChipCommon.Interfaces.RGBType.RedGreenBlue:
                    {
                        receiver[index].Red = receiver[index].Red.SetBitsValue(startBit, endBit, value);
                        receiver[index].Green = receiver[index].Green.SetBitsValue(startBit, endBit, value);
                        receiver[index].Blue = receiver[index].Blue.SetBitsValue(startBit, endBit, value);
                        break;
                    }
            }
        }

        /// <summary>
        /// 重新组数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="receiverCard"></param>
        /// <param name="K_ROW_EDGE"></param>
        public static void IReplacecbbData(byte[] data, ReceiverCard receiverCard, int K_ROW_EDGE)
        {
            // Patches fixed offsets of data in place from ConstData; a null buffer or one shorter
            // than 1016 bytes is left as it is with no signal to the caller, although the highest
            // offset written is 235. 16-bit values are stored little-endian: low byte at the lower
            // offset, the next 8 bits after it, anything above bit 15 dropped. A null receiverCard
            // or ConstData is not checked and throws.
            if (data == null || data.Length < 1016) return;
            // Takes the base byte for offsets 56 and 123 from bit 6 of group 24's Red word: 1
            // gives 0x1F, anything else 0x5D.
            byte val_55 = receiverCard.ConstData.ChipRegisterGroups[24].Red.GetBitsValue(6, 6) == 1 ? (byte)0x1F : (byte)0x5D;

            // Only a positive K_ROW_EDGE is merged, and only its low four bits. Example: base 0x5D
            // with K_ROW_EDGE 2 gives 0x5D | 0x02 = 0x5F; base 0x1F already has its low nibble
            // set, so it stays 0x1F for every K_ROW_EDGE.
            if (K_ROW_EDGE > 0)
            {
                val_55 |= (byte)(K_ROW_EDGE & 0x0F);
            }
            data[56] = (byte)val_55;
            // ShiftUnitCount 300 writes 0x2C, then 0x01, and bits above 15 are dropped. The same
            // pair also goes to offsets 76-77.
            data[62] = (byte)receiverCard.ConstData.CapabilityParam.ShiftUnitCount;
            data[63] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 8);
            // Converts BlankTime into a count of DCLK unit cycles by integer division, e.g.
            // BlankTime 2000 over DclkUnitCycle 8 gives 250, stored as 0xFA, 0x00. The same pair
            // is written again at 93-94 and 105-106. A DclkUnitCycle of zero throws
            // DivideByZeroException here, and the buffer is left partly written.
            data[64] = (byte)(receiverCard.ConstData.DecodeParamCBB.BlankTime /(long)receiverCard.ConstData.CapabilityParam.DclkUnitCycle);
            data[65] = (byte)(receiverCard.ConstData.DecodeParamCBB.BlankTime /(long)receiverCard.ConstData.CapabilityParam.DclkUnitCycle >> 8);
            data[76] = (byte)receiverCard.ConstData.CapabilityParam.ShiftUnitCount;
            data[77] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 8);
            // Offset 84 only asks whether bits 15-14 of group 11's VRed word are zero: 0 gives
            // 0x08, and any of 1, 2 or 3 gives 0x04.
            data[84] = receiverCard.ConstData.ChipRegisterGroups[11].VRed.GetBitsValue(15, 14) == 0 ? (byte)0x08 : (byte)0x04;
            // TotalGclkUintCountPerScan is stored here at 91-92 and again at 111-112, both
            // little-endian.
            data[91] = (byte)receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan;
            data[92] = (byte)(receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan >> 8);
            data[93] = (byte)(receiverCard.ConstData.DecodeParamCBB.BlankTime / (long)receiverCard.ConstData.CapabilityParam.DclkUnitCycle);
            data[94] = (byte)(receiverCard.ConstData.DecodeParamCBB.BlankTime / (long)receiverCard.ConstData.CapabilityParam.DclkUnitCycle >> 8);
            data[105] = (byte)(receiverCard.ConstData.DecodeParamCBB.BlankTime / (long)receiverCard.ConstData.CapabilityParam.DclkUnitCycle);
            data[106] = (byte)(receiverCard.ConstData.DecodeParamCBB.BlankTime / (long)receiverCard.ConstData.CapabilityParam.DclkUnitCycle >> 8);
            data[111] = (byte)receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan;
            data[112] = (byte)(receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan >> 8);
            // Offset 123 repeats the byte written to 56, including any K_ROW_EDGE bits merged into
            // it.
            data[123] = (byte)val_55;
            // Offsets 134, 140, 161-163, 169-170 and 218-235 get fixed constants that do not
            // depend on the card.
            data[134] = 0x01;
            // Stores DclkUnitCycle minus DclkPhase as a little-endian pair, e.g. 8 - 3 = 5 gives
            // 0x05, 0x00.
            data[138] = (byte)(receiverCard.ConstData.CapabilityParam.DclkUnitCycle - receiverCard.ConstData.CapabilityParam.DclkPhase);
            data[139] = (byte)((receiverCard.ConstData.CapabilityParam.DclkUnitCycle - receiverCard.ConstData.CapabilityParam.DclkPhase) >> 8);
            data[140] = 0x07;
            data[161] = 0;
            data[162] = 0;
            data[163] = 0;
            data[169] = 0x01;
            data[170] = 0x55;

            // Bits 7-6 of group 10's Red word choose the source for offsets 181-182: the values 0
            // and 2 take RefNumPerVs from CapabilityParam, while 1 and 3 take a number rebuilt
            // from two chip registers.
            if (receiverCard.ConstData.ChipRegisterGroups[10].Red.GetBitsValue(7, 6) == 0 || 
                receiverCard.ConstData.ChipRegisterGroups[10].Red.GetBitsValue(7, 6) == 2)
            {
                data[181] = (byte)receiverCard.ConstData.CapabilityParam.RefNumPerVs;
                data[182] = (byte)(receiverCard.ConstData.CapabilityParam.RefNumPerVs >> 8);
            }
            else
            {
                // Combines bit 7 of group 13's Red word with bits 6-0 of group 1's Red word, plus
                // one, which gives 1 to 256. Example: bit 7 = 1 and bits 6-0 = 10 give 1 * 128 +
                // 10 + 1 = 139, stored as 0x8B, 0x00.
                ushort CEHScreenHz = (ushort)receiverCard.ConstData.ChipRegisterGroups[13].Red.GetBitsValue(7, 7);
                ushort DCLKPhase = (ushort)receiverCard.ConstData.ChipRegisterGroups[1].Red.GetBitsValue(6, 0);
                ushort ResultValue = (ushort)(CEHScreenHz * 128 + DCLKPhase + 1);
                data[181] = (byte)ResultValue;
                data[182] = (byte)(ResultValue >> 8);
            }
            
            // bbu maps bits 15-14 of group 11's VRed to a two-bit code: 0 gives 0, 2 gives 2, and
            // 1 or 3 give 1. The second line has to run after the first, because it only overrides
            // the result for the value 2.
            byte bbu = receiverCard.ConstData.ChipRegisterGroups[11].VRed.GetBitsValue(15, 14) == 0 ? (byte)0x00 : (byte)0x01;
                bbu = receiverCard.ConstData.ChipRegisterGroups[11].VRed.GetBitsValue(15, 14) == 2 ? (byte)0x02 : bbu;

            // Re-reads the bits 7-6 of group 10 tested above and maps them for bits 5-4 of offset
            // 183: 0 gives 0, 2 gives 1, and 1 or 3 give 3.
            byte val_26 = (byte)receiverCard.ConstData.ChipRegisterGroups[10].Red.GetBitsValue(7, 6);
            byte val_27;
            if (val_26 == 0)
            {
                val_27 = 0x00;
            }
            else if (val_26 == 2)
            {
                val_27 = 0x01;
            }
            else 
            {
                val_27 = 0x03;
            }

            byte val_28 =0x00;
            byte val_29 =0x00;
            // Packs offset 183 as bit 7 = val_29, bit 6 = val_28, bits 5-4 = val_27 and the low
            // bits = bbu, then forces bit 3 on. Example: bits 7-6 of group 10 = 2 and bits 15-14
            // of group 11 VRed = 2 give (1 << 4) + 2 = 0x12, then 0x12 | 0x08 = 0x1A. val_28 and
            // val_29 are always zero, so bits 7-6 stay clear, and bbu never exceeds 2, so the
            // addition cannot carry into bit 3.
            data[183] = (byte)((val_29 << 7) + (val_28 << 6) + (val_27 << 4) + (bbu));
            data[183] |= (byte)0x08;
            data[218] = 0x14;
            data[219] = (byte)0x04;
            data[232] = 0xC0;
            data[233] = 0x50;
            data[234] = 0x00;
            data[235] = 0x02;
        }

        /// <summary>
        /// 取回的坏点涉及需要做转换
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <returns></returns>
        public static List<byte[]> RevertReceiverTolist(ReceiverCard receiverCard)
        {
            // Serializes each ChipRegisterBadPoint entry, in array order, into an 8-byte block:
            // Red, Green and Blue as little-endian 16-bit pairs followed by two zero bytes. VRed
            // and any bits above 15 are not carried, e.g. Red 0x1234 becomes 0x34, 0x12 as the
            // first two bytes. An empty array gives an empty list; a null array or ConstData
            // throws from the foreach.
            List<byte[]> receiverLists = new List<byte[]>();
            foreach (RegValueGroup item in receiverCard.ConstData.ChipRegisterBadPoint)
            {
                byte[] SecondCBBdata = new byte[8] { (byte)item.Red ,
                        (byte)(item.Red>>8),
                        (byte)item.Green ,
                        (byte)(item.Green>>8),
                        (byte)item.Blue, 
                        (byte)(item.Blue>>8), 
                        (byte)0, 
                        (byte)0 };
                receiverLists.Add(SecondCBBdata);
            }
            return receiverLists;
        }

        /// <summary>
        /// 坏点寄存器赋值
        /// </summary>
        /// <param name="receiverCard"></param>
        public static void SetBadPointRegiser(ReceiverCard receiverCard)
        {
            // Rebuilds ChipRegisterBadPoint in place from its own current entries and from
            // ChipRegisterGroups, so the values it mirrors must already be in ChipRegisterGroups
            // before the call. The guard returns early only for a null card, a null array or fewer
            // than 11 entries. The body also writes entries up to 18 and reads entries 26, 57 and
            // 88, so it runs to the end only when the array has at least 89 entries. ConstData
            // itself is not null-checked.
            if (receiverCard == null || receiverCard.ConstData.ChipRegisterBadPoint == null || receiverCard.ConstData.ChipRegisterBadPoint.Length < 11) return;
            //寄存器 0-1 的 0-15 word;
            //(1~5行 全分选数据 第1、2 行 在入参 0)
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Red, 0, 15, 0, receiverCard.ConstData.ChipRegisterBadPoint[0].Red.SetBitsValue(7, 7, 1));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Green, 0, 15, 0, receiverCard.ConstData.ChipRegisterBadPoint[0].Green.SetBitsValue(7, 7, 1));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Blue, 0, 15, 0, receiverCard.ConstData.ChipRegisterBadPoint[0].Blue.SetBitsValue(7, 7, 1));

            // Entry 0 above gets bit 7 set in Red, Green and Blue, and entry 1 here gets bit 7
            // cleared. Each call passes a whole new 16-bit word built from the entry's own current
            // value, so the other bits of that word are kept.
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Red, 1, 15, 0, receiverCard.ConstData.ChipRegisterBadPoint[1].Red.SetBitsValue(7, 7, 0));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Green, 1, 15, 0, receiverCard.ConstData.ChipRegisterBadPoint[1].Green.SetBitsValue(7, 7, 0));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Blue, 1, 15, 0, receiverCard.ConstData.ChipRegisterBadPoint[1].Blue.SetBitsValue(7, 7, 0));

            //寄存器 0-1 的 0-6 Red(Word)，但是实际是红色T型一个数值影响绿蓝
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Red, 1, 6, 0, receiverCard.ConstData.ChipRegisterBadPoint[1].Red.GetBitsValue(6, 0) - 2);
            // Together with the Red call just above, lowers bits 6-0 of entry 1 by 2 in each
            // color, e.g. 10 becomes 8. These run after bit 7 was cleared, read the word back with
            // that change, and touch only bits 6-0, so the cleared bit 7 stays cleared.
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Green, 1, 6, 0, receiverCard.ConstData.ChipRegisterBadPoint[1].Green.GetBitsValue(6, 0) - 2);
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Blue, 1, 6, 0, receiverCard.ConstData.ChipRegisterBadPoint[1].Blue.GetBitsValue(6, 0) - 2);

            //寄存器 0-2 的 0-15 word;(6~14行 全分选数据 第5、6 行 在入参 2)
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Red, 2, 15, 0, receiverCard.ConstData.ChipRegisterBadPoint[26].Red.SetBitsValue(5, 5, 1));
            // Entries 2, 3 and 4 become copies of entries 26, 57 and 88 with bit 5 set in each
            // color word; each block starts with its Red call, followed by Green and Blue.
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Green, 2, 15, 0, receiverCard.ConstData.ChipRegisterBadPoint[26].Green.SetBitsValue(5, 5, 1));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Blue, 2, 15, 0, receiverCard.ConstData.ChipRegisterBadPoint[26].Blue.SetBitsValue(5, 5, 1));

            //寄存器 0-3 的 0-15 word;(15~20行 全分选数据 第7、8 行 在入参 3)
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Red, 3, 15, 0, receiverCard.ConstData.ChipRegisterBadPoint[57].Red.SetBitsValue(5, 5, 1));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Green, 3, 15, 0, receiverCard.ConstData.ChipRegisterBadPoint[57].Green.SetBitsValue(5, 5, 1));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Blue, 3, 15, 0, receiverCard.ConstData.ChipRegisterBadPoint[57].Blue.SetBitsValue(5, 5, 1));

            //寄存器 0-4 的 0-15 word;(21~25行 全分选数据 第9、10 行 在入参 4 )
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Red, 4, 15, 0, receiverCard.ConstData.ChipRegisterBadPoint[88].Red.SetBitsValue(5, 5, 1));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Green, 4, 15, 0, receiverCard.ConstData.ChipRegisterBadPoint[88].Green.SetBitsValue(5, 5, 1));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Blue, 4, 15, 0, receiverCard.ConstData.ChipRegisterBadPoint[88].Blue.SetBitsValue(5, 5, 1));

            //************************************************************************************
            //(6~14 三个功能没有 一个个填充) 行坏点调节等级-》功能块是0.6-15
            receiverCard.ConstData.ChipRegisterBadPoint[5].Red = receiverCard.ConstData.ChipRegisterGroups[9].Red.SetBitsValue(7, 5, receiverCard.ConstData.ChipRegisterGroups[13].VRed.GetBitsValue(7, 5));
            receiverCard.ConstData.ChipRegisterBadPoint[5].Green = receiverCard.ConstData.ChipRegisterGroups[9].Green.SetBitsValue(7, 5, receiverCard.ConstData.ChipRegisterGroups[14].VRed.GetBitsValue(7, 5));
            receiverCard.ConstData.ChipRegisterBadPoint[5].Blue = receiverCard.ConstData.ChipRegisterGroups[9].Blue.SetBitsValue(7, 5, receiverCard.ConstData.ChipRegisterGroups[15].VRed.GetBitsValue(7, 5));

            //列坏点调节等级-》功能块是0.6-15
            receiverCard.ConstData.ChipRegisterBadPoint[6].Red = receiverCard.ConstData.ChipRegisterGroups[40].Red.SetBitsValue(7, 5, receiverCard.ConstData.ChipRegisterGroups[13].VRed.GetBitsValue(7, 5));
            receiverCard.ConstData.ChipRegisterBadPoint[6].Green = receiverCard.ConstData.ChipRegisterGroups[40].Green.SetBitsValue(7, 5, receiverCard.ConstData.ChipRegisterGroups[14].VRed.GetBitsValue(7, 5));
            receiverCard.ConstData.ChipRegisterBadPoint[6].Blue = receiverCard.ConstData.ChipRegisterGroups[40].Blue.SetBitsValue(7, 5, receiverCard.ConstData.ChipRegisterGroups[15].VRed.GetBitsValue(7, 5));

            //T形坏点调节
            receiverCard.ConstData.ChipRegisterBadPoint[7].Red = receiverCard.ConstData.ChipRegisterGroups[71].Red.SetBitsValue(7, 5, receiverCard.ConstData.ChipRegisterGroups[13].VRed.GetBitsValue(7, 5));
            receiverCard.ConstData.ChipRegisterBadPoint[7].Green = receiverCard.ConstData.ChipRegisterGroups[71].Green.SetBitsValue(7, 5, receiverCard.ConstData.ChipRegisterGroups[14].VRed.GetBitsValue(7, 5));
            receiverCard.ConstData.ChipRegisterBadPoint[7].Blue = receiverCard.ConstData.ChipRegisterGroups[71].Blue.SetBitsValue(7, 5, receiverCard.ConstData.ChipRegisterGroups[15].VRed.GetBitsValue(7, 5));

            //行坏点判断边界调节
            receiverCard.ConstData.ChipRegisterBadPoint[8].Red = receiverCard.ConstData.ChipRegisterGroups[6].Red.SetBitsValue(7, 0, receiverCard.ConstData.ChipRegisterGroups[50].VRed.GetBitsValue(7, 0));
            receiverCard.ConstData.ChipRegisterBadPoint[8].Green = receiverCard.ConstData.ChipRegisterGroups[6].Green.SetBitsValue(7, 0, receiverCard.ConstData.ChipRegisterGroups[51].VRed.GetBitsValue(7, 0));
            receiverCard.ConstData.ChipRegisterBadPoint[8].Blue = receiverCard.ConstData.ChipRegisterGroups[6].Blue.SetBitsValue(7, 0, receiverCard.ConstData.ChipRegisterGroups[52].VRed.GetBitsValue(7, 0));

            //列坏点判断边界调节
            receiverCard.ConstData.ChipRegisterBadPoint[9].Red = receiverCard.ConstData.ChipRegisterGroups[37].Red.SetBitsValue(7, 0, receiverCard.ConstData.ChipRegisterGroups[50].VRed.GetBitsValue(7, 0));
            receiverCard.ConstData.ChipRegisterBadPoint[9].Green = receiverCard.ConstData.ChipRegisterGroups[37].Green.SetBitsValue(7, 0, receiverCard.ConstData.ChipRegisterGroups[51].VRed.GetBitsValue(7, 0));
            receiverCard.ConstData.ChipRegisterBadPoint[9].Blue = receiverCard.ConstData.ChipRegisterGroups[37].Blue.SetBitsValue(7, 0, receiverCard.ConstData.ChipRegisterGroups[52].VRed.GetBitsValue(7, 0));

            //T形坏点判断边界调节
            receiverCard.ConstData.ChipRegisterBadPoint[10].Red = receiverCard.ConstData.ChipRegisterGroups[68].Red.SetBitsValue(7, 0, receiverCard.ConstData.ChipRegisterGroups[50].VRed.GetBitsValue(7, 0));
            receiverCard.ConstData.ChipRegisterBadPoint[10].Green = receiverCard.ConstData.ChipRegisterGroups[68].Green.SetBitsValue(7, 0, receiverCard.ConstData.ChipRegisterGroups[51].VRed.GetBitsValue(7, 0));
            receiverCard.ConstData.ChipRegisterBadPoint[10].Blue = receiverCard.ConstData.ChipRegisterGroups[68].Blue.SetBitsValue(7, 0, receiverCard.ConstData.ChipRegisterGroups[52].VRed.GetBitsValue(7, 0));
            //************************************************************************************
            //寄存器 0-11 的 0-15 word;(15~20 行,21~25行 全分选数据 第7、8 行,第9、10 行 在入参 11 )
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Red, 11, 15, 0, receiverCard.ConstData.ChipRegisterGroups[10].Red.SetBitsValue(0, 0, 1));
            // Entries 11 and 12 are both built from group 10: 11 with bit 0 set and 12 with bit 0
            // cleared, so the two differ only in that bit.
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Green, 11, 15, 0, receiverCard.ConstData.ChipRegisterGroups[10].Green.SetBitsValue(0, 0, 1));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Blue, 11, 15, 0, receiverCard.ConstData.ChipRegisterGroups[10].Blue.SetBitsValue(0, 0, 1));

            //寄存器 0-12 的 0-15 word;(15~20 行,21~25行 全分选数据 第7、8 行,第9、10 行 在入参 12 )
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Red, 12, 15, 0, receiverCard.ConstData.ChipRegisterGroups[10].Red.SetBitsValue(0, 0, 0));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Green, 12, 15, 0, receiverCard.ConstData.ChipRegisterGroups[10].Green.SetBitsValue(0, 0, 0));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Blue, 12, 15, 0, receiverCard.ConstData.ChipRegisterGroups[10].Blue.SetBitsValue(0, 0, 0));

            //行
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Red, 13, 15, 0, receiverCard.ConstData.ChipRegisterGroups[9].Red.GetBitsValue(15, 0));
            // Entries 13 to 15 copy the full 16-bit words of groups 9, 40 and 71 without the bits
            // 7-5 change made for entries 5-7. Entries 16 to 18 do the same for groups 6, 37 and
            // 68, which fed entries 8-10.
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Green, 13, 15, 0, receiverCard.ConstData.ChipRegisterGroups[9].Green.GetBitsValue(15, 0));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Blue, 13, 15, 0, receiverCard.ConstData.ChipRegisterGroups[9].Blue.GetBitsValue(15, 0));

            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Red, 14, 15, 0, receiverCard.ConstData.ChipRegisterGroups[40].Red.GetBitsValue(15, 0));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Green, 14, 15, 0, receiverCard.ConstData.ChipRegisterGroups[40].Green.GetBitsValue(15, 0));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Blue, 14, 15, 0, receiverCard.ConstData.ChipRegisterGroups[40].Blue.GetBitsValue(15, 0));

            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Red, 15, 15, 0, receiverCard.ConstData.ChipRegisterGroups[71].Red.GetBitsValue(15, 0));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Green, 15, 15, 0, receiverCard.ConstData.ChipRegisterGroups[71].Green.GetBitsValue(15, 0));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Blue, 15, 15, 0, receiverCard.ConstData.ChipRegisterGroups[71].Blue.GetBitsValue(15, 0));

            //寄存器 0-16 的 0-15 word;(15~20 行,21~25行 全分选数据 第7、8 行,第9、10 行 在入参 16 )
            //行坏点
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Red, 16, 15, 0, receiverCard.ConstData.ChipRegisterGroups[6].Red.GetBitsValue(15, 0));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Green, 16, 15, 0, receiverCard.ConstData.ChipRegisterGroups[6].Green.GetBitsValue(15, 0));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Blue, 16, 15, 0, receiverCard.ConstData.ChipRegisterGroups[6].Blue.GetBitsValue(15, 0));

            //列坏点
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Red, 17, 15, 0, receiverCard.ConstData.ChipRegisterGroups[37].Red.GetBitsValue(15, 0));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Green, 17, 15, 0, receiverCard.ConstData.ChipRegisterGroups[37].Green.GetBitsValue(15, 0));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Blue, 17, 15, 0, receiverCard.ConstData.ChipRegisterGroups[37].Blue.GetBitsValue(15, 0));

            //T形点
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Red, 18, 15, 0, receiverCard.ConstData.ChipRegisterGroups[68].Red.GetBitsValue(15, 0));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Green, 18, 15, 0, receiverCard.ConstData.ChipRegisterGroups[68].Green.GetBitsValue(15, 0));
            SetSync(receiverCard.ConstData.ChipRegisterBadPoint, ChipCommon.Interfaces.RGBType.Blue, 18, 15, 0, receiverCard.ConstData.ChipRegisterGroups[68].Blue.GetBitsValue(15, 0));
        }

        /// <summary>
        /// 复制寄存器组（深拷贝）
        /// </summary>
        /// <param name="regValueGroups"></param>
        /// <returns></returns>
        public static RegValueGroup[] CopyRegValueGroup(RegValueGroup[] regValueGroups)
        {
            // Builds a new array of the same length holding what Clone returns for each element,
            // in the same order. An empty array gives an empty array; a null array or a null
            // element throws.
            RegValueGroup[] regValueGroup = new RegValueGroup[regValueGroups.Length];
            for (int i = 0; i < regValueGroups.Length; i++)
            {
                regValueGroup[i] = regValueGroups[i].Clone();
            }
            return regValueGroup;
        }

        /// <summary>
        /// 确保下载后参数一致性，以文件参数为准
        /// </summary>
        /// <param name="receiverCard">接收卡</param>
        /// <returns>执行结果</returns>
        public static bool EnsureFileParameterConsistency(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            // Runs the six Sync passes on ChipRegisterGroups in a fixed order. Each pass catches
            // and logs its own exceptions and size failures, so a failing pass does not stop the
            // ones after it and does not change the result: true only means that the card and its
            // register array were present. The order matters where passes share registers: the
            // Gamma smoothing pass aligns bits 7-0 of groups 43 and 74 with group 12 before the
            // 100Hz pass compares them.
            try
            {
                if (receiverCard?.ConstData?.ChipRegisterGroups == null)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Helper.EnsureFileParameterConsistency",
                        Content = "参数同步失败：接收卡或寄存器组未初始化",
                        ErrLevel = ErrLevel.Error
                    });
                    return false;
                }
                
                // 同步灰度级数参数
                SyncGrayLevelParameters(receiverCard);
                
                // 同步刷新次数参数
                SyncRefreshCountParameters(receiverCard);
                
                // 同步Gamma平滑参数
                SyncGammaSmoothingParameters(receiverCard);
                
                // 同步100Hz Gamma平滑参数
                Sync100HzGammaSmoothingParameters(receiverCard);
                
                // 同步耦合优化等级参数
                SyncCouplingOptimizationParameters(receiverCard);
                
                // 同步电阻值参数
                SyncResistanceValueParameters(receiverCard);
                
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "Helper.EnsureFileParameterConsistency",
                    Content = "文件下发再回读参数一致性修复完成",
                    ErrLevel = ErrLevel.Info
                });
                
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "Helper.EnsureFileParameterConsistency",
                    Content = ex.ToString(),
                    ErrLevel = ErrLevel.Error
                });
                return false;
            }
        }
        
        /// <summary>
        /// Reads the 16-bit word at group 35 Red, 66 Green and 97 Blue and, when the three differ,
        /// writes the largest into all of them. Example: 4096, 4096 and 2048 become 4096
        /// everywhere; three equal values cause no write and no log. Needs at least 98 groups so
        /// that index 97 exists.
        /// </summary>
        private static void SyncGrayLevelParameters(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            try
            {
                if (receiverCard?.ConstData?.ChipRegisterGroups == null)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Helper.SyncGrayLevelParameters",
                        Content = "灰度级数同步失败：接收卡或寄存器组未初始化",
                        ErrLevel = ErrLevel.Error
                    });
                    return;
                }
                
                // 防止数组越界
                int maxIndex = receiverCard.ConstData.ChipRegisterGroups.Length - 1;
                if (maxIndex < 97)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Helper.SyncGrayLevelParameters",
                        Content = $"灰度级数同步失败：寄存器组数量不足，当前数量={maxIndex + 1}，需要至少98个",
                        ErrLevel = ErrLevel.Error
                    });
                    return;
                }
                
                // 检查现有寄存器值
                ushort rValue = (ushort)receiverCard.ConstData.ChipRegisterGroups[35].Red.GetBitsValue(15, 0);
                ushort gValue = (ushort)receiverCard.ConstData.ChipRegisterGroups[66].Green.GetBitsValue(15, 0);
                ushort bValue = (ushort)receiverCard.ConstData.ChipRegisterGroups[97].Blue.GetBitsValue(15, 0);
                
                ushort maxGrayLevel = Math.Max(Math.Max(rValue, gValue), bValue);
                
                // 确保三个灰度级数值保持一致
                ushort minGrayLevel = Math.Min(Math.Min(rValue, gValue), bValue);
                
                // Max equals min only when all three values are equal, so a single mismatch
                // anywhere triggers the write.
                if (maxGrayLevel != minGrayLevel)
                {
                    // 统一设置为最大值作为标准
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, ChipCommon.Interfaces.RGBType.Red, 35, 15, 0, maxGrayLevel);
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, ChipCommon.Interfaces.RGBType.Green, 66, 15, 0, maxGrayLevel);
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, ChipCommon.Interfaces.RGBType.Blue, 97, 15, 0, maxGrayLevel);
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Helper.SyncGrayLevelParameters",
                        Content = $"灰度级数同步：统一设置为 {maxGrayLevel}",
                        ErrLevel = ErrLevel.Info
                    });
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "Helper.SyncGrayLevelParameters",
                    Content = ex.ToString(),
                    ErrLevel = ErrLevel.Error
                });
            }
        }
        
        /// <summary>
        /// 监控刷新次数寄存器值
        /// </summary>
        private static void SyncRefreshCountParameters(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            // Clamps the 16-bit word of group 3 Red into 1..16 and, only when it was outside that
            // range, writes the clamped value into Red, Green and Blue of group 3. Example: 0
            // becomes 1 and 20 becomes 16 in all three colors. An in-range value such as 5 causes
            // no write, even if Green and Blue differ from Red. Needs at least four groups.
            try
            {
                if (receiverCard?.ConstData?.ChipRegisterGroups == null)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Helper.SyncRefreshCountParameters",
                        Content = "刷新次数同步失败：接收卡或寄存器组未初始化",
                        ErrLevel = ErrLevel.Error
                    });
                    return;
                }
                
                // 防止数组越界
                if (receiverCard.ConstData.ChipRegisterGroups.Length <= 3)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Helper.SyncRefreshCountParameters",
                        Content = "刷新次数同步失败：寄存器组数量不足，需要至少4个",
                        ErrLevel = ErrLevel.Error
                    });
                    return;
                }
                
                // 验证刷新次数寄存器范围（寄存器3 bit15-0，取值范围1-16）
                uint currentValue = (uint)receiverCard.ConstData.ChipRegisterGroups[3].Red.GetBitsValue(15, 0);
                if (currentValue < 1 || currentValue > 16)
                {
                    ushort validatedValue = (ushort)Math.Max(1, Math.Min(16, currentValue));
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, ChipCommon.Interfaces.RGBType.RedGreenBlue, 3, 15, 0, validatedValue);
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Helper.SyncRefreshCountParameters",
                        Content = $"刷新次数同步：从 {currentValue} 调整为 {validatedValue}",
                        ErrLevel = ErrLevel.Info
                    });
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "Helper.SyncRefreshCountParameters",
                    Content = ex.ToString(),
                    ErrLevel = ErrLevel.Error
                });
            }
        }
        
        /// <summary>
        /// 同步Gamma平滑参数
        /// Gamma平滑相关寄存器：0-12/43/74 Bit7-0 (R/G/B)，以R为准
        /// </summary>
        /// <param name="receiverCard">接收卡</param>
        private static void SyncGammaSmoothingParameters(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            // Takes bits 7-0 of group 12 Red as the reference and copies them into bits 7-0 of
            // group 43 Green and group 74 Blue when either differs; bits 15-8 of those words are
            // kept. Needs at least 75 groups. The log line shows the reference value for all three
            // colors, which is the state after the write.
            try
            {
                if (receiverCard?.ConstData?.ChipRegisterGroups == null)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Helper.SyncGammaSmoothingParameters",
                        Content = "Gamma平滑同步失败：接收卡或寄存器组未初始化",
                        ErrLevel = ErrLevel.Error
                    });
                    return;
                }
                
                // 防止数组越界
                int maxIndex = receiverCard.ConstData.ChipRegisterGroups.Length - 1;
                if (maxIndex < 74)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Helper.SyncGammaSmoothingParameters",
                        Content = $"Gamma平滑同步失败：寄存器组数量不足，当前数量={maxIndex + 1}，需要至少75个",
                        ErrLevel = ErrLevel.Error
                    });
                    return;
                }
                
                // Gamma平滑参数：0-12/43/74 Bit7-0
                uint grayGamma = Nova.SelnoTor.Plugins.ChipCommon.UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[12].Red, 7, 0);
                uint jumpGamma = Nova.SelnoTor.Plugins.ChipCommon.UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[43].Green, 7, 0);
                uint highGamma = Nova.SelnoTor.Plugins.ChipCommon.UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[74].Blue, 7, 0);
                
                // Only bits 7-0 are compared, so differences in bits 15-8 do not trigger the copy.
                if (jumpGamma != grayGamma || highGamma != grayGamma)
                {
                    // G、B 统一设置为 R 的值
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, ChipCommon.Interfaces.RGBType.Green, 43, 7, 0, grayGamma);
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, ChipCommon.Interfaces.RGBType.Blue, 74, 7, 0, grayGamma);
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Helper.SyncGammaSmoothingParameters",
                        Content = $"Gamma平滑同步：R={grayGamma}, G={grayGamma}, B={grayGamma}",
                        ErrLevel = ErrLevel.Info
                    });
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "Helper.SyncGammaSmoothingParameters",
                    Content = ex.ToString(),
                    ErrLevel = ErrLevel.Error
                });
            }
        }
        
        /// <summary>
        /// 同步耦合优化等级参数（9、40、71 Bit5）
        /// </summary>
        private static void SyncCouplingOptimizationParameters(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            // Copies bit 5 of group 9 Red into bit 5 of group 40 Green and group 71 Blue on every
            // call, not only on a mismatch, and logs each time. The Red write stores back the bit
            // just read, so group 9 keeps its value. Needs at least 72 groups.
            try
            {
                if (receiverCard?.ConstData?.ChipRegisterGroups == null)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Helper.SyncCouplingOptimizationParameters",
                        Content = "耦合优化等级同步失败：接收卡或寄存器组未初始化",
                        ErrLevel = ErrLevel.Error
                    });
                    return;
                }
                
                // 防止数组越界
                int maxIndex = receiverCard.ConstData.ChipRegisterGroups.Length - 1;
                if (maxIndex < 71)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Helper.SyncCouplingOptimizationParameters",
                        Content = $"耦合优化等级同步失败：寄存器组数量不足，当前数量={maxIndex + 1}，需要至少72个",
                        ErrLevel = ErrLevel.Error
                    });
                    return;
                }
                
                // 耦合优化等级参数（9、40、71 Bit5）
                ushort rCoupling = (ushort)Nova.SelnoTor.Plugins.ChipCommon.UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[9].Red, 5, 5);
                ushort gCoupling = (ushort)Nova.SelnoTor.Plugins.ChipCommon.UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[40].Green, 5, 5);
                ushort bCoupling = (ushort)Nova.SelnoTor.Plugins.ChipCommon.UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[71].Blue, 5, 5);
                
                // 统一设置为RGB三色相同值
                ushort unifiedCoupling = (ushort)rCoupling; // 使用R色彩作为基准
                
                SetSync(receiverCard.ConstData.ChipRegisterGroups, ChipCommon.Interfaces.RGBType.Red, 9, 5, 5, unifiedCoupling);
                SetSync(receiverCard.ConstData.ChipRegisterGroups, ChipCommon.Interfaces.RGBType.Green, 40, 5, 5, unifiedCoupling);
                SetSync(receiverCard.ConstData.ChipRegisterGroups, ChipCommon.Interfaces.RGBType.Blue, 71, 5, 5, unifiedCoupling);
                
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "Helper.SyncCouplingOptimizationParameters",
                    Content = $"耦合优化等级同步：统一设置为 {unifiedCoupling}",
                    ErrLevel = ErrLevel.Info
                });
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "Helper.SyncCouplingOptimizationParameters",
                    Content = ex.ToString(),
                    ErrLevel = ErrLevel.Error
                });
            }
        }
        
        /// <summary>
        /// 同步电阻值参数（15、46、77 Bit15-0），以R为准
        /// </summary>
        private static void SyncResistanceValueParameters(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            // Copies the 16-bit word of group 15 Red into group 46 Green and group 77 Blue on
            // every call and logs each time. GetBitsValue(15, 0) gives at most 65535, so the clamp
            // passes the value through as read. Needs at least 78 groups.
            try
            {
                if (receiverCard?.ConstData?.ChipRegisterGroups == null)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Helper.SyncResistanceValueParameters",
                        Content = "电阻值同步失败：接收卡或寄存器组未初始化",
                        ErrLevel = ErrLevel.Error
                    });
                    return;
                }
                
                // 防止数组越界
                int maxIndex = receiverCard.ConstData.ChipRegisterGroups.Length - 1;
                if (maxIndex < 77)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Helper.SyncResistanceValueParameters",
                        Content = $"电阻值同步失败：寄存器组数量不足，当前数量={maxIndex + 1}，需要至少78个",
                        ErrLevel = ErrLevel.Error
                    });
                    return;
                }
                
                // 电阻值参数（15、46、77）
                uint ftfValue = (uint)Nova.SelnoTor.Plugins.ChipCommon.UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[15].Red, 15, 0);
                uint ggfValue = (uint)Nova.SelnoTor.Plugins.ChipCommon.UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[46].Green, 15, 0);
                uint bbfValue = (uint)Nova.SelnoTor.Plugins.ChipCommon.UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[77].Blue, 15, 0);
                
                ushort resistanceValue = (ushort)Math.Max(0u, Math.Min(65535u, ftfValue));
                
                SetSync(receiverCard.ConstData.ChipRegisterGroups, ChipCommon.Interfaces.RGBType.Red, 15, 15, 0, resistanceValue);
                SetSync(receiverCard.ConstData.ChipRegisterGroups, ChipCommon.Interfaces.RGBType.Green, 46, 15, 0, resistanceValue);
                SetSync(receiverCard.ConstData.ChipRegisterGroups, ChipCommon.Interfaces.RGBType.Blue, 77, 15, 0, resistanceValue);
                
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "Helper.SyncResistanceValueParameters",
                    Content = $"电阻值同步：统一设置为 {resistanceValue}",
                    ErrLevel = ErrLevel.Info
                });
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "Helper.SyncResistanceValueParameters",
                    Content = ex.ToString(),
                    ErrLevel = ErrLevel.Error
                });
            }
        }
        
        /// <summary>
        /// 根据刷新率决定是否启用100Hz Gamma平滑逻辑
        /// </summary>
        private static void Sync100HzGammaSmoothingParameters(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            // Does its work only when CheckIf100HzMode finds a RefNumPerVs from 90 to 110. It then
            // compares both bytes of group 12 Red with group 43 Green and group 74 Blue, copies
            // Red's bytes into both when any differ, and writes 0x2000 as the whole 16-bit word of
            // group 30 in Red, Green and Blue. Needs at least 75 groups. Outside the range it logs
            // and returns, leaving group 30 as it was.
            try
            {
                if (receiverCard?.ConstData?.ChipRegisterGroups == null)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Helper.Sync100HzGammaSmoothingParameters",
                        Content = "100Hz Gamma平滑同步失败：接收卡或寄存器组未初始化",
                        ErrLevel = ErrLevel.Error
                    });
                    return;
                }
                
                // 防止数组越界
                int maxIndex = receiverCard.ConstData.ChipRegisterGroups.Length - 1;
                if (maxIndex < 74)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Helper.Sync100HzGammaSmoothingParameters",
                        Content = $"100Hz Gamma平滑同步失败：寄存器组数量不足，当前数量={maxIndex + 1}，需要至少75个",
                        ErrLevel = ErrLevel.Error
                    });
                    return;
                }
                
                // 检查当前是否为100Hz模式
                bool is100HzMode = CheckIf100HzMode(receiverCard);
                
                if (!is100HzMode)
                {
                    // 非100Hz模式，跳过100Hz Gamma平滑同步
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Helper.Sync100HzGammaSmoothingParameters",
                        Content = "当前模式不是100Hz，跳过100Hz Gamma平滑同步",
                        ErrLevel = ErrLevel.Info
                    });
                    return;
                }
                
                // 获取低灰Gamma和跳灰Gamma的值
                // 低灰Gamma：0-12/43/74 Bit15-8 (R/G/B)
                uint grayGamma = Nova.SelnoTor.Plugins.ChipCommon.UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[12].Red, 15, 8);
                // 跳灰Gamma：0-12/43/74 Bit7-0 (R/G/B)
                uint jumpGamma = Nova.SelnoTor.Plugins.ChipCommon.UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[12].Red, 7, 0);
                
                // 获取各色量通道的值进行统一化
                uint gGrayGamma = Nova.SelnoTor.Plugins.ChipCommon.UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[43].Green, 15, 8);
                uint gJumpGamma = Nova.SelnoTor.Plugins.ChipCommon.UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[43].Green, 7, 0);
                uint bGrayGamma = Nova.SelnoTor.Plugins.ChipCommon.UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[74].Blue, 15, 8);
                uint bJumpGamma = Nova.SelnoTor.Plugins.ChipCommon.UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[74].Blue, 7, 0);
                
                // 获取勾选框状态：0-12/43/74 Bit14
                bool redEnabled = Nova.SelnoTor.Plugins.ChipCommon.UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[12].Red, 14, 14) == 1;
                bool greenEnabled = Nova.SelnoTor.Plugins.ChipCommon.UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[43].Green, 14, 14) == 1;
                bool blueEnabled = Nova.SelnoTor.Plugins.ChipCommon.UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[74].Blue, 14, 14) == 1;
                
                // 同步检测三色量一致性
                if (gGrayGamma != grayGamma || bGrayGamma != grayGamma || gJumpGamma != jumpGamma || bJumpGamma != jumpGamma)
                {
                    // G、B 设置为 R 的值
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, ChipCommon.Interfaces.RGBType.Green, 43, 15, 8, grayGamma);
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, ChipCommon.Interfaces.RGBType.Green, 43, 7, 0, jumpGamma);
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, ChipCommon.Interfaces.RGBType.Blue, 74, 15, 8, grayGamma);
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, ChipCommon.Interfaces.RGBType.Blue, 74, 7, 0, jumpGamma);
                    
                    // 同步勾选框状态
                    ushort redValue = (ushort)receiverCard.ConstData.ChipRegisterGroups[12].Red;
                    ushort greenValue = (ushort)receiverCard.ConstData.ChipRegisterGroups[43].Green;
                    ushort blueValue = (ushort)receiverCard.ConstData.ChipRegisterGroups[74].Blue;
                    
                    // Bit 14 is only ever set here and never cleared. Since the byte copy already
                    // carried Red's bit 14, the OR adds nothing new when Red is enabled, and a
                    // cleared Red bit 14 reaches Green and Blue only through that copy.
                    if (redEnabled)
                    {
                        greenValue |= (1 << 14);
                        blueValue |= (1 << 14);
                    }
                    
                    // 应用勾选框状态
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, ChipCommon.Interfaces.RGBType.Green, 43, 15, 0, greenValue);
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, ChipCommon.Interfaces.RGBType.Blue, 74, 15, 0, blueValue);
                    
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Helper.Sync100HzGammaSmoothingParameters",
                        Content = $"100Hz Gamma平滑数据同步：R低灰={grayGamma}, R跳灰={jumpGamma}",
                        ErrLevel = ErrLevel.Info
                    });
                    
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Helper.Sync100HzGammaSmoothingParameters",
                        Content = $"100Hz Gamma平滑勾选框同步：R={redEnabled}, G={redEnabled}, B={redEnabled}",
                        ErrLevel = ErrLevel.Info
                    });
                }
                
                // 确保100Hz模式下的特殊寄存器配置
                if (is100HzMode)
                {
                    // 检查并配置寄存器0-30的100Hz模式特定位
                    if (maxIndex >= 30)
                    {
                        // 0x2000 has only bit 13 set, and the write covers bits 15-0, so every
                        // other bit in that range of group 30's Red, Green and Blue words is
                        // cleared.
                        ushort specialConfig = (ushort)0x2000; // bit13位=1
                        SetSync(receiverCard.ConstData.ChipRegisterGroups, ChipCommon.Interfaces.RGBType.RedGreenBlue, 30, 15, 0, specialConfig);
                        
                        LogHelper.WriteLog(new MsgInfo()
                        {
                            Caption = "Helper.Sync100HzGammaSmoothingParameters",
                            Content = $"100Hz特殊寄存器配置已应用",
                            ErrLevel = ErrLevel.Info
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "Helper.Sync100HzGammaSmoothingParameters",
                    Content = ex.ToString(),
                    ErrLevel = ErrLevel.Error
                });
            }
        }
        
        /// <summary>
        /// 检查当前是否为100Hz模式
        /// </summary>
        private static bool CheckIf100HzMode(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            // Treats a RefNumPerVs from 90 to 110 inclusive as 100Hz, e.g. 96 gives true and 120
            // gives false. A null CapabilityParam counts as 0 and gives false. Every call writes
            // an Info log line, and any exception, such as one from a null ConstData, is logged
            // and reported as false.
            try
            {
                uint refNumPerVs = receiverCard.ConstData.CapabilityParam?.RefNumPerVs ?? 0;
                bool is100Hz = refNumPerVs >= 90 && refNumPerVs <= 110;
                
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "Helper.CheckIf100HzMode",
                    Content = $"当前刷新率: {refNumPerVs}, 是否为100Hz: {is100Hz}",
                    ErrLevel = ErrLevel.Info
                });
                
                return is100Hz;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "Helper.CheckIf100HzMode",
                    Content = ex.ToString(),
                    ErrLevel = ErrLevel.Error
                });
                return false;
            }
        }
        
        /// <summary>
        /// 修复显示屏暗亮问题
        /// </summary>
        public static bool FixDisplayBrightnessIssue(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard, bool completeBlackout = true)
        {
            // With completeBlackout true, the default, clears bit 7 of the Red, Green and Blue
            // words in groups 5 to 8, skips indices past the end of the array, and returns true.
            // With false it changes nothing and still returns true. VRed is not touched.
            try
            {
                if (receiverCard?.ConstData?.ChipRegisterGroups == null)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Helper.FixDisplayBrightnessIssue",
                        Content = "修复显示屏暗亮失败：接收卡或寄存器组未初始化",
                        ErrLevel = ErrLevel.Error
                    });
                    return false;
                }
                
                // 检查是否需要启用完全黑屏模式
                if (completeBlackout)
                {
                    // 对于寄存器5-8，设置为完全黑屏状态
                    int[] blackoutIndices = new int[] { 5, 6, 7, 8 };
                    foreach (int index in blackoutIndices)
                    {
                        if (index < receiverCard.ConstData.ChipRegisterGroups.Length)
                        {
                            // The mask 0xFF7F also clears bits 16 and above of the word, e.g.
                            // 0x100FF becomes 0x007F.
                            receiverCard.ConstData.ChipRegisterGroups[index].Red &= 0xFF7Fu;  // bit7位清零
                            receiverCard.ConstData.ChipRegisterGroups[index].Green &= 0xFF7Fu;  // bit7位清零
                            receiverCard.ConstData.ChipRegisterGroups[index].Blue &= 0xFF7Fu;  // bit7位清零
                        }
                    }
                    // Clears bit 7 of group 5 again through SetSync for all three colors. This
                    // call needs group 5 to exist: with five or fewer groups it throws, and the
                    // method logs the exception and returns false even though the loop above
                    // skipped the missing indices.
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, ChipCommon.Interfaces.RGBType.RedGreenBlue, 5, 7, 7, 0);
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Helper.FixDisplayBrightnessIssue",
                        Content = "显示屏暗亮修复：完全黑屏模式已启用",
                        ErrLevel = ErrLevel.Info
                    });
                }
                
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "Helper.FixDisplayBrightnessIssue",
                    Content = ex.ToString(),
                    ErrLevel = ErrLevel.Error
                });
                return false;
            }
        }
        
        /// <summary>
        /// 修复输出拐点等级取值范围不一致问题
        /// 软件设置值下载时减1，如软件值1则下发0
        /// </summary>
        public static bool FixOutputInflectionPointRange(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            // Writes the constant softwareValue 1, minus one and clamped to 0..4, into bits 2-0 of
            // group 18 in Red, Green and Blue. Since 1 - 1 = 0, those three bits become 0 while
            // the rest of each word is kept. The current setting of the card is not read.
            try
            {
                if (receiverCard?.ConstData?.ChipRegisterGroups == null)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Helper.FixOutputInflectionPointRange",
                        Content = "修复输出拐点等级范围失败：接收卡或寄存器组未初始化",
                        ErrLevel = ErrLevel.Error
                    });
                    return false;
                }
                
                int softwareValue = 1; // 测试值
                // 减1后下发
                ushort handbookValue = (ushort)Math.Max(0, Math.Min(4, softwareValue - 1));
                
                // 应用到R/G/B三色量寄存器18 Bit2-0
                SetSync(receiverCard.ConstData.ChipRegisterGroups, ChipCommon.Interfaces.RGBType.RedGreenBlue, 18, 2, 0, handbookValue);
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "Helper.FixOutputInflectionPointRange",
                    Content = $"输出拐点等级修复：软件值{softwareValue} -> 手册值{handbookValue}",
                    ErrLevel = ErrLevel.Info
                });
                
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "Helper.FixOutputInflectionPointRange",
                    Content = ex.ToString(),
                    ErrLevel = ErrLevel.Error
                });
                return false;
            }
        }
        
        /// <summary>
        /// 修复耦合优化等级的联动设置问题
        /// 使用RGB三色模式时，保持三色等级一致
        /// </summary>
        public static bool FixCouplingOptimizationLinkage(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard, bool isThreeColorMode)
        {
            // When isThreeColorMode is true, copies bit 5 of group 9 Red into bit 5 of group 40
            // Green and group 71 Blue, as SyncCouplingOptimizationParameters does; when false it
            // just returns true. There is no size check: with 41 to 71 groups, group 40 is written
            // before index 71 throws, and the exception is logged and false returned.
            try
            {
                if (receiverCard?.ConstData?.ChipRegisterGroups == null)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Helper.FixCouplingOptimizationLinkage",
                        Content = "修复耦合优化等级联动失败：接收卡或寄存器组未初始化",
                        ErrLevel = ErrLevel.Error
                    });
                    return false;
                }
                
                if (isThreeColorMode)
                {
                    // 获取当前R色彩的耦合优化等级
                    uint couplingLevel = (uint)Nova.SelnoTor.Plugins.ChipCommon.UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[9].Red, 5, 5);
                
                    // 同步到G和B色彩
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, ChipCommon.Interfaces.RGBType.Red, 9, 5, 5, couplingLevel);
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, ChipCommon.Interfaces.RGBType.Green, 40, 5, 5, couplingLevel);
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, ChipCommon.Interfaces.RGBType.Blue, 71, 5, 5, couplingLevel);
                    
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Helper.FixCouplingOptimizationLinkage",
                        Content = $"耦合优化等级联动修复：三色模式，等级={couplingLevel}",
                        ErrLevel = ErrLevel.Info
                    });
                }
                
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "Helper.FixCouplingOptimizationLinkage",
                    Content = ex.ToString(),
                    ErrLevel = ErrLevel.Error
                });
                return false;
            }
        }
        
        /// <summary>
        /// 修复低灰优化限制问题
        /// 该值不能超过GCLKUnitCountPerScan/4
        /// </summary>
        public static bool FixLowGrayOptimizationLimit(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            // Caps the 16-bit word of group 16 Red at a quarter of TotalGclkUintCountPerScan and,
            // only when the word is above that cap, writes the cap to group 16 Red, 47 Green and
            // 78 Blue. Example: 1000 GCLK units give a cap of 250, so 300 becomes 250 and 200 is
            // left alone. A null CapabilityParam gives a cap of 0, so any nonzero value is cut to
            // 0.
            try
            {
                if (receiverCard?.ConstData?.ChipRegisterGroups == null)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Helper.FixLowGrayOptimizationLimit",
                        Content = "修复低灰优化限制失败：接收卡或寄存器组未初始化",
                        ErrLevel = ErrLevel.Error
                    });
                    return false;
                }
                
                // 计算低灰优化限制值
                // TotalGclkUintCountPerScan / 4
                uint totalGclk = receiverCard.ConstData.CapabilityParam?.TotalGclkUintCountPerScan ?? 0;
                // The cast keeps only the low 16 bits, so a quarter above 65535 wraps; e.g. 400000
                // / 4 = 100000 is stored as 34464.
                ushort lowGrayOptimizeLimit = (ushort)(totalGclk / 4);
                
                // 获取当前低灰优化限制值
                uint currentLimit = (uint)Nova.SelnoTor.Plugins.ChipCommon.UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[16].Red, 15, 0);
                
                if (currentLimit > lowGrayOptimizeLimit)
                {
                    // 调整为限制值
                    ushort correctedLimit = lowGrayOptimizeLimit;
                    
                    // 应用到R/G/B三色量寄存器
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, ChipCommon.Interfaces.RGBType.Red, 16, 15, 0, correctedLimit);
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, ChipCommon.Interfaces.RGBType.Green, 47, 15, 0, correctedLimit);
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, ChipCommon.Interfaces.RGBType.Blue, 78, 15, 0, correctedLimit);
                    
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Helper.FixLowGrayOptimizationLimit",
                        Content = $"低灰优化限制修复：值{currentLimit} -> {correctedLimit} (GCLK={totalGclk})",
                        ErrLevel = ErrLevel.Info
                    });
                }
                
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "Helper.FixLowGrayOptimizationLimit",
                    Content = ex.ToString(),
                    ErrLevel = ErrLevel.Error
                });
                return false;
            }
        
        }
        
        /// <summary>
        /// 修复灰度优化等级寄存器设置（17、48、79）
        /// </summary>
        public static bool FixGrayOptimizationLevelRegister(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            // Acts only when the 16-bit word of group 17 Red equals exactly 1: it sets bit 3,
            // giving 1 | 8 = 9, and writes 9 to group 17 Red, 48 Green and 79 Blue. Any other
            // value, including one that already has bit 3 set, is left alone, so a second call
            // finds 9 and does nothing. Groups 48 and 79 are written but never compared, and since
            // there is no size check a short array throws and returns false.
            try
            {
                if (receiverCard?.ConstData?.ChipRegisterGroups == null)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Helper.FixGrayOptimizationLevelRegister",
                        Content = "修复灰度优化等级寄存器失败：接收卡或寄存器组未初始化",
                        ErrLevel = ErrLevel.Error
                    });
                    return false;
                }
                
                // 获取灰度优化等级值
                uint grayOptLevel = (uint)Nova.SelnoTor.Plugins.ChipCommon.UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[17].Red, 15, 0);
                
                // 当灰度优化等级为1时，需要额外设置某些寄存器
                if (grayOptLevel == 1)
                {
                    // 寄存器17 Bit3 置1，并应用到R/G/B
                    ushort grayOptValue = (ushort)Nova.SelnoTor.Plugins.ChipCommon.UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterGroups[17].Red, 3, 3, 1);
                    
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, ChipCommon.Interfaces.RGBType.Red, 17, 15, 0, grayOptValue);
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, ChipCommon.Interfaces.RGBType.Green, 48, 15, 0, grayOptValue);
                    SetSync(receiverCard.ConstData.ChipRegisterGroups, ChipCommon.Interfaces.RGBType.Blue, 79, 15, 0, grayOptValue);
                    
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Helper.FixGrayOptimizationLevelRegister",
                        Content = $"灰度优化等级修复：等级1时寄存器17[3]已置1",
                        ErrLevel = ErrLevel.Info
                    });
                }
                
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "Helper.FixGrayOptimizationLevelRegister",
                    Content = ex.ToString(),
                    ErrLevel = ErrLevel.Error
                });
                return false;
            }
        }
        
        /// <summary>
        /// 修复延迟生效导致的值不一致问题
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <param name="chipSetting"></param>
        /// <param name="channelMode"></param>
        /// <returns></returns>
        public static bool SyncChannelModeAfterSmartSet(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard, DPChipsSetting chipSetting, int channelMode = -1)
        {
            // Writes channelMode into bits 15-0 of group 3's VRed word. With the default -1, or
            // any negative value, it first reads that same field, so the write stores back what
            // was read and the register does not change. chipSetting is only checked for null. The
            // ushort cast keeps the low 16 bits, e.g. 65537 becomes 1; a null ChipRegisterGroups
            // throws, is logged, and gives false.
            try
            {
                if (receiverCard?.ConstData == null || chipSetting == null)
                {
                    return false;
                }
                
                // 如果提供了参数，使用参数值；否则从寄存器获取
                if (channelMode < 0)
                {
                    channelMode = (int)Nova.SelnoTor.Plugins.ChipCommon.UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[3].VRed, 15, 0);
                }
                
                // 更新寄存器
                receiverCard.ConstData.ChipRegisterGroups[3].VRed = 
                    Nova.SelnoTor.Plugins.ChipCommon.UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterGroups[3].VRed, 15, 0, (ushort)channelMode);
                
                return true;
            }
            catch (Exception ex)
            {
                Common.Log.LogHelper.WriteLog(new Common.Log.MsgInfo()
                {
                    Caption = "Helper.SyncChannelModeAfterSmartSet",
                    Content = ex.ToString(),
                    ErrLevel = Common.Log.ErrLevel.Error
                });
                return false;
            }
        }
    }
}
