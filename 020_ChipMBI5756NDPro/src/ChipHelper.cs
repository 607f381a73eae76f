/*
 * Converts between chip register values and display settings, and builds byte blocks from a
 * receiver card's constant data and register groups. The small converters are pure functions: gclk
 * number to sub-field lookups, two-bit splitting and joining, and gray scale to register value.
 * IReplacecbbData and IReplacePointDetectData overwrite fixed offsets of a buffer the caller
 * passes in, and they return silently on invalid input. GetBadPoint and GetPointDetectRegValues
 * return new data. GetBadPoint alone reads the shared CommonConstValue singleton instead of taking
 * a card.
 */
using ChipsLoader.Common;
using Nova.DMLayer.Object.ScanBoard;
using Chip_MBI5756_ND_Pro.SupportFrequency2_1;
using System.Collections.Generic;
using Nova.DMLayer.Object;
using System;
using ChipCommon.Helper;
using ChipCommon.Interfaces;

namespace Chip_MBI5756_ND_Pro
{
    internal static class ChipHelper
    {

        /// <summary>
        /// Backs GetSubFieldByGclkNum, where any key not listed falls through to 6: 64 gives 2, and
        /// 100 gives 6.
        /// </summary>
        private static readonly Dictionary<byte, byte> GclkNumToSubFieldMap = new Dictionary<byte, byte>()
        {
            {127,1},
            {64,2},
            {32,3},
            {16,4},
            {8,5}
        };

        /// <summary>
        /// Backs GetGclkNumBySubField, where any sub-field not listed gives 0: 8 gives 32, and 3
        /// gives 0.
        /// </summary>
        private static readonly Dictionary<byte, byte> SubFieldToGclkNumMap = new Dictionary<byte, byte>()
        {
            {2,127},
            {4,64},
            {8,32},
            {16,16},
            {32,8}
        };

        //gclk(N)和SubField的映射
        public static byte GetSubFieldByGclkNum(byte gclkNum)
        {
            byte subField;
            return GclkNumToSubFieldMap.TryGetValue(gclkNum, out subField) ? subField : (byte)6;
        }
       
        public static byte GetGclkNumBySubField(byte subField)
        {
            byte gclkNum;
            return SubFieldToGclkNumMap.TryGetValue(subField, out gclkNum) ? gclkNum : (byte)0;
        }

        //寄存器中的值转换为gclk的实际值
        public static byte RegValueToGclkFreqN(byte regVal)
        {
            // Only register value 3 is remapped, to 4; every other byte passes through unchanged,
            // including 0 and values above 3.
            return regVal == 3 ? (byte)4 : regVal;            
        }


        /// <summary>
        /// Splits the low two bits of v, putting bit 1 into v1 and bit 0 into v2. For example v = 2
        /// gives v1 = 1 and v2 = 0; bits above bit 1 are discarded.
        /// </summary>
        public static void Set1bitValueForReg(int v, out  int  v1, out int v2)
        {
            v1 = (v & 0x2) >> 1;
            v2 = v & 0x1;
        }


        /// <summary>
        /// Converts the gray scale to the register value (16 minus the gray scale).
        /// </summary>
        /// <param name="grayScale">The gray scale.</param>
        /// <returns></returns>
        public static int grayScaleToRegValue(int grayScale)
        {
            // There is no clamping: gray scale 12 gives 4, 16 gives 0, and anything above 16 gives
            // a negative result.
            int regValue = 16 - grayScale;
            return regValue;
        }





        public static uint Get1bitValueForReg(uint v1, uint v2)
        {
            // Joins the two bits again, so v1 = 1 and v2 = 0 give 2. Only v2 is masked, so v1 = 3
            // would spill into bits above bit 1 and give 6 or 7.
            return ((v1 << 1) | ((v2 & 0x1)));
        }        

        /// <summary>
        /// Overwrites fixed offsets of data in place. It returns without writing when data is null,
        /// data is shorter than 1016 bytes, or receiverCard is null. Every two-byte field is stored
        /// low byte first.
        /// </summary>
        public static void IReplacecbbData(byte[] data, ReceiverCard receiverCard)
        {
            if (data == null || data.Length < 1016 || receiverCard == null)
            {
                return;
            }
            Chip_MBI5756_ND_Caculator chip_MBI5756_ND_Caculator = new Chip_MBI5756_ND_Caculator();
            // The calculator is prepared with the receiver card before its getters are read below.
            chip_MBI5756_ND_Caculator.SetPreNumer(receiverCard, 60);
            //替换时间相关的
            data[56] = 0x10;
            data[57] = 0x00;

            data[58] = 0xF4;
            data[59] = 0x01;

            data[60] = 0xA0;
            data[61] = 0x0F;

            // A ShiftUnitCount of 320 (0x0140) stores 0x40 and then 0x01. The byte casts drop any
            // bits above 16.
            data[62] = (byte)receiverCard.ConstData.CapabilityParam.ShiftUnitCount;
            data[63] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 8);

            data[64] = (byte)(receiverCard.ConstData.DecodeParamCBB.BlankTime);
            data[65] = (byte)(receiverCard.ConstData.DecodeParamCBB.BlankTime >> 8);

            data[66] = 0x40;
            data[67] = 0x00;
            // The same ShiftUnitCount pair is written a second time at offsets 76 and 77.
            data[76] = (byte)receiverCard.ConstData.CapabilityParam.ShiftUnitCount;
            data[77] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 8);


            data[82] = 0x3F;
            data[83] = 0x00;

            data[84] = 0x3F;


            data[91] = (byte)receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan;
            data[92] = (byte)(receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan >> 8);

            // GetLineOpUnitNumPerScan is called once per byte here and again for offsets 105 and
            // 106. The pairs match only if it returns the same value on every call.
            data[93] = (byte)chip_MBI5756_ND_Caculator.GetLineOpUnitNumPerScan(receiverCard);
            data[94] = (byte)(chip_MBI5756_ND_Caculator.GetLineOpUnitNumPerScan(receiverCard) >> 8);

            // GetNwaitTime is passed null rather than the receiver card.
            data[95] = (byte)chip_MBI5756_ND_Caculator.GetNwaitTime(null);
            data[96] = (byte)(chip_MBI5756_ND_Caculator.GetNwaitTime(null) >> 8);

            data[105] = (byte)chip_MBI5756_ND_Caculator.GetLineOpUnitNumPerScan(receiverCard);
            data[106] = (byte)(chip_MBI5756_ND_Caculator.GetLineOpUnitNumPerScan(receiverCard) >> 8);

            data[111] = (byte)receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan;
            data[112] = (byte)(receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan >> 8);
            //latch的宽度为0x10
            data[123] = 0x10;
            data[134] = 0x03;

            data[140] = 0x07;

            data[141] = (byte)receiverCard.ConstData.CapabilityParam.RefNumPerVs;
            data[142] = (byte)(receiverCard.ConstData.CapabilityParam.RefNumPerVs >> 8);

            data[161] = 0x00;
            data[164] = 0x01;
            data[165] = 0x00;

            data[230] = 34;
            data[229] = 8;
        }

        //坏点检测的数据
        public static List<byte[]> GetBadPoint()
        {
            // Reads the shared singleton receiver card rather than a parameter. Register groups up
            // to index 6 are indexed with no length check, so fewer than 7 groups throws.
            ReceiverCardConstData receiverCardConstData = CommonConstValue.Instance.ReceiverCardInstance.ConstData;
            List<byte[]> listBytes = new List<byte[]>();
            // The ORs force bits on top of the stored Red values: | 1 sets bit 0, | 8192 sets bit
            // 13, | 32767 sets bits 0 to 14, and | 32768 sets bit 15. For example, Red 0x0100 |
            // 32767 gives 0x7FFF.
            UInt32 u1111_R = receiverCardConstData.ChipRegisterGroups[1].Red | 1;
            UInt32 u2222_R = receiverCardConstData.ChipRegisterGroups[6].Red;
            UInt32 u3333_R = receiverCardConstData.ChipRegisterGroups[0].Red | 8192;
            UInt32 u4444_R = receiverCardConstData.ChipRegisterGroups[2].Red | 32767;
            UInt32 u5555_R = receiverCardConstData.ChipRegisterGroups[3].Red | 32767;
            UInt32 u6666_R = receiverCardConstData.ChipRegisterGroups[4].Red;
            // The two values named _G also come from Red of groups 2 and 3, but only bit 15 is
            // forced.
            UInt32 u4444_G = receiverCardConstData.ChipRegisterGroups[2].Red | 32768;
            UInt32 u5555_G = receiverCardConstData.ChipRegisterGroups[3].Red | 32768;
            // Each entry is eight bytes: the low 16 bits of the value three times, low byte first,
            // then two zero bytes. Any higher bits are dropped.
            byte[] data1111 = new byte[] {
                (byte)u1111_R ,
                (byte)(u1111_R >> 8) ,
                (byte)u1111_R ,
                (byte)(u1111_R >> 8),
                (byte)u1111_R ,
                (byte)(u1111_R >> 8),
                0,0
            };

            byte[] data2222 = new byte[] {
                (byte)u2222_R ,
                (byte)(u2222_R >> 8) ,
                (byte)u2222_R ,
                (byte)(u2222_R >> 8),
                (byte)u2222_R ,
                (byte)(u2222_R >> 8),
                0,0
            };

            byte[] data3333 = new byte[] {
                (byte)u3333_R ,
                (byte)(u3333_R >> 8) ,
                (byte)u3333_R ,
                (byte)(u3333_R >> 8),
                (byte)u3333_R ,
                (byte)(u3333_R >> 8),
                0,0
            };

            byte[] data4444 = new byte[] {
                (byte)u4444_R ,
                (byte)(u4444_R >> 8) ,
                (byte)u4444_R ,
                (byte)(u4444_R >> 8),
                (byte)u4444_R ,
                (byte)(u4444_R >> 8),
                0,0
            };

            byte[] data5555 = new byte[] {
                (byte)u5555_R ,
                (byte)(u5555_R >> 8) ,
                (byte)u5555_R ,
                (byte)(u5555_R >> 8),
                (byte)u5555_R ,
                (byte)(u5555_R >> 8),
                0,0
            };

            byte[] data6666 = new byte[] {
                (byte)u6666_R ,
                (byte)(u6666_R >> 8) ,
                (byte)u6666_R ,
                (byte)(u6666_R >> 8),
                (byte)u6666_R ,
                (byte)(u6666_R >> 8),
                0,0
            };

            byte[] data7777 = new byte[] {
                (byte)u4444_G ,
                (byte)(u4444_G >> 8) ,
                (byte)u4444_G ,
                (byte)(u4444_G >> 8),
                (byte)u4444_G ,
                (byte)(u4444_G >> 8),
                0,0
            };

            byte[] data8888 = new byte[] {
                (byte)u5555_G ,
                (byte)(u5555_G >> 8) ,
                (byte)u5555_G ,
                (byte)(u5555_G >> 8),
                (byte)u5555_G ,
                (byte)(u5555_G >> 8),
                0,0
            };

            // The list always holds these eight entries in this fixed order.
            listBytes.Add(data1111);
            listBytes.Add(data2222);
            listBytes.Add(data3333);
            listBytes.Add(data4444);
            listBytes.Add(data5555);
            listBytes.Add(data6666);
            listBytes.Add(data7777);
            listBytes.Add(data8888);
            return listBytes;
        }


        /// <summary>
        /// Fills offsets 8 to 55 of data with serialized register groups in the order 1, 0, 6, 2,
        /// 3, 4, one block every eight bytes, and then sets three single bytes. It returns without
        /// writing on any of the checked invalid inputs.
        /// </summary>
        public static void IReplacePointDetectData(byte[] data, ReceiverCard receiverCard)
        {
            if (data == null ||
                data.Length < 1016 ||
                receiverCard == null ||
                receiverCard.ConstData.ChipRegisterGroups == null ||
                receiverCard.ConstData.ChipRegisterGroups.Length < 7)
            {
                return;
            }

            var chipRegisterGroup = receiverCard.ConstData.ChipRegisterGroups[1].Clone();
            // Sets GrayScaleB at (0, 0) to 1. The group returned by WriteReceiverRegister is
            // assigned back and serialized.
            chipRegisterGroup = chipRegisterGroup.WriteReceiverRegister(RGBType.GrayScaleB, (byte)0, (byte)0, (UInt32)1);
            byte[] tempBytes = chipRegisterGroup.GetOneChipRegisterBytes();
            Array.Copy(tempBytes, 0, data, 8, tempBytes.Length);

            tempBytes = receiverCard.ConstData.ChipRegisterGroups[0].GetOneChipRegisterBytes();
            Array.Copy(tempBytes, 0, data, 16, tempBytes.Length);

            tempBytes = receiverCard.ConstData.ChipRegisterGroups[6].GetOneChipRegisterBytes();
            Array.Copy(tempBytes, 0, data, 24, tempBytes.Length);

            chipRegisterGroup = receiverCard.ConstData.ChipRegisterGroups[2].Clone();
            // Groups 2 and 3 get GrayScaleB at (15, 15) set to 0 here, whereas
            // GetPointDetectRegValues sets the same spot to 1.
            chipRegisterGroup = chipRegisterGroup.WriteReceiverRegister(RGBType.GrayScaleB, (byte)15, (byte)15, (UInt32)0);
            tempBytes = chipRegisterGroup.GetOneChipRegisterBytes();
            Array.Copy(tempBytes, 0, data, 32, tempBytes.Length);


            chipRegisterGroup = receiverCard.ConstData.ChipRegisterGroups[3].Clone();
            chipRegisterGroup = chipRegisterGroup.WriteReceiverRegister(RGBType.GrayScaleB, (byte)15, (byte)15, (UInt32)0);
            tempBytes = chipRegisterGroup.GetOneChipRegisterBytes();
            Array.Copy(tempBytes, 0, data, 40, tempBytes.Length);


            tempBytes = receiverCard.ConstData.ChipRegisterGroups[4].GetOneChipRegisterBytes();
            Array.Copy(tempBytes, 0, data, 48, tempBytes.Length);


            // Bytes 56 and 57 hold 0x07FF (2047), low byte first, where IReplacecbbData writes
            // 0x0010. Byte 123 is 2 here and 0x10 there.
            data[56] = 0xFF;
            data[57] = 7;

            data[123] = 2;
        }


        public static RegValueGroup[] GetPointDetectRegValues(ReceiverCard receiverCard)
        {
            // Needs only 4 groups, because only groups 2 and 3 are read. Otherwise it returns
            // null, so callers must check for null.
            if (receiverCard == null ||
                receiverCard.ConstData.ChipRegisterGroups == null ||
                receiverCard.ConstData.ChipRegisterGroups.Length < 4)
            {
                return null;
            }
            // Index 0 is built from group 2 and index 1 from group 3, each with GrayScaleB at (15,
            // 15) set to 1.
            RegValueGroup[] regValueGroups = new RegValueGroup[2];
            regValueGroups[0] = receiverCard.ConstData.ChipRegisterGroups[2].Clone();
            regValueGroups[0] = regValueGroups[0].WriteReceiverRegister(RGBType.GrayScaleB, (byte)15, (byte)15, (UInt32)1);
            regValueGroups[1] = receiverCard.ConstData.ChipRegisterGroups[3].Clone();
            regValueGroups[1] = regValueGroups[1].WriteReceiverRegister(RGBType.GrayScaleB, (byte)15, (byte)15, (UInt32)1);
            return regValueGroups;
        }
    }
}
