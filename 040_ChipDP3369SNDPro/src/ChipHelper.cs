/*
 * Translates a receiver card's chip configuration into two outputs for this chip: a byte buffer
 * patched in place with timing, scan and mode fields, and an ordered set of register groups around
 * a bad-point write. IReplacecbbData reads ConstData's CapabilityParam, DecodeParamCBB and several
 * ChipRegisterGroups. It writes 16-bit values low byte first at fixed offsets.
 * GetBadPointRegisters derives eight register groups from a copy of ChipRegisterGroups. Its region
 * names place the bad-point data write between entries 5 and 6.
 */
using ChipCommon.Helper;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using System;
using System.Text;

namespace Chip_DP3369S_ND_Pro
{
    static class ChipHelper
    {

        /// <summary>
        /// Overwrites selected bytes of data in place and leaves all other bytes untouched.
        /// K_ROW_EDGE and K_OPEN_DET only matter as zero versus nonzero, and they become flag bits
        /// 6 and 7 of byte 183.
        /// </summary>
        public static void IReplacecbbData(byte[] data, ReceiverCard receiverCard, int K_ROW_EDGE, int K_OPEN_DET)
        {
            // A null buffer, or one shorter than 1016 bytes, returns without writing anything; the
            // highest offset written is 219.
            if (data == null || data.Length < 1016)
            {
                return;
            }
            var caculator = new SupportFrequency2_1.Chip_DP3369S_ND_Caculator();
            data[56] = 0x2A;
            //Row
            data[62] = (byte)receiverCard.ConstData.CapabilityParam.ShiftUnitCount;
            // Multi-byte fields are little-endian: the low byte goes at the lower offset and the
            // next 8 bits at offset+1, and the byte casts drop anything above 16 bits.
            data[63] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 0x08);

            // Blank time is converted to whole DCLK unit cycles, rounding up. For example,
            // BlankTime 100 with DclkUnitCycle 30 gives ceil(3.33) = 4, stored as 04 00 at offsets
            // 64/65.
            var rowEdgeTime = (int)Math.Ceiling(receiverCard.ConstData.DecodeParamCBB.BlankTime / (double)receiverCard.ConstData.CapabilityParam.DclkUnitCycle);
            data[64] = (byte)rowEdgeTime;
            data[65] = (byte)(rowEdgeTime >> 0x08);

            //Parity
            data[76] = (byte)receiverCard.ConstData.CapabilityParam.ShiftUnitCount;
            data[77] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 0x08);
            // Byte 84 is 0x08 when the 15,14 bit field of group 11's VRed is 0, and 0x04 for any
            // other value; the same field also selects K_BYPASS below.
            data[84] = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[11].VRed, 15, 14) == 0 ? (byte)0x08 : (byte)0x04;

            //Mixture
            data[91] = (byte)receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan;
            data[92] = (byte)(receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan >> 0x08);
            data[93] = (byte)caculator.GetLineOpUnitNumPerScan(receiverCard);
            data[94] = (byte)(caculator.GetLineOpUnitNumPerScan(receiverCard) >> 0x08);

            //ID
            data[105] = (byte)caculator.GetLineOpUnitNumPerScan(receiverCard);
            data[106] = (byte)(caculator.GetLineOpUnitNumPerScan(receiverCard) >> 0x08);

            //Version
            data[111] = (byte)receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan;
            data[112] = (byte)(receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan >> 0x08);

            //Count
            data[123] = 0x2A;

            //DCLK
            data[134] = 0x01;

            //VD
            data[138] = (byte)(receiverCard.ConstData.CapabilityParam.DclkUnitCycle - receiverCard.ConstData.CapabilityParam.DclkPhase);
            data[139] = (byte)((receiverCard.ConstData.CapabilityParam.DclkUnitCycle - receiverCard.ConstData.CapabilityParam.DclkPhase) >> 0x08);
            data[140] = 0x07;

            //HStart
            data[162] = 0x00;
            data[163] = 0x00;

            //Frame
            data[169] = 0x00;

            //K_NL
            UInt16 intNl = (UInt16)UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[13].Red, 7, 7);
            UInt16 fracNl = (UInt16)UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[01].Red, 6, 0);
            // One bit from group 13 is the high part and seven bits from group 1 are the low part,
            // plus 1. For example, intNl 1 and fracNl 5 give 1*128 + 5 + 1 = 134, stored as 0x86
            // 0x00 at offsets 181/182.
            UInt16 nLineFreq = (UInt16)(intNl * 128 + fracNl + 1);
            data[181] = (byte)(nLineFreq);
            data[182] = (byte)(nLineFreq >> 0x08);

            //FRC and Bypass and Encoding
            byte K_BYPASS = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[11].VRed, 15, 14) == 0 ? (byte)0x00 : (byte)0x01;
            // The 15,14 field maps to K_BYPASS as follows: 0 gives 0, 2 gives 2, and 1 or 3 give
            // 1; this second assignment only changes the result for 2.
            K_BYPASS = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[11].VRed, 15, 14) == 2 ? (byte)0x02 : K_BYPASS;
            byte K_ENCODING = 0;

            byte K_ROW_EDGE_EN = K_ROW_EDGE == 0 ? (byte)0x00 : (byte)0x01;
            byte K_OPEN_DET_EN = K_OPEN_DET == 0 ? (byte)0x00 : (byte)0x01;
            // Bit 7 holds open-detect, bit 6 row-edge, encoding starts at bit 4, bypass sits in
            // the low bits, and 0x08 is always added. Both flags on with bypass 1 gives 0x80 +
            // 0x40 + 0x01 + 0x08 = 0xC9.
            data[183] = (byte)((K_OPEN_DET_EN << 7) + (K_ROW_EDGE_EN << 6) + (K_ENCODING << 4) + K_BYPASS + 0x08);

            //Setting IC crc16 error 
            data[218] = 0x14;   //crc16 Min
            data[219] = 0x04;   //crc16 Max
        }


        /// <summary>
        /// Returns eight groups: entries 0–5 prepare the chip and entries 6–7 restore it. A null
        /// card, null register groups or fewer than 17 groups gives an empty array, because index
        /// 16 is the highest read.
        /// </summary>
        public static RegValueGroup[] GetBadPointRegisters(ReceiverCard receiverCard)
        {
            if (receiverCard == null || receiverCard.ConstData.ChipRegisterGroups == null || receiverCard.ConstData.ChipRegisterGroups.Length < 17)
            {
                return new RegValueGroup[0];
            }
            // Every entry is edited on its own Clone() of a group from regGroups, not on regGroups
            // itself.
            var regGroups = WriteRegisterHelper.CopyRegValueGroup(receiverCard.ConstData.ChipRegisterGroups);
            RegValueGroup[] badpointregs = new RegValueGroup[8];
            #region 写坏点数据前的配置

            // R07：位深修改为 7位坏点模式																			配置坏点组数；
            badpointregs[0] = regGroups[16].Clone();
            // Bit 7 is cleared in red, green and blue; entry 7 later resends group 16 as copied.
            badpointregs[0].Red = UIntOperation.SetBitsValue(badpointregs[0].Red, 7, 7, 0);
            badpointregs[0].Green = UIntOperation.SetBitsValue(badpointregs[0].Green, 7, 7, 0);
            badpointregs[0].Blue = UIntOperation.SetBitsValue(badpointregs[0].Blue, 7, 7, 0);

            // R00：坏点输出使能																									坏点数据输出使能；
            badpointregs[1] = regGroups[0].Clone();
            badpointregs[1].Red = UIntOperation.SetBitsValue(badpointregs[1].Red, 7, 7, 1);
            badpointregs[1].Green = UIntOperation.SetBitsValue(badpointregs[1].Green, 7, 7, 1);
            badpointregs[1].Blue = UIntOperation.SetBitsValue(badpointregs[1].Blue, 7, 7, 1);

            // R01：坏点个数(个数减一，127个坏点，R[7:0]=0x7E)				
            badpointregs[2] = regGroups[1].Clone();
            // The new count is bits 6..0 of the current value minus 2, written over bits 7..0, so
            // bit 7 ends up 0. For example, a Red of 0x90 gives 0x10 − 2 = 0x0E.
            var R01NewValue = UIntOperation.GetBitsValue(UIntOperation.SetBitsValue(badpointregs[2].Red, 7, 7, 0), 6, 0) - 2;
            badpointregs[2].Red = UIntOperation.SetBitsValue(badpointregs[2].Red, 7, 0, R01NewValue);
            var G01NewValue = UIntOperation.GetBitsValue(UIntOperation.SetBitsValue(badpointregs[2].Green, 7, 7, 0), 6, 0) - 2;
            badpointregs[2].Green = UIntOperation.SetBitsValue(badpointregs[2].Green, 7, 0, G01NewValue);
            var B01NewValue = UIntOperation.GetBitsValue(UIntOperation.SetBitsValue(badpointregs[2].Blue, 7, 7, 0), 6, 0) - 2;
            badpointregs[2].Blue = UIntOperation.SetBitsValue(badpointregs[2].Blue, 7, 0, B01NewValue); ;


            // R09：行列选单写入坏点模式																					行列选单写入坏点模式；          
            badpointregs[3] = regGroups[9].Clone();
            // Bits 7..5 of red, green and blue come from VRed of groups 13, 14 and 15
            // respectively.
            badpointregs[3].Red = UIntOperation.SetBitsValue(badpointregs[3].Red, 7, 5, UIntOperation.GetBitsValue(regGroups[13].VRed, 7, 5));
            badpointregs[3].Green = UIntOperation.SetBitsValue(badpointregs[3].Green, 7, 5, UIntOperation.GetBitsValue(regGroups[14].VRed, 7, 5));
            badpointregs[3].Blue = UIntOperation.SetBitsValue(badpointregs[3].Blue, 7, 5, UIntOperation.GetBitsValue(regGroups[15].VRed, 7, 5));

            // R06：常亮行配置																									 常亮行配置；
            badpointregs[4] = regGroups[6].Clone();
            // The whole low byte of each color comes from VRed of groups 2, 3 and 12, one group
            // per color.
            badpointregs[4].Red = UIntOperation.SetBitsValue(badpointregs[4].Red, 7, 0, UIntOperation.GetBitsValue(regGroups[2].VRed, 7, 0));
            badpointregs[4].Green = UIntOperation.SetBitsValue(badpointregs[4].Green, 7, 0, UIntOperation.GetBitsValue(regGroups[3].VRed, 7, 0));
            badpointregs[4].Blue = UIntOperation.SetBitsValue(badpointregs[4].Blue, 7, 0, UIntOperation.GetBitsValue(regGroups[12].VRed, 7, 0));

            // R0A：PWM切换无坏点模式																				开始写入坏点数据；
            badpointregs[5] = regGroups[10].Clone();
            // Setting bit 0 of group 10 is the last preparing step; entry 6 clears the same bit
            // after the data is written.
            badpointregs[5].Red = UIntOperation.SetBitsValue(badpointregs[5].Red, 0, 0, 1);
            badpointregs[5].Green = UIntOperation.SetBitsValue(badpointregs[5].Green, 0, 0, 1);
            badpointregs[5].Blue = UIntOperation.SetBitsValue(badpointregs[5].Blue, 0, 0, 1);

            #endregion

            #region 写坏点数据后还原配置

            // R0A：0x08					PWM切换无坏点模式								 停止写入坏点数据；
            badpointregs[6] = regGroups[10].Clone();
            badpointregs[6].Red = UIntOperation.SetBitsValue(badpointregs[6].Red, 0, 0, 0);
            badpointregs[6].Green = UIntOperation.SetBitsValue(badpointregs[6].Green, 0, 0, 0);
            badpointregs[6].Blue = UIntOperation.SetBitsValue(badpointregs[6].Blue, 0, 0, 0);

            // R07：还原配置坏点组数；
            badpointregs[7] = regGroups[16].Clone();

            #endregion
            return badpointregs;
        }
    }
}
