/*
 * Static helpers that turn a receiver card's register tables and capability values into the data
 * the chip needs. Two rewrite methods build new register tables from the normal
 * ChipRegisterGroups: one is a 20-entry table extended with uniform groups, the other a three-row
 * bad-point table whose first row takes its gains from the normal table. GetBadPoint reads the
 * bad-point table from the shared receiver card, building and storing it there on first use, and
 * turns each row into eight little-endian bytes. IReplacecbbData patches a caller's buffer in
 * place with fixed bytes and 16-bit values computed from the card.
 */
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Chip_HX8066_Pro;
using Nova.DMLayer.Object.CapabilityParam;
using Common.Log;
using ChipCommon.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Chip_HX8066_Pro.Utils
{
    internal class PackageBuilder
    {
        /// <summary>
        /// Fallback gain (0x13) for all three channels when the normal table is too short; like the
        /// masked gains, it fits in 6 bits.
        /// </summary>
        private const byte DefaultBadPointGain = 19;

        /// <summary>
        /// 克隆普通寄存器表前 16 组，并在 index 16-19 追加四通道同值的寄存器组。
        /// </summary>
        public static RegValueGroup[] ApplyLatPowerRegisterRewrite(RegValueGroup[] normalGroups)
        {
            // Fewer than 16 groups cannot fill output[0..15], so the call is logged and null is
            // returned. Groups past index 15 are not copied.
            if (normalGroups == null || normalGroups.Length < 16)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "PackageBuilder.ApplyLatPowerRegisterRewrite",
                    Content = string.Format("ApplyLatPowerRegisterRewrite: normalGroups length={0}，需要至少 16 组",
                        normalGroups?.Length ?? 0),
                    ErrLevel = ErrLevel.Debug
                });
                return null;
            }

            // 克隆前 16 项作为 output[0..15]
            RegValueGroup[] output = new RegValueGroup[20];
            for (int i = 0; i < 16; i++)
            {
                output[i] = normalGroups[i].Clone();
            }

            // index 16-19：四通道同值
            output[16] = MakeUniformReg(62192u);
            output[17] = MakeUniformReg(62216u);
            output[18] = MakeUniformReg(62208u);
            output[19] = MakeUniformReg(61952u);
            return output;
        }

        /// <summary>
        /// 构建坏点寄存器表（3 行）：首行增益取普通表第 2-4 组 VRed 的低 6 位，
        /// 普通表不足 5 组时使用默认增益 0x13。
        /// </summary>
        public static RegValueGroup[] ApplyBadPointRegisterRewrite(RegValueGroup[] normalGroups)
        {
            // Only a null or empty table is rejected here; a short but non-empty one falls through
            // to the default gains below.
            if (normalGroups == null || normalGroups.Length == 0)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "PackageBuilder.ApplyBadPointRegisterRewrite",
                    Content = string.Format("ApplyBadPointRegisterRewrite: normalGroups length={0}",
                        normalGroups?.Length ?? 0),
                    ErrLevel = ErrLevel.Debug
                });
                return null;
            }

            byte gainR = DefaultBadPointGain;
            byte gainG = DefaultBadPointGain;
            byte gainB = DefaultBadPointGain;

            // The gains read indexes 2, 3 and 4, so five groups are needed. Each keeps the low 6
            // bits of VRed: for example, 0x95 (149) & 0x3F gives 0x15 (21).
            if (normalGroups.Length > 4)
            {
                gainR = (byte)(normalGroups[2].VRed & 0x3F);
                gainG = (byte)(normalGroups[3].VRed & 0x3F);
                gainB = (byte)(normalGroups[4].VRed & 0x3F);
            }
            else
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "PackageBuilder.ApplyBadPointRegisterRewrite",
                    Content = "ChipRegisterGroups 不足 5 组，使用默认增益 0x13",
                    ErrLevel = ErrLevel.Warn
                });
            }

            // Bit 9 (512) is OR'd over the 6-bit gain, so gain 21 gives 533 (0x215) and the
            // default 19 gives 531 (0x213).
            RegValueGroup enabledRow = new RegValueGroup
            {
                Red = 512u | gainR,
                Green = 512u | gainG,
                Blue = 512u | gainB,
                VRed = 0u
            };

            // The second and third rows are fixed constants that do not depend on the input.
            RegValueGroup disabledRow1 = new RegValueGroup
            {
                Red = 3076u,
                Green = 3076u,
                Blue = 3076u,
                VRed = 0u
            };
            RegValueGroup disabledRow2 = new RegValueGroup
            {
                Red = 3074u,
                Green = 3074u,
                Blue = 3074u,
                VRed = 0u
            };

            return new RegValueGroup[]
            {
                enabledRow, disabledRow1, disabledRow2
            };
        }

        /// <summary>
        /// 获取坏点寄存器表各行的字节数组（低字节在前）；表为空时由普通寄存器表生成。
        /// </summary>
        public static List<byte[]> GetBadPoint()
        {
            List<byte[]> list = new List<byte[]>();
            // The card comes from the process-wide CommonConstValue instance. A missing card or
            // ConstData gives an empty list, not null.
            ReceiverCard inst = CommonConstValue.Instance.ReceiverCardInstance;
            if (inst?.ConstData == null)
            {
                return list;
            }

            RegValueGroup[] regs = inst.ConstData.ChipRegisterBadPoint;
            // If the stored table is absent or empty, it is rebuilt from ChipRegisterGroups and
            // written back onto the card so later calls reuse it. If the rewrite returns null,
            // null is stored and the next call tries again.
            if (regs == null || regs.Length == 0)
            {
                regs = ApplyBadPointRegisterRewrite(inst.ConstData.ChipRegisterGroups);
                inst.ConstData.ChipRegisterBadPoint = regs;
            }

            if (regs == null || regs.Length == 0)
            {
                return list;
            }

            for (int i = 0; i < regs.Length; i++)
            {
                uint r = (regs[i].Red);
                uint g = (regs[i].Green);
                uint b = (regs[i].Blue);
                uint v = (regs[i].VRed);
                // Each channel contributes its low 16 bits, low byte first, and higher bits are
                // dropped. Red 531 (0x0213) becomes 0x13, 0x02, and a 3076 (0x0C04) row becomes
                // 0x04, 0x0C.
                list.Add(new byte[]
                {
                    (byte)r,         (byte)(r >> 8),
                    (byte)g,         (byte)(g >> 8),
                    (byte)b,         (byte)(b >> 8),
                    (byte)v,         (byte)(v >> 8)
                });
            }

            return list;
        }

        private static RegValueGroup MakeUniformReg(uint value)
        {
            return new RegValueGroup
            {
                Red = value,
                Green = value,
                Blue = value,
                VRed = value
            };
        }

        /// <summary>
        /// Patches data in place. Every guard returns without touching the buffer, so the caller
        /// cannot tell whether the patch was applied. The buffer must hold at least 1016 bytes,
        /// though the highest index written is 230.
        /// </summary>
        public static void IReplacecbbData(byte[] data, ReceiverCard receiverCard)
        {
            if (data == null || data.Length < 1016)
            {
                return;
            }

            if (receiverCard?.ConstData?.CapabilityParam == null)
            {
                return;
            }

            var moduleInfos = receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos;
            if (moduleInfos == null || !moduleInfos.Any())
            {
                return;
            }

            // Only the first module's RgbCode is used, and only its first four entries are read.
            byte[] rgbInfo = moduleInfos[0].RgbCode;
            if (rgbInfo == null)
            {
                return;
            }
            // Packs four entries into one byte, two bits each, with entry 0 lowest: {0,1,2,3}
            // gives 0 | 4 | 32 | 192 = 228 (0xE4). The result is stored at data[174] last.
            byte bit2Value = (byte)(
                rgbInfo[0] |
                ((rgbInfo[1] << 2)) |
                ((rgbInfo[2] << 4)) |
                ((rgbInfo[3] << 6)));

            CapabilityParam cp = receiverCard.ConstData.CapabilityParam;

            data[8] = 0xe0; data[9] = (byte)0;
            data[10] = 0xe0; data[11] = (byte)0;
            data[12] = 0xe0; data[13] = (byte)0;

            data[123] = 0x10;

            data[134] = 0x01;
            data[140] = 0x07;

            data[164] = 0;
            data[165] = 0;
            data[169] = 0x01;
            data[170] = 0x55;
            data[173] = 0x01;

            data[230] = 0x26;

            // Each 16-bit value below is stored low byte first at several offsets. The ushort cast
            // keeps only the low 16 bits of the shift count.
            ushort shiftCount = (ushort)ChipCommon.Helper.ChipCaculatorHelper.GetShiftUnitCount(receiverCard);
            data[62] = (byte)(shiftCount);
            data[63] = (byte)(shiftCount >> 8);
            data[76] = (byte)(shiftCount);
            data[77] = (byte)(shiftCount >> 8);

            // A zero here can come from a non-positive unit cycle or from an exception caught
            // inside GetBlankUnitNumPerScan.
            ushort blankUnit = GetBlankUnitNumPerScan(receiverCard);
            data[64] = (byte)(blankUnit);
            data[65] = (byte)(blankUnit >> 8);
            data[78] = (byte)(blankUnit);
            data[79] = (byte)(blankUnit >> 8);
            data[93] = (byte)(blankUnit);
            data[94] = (byte)(blankUnit >> 8);
            data[105] = (byte)(blankUnit);
            data[106] = (byte)(blankUnit >> 8);

            ushort shiftTotal = (ushort)cp.TotalGclkUintCountPerScan;
            data[91] = (byte)(shiftTotal);
            data[92] = (byte)(shiftTotal >> 8);
            data[111] = (byte)(shiftTotal);
            data[112] = (byte)(shiftTotal >> 8);
            ushort refPerVs = GetScatterRefNumForCbb(receiverCard);
            data[141] = (byte)(refPerVs);
            data[142] = (byte)(refPerVs >> 8);
            data[174] = bit2Value;
        }

        /// <summary>
        /// 优先使用寄存器 ScatterGroupCount 中已存的有效值，否则退回 CapabilityParam.RefNumPerVs。
        /// </summary>
        private static ushort GetScatterRefNumForCbb(ReceiverCard receiverCard)
        {
            try
            {
                // Passing 0 as refNumMax sets the accepted range to 3..255, so a stored 0 or 2
                // falls back to RefNumPerVs. An exception during the read is logged at Debug level
                // and also falls back.
                int scatterRefNum = Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.ScatterGroupCount);
                if (RegisterMapper.IsValidScatterRefNum(scatterRefNum, 0))
                {
                    return (ushort)scatterRefNum;
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "PackageBuilder.GetScatterRefNumForCbb",
                    Content = ex.ToString(),
                    ErrLevel = ErrLevel.Debug
                });
            }

            // A null anywhere along the chain gives 0.
            return (ushort)(receiverCard?.ConstData?.CapabilityParam?.RefNumPerVs ?? 0);
        }

        /// <summary>
        /// 按 DecodeParamCBB.BlankTime / DclkUnitCycle 向上取整得到每扫描的空白单元数。
        /// </summary>
        private static ushort GetBlankUnitNumPerScan(ReceiverCard receiverCard)
        {
            try
            {
                // A zero or negative cycle returns 0 instead of dividing by it.
                float unitMs = (float)receiverCard.ConstData.CapabilityParam.DclkUnitCycle;
                if (unitMs <= 0f)
                {
                    return 0;
                }
                // Rounds up: BlankTime 1.0 over a cycle of 0.3 is 3.33, which gives 4. An
                // exception while reading the card is logged and gives 0.
                return (ushort)System.Math.Ceiling(receiverCard.ConstData.DecodeParamCBB.BlankTime / unitMs);
            }
            catch (System.Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "PackageBuilder.GetBlankUnitNumPerScan",
                    Content = ex.ToString(),
                    ErrLevel = ErrLevel.Debug
                });
                return 0;
            }
        }
    }
}
