/*
 * Edits chip register values kept in two places: the receiver card's RegValueGroup array and a
 * List<Register> used as a display source. Each writer sets a bit range in one or more of the four
 * color words (red, green, blue and V), chosen by RGBType; RGB touches red, green and blue, and
 * any kind not listed touches all four. SaveRegister applies one edit to both places. Other
 * helpers copy card values into the list, unpack raw byte arrays, clone arrays, compare
 * floating-point values, and derive a DCLK unit from card parameters and register bits.
 */
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Common.Log;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ChipCommon.Helper
{
    /// <summary>
    /// 写寄存器操作
    /// </summary>
    public static class WriteRegisterHelper
    {
        /// <summary>
        /// 保存寄存器
        /// </summary>
        /// <param name="receiverCard">接收卡对象</param>
        /// <param name="registers">寄存器列表</param>
        /// <param name="rGBType">rgb类型</param>
        /// <param name="index">索引</param>
        /// <param name="startBit">起始位置</param>
        /// <param name="endBit">结束位置</param>
        /// <param name="value">值</param>
        public static void SaveRegister(ReceiverCard receiverCard, List<Register> registers, RGBType rGBType, ushort index, byte startBit, byte endBit, uint value)
        {
            // The two writes are guarded separately. If the index is valid for the card but past
            // the end of the list, only the card changes, and the reverse also holds; neither
            // return value is checked.
            WriteReceiverRegister(receiverCard, rGBType, index, startBit, endBit, value);
            WriteRegister(registers, rGBType, index, startBit, endBit, value);
        }

        public static RegValueGroup[] WriteReceiverRegister(ReceiverCard receiverCard, RGBType rGBType, ushort index, byte startBit, byte endBit, uint value)
        {
            // Returns null and writes nothing when the card is null or the index is not below the
            // group count; Count() here is the LINQ count over the array.
            if (receiverCard == null || receiverCard.ConstData.ChipRegisterGroups.Count() <= index)
            {
                return null;
            }
            // Bit ranges are given high bit first, as in 15, 0 for a full 16-bit word, so startBit
            // must be at least endBit. A reversed range returns null with no write.
            if (startBit < endBit)
            {
                return null;
            }
            var receiver = receiverCard;
            // The groups are edited in place on the card. For example, RGBType.G with index 2
            // changes only ChipRegisterGroups[2].Green, while RGBType.RGB leaves VRed as it was.
            switch (rGBType)
            {
                case RGBType.R:
                    receiver.ConstData.ChipRegisterGroups[index].Red = UIntOperationUtils.SetBitsValue(receiver.ConstData.ChipRegisterGroups[index].Red, startBit, endBit, value);
                    break;

                case RGBType.G:
                    receiver.ConstData.ChipRegisterGroups[index].Green = UIntOperationUtils.SetBitsValue(receiver.ConstData.ChipRegisterGroups[index].Green, startBit, endBit, value);
                    break;

                case RGBType.B:
                    receiver.ConstData.ChipRegisterGroups[index].Blue = UIntOperationUtils.SetBitsValue(receiver.ConstData.ChipRegisterGroups[index].Blue, startBit, endBit, value);
                    break;

                case RGBType.V:
                    receiver.ConstData.ChipRegisterGroups[index].VRed = UIntOperationUtils.SetBitsValue(receiver.ConstData.ChipRegisterGroups[index].VRed, startBit, endBit, value);
                    break;

                case RGBType.RGB:
                    receiver.ConstData.ChipRegisterGroups[index].Red = UIntOperationUtils.SetBitsValue(receiver.ConstData.ChipRegisterGroups[index].Red, startBit, endBit, value);
                    receiver.ConstData.ChipRegisterGroups[index].Green = UIntOperationUtils.SetBitsValue(receiver.ConstData.ChipRegisterGroups[index].Green, startBit, endBit, value);
                    receiver.ConstData.ChipRegisterGroups[index].Blue = UIntOperationUtils.SetBitsValue(receiver.ConstData.ChipRegisterGroups[index].Blue, startBit, endBit, value);
                    break;

                default:
                    receiver.ConstData.ChipRegisterGroups[index].Red = UIntOperationUtils.SetBitsValue(receiver.ConstData.ChipRegisterGroups[index].Red, startBit, endBit, value);
                    receiver.ConstData.ChipRegisterGroups[index].Green = UIntOperationUtils.SetBitsValue(receiver.ConstData.ChipRegisterGroups[index].Green, startBit, endBit, value);
                    receiver.ConstData.ChipRegisterGroups[index].Blue = UIntOperationUtils.SetBitsValue(receiver.ConstData.ChipRegisterGroups[index].Blue, startBit, endBit, value);
                    receiver.ConstData.ChipRegisterGroups[index].VRed = UIntOperationUtils.SetBitsValue(receiver.ConstData.ChipRegisterGroups[index].VRed, startBit, endBit, value);
                    break;
            }
            // The return value is the card's own array, so a caller holding it sees any later
            // edits made through the card.
            return receiver.ConstData.ChipRegisterGroups;
        }

        /// <summary>
        /// Applies the same RGBType rules to a single group. The group passed in is changed and
        /// returned, and null comes back for a null group or a reversed bit range.
        /// </summary>
        public static RegValueGroup WriteReceiverRegister(RegValueGroup regValueGroup, RGBType rGBType, byte startBit, byte endBit, uint value)
        {
            if (regValueGroup == null)
            {
                return null;
            }
            if (startBit < endBit)
            {
                return null;
            }
            switch (rGBType)
            {
                case RGBType.R:
                    regValueGroup.Red = UIntOperationUtils.SetBitsValue(regValueGroup.Red, startBit, endBit, value);
                    break;

                case RGBType.G:
                    regValueGroup.Green = UIntOperationUtils.SetBitsValue(regValueGroup.Green, startBit, endBit, value);
                    break;

                case RGBType.B:
                    regValueGroup.Blue = UIntOperationUtils.SetBitsValue(regValueGroup.Blue, startBit, endBit, value);
                    break;

                case RGBType.V:
                    regValueGroup.VRed = UIntOperationUtils.SetBitsValue(regValueGroup.VRed, startBit, endBit, value);
                    break;

                case RGBType.RGB:
                    regValueGroup.Red = UIntOperationUtils.SetBitsValue(regValueGroup.Red, startBit, endBit, value);
                    regValueGroup.Green = UIntOperationUtils.SetBitsValue(regValueGroup.Green, startBit, endBit, value);
                    regValueGroup.Blue = UIntOperationUtils.SetBitsValue(regValueGroup.Blue, startBit, endBit, value);
                    break;

                default:
                    regValueGroup.Red = UIntOperationUtils.SetBitsValue(regValueGroup.Red, startBit, endBit, value);
                    regValueGroup.Green = UIntOperationUtils.SetBitsValue(regValueGroup.Green, startBit, endBit, value);
                    regValueGroup.Blue = UIntOperationUtils.SetBitsValue(regValueGroup.Blue, startBit, endBit, value);
                    regValueGroup.VRed = UIntOperationUtils.SetBitsValue(regValueGroup.VRed, startBit, endBit, value);

                    break;
            }
            return regValueGroup;
        }

        /// <summary>
        /// List counterpart of the card writer, with the same guards and RGBType rules. It changes
        /// Register.R/G/B/V of the entry at the given index.
        /// </summary>
        public static List<Register> WriteRegister(List<Register> registers, RGBType rGBType, ushort index, byte startBit, byte endBit, uint value)
        {
            if (registers == null || registers.Count <= index)
            {
                return null;
            }
            if (startBit < endBit)
            {
                return null;
            }
            var receivers = registers;
            switch (rGBType)
            {
                case RGBType.R:
                    registers[index].R = UIntOperationUtils.SetBitsValue(registers[index].R, startBit, endBit, value);
                    break;

                case RGBType.G:
                    registers[index].G = UIntOperationUtils.SetBitsValue(registers[index].G, startBit, endBit, value);
                    break;

                case RGBType.B:
                    registers[index].B = UIntOperationUtils.SetBitsValue(registers[index].B, startBit, endBit, value);
                    break;

                case RGBType.V:
                    registers[index].V = UIntOperationUtils.SetBitsValue(registers[index].V, startBit, endBit, value);
                    break;

                case RGBType.RGB:
                    registers[index].R = UIntOperationUtils.SetBitsValue(registers[index].R, startBit, endBit, value);
                    registers[index].G = UIntOperationUtils.SetBitsValue(registers[index].G, startBit, endBit, value);
                    registers[index].B = UIntOperationUtils.SetBitsValue(registers[index].B, startBit, endBit, value);
                    break;

                default:
                    registers[index].R = UIntOperationUtils.SetBitsValue(registers[index].R, startBit, endBit, value);
                    registers[index].G = UIntOperationUtils.SetBitsValue(registers[index].G, startBit, endBit, value);
                    registers[index].B = UIntOperationUtils.SetBitsValue(registers[index].B, startBit, endBit, value);
                    registers[index].V = UIntOperationUtils.SetBitsValue(registers[index].V, startBit, endBit, value);
                    break;
            }
            // receivers holds the same list reference as registers, so callers get back the list
            // they passed in.
            return receivers;
        }

        /// <summary>
        /// 转换数组
        /// </summary>
        public static void ConvertByteArraysToRegValueGroups(RegValueGroup[] receiver, List<byte[]> ChipRegister)
        {
            // A null source does nothing. Otherwise receiver must hold at least ChipRegister.Count
            // groups and each byte array at least 8 bytes, or an index exception escapes.
            if (ChipRegister == null) return;
            for (int i = 0; i < ChipRegister.Count; i++)
            {
                // Each byte pair is little-endian, low byte first and high byte shifted up 8; for
                // example, bytes 0x34, 0x12 give Red 0x1234. Bytes 2-3, 4-5 and 6-7 fill Green,
                // Blue and VRed the same way.
                receiver[i].Red = ChipRegister[i][0] | (uint)ChipRegister[i][1] << 8;
                receiver[i].Green = ChipRegister[i][2] | (uint)ChipRegister[i][3] << 8;
                receiver[i].Blue = ChipRegister[i][4] | (uint)ChipRegister[i][5] << 8;
                receiver[i].VRed = ChipRegister[i][6] | (uint)ChipRegister[i][7] << 8;
            }
        }

        /// <summary>
        /// 同步接收卡到寄存器数据
        /// </summary>
        /// <param name="constData">接收卡寄存器原始数据</param>
        /// <param name="Register">派生类目标对象</param>
        /// <param name="SelectIndex">选择索引</param>
        public static void SyncReceiverCardToRegisterData(ReceiverCardConstData constData, List<ChipCommon.Model.RegisterModel> Register, int SelectIndex)
        {
            // Returns without copying when the card data or list is null, or when SelectIndex is
            // past the end of the list.
            if (constData == null || Register == null || SelectIndex > Register.Count - 1)
            {
                return;
            }
            try
            {
                if (Register[SelectIndex].Registers != null && Register[SelectIndex].Registers.Count > 0)
                {
                    // Only the overlap is copied. With 10 registers and 8 card groups, entries 0-7
                    // take the card values and entries 8-9 keep theirs.
                    int count = Math.Min(Register[SelectIndex].Registers.Count, constData.ChipRegisterGroups.Length);
                    for (int i = 0; i < count; i++)
                    {
                        Register[SelectIndex].Registers[i].R = constData.ChipRegisterGroups[i].Red;
                        Register[SelectIndex].Registers[i].G = constData.ChipRegisterGroups[i].Green;
                        Register[SelectIndex].Registers[i].B = constData.ChipRegisterGroups[i].Blue;
                        Register[SelectIndex].Registers[i].V = constData.ChipRegisterGroups[i].VRed;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so a failure partway through the loop
                // can leave the list partly updated.
                LogHelper.WriteLog("WriteRegisterHelper.SyncReceiverCardToRegisterData", ex);
            }
        }

        /// <summary>
        /// Default absolute tolerance used by Equals below.
        /// </summary>
        const double DefaultTolerance = 1e-10;

        /// <summary>
        /// 浮点比较
        /// </summary>
        public static bool Equals(double a, double b, double tolerance = DefaultTolerance)
        {
            // Infinities must match exactly, because their difference is NaN or infinite. Two NaNs
            // count as equal, while one NaN against a number reaches the last test and fails,
            // since NaN compares false. For example, 0.1 + 0.2 against 0.3 differs by about
            // 5.6e-17 and counts as equal.
            if (double.IsInfinity(a) || double.IsInfinity(b))
                return a == b;
            else if (double.IsNaN(a) && double.IsNaN(b))
                return true;
            else
                return Math.Abs(a - b) < tolerance;
        }

        /// <summary>
        /// 设置默认值
        /// </summary>
        /// <param name="registers">显示数据源</param>
        /// <param name="index">行，一般为0</param>
        /// <param name="redRegValue">R 值</param>
        /// <param name="greenRegValue">G 值 </param>
        /// <param name="blueRegValue">B 值 </param>
        public static void SetRegDefaultValue(List<Register> registers, int index, UInt16 redRegValue, UInt16 greenRegValue, UInt16 blueRegValue)
        {
            // Writes bits 15..0 of the R, G and B words in the given row with the three values,
            // and leaves V untouched.
            var rgbRegList = new List<RGBType>() { RGBType.R, RGBType.G, RGBType.B };
            var regValues = new List<ushort> { redRegValue, greenRegValue, blueRegValue };
            for (int i = 0; i < regValues.Count; i++)
            {
                // registers is replaced by each call's result. If the index is out of range, the
                // first call returns null, and the later calls get null and also write nothing.
                registers = WriteRegister(registers, rgbRegList[i], (ushort)index, 15, 0, regValues[i]);
            }
        }

        /// <summary>
        /// 设置默认值
        /// </summary>
        /// <param name="registers">寄存器列表</param>
        /// <param name="index">索引</param>
        /// <param name="regValue">值</param>
        public static void SetRegDefaultValue(List<Register> registers, int index, UInt16 regValue)
        {
            // Uses the one value for all three colors.
            SetRegDefaultValue(registers, index, regValue, regValue, regValue);
        }

        /// <summary>
        /// In-place array writer with the same RGBType rules as WriteReceiverRegister but without
        /// its null, index and bit-order guards, so an index past the array end throws instead of
        /// returning null.
        /// </summary>
        public static void SetSync(RegValueGroup[] receiver, RGBType rGBType, ushort index, byte startBit, byte endBit, uint value)
        {
            switch (rGBType)
            {
                case RGBType.R:
                    receiver[index].Red = UIntOperationUtils.SetBitsValue(receiver[index].Red, startBit, endBit, value);
                    break;

                case RGBType.G:
                    receiver[index].Green = UIntOperationUtils.SetBitsValue(receiver[index].Green, startBit, endBit, value);
                    break;

                case RGBType.B:
                    receiver[index].Blue = UIntOperationUtils.SetBitsValue(receiver[index].Blue, startBit, endBit, value);
                    break;

                case RGBType.V:
                    receiver[index].VRed = UIntOperationUtils.SetBitsValue(receiver[index].VRed, startBit, endBit, value);
                    break;

                case RGBType.RGB:
                    receiver[index].Red = UIntOperationUtils.SetBitsValue(receiver[index].Red, startBit, endBit, value);
                    receiver[index].Green = UIntOperationUtils.SetBitsValue(receiver[index].Green, startBit, endBit, value);
                    receiver[index].Blue = UIntOperationUtils.SetBitsValue(receiver[index].Blue, startBit, endBit, value);
                    break;

                // Every other kind (Common, All, LatchCombine...) writes all four words, as the
                // other SetSync overloads do.
                default:
                    receiver[index].Red = UIntOperationUtils.SetBitsValue(receiver[index].Red, startBit, endBit, value);
                    receiver[index].Green = UIntOperationUtils.SetBitsValue(receiver[index].Green, startBit, endBit, value);
                    receiver[index].Blue = UIntOperationUtils.SetBitsValue(receiver[index].Blue, startBit, endBit, value);
                    receiver[index].VRed = UIntOperationUtils.SetBitsValue(receiver[index].VRed, startBit, endBit, value);
                    break;
            }
        }

        /// <summary>
        /// 复制 RegValueGroup 数组（使用类自身的 Clone 方法）
        /// </summary>
        /// <param name="regValueGroups">源 RegValueGroup 数组</param>
        /// <returns>复制后的 RegValueGroup 数组</returns>
        public static RegValueGroup[] CopyRegValueGroup(RegValueGroup[] regValueGroups)
        {
            // Builds a new array of the same length holding each element's Clone() result. A null
            // source or a null element throws.
            RegValueGroup[] result = new RegValueGroup[regValueGroups.Length];
            for (int i = 0; i < regValueGroups.Length; i++)
            {
                // 调用类自身的克隆方法复制单个元素
                result[i] = regValueGroups[i].Clone();
            }
            return result;
        }
        /// <summary>
        /// 复制 RegValueGroup 数组（使用类自身的 Clone 方法）
        /// </summary>
        /// <param name="regValueGroups">源 RegValueGroup 数组</param>
        /// <returns>复制后的 RegValueGroup 数组</returns>
        public static RegValueGroup[] CopyRegValueGroup(RegValueGroup[] regValueGroups, int length)
        {
            // Copies the first length elements. A length greater than the source length throws,
            // and a smaller one leaves the rest out.
            RegValueGroup[] result = new RegValueGroup[length];
            for (int i = 0; i < length; i++)
            {
                // 调用类自身的克隆方法复制单个元素
                result[i] = regValueGroups[i].Clone();
            }
            return result;
        }


        /// <summary>
        /// Returns DCLK minus the floored blanking term built from bits of groups 1, 2 and 4, with
        /// a lower bound of 2. The card must hold at least five chip register groups.
        /// </summary>
        public static int GetDCLKUNIT(ReceiverCardConstData _receiverCard)
        {
            // 像素时钟 
            double DCLK = Math.Ceiling(_receiverCard.DecodeParamCBB.BlankTimeSend / 8.0f / _receiverCard.CapabilityParam.DclkUnitCycle * 1);
            // Hora消隐时间参数
            uint DECRD_BLK_X = (UIntOperationUtils.GetBitsValue(_receiverCard.ChipRegisterGroups[1].Red, 9, 0) + 1);
            // 水平消隐时钟频率
            uint GCLK_DIV = UIntOperationUtils.GetBitsValue(_receiverCard.ChipRegisterGroups[4].Red, 6, 0) == 0 ? 1u : UIntOperationUtils.GetBitsValue(_receiverCard.ChipRegisterGroups[4].Red, 6, 0);
            // GCLK_DIV above reads a zero field as 1, so the later division cannot be by zero.
            // RPT_CTRL is used as read, so a zero there makes the subtracted term 0.
            uint RPT_CTRL = UIntOperationUtils.GetBitsValue(_receiverCard.ChipRegisterGroups[4].Red, 11, 7);
            // Bits 13..12 range from 0 to 3, so the time base is 8, 4, 2 or 1.
            double RPT_CTRL_TIME_BASE = Math.Pow(2, 3 - UIntOperationUtils.GetBitsValue(_receiverCard.ChipRegisterGroups[4].Red, 13, 12));
            // Example: BlankTimeSend 800 and DclkUnitCycle 2 give DCLK = ceil(800/8/2) = 50. With
            // DECRD_BLK_X 10, RPT_CTRL 2, GCLK_DECRD_BLK_Y 1, time base 4 and GCLK_DIV 1, the term
            // is 80, and 50 - 80 = -30 is below 2, so the result is 2. With RPT_CTRL 0 it would be
            // 50.
            uint GCLK_DECRD_BLK_Y = UIntOperationUtils.GetBitsValue(_receiverCard.ChipRegisterGroups[2].Red, 10, 8) + 1;

            //差值= DCLK-（DECRD_BLK_X*RPT_CTRL*GCLK_DECRD_BLK_Y*RPT_CTRL_TIME_BASE/GCLK_DIV）
            double DCLK_UNIT = (DCLK - Math.Floor(DECRD_BLK_X * 1d * RPT_CTRL * GCLK_DECRD_BLK_Y * RPT_CTRL_TIME_BASE / GCLK_DIV)) >= 2 ? DCLK - Math.Floor(DECRD_BLK_X * 1d * RPT_CTRL * GCLK_DECRD_BLK_Y * RPT_CTRL_TIME_BASE / GCLK_DIV) : 2;
            // The cast truncates, but DCLK, the floored term and the bound of 2 are all whole
            // numbers, so nothing is lost.
            return (int)DCLK_UNIT;
        }

        /// <summary>
        /// 校验刷新率是否相等（保留三位小数比较）
        /// </summary>
        /// <param name="a">刷新率1</param>
        /// <param name="b">刷新率2</param>
        /// <param name="tolerance">控制精度,0.0001f代表保留3位小数</param>
        public static bool ApproximatelyEqual(float a, float b, float tolerance = 0.0001f)
        {
            // Absolute comparison with a strict bound: 60.00004 against 60 passes, a gap of 0.001
            // fails, and NaN on either side never counts as equal.
            return Math.Abs(a - b) < tolerance;
        }
    }
}
