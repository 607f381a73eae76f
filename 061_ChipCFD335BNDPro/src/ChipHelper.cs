/*
 * Writes chip-specific fields into two timing buffers from a receiver card's constant data, and
 * builds and sends the bad-point detection register values. In both timing buffers, 16-bit values
 * taken from the card's capability, decode and register data are written low byte first at fixed
 * offsets, next to fixed constants. AddAddressesToRegisterGroupsBadPoint makes three copies of the
 * chip register groups with per-colour bit changes in group 1. SetBadPointRegiser stores the
 * result on the card; SetBadPointRegiserAndSend also flattens it to 8 bytes per group and sends it
 * in one request. GetBusNumber and GetScanCount give the product written into the detection
 * buffer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nova.DMLayer.Object.CabinetConstruction;
using Nova.DMLayer.Object.ModuleFlash;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;
using ProtocalLibComomon;
using ScanBoardAccessor;
using ThirdGenProtocolLib;

namespace Chip_CFD335B_ND_Pro
{
    static class ChipHelper
    {
        /// <summary>
        /// 发送数据扫描时序
        /// </summary>
        /// <param name="data"></param>
        public static void IReplacecbbData(byte[] data, ReceiverCard receiverCard)
        {
            // A null buffer or one shorter than 1016 bytes is left unchanged and no error is
            // reported; every offset written below lies well inside that length.
            if (data == null || data.Length < 1016)
            {
                return;
            }

            // Each 16-bit value goes low byte first at offset n and high byte at n+1; the byte
            // casts drop anything above bit 15.
            data[62] = (byte)receiverCard.ConstData.CapabilityParam.ShiftUnitCount;
            data[63] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 8);

            data[76] = (byte)receiverCard.ConstData.CapabilityParam.ShiftUnitCount;
            data[77] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 8);

            data[91] = (byte)receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan;
            data[92] = (byte)(receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan >> 8);

            // Blank time divided by the DCLK unit cycle, rounded up: for example, BlankTime 100
            // and cycle 30 give 3.33, rounded to 4, so data[93] is 4 and data[94] is 0.
            data[93] = (byte)(Math.Ceiling((double)receiverCard.ConstData.DecodeParamCBB.BlankTime / (double)receiverCard.ConstData.CapabilityParam.DclkUnitCycle));
            data[94] = (byte)((int)Math.Ceiling((double)receiverCard.ConstData.DecodeParamCBB.BlankTime / (double)receiverCard.ConstData.CapabilityParam.DclkUnitCycle) >> 8);

            // The fields are read with UIntOperation.GetBitsValue from the Red values of register
            // groups 5 and 4. The +1 on the two panel fields means a zero field counts as one, so
            // panelLines is never zero in the division below.
            byte currentLines = (byte)UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[5].Red, 11, 10);
            byte panelCols = (byte)(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[4].Red, 7, 6) + 1);
            byte panelLines = (byte)(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[4].Red, 5, 0) + 1);
            byte tmp;
            if (currentLines == 0)
            {
                // Example: panelCols 2 and panelLines 16 give 2 / 16 * 40 = 5.
                tmp = (byte)Math.Ceiling((double)panelCols / panelLines * 40);
            }
            else if (currentLines == 1)
            {
                // A field value of 1 gives a fixed 20, and any other non-zero value gives 10.
                tmp = (byte)Math.Ceiling((double)20);
            }
            else
            {
                tmp = (byte)Math.Ceiling((double)10);
            }

            data[95] = tmp;
            // tmp is a byte, so the high byte written here is always zero.
            data[96] = (byte)(tmp >> 8);

            // The same rounded-up blank count is written again at three more offset pairs.
            data[105] = (byte)(Math.Ceiling((double)receiverCard.ConstData.DecodeParamCBB.BlankTime / (double)receiverCard.ConstData.CapabilityParam.DclkUnitCycle));
            data[106] = (byte)((int)Math.Ceiling((double)receiverCard.ConstData.DecodeParamCBB.BlankTime / (double)receiverCard.ConstData.CapabilityParam.DclkUnitCycle) >> 8);

            data[111] = (byte)(Math.Ceiling((double)receiverCard.ConstData.DecodeParamCBB.BlankTime / (double)receiverCard.ConstData.CapabilityParam.DclkUnitCycle));
            data[112] = (byte)((int)Math.Ceiling((double)receiverCard.ConstData.DecodeParamCBB.BlankTime / (double)receiverCard.ConstData.CapabilityParam.DclkUnitCycle) >> 8);

            data[117] = (byte)(Math.Ceiling((double)receiverCard.ConstData.DecodeParamCBB.BlankTime / (double)receiverCard.ConstData.CapabilityParam.DclkUnitCycle));
            data[118] = (byte)((int)Math.Ceiling((double)receiverCard.ConstData.DecodeParamCBB.BlankTime / (double)receiverCard.ConstData.CapabilityParam.DclkUnitCycle) >> 8);
            // From here on, fixed constants are written whatever the card holds, except the DCLK
            // field below.
            data[123] = 0X06;

            data[134] = 0X01;
            // DCLK unit cycle minus DCLK phase: for example, cycle 8 and phase 3 give 5 in
            // data[138] and 0 in data[139].
            data[138] = (byte)(receiverCard.ConstData.CapabilityParam.DclkUnitCycle - receiverCard.ConstData.CapabilityParam.DclkPhase);
            data[139] = (byte)((receiverCard.ConstData.CapabilityParam.DclkUnitCycle - receiverCard.ConstData.CapabilityParam.DclkPhase) >> 8);
            data[140] = 0X07;
            data[162] = 0X00;
            data[163] = 0X00;

            data[169] = 0X01;
            data[170] = 0X55;
            data[183] = 0X00;
            data[217] = 0X03;
            data[231] = 0X92;

        }

        /// <summary>
        /// Packs the Red, Green, Blue and VRed values of one group into 8 bytes, each as a
        /// little-endian 16-bit pair. index must be a valid position in RegisterList.
        /// </summary>
        private static byte[] GetICRegGroupBytes(int index, RegValueGroup[] RegisterList)
        {
            byte[] bytes = new byte[8];
            bytes[0] = (byte)RegisterList[index].Red;
            bytes[1] = (byte)(RegisterList[index].Red >> 8);

            bytes[2] = (byte)RegisterList[index].Green;
            bytes[3] = (byte)(RegisterList[index].Green >> 8);

            bytes[4] = (byte)RegisterList[index].Blue;
            bytes[5] = (byte)(RegisterList[index].Blue >> 8);

            bytes[6] = (byte)RegisterList[index].VRed;
            bytes[7] = (byte)(RegisterList[index].VRed >> 8);

            return bytes;
        }

        /// <summary>
        /// Returns one 8-byte array per group, in the same order as the input; empty input gives an
        /// empty list.
        /// </summary>
        public static List<byte[]> GetBadPointICReg(RegValueGroup[] RegisterList)
        {
            var list = new List<byte[]>();
            for (int i = 0; i < RegisterList.Length; i++)
            {
                var bytes = GetICRegGroupBytes(i, RegisterList);
                byte[] temp = new byte[] { bytes[0], bytes[1], bytes[2], bytes[3], bytes[4], bytes[5], bytes[6], bytes[7] };
                list.Add(temp);
            }
            return list;
        }

        /// <summary>
        /// The output is three times as long as the input: positions 0..n-1, n..2n-1 and 2n..3n-1
        /// each hold a clone of every input group. Only group 1 is altered. In block k, the
        /// matching colour (Red, Green, then Blue) gets bits 3 and 4 set, and the other two colours
        /// get bit 3 cleared and bit 4 set. Input with fewer than two groups yields plain copies
        /// only.
        /// </summary>
        public static RegValueGroup[] AddAddressesToRegisterGroupsBadPoint(RegValueGroup[] regValueGroups)
        {
            var chipRegisterBadPoints = new RegValueGroup[regValueGroups.Length * 3];

            for (var j = 0; j < regValueGroups.Length; j++)
            {
                chipRegisterBadPoints[j] = regValueGroups[j].Clone();
                chipRegisterBadPoints[j + regValueGroups.Length] = regValueGroups[j].Clone();
                chipRegisterBadPoints[j + regValueGroups.Length * 2] = regValueGroups[j].Clone();
                if (j == 1)
                {
                    chipRegisterBadPoints[j].Red = (chipRegisterBadPoints[j].Red | 8 | 16);
                    // Masking with 0xFFF7u clears bit 3 and also any bits above 15. For example,
                    // Green 0x0008 becomes 0x0010, while Red 0x0000 in block 0 becomes 0x0018.
                    chipRegisterBadPoints[j].Green = (chipRegisterBadPoints[j].Green & 0xFFF7u | 16);
                    chipRegisterBadPoints[j].Blue = (chipRegisterBadPoints[j].Blue & 0xFFF7u | 16);

                    chipRegisterBadPoints[j + regValueGroups.Length].Red = (chipRegisterBadPoints[j + regValueGroups.Length].Red & 0xFFF7u | 16);
                    chipRegisterBadPoints[j + regValueGroups.Length].Green = (chipRegisterBadPoints[j + regValueGroups.Length].Green | 8 | 16);
                    chipRegisterBadPoints[j + regValueGroups.Length].Blue = (chipRegisterBadPoints[j + regValueGroups.Length].Blue & 0xFFF7u | 16);


                    chipRegisterBadPoints[j + regValueGroups.Length * 2].Red = (chipRegisterBadPoints[j + regValueGroups.Length * 2].Red & 0xFFF7u | 16);
                    chipRegisterBadPoints[j + regValueGroups.Length * 2].Green = (chipRegisterBadPoints[j + regValueGroups.Length * 2].Green & 0xFFF7u | 16);
                    chipRegisterBadPoints[j + regValueGroups.Length * 2].Blue = (chipRegisterBadPoints[j + regValueGroups.Length * 2].Blue | 8 | 16);
                }
            }
            return chipRegisterBadPoints;
        }


        /// <summary>
        /// 设置坏点检测IC寄存器
        /// </summary>
        public static PackageResult SetBadPointRegiser(ReceiverCard receiverCard)
        {
            var result = PackageResult.Success;

            // ChipRegisterBadPoint must already be non-null even though it is replaced below; a
            // null card or a null array returns ParametersError.
            if (receiverCard == null || receiverCard.ConstData.ChipRegisterBadPoint == null || receiverCard.ConstData.ChipRegisterGroups == null)
            {
                return PackageResult.ParametersError;
            }

            // Replaces the stored bad-point groups with the tripled set built from the current
            // chip register groups.
            receiverCard.ConstData.ChipRegisterBadPoint = AddAddressesToRegisterGroupsBadPoint(receiverCard.ConstData.ChipRegisterGroups);

            return result;
        }


        public static PackageResult SetBadPointRegiserAndSend(ReceiverCard receiverCard)
        {
            var result = PackageResult.Success;

            // The same checks and rebuild as SetBadPointRegiser, followed by a send.
            if (receiverCard == null || receiverCard.ConstData.ChipRegisterBadPoint == null || receiverCard.ConstData.ChipRegisterGroups == null)
            {
                return PackageResult.ParametersError;
            }

            receiverCard.ConstData.ChipRegisterBadPoint = AddAddressesToRegisterGroupsBadPoint(receiverCard.ConstData.ChipRegisterGroups);

            var allChipCount = GetBadPointICReg(receiverCard.ConstData.ChipRegisterBadPoint);

            // Every array is 8 bytes, so the total is 24 bytes per original register group.
            int totalLength = allChipCount.Sum(arr => arr.Length);
            // 创建一个具有足够大小的结果数组
            byte[] resultArray = new byte[totalLength];
            int currentPosition = 0;

            // 使用 BlockCopy 来合并数组
            foreach (var arr in allChipCount)
            {
                // Concatenates the arrays in list order, so block 0's groups come first, then
                // blocks 1 and 2.
                Buffer.BlockCopy(arr, 0, resultArray, currentPosition, arr.Length);
                currentPosition += arr.Length;
            }

            // All bytes go to the fixed scan board address in a single request; any result other
            // than Success is returned unchanged.
            var callReuslt = SendScanBoardParameters.Instance.Accessor.SendData(new PackageRequestV3
            {
                ScanboardAddr = 0X37204C00,
                DataThree = resultArray
            }, true, null, false, 30000, false, true);
            if (callReuslt != PackageResult.Success)
            {
                result = callReuslt;
            }

            return result;
        }

        /// <summary>
        /// 发送数据坏点检测时序
        /// </summary>
        public static void IReplacePointDetectCbbData(byte[] data, ReceiverCard receiverCard)
        {
            if (data == null || data.Length < 1016)
            {
                return;
            }

            // The rounded-up blank count and the GCLK count are computed once here and each
            // written to two offset pairs.
            var blankBlock = (int)Math.Ceiling((double)receiverCard.ConstData.DecodeParamCBB.BlankTime / (double)receiverCard.ConstData.CapabilityParam.DclkUnitCycle);

            var gclkCount = receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan;


            // Valid bus count times scan type. The product is zero when flash info is missing or
            // no bus is valid, and it is then replaced by 0x7FF, written as 0xFF, 0x07.
            var convert_value0 = (int)(GetBusNumber(receiverCard) * GetScanCount(receiverCard));
            if (convert_value0 == 0)
            {
                convert_value0 = 0x7ff;
            }
            data[56] = (byte)convert_value0;
            data[57] = (byte)(convert_value0 >> 8);

            data[64] = (byte)blankBlock;
            data[65] = (byte)(blankBlock >> 8);

            data[66] = (byte)gclkCount;
            data[67] = (byte)(gclkCount >> 8);

            data[78] = (byte)blankBlock;
            data[79] = (byte)(blankBlock >> 8);

            data[80] = (byte)gclkCount;
            data[81] = (byte)(gclkCount >> 8);
        }

        /// <summary>
        /// 获取模组有效的总线数
        /// </summary>
        /// <returns></returns>
        public static int GetBusNumber(ReceiverCard receiverCard)
        {
            // Returns 0 for a null card, missing flash info or an empty message list; otherwise it
            // counts the entries whose BusIndex is not 0xFF.
            if (receiverCard == null || receiverCard.ConstData.ModuleFlashInfo == null || receiverCard.ConstData.ModuleFlashInfo.FlashMessages == null || receiverCard.ConstData.ModuleFlashInfo.FlashMessages.Length == 0)
            {
                return 0;
            }
            int total = 0;
            foreach (FlashMessageInfo info in receiverCard.ConstData.ModuleFlashInfo.FlashMessages)
            {
                if (info.BusIndex != 0xFF)
                {
                    total++;
                }
            }
            return total;
        }

        /// <summary>
        /// 获取扫描模式
        /// </summary>
        /// <returns></returns>
        public static int GetScanCount(ReceiverCard receiverCard)
        {
            // Defaults to 1 when there are no module infos. Otherwise it uses the first module's
            // ScanType, cast through byte so only its low 8 bits count; no other module is
            // consulted.
            int scanCount = 1;
            if (receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos != null && receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos.Length > 0)
            {
                scanCount = (byte)receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            }
            return scanCount;
        }
    }
}
