/*
 * Patches a receiver-card parameter buffer in place with command fields. The fields are computed
 * from the card's capability data, decode data and chip register values. Two small lookups map
 * register values to clock factors. IReplacecbbData first asks the calculator for the shift unit
 * count and stores it on the card before writing it to the buffer, so the card object is changed
 * as well as the array. Multi-byte fields are written low byte first.
 */
using System;
using System.Linq;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;

namespace Chip_ICND1088_Pro
{
    static class ChipHelper
    {
        /// <summary>
        /// Replace data to fit cbb.
        /// </summary>
        public static void IReplacecbbData(byte[] data, ReceiverCard receiverCard)
        {
            // A null buffer or one shorter than 1016 bytes is left untouched; the writes below
            // reach index 217.
            if (data == null || data.Length < 1016)
            { return; }

            //cmd1,0x34
            data[40] = 0x55;
            data[41] = 0x00;
            data[42] = 0x55;
            data[43] = 0x00;
            data[44] = 0x55;
            data[45] = 0x00;
            data[48] = 0x55;
            data[49] = 0x01;
            data[50] = 0x55;
            data[51] = 0x01;
            data[52] = 0x55;
            data[53] = 0x01;

            SupportFrequency2_1.Chip_ICND1088_Caculator chip_ICND1088CbbCaculator = new SupportFrequency2_1.Chip_ICND1088_Caculator();
            // The computed count is stored on the card first, so every later read here, and any
            // caller afterwards, sees the new value.
            receiverCard.ConstData.CapabilityParam.ShiftUnitCount = (uint)chip_ICND1088CbbCaculator.GetShiftUnitCount(receiverCard);
            //cmd2,0x35
            data[62] = (byte)receiverCard.ConstData.CapabilityParam.ShiftUnitCount; //Shift_unit_count
            data[63] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 8); //Shift_unit_count
            // The DCLK count is blank time over the DCLK unit cycle, rounded up; for example 100
            // over 30 gives 4. Only its low 16 bits are kept, across bytes 64 and 65.
            data[64] = (byte)Math.Ceiling((double)receiverCard.ConstData.DecodeParamCBB.BlankTime / receiverCard.ConstData.CapabilityParam.DclkUnitCycle); //DCLKCount
            data[65] = (byte)(((uint)Math.Ceiling((double)receiverCard.ConstData.DecodeParamCBB.BlankTime / receiverCard.ConstData.CapabilityParam.DclkUnitCycle)) >> 8);
            data[76] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount); //Shift_unit_count
            data[77] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 8); //Shift_unit_count
            //cmd3,0x3f
            data[91] = (byte)receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan;//Gclk_count
            data[92] = (byte)(receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan >> 8);//Gclk_count
            // g is bits 6..2 of the red value of register group 2, raised to at least 1 so that j
            // below is never zero and 4 / j stays finite.
            uint g = Math.Max(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[2].Red, 6, 2), 1u);
            uint h = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[2].Red, 1, 0);
            int i;
            // h is a two-bit field: 0 and 1 give divisor 1, 2 gives 2, and 3 gives 4.
            if (h == 0 || h == 1)
            {
                i = 1;
            }
            else
            {
                if (h == 2)
                {
                    i = 2;
                }
                else
                {
                    i = 4;
                }
            }

            float j = (float)g / i;
            int eudclk_blankingtime = (int)(receiverCard.ConstData.DecodeParamCBB.BlankTime / receiverCard.ConstData.CapabilityParam.DclkUnitCycle);
            // The blanking count here is truncated rather than rounded up. Example: 20 cycles with
            // g 8 and i 2 gives j 4, then 20 - (3 + 1) = 16. Any result below 2 is clamped to 2.
            int mkRDDCLKCount = (int)(eudclk_blankingtime - (3 + Math.Floor(4 / j)) >= 2 ? eudclk_blankingtime - (3 + Math.Floor(4 / j)) : 2);
            data[93] = (byte)Math.Ceiling((double)mkRDDCLKCount);//RDDCLKCount
            // The shift is applied before the rounding, so this byte is the plain high byte of the
            // count.
            data[94] = (byte)(int)Math.Ceiling((double)(mkRDDCLKCount >> 8));//RDDCLKCount
            byte gclkshifunitmode = (byte)UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[5].Red, 11, 10);
            byte cm00 = (byte)(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[4].Red, 7, 6) + 1);
            byte cm01 = (byte)(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[4].Red, 3, 0) + 1);
            byte cm02;
            // Mode 0 scales 40 by cm00 / cm01, rounded up; for example 2 and 3 give 27. cm00
            // ranges over 1..4 and cm01 over 1..16, so the result is at most 160. Mode 1 gives 20,
            // and all other modes give 10.
            if (gclkshifunitmode == 0)
            {
                cm02 = (byte)Math.Ceiling((double)(cm00 / (double)cm01) * 40);
            }
            else if (gclkshifunitmode == 1)
            {
                cm02 = (byte)Math.Ceiling(20.0);
            }
            else
            {
                cm02 = (byte)Math.Ceiling(10.0);
            }

            data[95] = cm02;//DCG_OFFSET_BITS
            // cm02 is a byte, so this high byte is always 0.
            data[96] = (byte)(cm02 >> 8);//DCG_OFFSET_BITS
            data[105] = (byte)Math.Ceiling((double)mkRDDCLKCount);//RDDCLKCount
            data[106] = (byte)(int)Math.Ceiling((double)(mkRDDCLKCount >> 8));//RDDCLKCount

            //cmd4,0x3e
            data[111] = (byte)(receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan);
            data[112] = (byte)(receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan >> 8);
            //cmd5,0x49
            data[117] = (byte)Math.Ceiling((double)receiverCard.ConstData.DecodeParamCBB.BlankTime / receiverCard.ConstData.CapabilityParam.DclkUnitCycle);
            data[118] = (byte)(((uint)Math.Ceiling((double)receiverCard.ConstData.DecodeParamCBB.BlankTime / receiverCard.ConstData.CapabilityParam.DclkUnitCycle)) >> 8);
            //cmd6,0x53
            data[123] = 45;//ADCG_CBB_Length - 1
            //cmd8,0x54
            data[128] = 255;//Row_OE_CBB_Width
            //cmd10,0x37
            data[132] = 35;
            //cmd11,0x5d
            data[134] = 1;//BIT_depth
            // The data delay is the DCLK unit cycle minus the DCLK phase.
            data[138] = (byte)(receiverCard.ConstData.CapabilityParam.DclkUnitCycle - receiverCard.ConstData.CapabilityParam.DclkPhase);//Data_delay
            data[139] = (byte)((receiverCard.ConstData.CapabilityParam.DclkUnitCycle - receiverCard.ConstData.CapabilityParam.DclkPhase) >> 8);//Data_delay
            data[140] = 7;

            data[162] = 0;//only use for 48 bit mode
            data[163] = 0;//only use for 48 bit mode
            data[169] = 1;
            data[170] = 0x55;
            // The width is five per shift unit plus a fixed 54; for example 100 units give 554.
            int indicatorUpdateWidth = (int)((receiverCard.ConstData.CapabilityParam.ShiftUnitCount) * 5 + 6 + 8 + 20 + 20);
            data[179] = (byte)indicatorUpdateWidth;
            // The high byte holds bits 8 and up of the width, with bit 7 forced on.
            data[180] = (byte)((indicatorUpdateWidth >> 8) | 0x80);
            data[183] = 0x00;

            //cmd13, 0x4d  VbCbSen Reload
            data[217] = 1;
        }

        /// <summary>
        /// gclk freq coef mapping.
        /// </summary>
        public static byte RegValueToGclkFreqN(byte regVal)
        {
            // Register value 3 maps to 4; every other value passes through unchanged.
            if (regVal == 3)
            { return 4; }
            return regVal;
        }

        /// <summary>
        /// Maps a one-bit subfield value from 0x1 to 0x20 to a GCLK count that halves per bit from
        /// 128, with 0x1 giving 255. Any other input, including zero or values with several bits
        /// set, returns 0.
        /// </summary>
        public static byte GetGclkNumBySubField(byte subFiled)
        {
            byte GclKFre = 0;
            switch (subFiled)
            {
                case 0x1: GclKFre = 255; break;
                case 0x2: GclKFre = 128; break;
                case 0x4: GclKFre = 64; break;
                case 0x8: GclKFre = 32; break;
                case 0x10: GclKFre = 16; break;
                case 0x20: GclKFre = 8; break;
            }
            return GclKFre;
        }
    }
}
