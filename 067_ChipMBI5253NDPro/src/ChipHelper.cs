/*
 * Fills chip-specific configuration for a receiver card, both into a raw byte buffer and into its
 * register tables. IReplacecbbData derives timing counts from the card's capability and decode
 * parameters and writes them into fixed offsets of a buffer of at least 1016 bytes.
 * SetPowerOnRegister copies the 16-bit colour values of register groups 1, 0, 2, 3, 4 and 5 into
 * consecutive slots of the latch power table. SetBadPointRegiser turns the three entries built by
 * GetBadPoint into the bad point table. GetBadPoint reads the shared CommonConstValue instance,
 * not the card passed to SetBadPointRegiser.
 */
using System;
using System.Collections.Generic;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ScanBoard;
using Chip_MBI5253_ND_Pro.SupportFrequency2_1;
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using Nova.SelnoTor.Plugins.ChipCommon;

namespace Chip_MBI5253_ND_Pro
{
    /// <summary>
    /// Stateless helpers that write into the buffers and tables they are given. The methods can be
    /// called in any order, but SetBadPointRegiser depends on
    /// CommonConstValue.Instance.ReceiverCardInstance being set up.
    /// </summary>
    internal static class ChipHelper
    {
        /// <summary>
        /// Edits data in place and returns without changes when data is null or shorter than 1016
        /// bytes. receiverCard and its ConstData are not null-checked. Each 16-bit value is stored
        /// low byte first at offset n and high byte at n+1. Bits above 16 are dropped by the byte
        /// casts.
        /// </summary>
        public static void IReplacecbbData(byte[] data, ReceiverCard receiverCard)
        {
            if (data == null || data.Length < 1016)
            {
                return;
            }

            uint gradualTransitionOptimizationH =
                receiverCard.ConstData.CapabilityParam.GradualTransitionOptimizationH;
            uint gradualTransitionOptimizationL =
                receiverCard.ConstData.CapabilityParam.GradualTransitionOptimizationL;
            uint totalGclkUintCountPerScan =
                receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan;
            uint gclkCountPerScan = receiverCard.ConstData.CapabilityParam.GclkCountPerScan;
            uint gclkUnitCycle = receiverCard.ConstData.CapabilityParam.GclkUnitCycle;
            uint lowAshCompensationOne =
                receiverCard.ConstData.CapabilityParam.LowAshCompensationOne;

            // Clamps to zero so the uint subtraction cannot wrap. For example, a total of 520 and
            // 512 per scan gives 8, while a total of 500 gives 0.
            uint tgclkExtendSequece = totalGclkUintCountPerScan < gclkCountPerScan
                                          ? 0
                                          : totalGclkUintCountPerScan - gclkCountPerScan;

            Chip_MBI5253_ND_Caculator chip_MBI5253_ND_Caculator = new Chip_MBI5253_ND_Caculator();
            #region 配置LED_Bright等于retable的值
            data[56] = 7;
            data[62] = (byte)receiverCard.ConstData.CapabilityParam.ShiftUnitCount;
            data[63] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 8);
            // Blank time in GCLK units, rounded up. For example, BlankTime 100 with GclkUnitCycle
            // 8 gives 12.5, which becomes 13. The result is written to three byte pairs: 64/65,
            // 93/94 and 105/106.
            int blankingTime = (int)Math.Ceiling((double)receiverCard.ConstData.DecodeParamCBB.BlankTime /
                          receiverCard.ConstData.CapabilityParam.GclkUnitCycle);
            data[64] = (byte)blankingTime;
            data[65] = (byte)(blankingTime >> 8);
            #endregion

           #region 配置显示的位置
            ////配置起始值
            data[76] = (byte)receiverCard.ConstData.CapabilityParam.ShiftUnitCount;
            data[77] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 8);
            //配置时钟及一个场时间
            data[91] = (byte)(chip_MBI5253_ND_Caculator.GetGclkNumPerScan(receiverCard));
            data[92] = (byte)(chip_MBI5253_ND_Caculator.GetGclkNumPerScan(receiverCard) >> 8);
            data[93] = (byte)blankingTime;              //Ton_D时钟数量
            data[94] = (byte)(blankingTime >> 8);
            // Ton_G is H + L + extend × GclkUnitCycle. For example, H 4, L 2, extend 8 and cycle 8
            // give 70, stored as 0x46, 0x00. Pair 113/114 holds only H + L, and pair 119/120 holds
            // only H.
            data[95] = (byte)(gradualTransitionOptimizationH + gradualTransitionOptimizationL + tgclkExtendSequece * gclkUnitCycle);        //Ton_G时钟数量
            data[96] = (byte)((gradualTransitionOptimizationH + gradualTransitionOptimizationL + tgclkExtendSequece * gclkUnitCycle) >> 8);
            data[97] = (byte)lowAshCompensationOne;   //点刷速度  
            data[98] = (byte)(lowAshCompensationOne >> 8);   //点刷速度  

            data[105] = (byte)blankingTime;
            data[106] = (byte)(blankingTime >> 8);
            data[111] = (byte)(chip_MBI5253_ND_Caculator.GetGclkNumPerScan(receiverCard));
            data[112] = (byte)((chip_MBI5253_ND_Caculator.GetGclkNumPerScan(receiverCard)) >> 8);
            data[113] = (byte)(gradualTransitionOptimizationH + gradualTransitionOptimizationL);
            data[114] = (byte)((gradualTransitionOptimizationH + gradualTransitionOptimizationL) >> 8);

            data[117] = (byte)(chip_MBI5253_ND_Caculator.GetGclkNumPerScan(receiverCard));
            data[118] = (byte)((chip_MBI5253_ND_Caculator.GetGclkNumPerScan(receiverCard)) >> 8);
            data[119] = (byte)gradualTransitionOptimizationH;
            data[120] = (byte)(gradualTransitionOptimizationH >> 8);
            #endregion
            //配置gclk 
            data[123] = 6;

            //配置dataEn有效空闲时间
            data[134] = 0x1;

            //配置gclk数
            data[140] = 7;

            //配置dclk参数
            int dclk = (int)(receiverCard.ConstData.CapabilityParam.DclkUnitCycle - receiverCard.ConstData.CapabilityParam.DclkPhase);
            // dclk is DclkUnitCycle minus DclkPhase, for example 10 − 3 = 7, stored as 0x07, 0x00.
            data[138] = (byte)(dclk);
            data[139] = (byte)(dclk >> 8);

            // These three are single bytes with no high byte, so values above 255 keep only their
            // low 8 bits.
            data[159] = (byte)(receiverCard.ConstData.CapabilityParam.GclkUnitCycle);
            data[160] = (byte)(receiverCard.ConstData.CapabilityParam.GclkHigh);
            data[161] = (byte)(receiverCard.ConstData.CapabilityParam.GclkPhase);

            // Clears the six bytes 164–169 regardless of their previous content.
            data[164] = 0;
            data[165] = 0;
            data[166] = 0;
            data[167] = 0;
            data[168] = 0;
            data[169] = 0;
        }

        /// <summary>
        /// 设置坏点表相关的寄存器
        /// </summary>
        /// <param name="receiverCard"></param>
        public static void SetBadPointRegiser(ReceiverCard receiverCard)
        {
            // Returns without writing when the card is null or its bad point table is null or
            // empty. A card with null ConstData still throws here.
            if (receiverCard == null || receiverCard.ConstData.ChipRegisterBadPoint == null ||  receiverCard.ConstData.ChipRegisterBadPoint.Length ==0)
            {
                return;
            }
            // The entries come from the shared CommonConstValue receiver card, so they reflect
            // that instance's register groups even when it differs from receiverCard.
            List<byte[]> pointList = GetBadPoint();

            // Converts the three 8-byte entries (from groups 0, 2 and 3) into the value groups of
            // the card's bad point table.
            WriteRegisterHelper.ConvertByteArraysToRegValueGroups(receiverCard.ConstData.ChipRegisterBadPoint, pointList);
        }

        /// <summary>
        /// 设置上电顺序寄存器
        /// </summary>
        /// <param name="receiverCard"></param>
        public static void SetPowerOnRegister(ReceiverCard receiverCard)
        {
            // Returns without writing when the card is null or its latch power table is null or
            // empty. ChipRegisterGroups must hold at least six entries, or the indexing below
            // throws.
            if (receiverCard == null || receiverCard.ConstData.ChipRegisterLatPower == null || receiverCard.ConstData.ChipRegisterLatPower.Length == 0)
            {
                return;
            }
            // Each slot takes the low 16 bits (GetBitsValue(15, 0)) of the red, green and blue
            // values of one register group. The slot order is 0 and 1 from group 1, 2 from group
            // 0, then 3 to 6 from groups 2 to 5.
            WriteRegisterHelper.SetSync(receiverCard.ConstData.ChipRegisterLatPower, RGBType.Red, 0, 15, 0, receiverCard.ConstData.ChipRegisterGroups[1].Red.GetBitsValue(15, 0));
            WriteRegisterHelper.SetSync(receiverCard.ConstData.ChipRegisterLatPower, RGBType.Green, 0, 15, 0, receiverCard.ConstData.ChipRegisterGroups[1].Green.GetBitsValue(15, 0));
            WriteRegisterHelper.SetSync(receiverCard.ConstData.ChipRegisterLatPower, RGBType.Blue, 0, 15, 0, receiverCard.ConstData.ChipRegisterGroups[1].Blue.GetBitsValue(15, 0));
            // Slot 0 gets a LatchCombine flag of 1 and slot 1 gets 0. No other slot writes
            // LatchCombine.
            WriteRegisterHelper.SetSync(receiverCard.ConstData.ChipRegisterLatPower, RGBType.LatchCombine, 0, 0, 0, (uint)(1));
            WriteRegisterHelper.SetSync(receiverCard.ConstData.ChipRegisterLatPower, RGBType.Red, 1, 15, 0, receiverCard.ConstData.ChipRegisterGroups[1].Red.GetBitsValue(15, 0));
            WriteRegisterHelper.SetSync(receiverCard.ConstData.ChipRegisterLatPower, RGBType.Green, 1, 15, 0, receiverCard.ConstData.ChipRegisterGroups[1].Green.GetBitsValue(15, 0));
            WriteRegisterHelper.SetSync(receiverCard.ConstData.ChipRegisterLatPower, RGBType.Blue, 1, 15, 0, receiverCard.ConstData.ChipRegisterGroups[1].Blue.GetBitsValue(15, 0));
            WriteRegisterHelper.SetSync(receiverCard.ConstData.ChipRegisterLatPower, RGBType.LatchCombine, 1, 0, 0, (uint)(0));
            // Slot 2 takes group 0, which is why the group index runs 1, 1, 0, 2, 3, 4, 5 against
            // the slot index.
            WriteRegisterHelper.SetSync(receiverCard.ConstData.ChipRegisterLatPower, RGBType.Red, 2, 15, 0, receiverCard.ConstData.ChipRegisterGroups[0].Red.GetBitsValue(15, 0));
            WriteRegisterHelper.SetSync(receiverCard.ConstData.ChipRegisterLatPower, RGBType.Green, 2, 15, 0, receiverCard.ConstData.ChipRegisterGroups[0].Green.GetBitsValue(15, 0));
            WriteRegisterHelper.SetSync(receiverCard.ConstData.ChipRegisterLatPower, RGBType.Blue, 2, 15, 0, receiverCard.ConstData.ChipRegisterGroups[0].Blue.GetBitsValue(15, 0));
            WriteRegisterHelper.SetSync(receiverCard.ConstData.ChipRegisterLatPower, RGBType.Red, 3, 15, 0, receiverCard.ConstData.ChipRegisterGroups[2].Red.GetBitsValue(15, 0));
            WriteRegisterHelper.SetSync(receiverCard.ConstData.ChipRegisterLatPower, RGBType.Green, 3, 15, 0, receiverCard.ConstData.ChipRegisterGroups[2].Green.GetBitsValue(15, 0));
            WriteRegisterHelper.SetSync(receiverCard.ConstData.ChipRegisterLatPower, RGBType.Blue, 3, 15, 0, receiverCard.ConstData.ChipRegisterGroups[2].Blue.GetBitsValue(15, 0));
            WriteRegisterHelper.SetSync(receiverCard.ConstData.ChipRegisterLatPower, RGBType.Red, 4, 15, 0, receiverCard.ConstData.ChipRegisterGroups[3].Red.GetBitsValue(15, 0));
            WriteRegisterHelper.SetSync(receiverCard.ConstData.ChipRegisterLatPower, RGBType.Green, 4, 15, 0, receiverCard.ConstData.ChipRegisterGroups[3].Green.GetBitsValue(15, 0));
            WriteRegisterHelper.SetSync(receiverCard.ConstData.ChipRegisterLatPower, RGBType.Blue, 4, 15, 0, receiverCard.ConstData.ChipRegisterGroups[3].Blue.GetBitsValue(15, 0));
            WriteRegisterHelper.SetSync(receiverCard.ConstData.ChipRegisterLatPower, RGBType.Red, 5, 15, 0, receiverCard.ConstData.ChipRegisterGroups[4].Red.GetBitsValue(15, 0));
            WriteRegisterHelper.SetSync(receiverCard.ConstData.ChipRegisterLatPower, RGBType.Green, 5, 15, 0, receiverCard.ConstData.ChipRegisterGroups[4].Green.GetBitsValue(15, 0));
            WriteRegisterHelper.SetSync(receiverCard.ConstData.ChipRegisterLatPower, RGBType.Blue, 5, 15, 0, receiverCard.ConstData.ChipRegisterGroups[4].Blue.GetBitsValue(15, 0));
            WriteRegisterHelper.SetSync(receiverCard.ConstData.ChipRegisterLatPower, RGBType.Red, 6, 15, 0, receiverCard.ConstData.ChipRegisterGroups[5].Red.GetBitsValue(15, 0));
            WriteRegisterHelper.SetSync(receiverCard.ConstData.ChipRegisterLatPower, RGBType.Green, 6, 15, 0, receiverCard.ConstData.ChipRegisterGroups[5].Green.GetBitsValue(15, 0));
            WriteRegisterHelper.SetSync(receiverCard.ConstData.ChipRegisterLatPower, RGBType.Blue, 6, 15, 0, receiverCard.ConstData.ChipRegisterGroups[5].Blue.GetBitsValue(15, 0));
        }

        /// <summary>
        /// Builds three 8-byte entries, each holding red, green and blue as little-endian 16-bit
        /// values followed by two zero bytes. Needs ChipRegisterGroups to hold at least four
        /// entries.
        /// </summary>
        public static List<byte[]> GetBadPoint()
        {
            ReceiverCardConstData mReceiverCardEntity = CommonConstValue.Instance.ReceiverCardInstance.ConstData;

            List<byte[]> bytes = new List<byte[]>();

            // Sets bit 13 on the group 0 values. For example, Red 0x0123 becomes 0x2123, stored as
            // 0x23, 0x21.
            uint badPointRed0 = mReceiverCardEntity.ChipRegisterGroups[0].Red | 0x2000;
            uint badPointGreen0 = mReceiverCardEntity.ChipRegisterGroups[0].Green | 0x2000;
            uint badPointBlue0 = mReceiverCardEntity.ChipRegisterGroups[0].Blue | 0x2000;

            // Keeps only bits 0–14 of the group 2 and group 3 values. For example, 0x8456 becomes
            // 0x0456, stored as 0x56, 0x04.
            uint badPointRed3 = mReceiverCardEntity.ChipRegisterGroups[2].Red & 0x7FFF;
            uint badPointGreen3 = mReceiverCardEntity.ChipRegisterGroups[2].Green & 0x7FFF;
            uint badPointBlue3 = mReceiverCardEntity.ChipRegisterGroups[2].Blue & 0x7FFF;

            uint badPointRed4 = mReceiverCardEntity.ChipRegisterGroups[3].Red & 0x7FFF;
            uint badPointGreen4 = mReceiverCardEntity.ChipRegisterGroups[3].Green & 0x7FFF;
            uint badPointBlue4 = mReceiverCardEntity.ChipRegisterGroups[3].Blue & 0x7FFF;

            byte[] point0 = new byte[]
                {
                    (byte)badPointRed0, (byte)(badPointRed0 >> 8), 
                    (byte)badPointGreen0, (byte)(badPointGreen0 >> 8),
                    (byte)badPointBlue0, (byte)(badPointBlue0 >> 8), 0, 0
                };
            byte[] point3 = new byte[]
                {
                    (byte)badPointRed3, (byte)(badPointRed3 >> 8), 
                    (byte)badPointGreen3, (byte)(badPointGreen3 >> 8),
                    (byte)badPointBlue3, (byte)(badPointBlue3 >> 8), 0, 0
                };
            byte[] point4 = new byte[]
                {
                    (byte)badPointRed4, (byte)(badPointRed4 >> 8), 
                    (byte)badPointGreen4, (byte)(badPointGreen4 >> 8),
                    (byte)badPointBlue4, (byte)(badPointBlue4 >> 8), 0, 0
                };
            // The list order, groups 0, 2 and 3, is the order passed to
            // ConvertByteArraysToRegValueGroups.
            bytes.Add(point0);
            bytes.Add(point3);
            bytes.Add(point4);
            return bytes;
        }
    }
}
