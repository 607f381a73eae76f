/*
 * Writes chip-specific settings for a receiver card in two ways: as fixed-offset bytes patched
 * into caller-supplied parameter buffers, or as tables and register-group arrays stored on the
 * card's ConstData for display, power-on and bad-point use. The buffer patchers return without
 * writing when the array is null or shorter than their length floor. Some values come from
 * ConstData, and some from register fields read through RegisterAddressHelper with RegisterMapper
 * entries. Bad-point register groups are built on demand and cached on ConstData. GetBadPoint
 * serves them as one byte array per group.
 */
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using GalaSoft.MvvmLight.Ioc;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Chip_SM16380SK_Pro.Utils
{
    internal static class PackageBuilder
    {
        /// <summary>
        /// Length floor for ReplaceCbbData; its highest offset, 0xDB, lies well inside it.
        /// </summary>
        public const int ParamDataLength = 1024;
        /// <summary>
        /// Length floor for Replace02Data, whose highest write is index 493.
        /// </summary>
        public const int Param02AddrDataLength = 512;

        /// <summary>
        /// Byte 425 becomes 0x55 when the card's EnableRemoveBadPoint field reads above zero and
        /// 0x54 otherwise; bytes 402 and 493 are fixed. BuildBadPointRegisterGroups forces that
        /// same field to 1.
        /// </summary>
        public static void Replace02Data(byte[] data, ReceiverCard receiverCard)
        {
            if ((data == null) || (data.Length < Param02AddrDataLength))
            {
                return;
            }
            //剔除死灯
            data[425] = (RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.EnableRemoveBadPoint) > 0) ? (byte)0x55 : (byte)0x54;
            data[402] = 0x08;
            data[493] = 0x01;
        }

        /// <summary>
        /// The five six-byte patterns land at 0x08, 0x10, 0x20, 0x28 and 0x30, so the two bytes
        /// after each pattern keep their incoming values. Only the buffer is checked; a null
        /// receiverCard or ConstData throws NullReferenceException.
        /// </summary>
        public static void ReplaceCbbData(byte[] data, ReceiverCard receiverCard)
        {
            if ((data == null) || (data.Length < ParamDataLength))
            {
                return;
            }
            byte[] ledShortTimeCheckG = new byte[] {
              0xAA, 0x00, 0xAA, 0x00, 0xAA, 0x00, 
            };
            // LED短路检测G通道补偿参数
            Array.Copy(ledShortTimeCheckG, 0, data, 0x8, ledShortTimeCheckG.Length);
            byte[] ledShortTimeCheckB = new byte[] {
              0xAA, 0x01, 0xAA, 0x01, 0xAA, 0x01, 
            };
            // LED短路检测B通道补偿参数
            Array.Copy(ledShortTimeCheckB, 0, data, 0x10, ledShortTimeCheckB.Length);
            byte[] ledOpenTimeCheck = new byte[] {
              0x00, 0xF0, 0x00, 0xF0, 0x00, 0xF0, 
            };
            // LED开路检测参数 无用
            Array.Copy(ledOpenTimeCheck, 0, data, 0x20, ledOpenTimeCheck.Length);

            byte[] memResetG = new byte[] {
              0x55, 0x00, 0x55, 0x00, 0x55, 0x00, 
            };
            // 存储器复位参数 GRB、场频周期
            Array.Copy(memResetG, 0, data, 0x28, memResetG.Length);
            byte[] memResetB = new byte[] {
              0x55, 0x01, 0x55, 0x01, 0x55, 0x01, 
            };
            // 存储器复位参数 GRB、场频周期
            Array.Copy(memResetB, 0, data, 0x30, memResetB.Length);

            // SCAN_NUM_H、SCAN_NUM_L
            data[0x3E] = (byte)((receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 0) & 0xFF);
            data[0x3F] = (byte)((receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 8) & 0xFF);
            // ShiftUnitCount is written a second time, low byte first. For example, 960 (0x03C0)
            // yields 0xC0 and 0x03 in both pairs, and bits above 15 are dropped.
            data[0x4C] = (byte)((receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 0) & 0xFF);
            data[0x4D] = (byte)((receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 8) & 0xFF);
            // TotalGclkUintCountPerScan is split the same way here and repeated at 0x6F/0x70.
            data[0x5B] = (byte)((receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan >> 0) & 0xFF);
            data[0x5C] = (byte)((receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan >> 8) & 0xFF);

            // Division binds tighter than the shift, so the high byte comes from the quotient.
            // BlankTime 1000 with DclkUnitCycle 4 gives 250, stored as 0xFA then 0x00. The bitwise
            // mask makes this integer division, so a DclkUnitCycle of 0 throws
            // DivideByZeroException.
            data[0x5D] = (byte)((receiverCard.ConstData.DecodeParamCBB.BlankTime / receiverCard.ConstData.CapabilityParam.DclkUnitCycle) & 0xFF);
            data[0x5E] = (byte)((receiverCard.ConstData.DecodeParamCBB.BlankTime / receiverCard.ConstData.CapabilityParam.DclkUnitCycle >> 8) & 0xFF);
            // The same blank-time quotient is repeated here and in SetBadPointParams at 0x40/0x41.
            data[0x69] = (byte)((receiverCard.ConstData.DecodeParamCBB.BlankTime / receiverCard.ConstData.CapabilityParam.DclkUnitCycle) & 0xFF);
            data[0x6A] = (byte)((receiverCard.ConstData.DecodeParamCBB.BlankTime / receiverCard.ConstData.CapabilityParam.DclkUnitCycle >> 8) & 0xFF);

            data[0x6F] = (byte)((receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan >> 0) & 0xFF);
            data[0x70] = (byte)((receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan >> 8) & 0xFF);
            data[0x7B] = 0x20;// firmware maybe calc incorrect
            data[0x8C] = 0x07;// firmware maybe calc incorrect
            data[0x9F] = (byte)receiverCard.ConstData.CapabilityParam.DclkUnitCycle;
            data[0xA0] = (byte)receiverCard.ConstData.CapabilityParam.DclkHigh;
            data[0xA1] = 0x00;

            data[0xA4] = 0x00;
            data[0xA5] = 0x00;
            data[0xA6] = 0x00;
            data[0xA7] = 0x00;
            data[0xA8] = 0x00;
            data[0xA9] = 0x00;
            // 刷新率补偿时间
            byte freshTime;
            // RefreshNum is declared over bits 7 to 6, so the read gives 0 to 3. 0 maps to 0x40, 2
            // maps to 0x20, and 1, 3 or any other value maps to 0x80.
            switch (RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.RefreshNum))
            {
                case 0:
                    freshTime = 0x40;
                    break;
                case 2:
                    freshTime = 0x20;
                    break;
                default:// 1,3
                    freshTime = 0x80;
                    break;
            }
            data[0xB5] = freshTime;
            data[0xB7] = 0x08;

            // 坏点检测时间段
            data[0xDA] = 0x0A;
            // PWM周期
            data[0xDB] = 0x04;
        }

        /// <summary>
        /// Each call replaces LatRamDisplay with a new 20-entry array; a null card or ConstData
        /// leaves it unchanged. The values match SetLatRamPowerOn, but the arrays are separate, so
        /// editing one table does not change the other.
        /// </summary>
        public static void SetLatRamDisplay(ReceiverCard receiverCard)
        {
            if ((receiverCard == null) || (receiverCard.ConstData == null))
            {
                return;
            }
            receiverCard.ConstData.LatRamDisplay = new byte[]
            {
                8,
                10,
                12,
                18,
                20,
                22,
                22,
                22,
                22,
                22,
                22,
                22,
                22,
                22,
                22,
                22,
                22,
                22,
                22,
                22,
            };
        }

        /// <summary>
        /// Writes the pair 0xA3, 0xF0 at 0x20, 0x22 and 0x24. The highest index written, 0x25 (37),
        /// is why the length floor is 38.
        /// </summary>
        public static void SetPowerOnParams(byte[] data)
        {
            if ((data == null) || (data.Length < 38))
            {
                return;
            }
            // SCAN_NUM_H、SCAN_NUM_L
            data[0x20] = 0xA3;
            data[0x21] = 0xF0;
            // B 解决24行显示错行
            data[0x22] = 0xA3;
            data[0x23] = 0xF0;
            // R 解决24行显示错行
            data[0x24] = 0xA3;
            data[0x25] = 0xF0;
        }

        /// <summary>
        /// Holds the same 20 values as the display table. The explicit size is checked by the
        /// compiler against the initializer count.
        /// </summary>
        public static void SetLatRamPowerOn(ReceiverCard receiverCard)
        {
            if ((receiverCard == null) || (receiverCard.ConstData == null))
            {
                return;
            }
            receiverCard.ConstData.LatRamPowerOn = new byte[20]
            {
                8,
                10,
                12,
                18,
                20,
                22,
                22,
                22,
                22,
                22,
                22,
                22,
                22,
                22,
                22,
                22,
                22,
                22,
                22,
                22,
            };
        }

        /// <summary>
        /// Builds ChipRegisterLatPower and needs at least 25 groups, because index 24 is read. The
        /// result starts with group 0, modified groups 20 and 24, and an unmodified group 20,
        /// followed by every other group in index order, so it is one entry longer than the input.
        /// With 30 groups it holds 31: 0, 20*, 24*, 20, 1–19, 21–23, 25–29.
        /// </summary>
        public static void SetPowerOnRegisters(ReceiverCard receiverCard)
        {
            if ((receiverCard == null) || (receiverCard.ConstData == null) || (receiverCard.ConstData.ChipRegisterGroups == null) || (receiverCard.ConstData.ChipRegisterGroups.Length <= 24))
            {
                return;
            }

            var cfg = WriteRegisterHelper.CopyRegValueGroup(receiverCard.ConstData.ChipRegisterGroups);
            var src0 = cfg[0].Clone();
            var src20 = cfg[20].Clone();
            var src24 = cfg[24].Clone();

            // The third argument indexes the passed array, so 0 targets src20; 0x163F goes into
            // bits 15 to 0.
            WriteRegisterHelper.SetSync(new[] { src20 }, RGBType.Common, 0, 15, 0, 0x163F);  // 0x20.15[0], 0x20.[14:12], 0x20.11, 0x20.10, 0x20[9:0]
            WriteRegisterHelper.SetSync(new[] { src24 }, RGBType.Common, 0, 7, 7, 1u);       // 0x24.7[7]

            // Taken from ChipRegisterGroups instead of cfg, so the card's stored group 20 follows
            // the modified one.
            var original20 = receiverCard.ConstData.ChipRegisterGroups[20].Clone();

            var apply = new List<RegValueGroup>();
            apply.Add(src0);
            apply.Add(src20);
            apply.Add(src24);
            apply.Add(original20);

            // Keeps groups 0, 20 and 24 from being appended a second time.
            var handled = new HashSet<int>() { 0, 20, 24 };
            for (int i = 0; i < cfg.Length; i++)
            {
                if (!handled.Contains(i))
                {
                    apply.Add(cfg[i]);
                }
            }

            receiverCard.ConstData.ChipRegisterLatPower = apply.ToArray();
        }

        /// <summary>
        /// Needs 66 bytes because index 0x41 (65) is written; ConstData is used without a check.
        /// </summary>
        public static void SetBadPointParams(byte[] data, ReceiverCard receiverCard)
        {
            if (receiverCard == null || data == null || data.Length < 66)
                return;

            data[0x40] = (byte)((receiverCard.ConstData.DecodeParamCBB.BlankTime / receiverCard.ConstData.CapabilityParam.DclkUnitCycle) & 0xFF);
            data[0x41] = (byte)((receiverCard.ConstData.DecodeParamCBB.BlankTime / receiverCard.ConstData.CapabilityParam.DclkUnitCycle >> 8) & 0xFF);
        }
        public static void SetLatRamBadPoint(ReceiverCard receiverCard)
        {
            if ((receiverCard == null) || (receiverCard.ConstData == null))
            {
                return;
            }
            receiverCard.ConstData.LatRamBadPoint = new byte[]
            {
                10,
                10,
                10,
                10,
                10,
            };
        }

        /// <summary>
        /// Always rebuilds and overwrites the cached groups, unlike GetBadPoint, which reuses a
        /// non-empty cache. A null card throws here.
        /// </summary>
        public static void SetBadPointRegisters(ReceiverCard receiverCard)
        {
            receiverCard.ConstData.ChipRegisterBadPoint = BuildBadPointRegisterGroups(receiverCard);
        }

        /// <summary>
        /// Uses the shared card from CommonConstValue.Instance. When no non-empty groups are
        /// cached, it builds them and caches them if the card has ConstData. Without a usable card
        /// the build is empty, so the method returns an empty list. Null entries are skipped.
        /// </summary>
        public static List<byte[]> GetBadPoint()
        {
            var receiverCard = CommonConstValue.Instance.ReceiverCardInstance;
            RegValueGroup[] regs = null;
            if (receiverCard != null && receiverCard.ConstData != null)
            {
                regs = receiverCard.ConstData.ChipRegisterBadPoint;
            }
            if (regs == null || regs.Length == 0)
            {
                regs = BuildBadPointRegisterGroups(receiverCard);
                if (receiverCard != null && receiverCard.ConstData != null)
                {
                    receiverCard.ConstData.ChipRegisterBadPoint = regs;
                }
            }

            var result = new List<byte[]>(regs.Length);
            foreach (var regValue in regs)
            {
                if (regValue == null)
                {
                    continue;
                }
                result.Add(ChipCommon.Helper.ChipRegisterHelper.GetOneChipRegisterBytes(regValue));
            }
            return result;
        }

        /// <summary>
        /// Returns an empty array when the card has too few groups to index
        /// EnableRemoveBadPoint.Address. Otherwise it returns six groups in a fixed order. Groups 0
        /// and 1 get low byte 0xAA with high byte 0 and 1. Group 2 gets the B-channel
        /// current-detect level with high byte 22. Group 3 sets the bad-point bit to 1. Groups 4
        /// and 5 repeat the first pair with 0x55.
        /// </summary>
        private static RegValueGroup[] BuildBadPointRegisterGroups(ReceiverCard receiverCard)
        {
            if (receiverCard == null || receiverCard.ConstData == null || receiverCard.ConstData.ChipRegisterGroups == null ||
                receiverCard.ConstData.ChipRegisterGroups.Length <= RegisterMapper.EnableRemoveBadPoint.Address)
            {
                return new RegValueGroup[0];
            }
            var res = new RegValueGroup[6];
            for (int i = 0; i < res.Length; i++)
            {
                res[i] = new RegValueGroup();
            }

            WriteRegisterHelper.SetSync(res, RGBType.Common, 0, 7, 0, 0xAA);
            WriteRegisterHelper.SetSync(res, RGBType.Common, 0, 15, 8, 0);
            WriteRegisterHelper.SetSync(res, RGBType.Common, 1, 7, 0, 0xAA);
            WriteRegisterHelper.SetSync(res, RGBType.Common, 1, 15, 8, 1);

            // 检测电流等级
            var curValue = (byte)RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.CurrentDetectLevel, RGBType.B);
            WriteRegisterHelper.SetSync(res, RGBType.Common, 2, 7, 0, curValue);

            WriteRegisterHelper.SetSync(res, RGBType.Common, 2, 15, 8, 22);

            // Overwrites the blank group made by the loop, so the card's other bits in that
            // register are kept.
            res[3] = receiverCard.ConstData.ChipRegisterGroups[(int)RegisterMapper.EnableRemoveBadPoint.Address].Clone();
            WriteRegisterHelper.SetSync(res, RGBType.Common, 3, (byte)RegisterMapper.EnableRemoveBadPoint.StartBit, (byte)RegisterMapper.EnableRemoveBadPoint.EndBit, 1u);

            WriteRegisterHelper.SetSync(res, RGBType.Common, 4, 7, 0, 0x55);
            WriteRegisterHelper.SetSync(res, RGBType.Common, 4, 15, 8, 0);
            WriteRegisterHelper.SetSync(res, RGBType.Common, 5, 7, 0, 0x55);
            WriteRegisterHelper.SetSync(res, RGBType.Common, 5, 15, 8, 1);
            return res;
        }
    }
}
