/*
 * Fills chip configuration packets and bad-point register values for a receiver card.
 * IReplacecbbData writes card parameters and fixed settings at set offsets of a byte block of at
 * least 1016 bytes. IReplacecbbBadPoint reuses it with one byte changed. UpdateScanTypeToReg turns
 * a scan type into the ScanCount register value. SetBadPointRegiser converts the four byte arrays
 * built by GetBadPoint into the card's bad-point register groups.
 */
using Chip_CFD455J_ND_Pro.SupportFrequency2_1;
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using Common.Params;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Chip_CFD455J_ND_Pro.Utils
{
    static class PackageBuilder
    {
        /// <summary>
        /// Works in place on the caller's array; a null or short block is returned untouched with
        /// no error. Each 16-bit value is written low byte first, so anything above 65535 loses its
        /// upper bits.
        /// </summary>
        public static void IReplacecbbData(byte[] data, ReceiverCard receiverCard)
        {
            if (data == null || data.Length < 1016)
            {
                return;
            }
            else
            {
                var wt = new Chip_CFD455J_ND_Caculator();

                // ShiftUnitCount is repeated at four offset pairs; with 960 each pair holds 0xC0,
                // 0x03.
                data[62] = (byte)receiverCard.ConstData.CapabilityParam.ShiftUnitCount;
                data[63] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 8);

                data[64] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount);
                data[65] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 8);

                data[76] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount);
                data[77] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 8);

                data[78] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount);
                data[79] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 8);

                data[91] = (byte)(receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan);
                data[92] = (byte)(receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan >> 8);

                // Blank time is counted in DCLK cycles and rounded up, so a partial cycle counts
                // as a whole one: BlankTime 100 over DclkUnitCycle 30 gives 3.33, stored as 4. The
                // same value then goes to four offset pairs.
                int blankTime = (int)Math.Ceiling((double)receiverCard.ConstData.DecodeParamCBB.BlankTime / (double)receiverCard.ConstData.CapabilityParam.DclkUnitCycle);
                data[93] = (byte)(blankTime);
                data[94] = (byte)(blankTime >> 8);

                // GetMN40 is called once for each byte, so the low and high halves come from two
                // separate calls on the same card.
                data[95] = (byte)wt.GetMN40(receiverCard); ;//MN40
                data[96] = (byte)((int)wt.GetMN40(receiverCard) >> 8);


                data[105] = (byte)(blankTime);
                data[106] = (byte)(blankTime >> 8);

                data[111] = (byte)(blankTime);
                data[112] = (byte)(blankTime >> 8);

                data[117] = (byte)(blankTime);
                data[118] = (byte)(blankTime >> 8);

                // This is the byte that IReplacecbbBadPoint overwrites afterwards.
                data[123] = 0x06;

                //黑线裂痕优化
                data[134] = 0x01;

                data[140] = 0x07;

                // Only the low byte of DclkUnitCycle is kept.
                data[159] = (byte)receiverCard.ConstData.CapabilityParam.DclkUnitCycle;

                //轮次带有隔行
                data[217] = 0x04;

                //带载穿透
                data[220] = 0x10;

                //预充
                data[161] = 0;

                //60HZ
                data[230] = 0x26;
                data[231] = 0x84;
            }
        }

        public static void IReplacecbbBadPoint(byte[] data, ReceiverCard receiverCard)
        {
            // An empty block (ReceiverCardOperate gives one for a chip without script data) is left
            // as it is, as IReplacecbbData leaves it.
            if (data == null || data.Length < 1016) return;
            // The overwrite of offset 123 must come after this call, because IReplacecbbData would
            // otherwise put 0x06 back.
            IReplacecbbData(data, receiverCard);
            data[123] = 0x04;
        }

        public static void UpdateScanTypeToReg(ReceiverCard receiverCard, int scanType)
        {
            // Stores the scan type minus one in six bits: 32 gives 31 and 64 gives 63, while 0 and
            // 128 both wrap to 63.
            var scanCount = (byte)((scanType - 1) & 0x3F);
            RegisterAddressHelper.SaveRecValue(receiverCard, RegisterMapper.ScanCount, RGBType.All, scanCount);
        }

        /// <summary>
        /// 配置坏点寄存器
        /// </summary>
        public static void SetBadPointRegiser(ReceiverCard receiverCard)
        {
            // Nothing is written when the card or its bad-point register list is missing or empty.
            if (receiverCard == null || receiverCard.ConstData.ChipRegisterBadPoint == null ||
                receiverCard.ConstData.ChipRegisterBadPoint.Length == 0)
            {
                return;
            }
            // GetBadPoint reads register groups from
            // CommonConstValue.Instance.ReceiverCardInstance, not from this method's argument.
            var byteOfChipGroups = GetBadPoint();
            WriteRegisterHelper.ConvertByteArraysToRegValueGroups(receiverCard.ConstData.ChipRegisterBadPoint, byteOfChipGroups);
        }

        /// <summary>
        /// 获取坏点标志
        /// </summary>
        /// <returns>坏点标志</returns>
        public static List<byte[]> GetBadPoint()
        {
            var constData = CommonConstValue.Instance.ReceiverCardInstance.ConstData;
            List<byte[]> listBytes = new List<byte[]>();
            // Needs at least three entries in ChipRegisterGroups; group 2 is passed through whole
            // as the first array.
            var byteOfChip39 = ChipRegisterHelper.GetOneChipRegisterBytes(constData.ChipRegisterGroups[2]);
            // Each colour's low byte has bit 3 (0x08) forced on; for example, Red 0x1234 gives
            // 0x3C.
            byte rH = (byte)(UIntOperation.GetBitsValue(constData.ChipRegisterGroups[1].Red, 7, 0) | 0x08);
            byte gH = (byte)(UIntOperation.GetBitsValue(constData.ChipRegisterGroups[1].Green, 7, 0) | 0x08);
            byte bH = (byte)(UIntOperation.GetBitsValue(constData.ChipRegisterGroups[1].Blue, 7, 0) | 0x08);
            // Each of the three 8-byte arrays holds group 1's red, green and blue values low byte
            // first, plus two zero bytes. They differ only in which colour carries the 0x08 flag:
            // red, then green, then blue.
            byte[] byteOfBadPointOddR = new byte[] { rH, (byte)UIntOperation.GetBitsValue(constData.ChipRegisterGroups[1].Red, 15, 8),
                (byte)UIntOperation.GetBitsValue(constData.ChipRegisterGroups[1].Green, 7, 0), (byte)UIntOperation.GetBitsValue(constData.ChipRegisterGroups[1].Green, 15, 8),
                (byte)UIntOperation.GetBitsValue(constData.ChipRegisterGroups[1].Blue, 7, 0), (byte)UIntOperation.GetBitsValue(constData.ChipRegisterGroups[1].Blue, 15, 8),
                0,0
            };
            byte[] byteOfBadPointOddG = new byte[] { (byte)UIntOperation.GetBitsValue(constData.ChipRegisterGroups[1].Red, 7, 0), (byte)UIntOperation.GetBitsValue(constData.ChipRegisterGroups[1].Red, 15, 8),
                gH,(byte)UIntOperation.GetBitsValue(constData.ChipRegisterGroups[1].Green, 15, 8),
                (byte)UIntOperation.GetBitsValue(constData.ChipRegisterGroups[1].Blue, 7, 0), (byte)UIntOperation.GetBitsValue(constData.ChipRegisterGroups[1].Blue, 15, 8),
                0,0
            };
            byte[] byteOfBadPointOddB = new byte[] { (byte)UIntOperation.GetBitsValue(constData.ChipRegisterGroups[1].Red, 7, 0), (byte)UIntOperation.GetBitsValue(constData.ChipRegisterGroups[1].Red, 15, 8),
                (byte)UIntOperation.GetBitsValue(constData.ChipRegisterGroups[1].Green, 7, 0), (byte)UIntOperation.GetBitsValue(constData.ChipRegisterGroups[1].Green, 15, 8),
                bH, (byte)UIntOperation.GetBitsValue(constData.ChipRegisterGroups[1].Blue, 15, 8),
                0,0
            };
            // The list order is fixed as group 2 bytes, then the red, green and blue flagged
            // arrays, and ConvertByteArraysToRegValueGroups receives them in this order.
            listBytes.Add(byteOfChip39);
            listBytes.Add(byteOfBadPointOddR);
            listBytes.Add(byteOfBadPointOddG);
            listBytes.Add(byteOfBadPointOddB);
            return listBytes;
        }
    }
}
