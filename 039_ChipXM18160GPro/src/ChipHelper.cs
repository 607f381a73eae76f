/*
 * Converts a Line_Gclk value between its UI form and a 10-bit register split across a 2-bit high
 * register and an 8-bit low register, maps gray-depth multipliers to register bytes, and patches
 * CBB data, lat-power groups and bad-point settings for a receiver card. Reads go through
 * RegisterAddressHelper, either on a register list or on a card's cached values. Saves write the
 * same value to both through the B channel. Line_Gclk reads join the halves and add one, while
 * saves clamp, subtract one and split, so a round trip returns the clamped UI value. The class
 * keeps no mutable state.
 */
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Common.Params;
using Nova.DMLayer.Object.CapabilityParam;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using System;
using System.Collections.Generic;
using Chip_XM18160G_Pro.SupportFrequency2_1;
using Chip_XM18160G_Pro.Utils;

namespace Chip_XM18160G_Pro
{
    /// <summary>
    /// XM18160G 用のレジスタ計算ヘルパー。
    /// UI 表示は Line_Gclk Reg(10) + 1（1～1024）。
    /// レジスタ保持値は UI 値-1（0～1023）。
    /// </summary>
    static class ChipHelper
    {
        public const int LineGclkMin = 1;
        public const int LineGclkMax = 1024;

        /// <summary>UI Line_Gclk（1～1024）を Line_Gclk Reg(10)（0～1023）へ。Reg=UI-1。</summary>
        public static int UiToReg10(int uiLineGclk)
        {
            // Clamping before the subtraction keeps the result within 10 bits: 0 becomes 1 and
            // yields 0, and 2000 becomes 1024 and yields 1023.
            int ui = Math.Max(LineGclkMin, Math.Min(LineGclkMax, uiLineGclk));
            return ui - 1;
        }

        /// <summary>Line_Gclk Reg(10)（0～1023）を UI Line_Gclk（1～1024）へ。UI=Reg+1。</summary>
        public static int Reg10ToUi(int reg10)
        {
            // No clamp here; values built by BuildReg10 are already 0–1023, so the result stays in
            // 1–1024.
            return reg10 + 1;
        }

        /// <summary>
        /// Each preset yields a different Line_Gclk, so at most one of them can match a register
        /// value.
        /// </summary>
        private static readonly int[] RefreshMultipliers = new int[] { 1, 2, 4, 8, 16, 32 };

        /// <summary>倍数プリセット（1/2/4/8/16/32）から UI Line_Gclk を求める。1024/倍数。</summary>
        public static int GetPresetLineGclk(int multiplier)
        {
            // Integer division: multiplier 4 gives 256, and multiplier 32 gives 32.
            return LineGclkMax / multiplier;
        }

        /// <summary>Line_Gclk Reg(10) から適切な倍数を逆引き（一致しなければ false）。</summary>
        public static bool TryGetMultiplierByReg10(int reg10, out int multiplier)
        {
            foreach (int m in RefreshMultipliers)
            {
                // The comparison is done in register form. Multiplier 4 gives UI 256 and register
                // 255, so reg10 255 returns 4 and reg10 1023 returns 1, while a value like 300
                // matches none.
                if (UiToReg10(GetPresetLineGclk(m)) == reg10)
                {
                    multiplier = m;
                    return true;
                }
            }
            multiplier = 0;
            return false;
        }

        /// <summary>レジスタリストから Line_Gclk Reg(10) を読み、UI 値を返す。</summary>
        public static int ReadLineGclkFromRegisters(List<Register> registers)
        {
            // The high register supplies bits 9–8 and the low register bits 7–0. BuildReg10 masks
            // each half, so stray upper bits are dropped.
            int high2 = RegisterAddressHelper.GetRegisterValue(registers, RegisterMapper.LineGclkRegHigh);
            int low8 = RegisterAddressHelper.GetRegisterValue(registers, RegisterMapper.LineGclkRegLow);
            return Reg10ToUi(BuildReg10(high2, low8));
        }

        /// <summary>受信カードからキャッシュ値で Line_Gclk Reg(10) を読み、UI 値を返す。</summary>
        public static int ReadLineGclkFromReceiverCard(ReceiverCard receiverCard)
        {
            // Uses the same composition, but reads the card's cached values through the overload
            // that takes no color argument.
            int high2 = RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.LineGclkRegHigh);
            int low8 = RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.LineGclkRegLow);
            return Reg10ToUi(BuildReg10(high2, low8));
        }

        /// <summary>受信カードから指定色の Line_Gclk Reg(10)（0～1023）をそのまま返す。</summary>
        public static int ReadLineGclkRegRawFromReceiverCard(ReceiverCard receiverCard, RGBType rgbType)
        {
            // Unlike the other readers, this returns the register value without adding one, and a
            // null card yields 0.
            if (receiverCard == null) return 0;
            int high2 = RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.LineGclkRegHigh, rgbType);
            int low8 = RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.LineGclkRegLow, rgbType);
            return BuildReg10(high2, low8);
        }

        /// <summary>
        /// Line_Gclk UI 値を Reg(10) へ変換し、上位2ビットと下位8ビットをそれぞれのレジスタへ書き込む。
        /// </summary>
        public static void SaveLineGclkReg10(ReceiverCard receiverCard, List<Register> registers, int uiLineGclk)
        {
            if (receiverCard == null || registers == null) return;
            int reg10 = UiToReg10(uiLineGclk);
            // Example: UI 1024 becomes reg10 1023, which splits into high2 3 and low8 255.
            SplitReg10(reg10, out int high2, out int low8);
            // Writes to the register list and the card cache under the B channel, high half first.
            RegisterAddressHelper.SaveRegisterAndRecValue(receiverCard, registers, RegisterMapper.LineGclkRegHigh, RGBType.B, (uint)high2);
            RegisterAddressHelper.SaveRegisterAndRecValue(receiverCard, registers, RegisterMapper.LineGclkRegLow, RGBType.B, (uint)low8);
        }

        /// <summary>
        /// Reg(10) (0～1023) を 上位2ビット / 下位8ビットへ分割。
        /// </summary>
        public static void SplitReg10(int reg10, out int high2, out int low8)
        {
            // Bits 9–8 are shifted down, so 1023 gives 3 and 300 gives 1.
            high2 = (reg10 >> 8) & 0x3;
            low8 = reg10 & 0xFF;
        }

        /// <summary>
        /// 上位2ビットと下位8ビットから Reg(10) (0～1023) を組み立てる。
        /// </summary>
        public static int BuildReg10(int high2, int low8)
        {
            // Inverse of SplitReg10: high2 1 and low8 44 give 256 | 44 = 300.
            return ((high2 & 0x3) << 8) | (low8 & 0xFF);
        }

        /// <summary>
        /// These two arrays are index-aligned, so entry i of one pairs with entry i of the other;
        /// both must keep the same length and order.
        /// </summary>
        private static readonly int[] GrayDepthMultipliers = new int[] { 1, 2, 4, 8, 16 };
        private static readonly byte[] GrayDepthMultiplierRegValues = new byte[] { 0x35, 0x24, 0x13, 0x12, 0x11 };

        public static byte GetGrayDepthMultiplierRegValue(int multiplier)
        {
            for (int i = 0; i < GrayDepthMultipliers.Length; i++)
            {
                if (GrayDepthMultipliers[i] == multiplier)
                {
                    return GrayDepthMultiplierRegValues[i];
                }
            }

            // An unlisted multiplier, such as 3, falls back to the byte paired with multiplier 1.
            return GrayDepthMultiplierRegValues[0];
        }

        public static bool TryParseGrayDepthMultiplier(int regValue, out int multiplier)
        {
            for (int i = 0; i < GrayDepthMultiplierRegValues.Length; i++)
            {
                if (GrayDepthMultiplierRegValues[i] == regValue)
                {
                    multiplier = GrayDepthMultipliers[i];
                    return true;
                }
            }

            multiplier = 1;
            return false;
        }

        public static int ReadGrayDepthMultiplierFromRegisters(List<Register> registers)
        {
            if (registers == null) return 1;
            int regValue = RegisterAddressHelper.GetRegisterValue(registers, RegisterMapper.GrayDepthMultiplier);
            // The success flag is ignored, so an unrecognized byte reads as multiplier 1, as does
            // a null list.
            TryParseGrayDepthMultiplier(regValue, out int multiplier);
            return multiplier;
        }

        public static int ReadGrayDepthMultiplierFromReceiverCard(ReceiverCard receiverCard)
        {
            if (receiverCard == null) return 1;
            int regValue = RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.GrayDepthMultiplier);
            TryParseGrayDepthMultiplier(regValue, out int multiplier);
            return multiplier;
        }

        public static void SaveGrayDepthMultiplier(ReceiverCard receiverCard, List<Register> registers, int multiplier)
        {
            if (receiverCard == null || registers == null) return;
            // An unlisted multiplier is stored as the multiplier-1 byte, so a later read returns
            // 1.
            RegisterAddressHelper.SaveRegisterAndRecValue(
                receiverCard,
                registers,
                RegisterMapper.GrayDepthMultiplier,
                RGBType.B,
                GetGrayDepthMultiplierRegValue(multiplier));
        }

        /// <summary>
        /// CBB データの該当レジスタ値を受信カードの設定値で置き換える。
        /// </summary>
        /// <param name="receiverCard"></param>
        public static void IReplacecbbData(byte[] data, ReceiverCard receiverCard)
        {
            // Patches the buffer in place, and the buffer must hold at least 0x3f8 bytes. A
            // shorter or null buffer is left untouched. Bytes not written below keep their
            // incoming values.
            if (data == null || data.Length < 0x3f8) return;
            
            data[0x08] = 0x70; data[0x09] = 0xFE; //0x800 Scan_1_K0

            data[0x0a] = 0x70; data[0x0b] = 0xFE; //0x800 Scan_1_K1
            data[0x0c] = 0x70; data[0x0d] = 0xFE; //0x800 Scan_1_K2
            data[0x10] = 0x61; data[0x11] = 0xFF; //0x801 Scan_2_K0
            data[0x12] = 0x61; data[0x13] = 0xFF; //0x801 Scan_2_K1
            data[0x14] = 0x61; data[0x15] = 0xFF; //0x801 Scan_2_K2

            data[0x28] = 0x00; data[0x29] = 0xFE; //0x804 Scan_5_K0
            data[0x2a] = 0x00; data[0x2b] = 0xFE; //0x804 Scan_5_K1
            data[0x2c] = 0x00; data[0x2d] = 0xFE; //0x804 Scan_5_K2
            data[0x30] = 0x00; data[0x31] = 0xFF; //0x805 Scan_6_K0
            data[0x32] = 0x00; data[0x33] = 0xFF; //0x805 Scan_6_K1
            data[0x34] = 0x00; data[0x35] = 0xFF; //0x805 Scan_6_K2

            SupportFrequency2_1.Chip_XM18160G_Caculator chip_XM18160G_Caculator = new SupportFrequency2_1.Chip_XM18160G_Caculator();
            // Multi-byte values are stored low byte first, at the lower offset. A ShiftUnitCount
            // of 300 (0x12C) writes 0x2C, then 0x01.
            data[0x3e] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount); //0x80f 
            data[0x3f] = (byte)((receiverCard.ConstData.CapabilityParam.ShiftUnitCount) >> 8); //0x80f
            data[0x4c] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount);  //0x813
            data[0x4d] = (byte)((receiverCard.ConstData.CapabilityParam.ShiftUnitCount) >> 8); //0x813
            data[0x5b] = (byte)(receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan); // 0x816
            data[0x5c] = (byte)((receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan) >> 8); // 0x816
            // The calculator is called once for each byte, so this value is computed four times in
            // this method.
            data[0x5d] = (byte)chip_XM18160G_Caculator.GetLineOpUnitNumPerScan(receiverCard); //0x817 
            data[0x5e] = (byte)((chip_XM18160G_Caculator.GetLineOpUnitNumPerScan(receiverCard)) >> 8); //0x817 
            data[0x5f] = (byte)(receiverCard.ConstData.CapabilityParam.ShiftUnitCount);   //0X818 Line_polarity_start_pos
            data[0x60] = (byte)((receiverCard.ConstData.CapabilityParam.ShiftUnitCount) >> 8); //0X818 Line_polarity_start_pos
            data[0x69] = (byte)chip_XM18160G_Caculator.GetLineOpUnitNumPerScan(receiverCard); //0X81A Line_Polarity_end_pos
            data[0x6a] = (byte)((chip_XM18160G_Caculator.GetLineOpUnitNumPerScan(receiverCard)) >> 8); //0X81A Line_Polarity_end_pos
            data[0x6f] = (byte)receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan; //0X81B
            data[0x70] = (byte)((receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan) >> 8); //0X81B

            data[0x7b] = (byte)60;//0x820
            // Any nonzero DCLK mode read from the VR channel selects the second value in each of
            // the three choices below.
            int dclkMode = RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.DriverDclkMode, RGBType.VR);
            data[0x52] = (byte)(dclkMode == 0 ? 0x12 : 0x17); //0x829
            data[0x54] = (byte)(dclkMode == 0 ? 0x8 : 0x12); //0x82A
            data[0x86] = (byte)(dclkMode == 0 ? 0x1 : 0x3); //0X843
            data[0x8c] = (byte)0x7; // 0x846
            data[0x9f] = (byte)receiverCard.ConstData.CapabilityParam.DclkUnitCycle; // 0x84F
            data[0xa1] = 0x0; // 0x850 LINE_EN
            data[0xa4] = 0x1; // 0x852 Dclk_gen_en
            data[0xa6] = 0x0; // 0x853
            data[0xa7] = 0x0; // 0x853
            data[0xa8] = 0x0;  // 0x854
            data[0xa9] = 0x1;  // 0x854
            // Truncated to 16 bits and stored low byte first. A card without a CapabilityParam
            // contributes 0.
            ushort refNumPerVs = GetSelectedRefNumForCbb(receiverCard);
            data[0x8d] = (byte)refNumPerVs; // 0x856
            data[0x8e] = (byte)(refNumPerVs >> 8); // 0x856

            if(ConstFunctionList.Instance.IsSupportScanP615)
            {
                // Example: a ShiftUnitCount of 100 gives 49 + 500 + 0x8000 = 0x8225, so 0x25 and
                // then 0x82 are written. When the flag is off, these two bytes keep their incoming
                // values.
                uint nBistLineSize = 49 + receiverCard.ConstData.CapabilityParam.ShiftUnitCount * 5 + 0x8000;
                data[0xb3] = (byte)(nBistLineSize); //0X85A BIST_Data_Width：[9:0]为BIST检查时一行的数据位数；bit15请固定为1
                data[0xb4] = (byte)((nBistLineSize) >> 8); 
            }
        }

        /// <summary>
        /// 获取 ReceiverCard 中已配置的 RefNumPerVs 值；未配置时返回 0。
        /// </summary>
        private static ushort GetSelectedRefNumForCbb(ReceiverCard receiverCard)
        {
            // A missing card, ConstData or CapabilityParam each produces 0.
            CapabilityParam cp = receiverCard?.ConstData?.CapabilityParam;
            if (cp == null) return 0;
            return (ushort)cp.RefNumPerVs;
        }

        /// <summary>
        /// Must equal the length of LatPowerPrefixValues, because the prefix loop indexes that
        /// array up to this count.
        /// </summary>
        private const int LatPowerPrefixGroupCount = 3;
        private static readonly ushort[] LatPowerPrefixValues = new ushort[]
        {
            0x100, 0x101, 0x102
        };

        public static RegValueGroup[] BuildLatPowerRegisterGroups(RegValueGroup[] normalGroups)
        {
            // Null or empty input yields null rather than an array that holds only the prefixes.
            if (normalGroups == null || normalGroups.Length == 0) return null;

            // Five normal groups give eight entries: three prefixes, then normal[0] at index 3.
            RegValueGroup[] latPowerGroups = new RegValueGroup[LatPowerPrefixGroupCount + normalGroups.Length];
            for (int i = 0; i < LatPowerPrefixGroupCount; i++)
            {
                latPowerGroups[i] = new RegValueGroup
                {
                    Red = LatPowerPrefixValues[i],
                    Green = LatPowerPrefixValues[i],
                    Blue = LatPowerPrefixValues[i],
                    VRed = 0x00
                };
            }

            for (int i = 0; i < normalGroups.Length; i++)
            {
                // Each group is passed through Clone in its original order instead of being placed
                // by reference.
                latPowerGroups[i + LatPowerPrefixGroupCount] = normalGroups[i].Clone();
            }

            return latPowerGroups;
        }

        public static void SetBadPointRegiser(ReceiverCard receiverCard)
        {
            // Nothing is changed when the card has no bad-point register data.
            if (receiverCard == null || receiverCard.ConstData.ChipRegisterBadPoint == null || receiverCard.ConstData.ChipRegisterBadPoint.Length < 1) return;
            receiverCard.Scanboard02Info.FirstConfigRegister = new short[] { 0x0013, 0x0013, 0x0013, 0x0000 };
            // Passes the card's existing bad-point groups, together with the byte list from
            // GetBadPoint.
            WriteRegisterHelper.ConvertByteArraysToRegValueGroups(receiverCard.ConstData.ChipRegisterBadPoint, ChipHelper.GetBadPoint());
        }

        public static List<byte[]> GetBadPoint()
        {
            // A fresh list with one eight-byte array is built on each call, so callers can change
            // it without affecting later calls.
            List<byte[]> tempList = new List<byte[]>();

            byte[] tempData = { 0x00, 0x13, 0x00, 0x13, 0x00, 0x13, 0x00, 0x000 };
            tempList.Add(tempData);

            return tempList;
        }
    }
}
