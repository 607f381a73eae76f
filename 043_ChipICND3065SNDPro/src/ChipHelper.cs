/*
 * Patches a register data block and builds register write entries for one LED driver chip, using
 * the receiver card's capability parameters and chip register groups. GetSubFieldByGclkNum,
 * GetGclkNumBySubField and RegValueToGclkFreqN are small value lookups. IReplacecbbData overwrites
 * chosen bytes of the caller's array in place. SetBadPointRegiser fills four Scanboard02Info
 * config arrays, then hands the list from GetBadPoint to a conversion helper that writes into
 * ChipRegisterBadPoint. GetBadPoint reads its register values from the shared
 * CommonConstValue.Instance receiver card, not from the card passed to SetBadPointRegiser.
 */
using System;
using System.Collections.Generic;
using Nova.DMLayer.Object.ScanBoard;
using RegisterHelper = ChipCommon.Helper.WriteRegisterHelper;
using Param=Common.Params;
using Nova.SelnoTor.Plugins.ChipCommon;
using Chip_ICND3065S_ND_Pro.SupportFrequency2_1;
using Nova.DMLayer.Object;
namespace Chip_ICND3065S_ND_Pro
{
    static class ChipHelper
    {
        #region 寄存器组数据处理 , 重新替换 cbb数据
        /// <summary>
        /// Maps a GCLK count to a small index: 255 gives 0, 128 gives 1, and so on down to 8, which
        /// gives 5. Any other count gives 6, so 64 returns 2 but 100 returns 6.
        /// </summary>
        public static byte GetSubFieldByGclkNum(byte GclkNum)
        {
            byte value = 0;
            switch (GclkNum)
            {
                case 255: value = 0; break;
                case 128: value = 1; break;
                case 64: value = 2; break;
                case 32: value = 3; break;
                case 16: value = 4; break;
                case 8: value = 5; break;
                default: value = 6; break;
            }
            return value;
        }
        /// <summary>
        /// Takes a single-bit code (1, 2, 4, 8, 16 or 32) and returns 255, 128, 64, 32, 16 or 8.
        /// Any other input, including 0, returns 0. It is not the inverse of GetSubFieldByGclkNum:
        /// GetSubFieldByGclkNum(64) gives 2, but this method maps 4, not 2, to 64.
        /// </summary>
        public static byte GetGclkNumBySubField(byte subFiled)
        {
            byte value = 0;
            switch (subFiled)
            {
                case 1: value = 255; break;
                 case 2: value = 128; break;
                 case 4: value = 64; break;
                 case 8: value = 32; break;
                 case 16: value = 16; break;
                 case 32: value = 8; break;
            }
            return value;
        }
        /// <summary>
        /// Only a register value of 3 is changed, to 4. All other values pass through unchanged, so
        /// 2 returns 2.
        /// </summary>
        public static byte RegValueToGclkFreqN(byte regVal)
        {
            if (regVal == 3)
                return 4;
            return regVal;
        }
        public static void IReplacecbbData(Byte[] data, Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            // A null array, or one shorter than 1016 bytes, is left untouched with no error. The
            // highest index written below is 230.
            if (data == null || data.Length < 1016)
                return;
            Chip_ICND3065S_ND_Caculator frequencyData = new Chip_ICND3065S_ND_Caculator();
            // Reads the one-bit field at bit 2 of register group 6's VRed. Several bytes below
            // (84, 134, 230) switch between two constants on this flag.
            bool isVoltage25 = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[6].VRed, 2, 2) == 1;
            data[56] = 91;
            // 16-bit values are stored low byte first and any higher bits are dropped. For
            // example, a ShiftUnitCount of 300 (0x12C) gives data[62]=44 and data[63]=1.
            data[62] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount);
            data[63] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 8);
            data[64] = 64;

            //P:第0级对应图片的SP Latch Update Point享 register (head)  位宽：16        0x3     0x1             两颗芯片   
            data[76] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount);
            data[77] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 8);

            data[78] = 64;

            data[82] = 64;

            data[84] = (byte)(isVoltage25 ? 42 : 18);
            //P:第0级对应图片的【SP0 Update Point】 register   位宽：16    0x3 0x0 
            data[91] = (byte)(receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan);
            data[92] = (byte)(receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan >> 8);
            //P:第0级对应图片的【VSYNC Update Point】 register  位宽：16      0x3 0x1 
            data[93] = (byte)(frequencyData.GetLineOpUnitNumPerScan(receiverCard));
            data[94] = (byte)(frequencyData.GetLineOpUnitNumPerScan(receiverCard) >> 8);

            data[95] = 64;

            // P:第0级对应图片的【VSYNC Ctr】 register   位宽：16       0x3     0x1
            // N个 receiver ic cbb级联时，这里的数值必须等于：UCBBcbb_receiver_ic_num * （N――1） * vidth_scan * tbit/4

            data[105] = (byte)(frequencyData.GetLineOpUnitNumPerScan(receiverCard));
            data[106] = (byte)(frequencyData.GetLineOpUnitNumPerScan(receiverCard) >> 8);


            // P:第0级对应图片的绿色Latch，Latch 的位置需要根据实际情况调整，一旦调整后，需要保证该值始终大于【Latch Update   Point】设置的值：

            data[111] = (byte)(receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan);
            data[112] = (byte)(receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan >> 8);


            // P:第0级对应图片的【Y Low Point】  register
            data[123] = 91;

            //P:第0级对应图片的【SP0 OH Disable Ctr Point】 register         0x3 0x8
            data[134] = (byte)(isVoltage25 ? 3 : 1);

            //P:第0级对应图片的 Ghost MOS (Y) ON register  默认0x3 0x4  位宽：8
            data[140] = 7;

            // P:第0级对应图片的【Y High Point】  register  
            data[159] = (byte)(receiverCard.ConstData.CapabilityParam.DclkUnitCycle);

            //第0级对应图片的低功耗关闭的register
            data[161] = 0;

            // P:第0级对应图片的Y 变化点 register
            // 图片最左边的时钟点开始计数，输出Y高的位置，计数单位为bit  
            // 数值大小 ： PWM时钟数 X  Xcycle  X  Vwidth  XScancycle  - 
            // （FCLK scale  X TBIT  XCHIP  NUM + 0xC8） 注意：为大于 0 的数（保证各个芯片还有第一次清0）

            //FCLK时钟scale:默认为1，每个扫描周期内FCLK的数量
            //TBIT :默认为4，每个时钟中BIT的个数；
            //CHIP NUM：显示模组内芯片数量，扫描级联关系；


            data[164] = 0;
            // Bytes 164 through 168 are cleared and byte 169 is set to 1, giving a fixed six-byte
            // value.
            data[165] = 0;
            data[166] = 0;
            data[167] = 0;
            data[168] = 0;
            data[169] = 1;

            data[230] = (byte)(isVoltage25 ? 35 : 38);

            // Bytes 179 and 180 are written only when this function flag is on. Otherwise they
            // keep whatever the caller's array held.
            if (Param.ConstFunctionList.Instance.IsSupportScanP615)
            {
                // The sum always has bit 15 set by the 0x8000 term. For example, a ShiftUnitCount
                // of 10 gives 49+50+0x8000 = 0x8063, so data[179]=99 and data[180]=128.
                uint OEMOSSetValue = 49 + receiverCard.ConstData.CapabilityParam.ShiftUnitCount * 5 + 0x8000;
                data[179] = (byte)OEMOSSetValue;
                data[180] = (byte)(OEMOSSetValue >> 8);
            }
        }
        #endregion
        public static void SetBadPointRegiser(ReceiverCard receiverCard)
        {
            // Nothing is written if the card is null, or if its bad point array is null or has
            // fewer than 16 elements.
            if (receiverCard == null || receiverCard.ConstData.ChipRegisterBadPoint == null ||
                receiverCard.ConstData.ChipRegisterBadPoint.Length < 16)
                return;
            receiverCard.Scanboard02Info.FirstConfigRegister = new short[] { 170, 170, 170, 0 };

            receiverCard.Scanboard02Info.SecondConfigRegister = new short[] { 426, 426, 426, 0 };
            receiverCard.Scanboard02Info.FifthConfigRegister = new short[] { 85, 85, 85 };
            receiverCard.Scanboard02Info.SixthConfigRegister = new short[] { 341, 341, 341 };
            // GetBadPoint supplies 26 entries of 8 bytes each. Their list order decides where each
            // lands when converted into ChipRegisterBadPoint.
            RegisterHelper.ConvertByteArraysToRegValueGroups(receiverCard.ConstData.ChipRegisterBadPoint, GetBadPoint());
        }
        public static List<Byte[]> GetBadPoint()
        {
            List<Byte[]> retList = new List<byte[]>();
            // All register values below come from this shared instance's ConstData, whatever card
            // the caller is handling.
            ReceiverCardConstData ConstData = CommonConstValue.Instance.ReceiverCardInstance.ConstData;
            // Every entry has the same layout: three pairs of a value byte followed by a constant
            // byte shared by red, green and blue, then two zero bytes.
            Byte[] BadPoint_1ST1 = new byte[] { 170, 0, 170, 0, 170, 0, 0, 0 };
            Byte[] BadPoint_1ST2 = new byte[] { 170, 1, 170, 1, 170, 1, 0, 0 };
            // Uses the low byte of VRed from register groups 2, 3 and 4, one per pair, instead of
            // separate color channels of one group.
            Byte[] BadPoint_2ND = new byte[] { 
                (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[2].VRed, 7, 0), 
                28, 
                (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[3].VRed, 7, 0), 
                28, 
                (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[4].VRed, 7, 0), 
                28, 
                0, 0 };
            byte red = (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[67].Red, 7, 0);
            byte green = (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[67].Green, 7, 0);
            byte blue = (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[67].Blue, 7, 0);
            // Keeps only the low five bits of each channel. For example, 231 (0xE7) becomes 7.
            red &= 31;
            green &= 31;
            blue &= 31;
            Byte[] BadPoint_6and7 = new byte[] { red, 69, green, 69, blue, 69, 0, 0 };
            red = (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[44].Red, 7, 0);
            green = (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[44].Green, 7, 0);
            blue = (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[44].Blue, 7, 0);
            // Sets bit 0 of group 44's low byte. Test1_Up later clears the same bit with the mask
            // 254.
            red |= 1;
            green |= 1;
            blue |= 1;
            Byte[] colorPoint = new byte[] { red, 46, green, 46, 
                blue, 46, 0, 0 };
            red = (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[32].Red, 7, 0);
            green = (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[32].Green, 7, 0);
            blue = (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[32].Blue, 7, 0);
            // Sets bit 5 (32) of group 32. SignalMode_Down later clears it with the mask 223. The
            // next entry does the same for group 2, undone by SignalMode_Up.
            red |= 32;
            green |= 32;
            blue |= 32;
            Byte[] greenPoint = new byte[] { red, 34, green, 34, 
                blue, 34, 0, 0 };
            red = (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[2].Red, 7, 0);
            green = (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[2].Green, 7, 0);
            blue = (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[2].Blue, 7, 0);
            red |= 32;
            green |= 32;
            blue |= 32;
            Byte[] purplePoint = new byte[] { red, 4, green, 4, 
                blue, 4, 0, 0 };

            // Fixed entries using the patterns 85 and 170, with 0 or 1 as the companion byte. They
            // need no register reads.
            Byte[] Text1_Save = new byte[] { 85, 0, 85, 0, 
                85, 0, 0, 0 };
            Byte[] Test1_Protect = new byte[] { 85, 1, 85, 1, 
                85, 1, 0, 0};
            Byte[] BadPoint_1ST11 = new byte[] { 170, 0, 170, 0,  
                170, 0, 0, 0 };
            Byte[] BadPoint_1ST21 = new byte[] { 170, 1, 170, 1, 
                170, 1, 0, 0 };
            Byte[] BadPoint_2NDMode1 = new byte[] { 1, 22, 1, 22, 1, 22, 0, 0 };
            // Sets bit 2 (4) of group 43. Test1_Down later clears that bit with the mask 251.
            red = (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[43].Red, 7, 0);
            green = (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[43].Green, 7, 0);
            blue = (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[43].Blue, 7, 0);
            red |= 4;
            green |= 4;
            blue |= 4;
            Byte[] BadPoint_1ST12 = new byte[] { red, 45, green, 45,  
                blue, 45, 0, 0 };

            Byte[] Text2_Save = new byte[] { 85, 0, 85, 0, 85, 0, 0, 0 };
            Byte[] Test2_Protect = new byte[] { 85, 1, 85, 1, 85, 1, 0, 0 };
            Byte[] BadPoint_1ST13 = new byte[] { 170, 0, 170, 0, 170, 0, 0, 0 };
            Byte[] BadPoint_1ST23 = new byte[] { 170, 1, 170, 1, 170, 1, 0, 0 };
            Byte[] BadPoint_2NDMode2 = new byte[] { 2, 22, 2, 22, 2, 22, 0, 0 };
            // Group 43 is read again because red, green and blue were changed by the bit set
            // above. Clearing the bit must start from the stored value.
            red = (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[43].Red, 7, 0);
            green = (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[43].Green, 7, 0);
            blue = (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[43].Blue, 7, 0);
            red &= 251;
            green &= 251;
            blue &= 251;
            Byte[] Test1_Down = new byte[] { red, 45, green, 45,  
                blue, 45, 0, 0 };
            red = (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[44].Red, 7, 0);
            green = (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[44].Green, 7, 0);
            blue = (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[44].Blue, 7, 0);
            red &= 254;
            green &= 254;
            blue &= 254;
            Byte[] Test1_Up = new byte[] { red, 46, green, 46, 
                blue, 46, 0, 0 };
            red = (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[32].Red, 7, 0);
            green = (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[32].Green, 7, 0);
            blue = (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[32].Blue, 7, 0);
            red &= 223;
            green &= 223;
            blue &= 223;
            Byte[] SignalMode_Down = new byte[] { red , 34, green, 34, 
                blue, 34, 0, 0 };
            red = (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[2].Red, 7, 0);
            green = (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[2].Green, 7, 0);
            blue = (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[2].Blue, 7, 0);
            red &= 223;
            green &= 223;
            blue &= 223;
            Byte[] SignalMode_Up = new byte[] { red, 4, green, 4, 
                blue, 4, 0, 0 };
            // Clears bit 5 of group 3. Unlike groups 2 and 32, this list has no matching entry
            // that sets this bit.
            red = (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[3].Red, 7, 0);
            green = (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[3].Green, 7, 0);
            blue = (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[3].Blue, 7, 0);
            red &= 223;
            green &= 223;
            blue &= 223;
            Byte[] LightPoint_Up = new byte[] { red, 5, green, 5, 
                blue, 5, 0, 0 };
            // Copies the low bytes of group 26's three channels unchanged.
            Byte[] BadPoint_3RD1 = new byte[] { 
               (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[26].Red, 7, 0), 
                28, 
                (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[26].Green, 7, 0), 
                28, 
                (byte)UIntOperation.GetBitsValue(ConstData.ChipRegisterGroups[26].Blue, 7, 0), 
                28,  0, 0 };

            Byte[] TestP_Down = new byte[] { 85, 0,
                85, 0, 
                85, 0, 0, 0 };
            Byte[] TestP_Up = new byte[] { 85, 1,
                85, 1, 
                85, 1, 0, 0 };
            //Case 0
            retList.Add(BadPoint_1ST1);
            //CASE 1
            retList.Add(BadPoint_1ST2);
            //CASE2
            retList.Add(BadPoint_2ND);
            //CASE3 
            retList.Add(BadPoint_6and7);
            //CASE 4
            retList.Add(colorPoint);
            //CASE 5
            retList.Add(greenPoint);
            //CASE 6
            retList.Add(purplePoint);

            // Entries from here on continue after Case 6. Text1_Save is index 7, and BadPoint_3RD1
            // is index 23.
            retList.Add(Text1_Save);
            retList.Add(Test1_Protect);
            retList.Add(BadPoint_1ST11);
            retList.Add(BadPoint_1ST21);
            retList.Add(BadPoint_2NDMode1);
            retList.Add(BadPoint_1ST12);
            retList.Add(Text2_Save);
            retList.Add(Test2_Protect);
            retList.Add(BadPoint_1ST13);
            retList.Add(BadPoint_1ST23);
            retList.Add(BadPoint_2NDMode2);
            retList.Add(Test1_Down);
            retList.Add(Test1_Up);
            retList.Add(SignalMode_Down);
            retList.Add(SignalMode_Up);
            retList.Add(LightPoint_Up);
            retList.Add(BadPoint_3RD1);
            //TestP
            retList.Add(TestP_Down);
            retList.Add(TestP_Up);
            return retList;
        }
    }
}
