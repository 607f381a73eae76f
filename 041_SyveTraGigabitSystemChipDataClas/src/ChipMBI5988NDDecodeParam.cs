/*
 * Holds the decode parameters for the MBI5988ND chip type: four register values, an IC-count
 * value, bit-field properties over them, and a decode RAM table built from them. Each bit-field
 * setter, the defaults and FromArray call UpdateCabaplity, which rebuilds ramTable by placing
 * register bits into a fixed layout through DecodeScanboardData. GetDecodeRamTable runs the base
 * table steps on a scan board, forces several timing settings, adjusts ramTable for the tooth
 * count and merges it with the board's A and B tables. ToArray and FromArray move the register
 * values to and from fixed offsets of a byte block. Assigning the raw register properties directly
 * does not rebuild ramTable.
 */
using SyveTra.GigabitSystem.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// The MEF export makes this type available wherever composition imports a DecodeChipParamBase.
    /// </summary>
    [Export(typeof(DecodeChipParamBase))]
    [Serializable]
    public class ChipMBI5988NDDecodeParam : DecodeChipParamBase
    {
        #region 接口属性

        //属性
        public override DecodeType DecodeChipType => DecodeType.MBI5988ND;

        //属性
        public override bool IsNewDecodeType => true;

        //寄存器1的参数
        public ushort FirstRegValue { get; set; }

        //寄存器2的参数
        public ushort SecondRegValue { get; set; }

        //寄存器3的参数
        public ushort ThirdRegValue { get; set; }

        //寄存器4的参数
        public ushort FourthRegValue { get; set; }

        //芯片个数
        public ushort MY5988ICNumber { get; set; }

        #endregion 接口属性

        #region 专用属性

        public bool EliminateShortCircuit
        {
            // The setter writes 1 or 0 into the same field the getter tests, then calls
            // UpdateCabaplity so ramTable follows the change, as every bit-field setter here does.
            get { return UShortOperation.GetBitsValue(FirstRegValue, 6, 6) == 1; }
            set { FirstRegValue = UShortOperation.SetBitsValue(FirstRegValue, 6, 6, (ushort)(value ? 1 : 0)); UpdateCabaplity(); }
        }

        public byte EliminateShortCircuitLevel
        {
            // The level is stored inverted as 8 minus the level, so a field value of 3 reads as 5
            // and setting 8 stores 0; a level above 8 makes 8 - value negative, and the byte cast
            // wraps it, for example 9 becomes 255, before SetBitsValue receives it.
            get { return (byte)(8 - UShortOperation.GetBitsValue(FirstRegValue, 3, 1)); }
            set { FirstRegValue = UShortOperation.SetBitsValue(FirstRegValue, 3, 1, (ushort)(byte)(8 - value)); UpdateCabaplity(); }
        }

        public bool Overheating
        {
            get { return UShortOperation.GetBitsValue(SecondRegValue, 7, 7) == 1; }
            set { SecondRegValue = UShortOperation.SetBitsValue(SecondRegValue, 7, 7, (ushort)(value ? 1 : 0)); UpdateCabaplity(); }
        }

        public int ICNumber
        {
            // The byte cast keeps only the low 8 bits of the field value, and the setter likewise
            // wraps values above 255 before storing them.
            get { return (byte)UShortOperation.GetBitsValue(MY5988ICNumber, 3, 0); }
            set { MY5988ICNumber = UShortOperation.SetBitsValue(MY5988ICNumber, 3, 0, (ushort)(byte)value); UpdateCabaplity(); }
        }

        public bool ICNumberEn
        {
            // Only a field value of exactly 5 reads as enabled; the setter writes 5 or 0, so any
            // other value loaded by FromArray reads as disabled.
            get { return UShortOperation.GetBitsValue(MY5988ICNumber, 7, 4) == 5; }
            set { MY5988ICNumber = UShortOperation.SetBitsValue(MY5988ICNumber, 7, 4, (ushort)(value ? 5 : 0)); UpdateCabaplity(); }
        }
        /// <summary>
        /// Holds the table text until a property setter, the defaults or FromArray rebuild it
        /// through UpdateCabaplity.
        /// </summary>
        string ramTable = "02033330111111111111111111111111111111330333301111111111111111111111111111113046708";

        #endregion 专用属性

        public ChipMBI5988NDDecodeParam() : base()
        {
        }

        #region 接口方法

        //克隆接口,需要实现对象本身的拷贝
        public override bool CopyTo(object obj)
        {
            // Returns false without copying for null or for any object that is not this type.
            if (obj == null)
            {
                return false;
            }

            if (!(obj is ChipMBI5988NDDecodeParam))
            {
                return false;
            }

            ChipMBI5988NDDecodeParam targetObj = (ChipMBI5988NDDecodeParam)obj;
            targetObj.FirstRegValue = FirstRegValue;
            targetObj.SecondRegValue = SecondRegValue;
            targetObj.ThirdRegValue = ThirdRegValue;
            targetObj.FourthRegValue = FourthRegValue;
            targetObj.MY5988ICNumber = MY5988ICNumber;

            // These setters write back bits already copied above, but each one runs
            // UpdateCabaplity on the target, so its ramTable is rebuilt from the copied registers
            // instead of keeping its old text.
            targetObj.EliminateShortCircuitLevel = EliminateShortCircuitLevel;
            targetObj.EliminateShortCircuit = EliminateShortCircuit;
            targetObj.Overheating = Overheating;

            return true;
        }

        //克隆对象
        public override object Clone()
        {
            // CopyTo succeeds for a fresh instance of this type, so the result is a copy whose
            // ramTable has been rebuilt.
            ChipMBI5988NDDecodeParam targetObj = new ChipMBI5988NDDecodeParam();

            if (CopyTo(targetObj))
            {
                return targetObj;
            }
            else
            {
                return null;
            }
        }

        //加载默认数据
        public override void SetDecodeChipDefaultParam()
        {
            // Raw property assignments do not rebuild the table, so UpdateCabaplity runs once
            // after all five values are set.
            FirstRegValue = 0x0a;
            SecondRegValue = 0x80;
            ThirdRegValue = 0x00;
            FourthRegValue = 0x50;
            MY5988ICNumber = 0x00;
            UpdateCabaplity();
        }

        //对象字节数据数组
        public override bool ToArray(ScanBoardProperty scanProperty, ref byte[] data)
        {
            // Needs at least 402 bytes; only the low byte of each property is written, so any bits
            // above 8 in a value are dropped.
            if (data == null || data.Length <= 401)
            {
                return false;
            }


            data[398] = (byte)FirstRegValue;
            data[96] = (byte)SecondRegValue;
            data[399] = (byte)ThirdRegValue;
            data[400] = (byte)FourthRegValue;
            data[217] = (byte)MY5988ICNumber;
            return true;
        }

        // 从字节数组拷贝数据;
        public override bool FromArray(byte[] data, ref ScanBoardProperty scanProperty)
        {
            // Needs at least 512 bytes; reads the offsets ToArray writes, and each byte widens to
            // a ushort with a zero high byte.
            if (data == null || data.Length < 512)
            {
                return false;
            }

            FirstRegValue = data[398];
            SecondRegValue = data[96];
            ThirdRegValue = data[399];
            FourthRegValue = data[400];
            MY5988ICNumber = data[217];
            // Rebuilds ramTable, which the raw assignments above leave untouched.
            UpdateCabaplity();

            return true;
        }

        #endregion 接口方法

        #region 专用方法

        /// <summary>
        /// Recomputes ramTable from the current register values; it reads the raw properties, so it
        /// must run after they change.
        /// </summary>
        void UpdateCabaplity()
        {
            int firstRegVle = FirstRegValue;
            int secondRegVle = SecondRegValue;
            int thirdRegVle = ThirdRegValue;
            int fourthRegVle = FourthRegValue;
            // The 83-entry base layout handed to DecodeScanboardData; the register bits below are
            // placed at positions within it.
            byte[] doTable = { 0, 2, 0,
                3,3,3,3,0,
                1,1,1,1,1,1,1,1,1,1,1,1,1,1,1, 1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,
                3,3,0,
                3,3,3,3,0,
                1,1,1,1,1,1,1,1,1,1,1,1,1,1,1, 1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,
                3,0,
                4,6,7,0,8};
            // Each tuple pairs a layout position with one register bit, most significant bit
            // first, plus the constant 2. Positions 8–39 take SecondRegValue, FirstRegValue,
            // SecondRegValue, FirstRegValue in turn; positions 46–77 take FourthRegValue,
            // ThirdRegValue, FourthRegValue, ThirdRegValue. With SecondRegValue 0x80, positions 8
            // and 24 get 1, and 9–15 and 25–31 get 0.
            var dataItem = new List<Tuple<int, int, int>>
            {
                Tuple.Create(8, 2, (secondRegVle >> 7) & 1),
                Tuple.Create(9, 2, (secondRegVle >> 6) & 1),
                Tuple.Create(10, 2, (secondRegVle >> 5) & 1),
                Tuple.Create(11, 2, (secondRegVle >> 4) & 1),
                Tuple.Create(12, 2, (secondRegVle >> 3) & 1),
                Tuple.Create(13, 2, (secondRegVle >> 2) & 1),
                Tuple.Create(14, 2, (secondRegVle >> 1) & 1),
                Tuple.Create(15, 2, (secondRegVle) & 1),

                Tuple.Create(16, 2, (firstRegVle >> 7) & 1),
                Tuple.Create(17, 2, (firstRegVle >> 6) & 1),
                Tuple.Create(18, 2, (firstRegVle >> 5) & 1),
                Tuple.Create(19, 2, (firstRegVle >> 4) & 1),
                Tuple.Create(20, 2, (firstRegVle >> 3) & 1),
                Tuple.Create(21, 2, (firstRegVle >> 2) & 1),
                Tuple.Create(22, 2, (firstRegVle >> 1) & 1),
                Tuple.Create(23, 2, (firstRegVle) & 1),

                Tuple.Create(24, 2, (secondRegVle >> 7) & 1),
                Tuple.Create(25, 2, (secondRegVle >> 6) & 1),
                Tuple.Create(26, 2, (secondRegVle >> 5) & 1),
                Tuple.Create(27, 2, (secondRegVle >> 4) & 1),
                Tuple.Create(28, 2, (secondRegVle >> 3) & 1),
                Tuple.Create(29, 2, (secondRegVle >> 2) & 1),
                Tuple.Create(30, 2, (secondRegVle >> 1) & 1),
                Tuple.Create(31, 2, (secondRegVle) & 1),

                Tuple.Create(32, 2, (firstRegVle >> 7) & 1),
                Tuple.Create(33, 2, (firstRegVle >> 6) & 1),
                Tuple.Create(34, 2, (firstRegVle >> 5) & 1),
                Tuple.Create(35, 2, (firstRegVle >> 4) & 1),
                Tuple.Create(36, 2, (firstRegVle >> 3) & 1),
                Tuple.Create(37, 2, (firstRegVle >> 2) & 1),
                Tuple.Create(38, 2, (firstRegVle >> 1) & 1),
                Tuple.Create(39, 2, (firstRegVle) & 1),


                Tuple.Create(46, 2, (fourthRegVle >> 7) & 1),
                Tuple.Create(47, 2, (fourthRegVle >> 6) & 1),
                Tuple.Create(48, 2, (fourthRegVle >> 5) & 1),
                Tuple.Create(49, 2, (fourthRegVle >> 4) & 1),
                Tuple.Create(50, 2, (fourthRegVle >> 3) & 1),
                Tuple.Create(51, 2, (fourthRegVle >> 2) & 1),
                Tuple.Create(52, 2, (fourthRegVle >> 1) & 1),
                Tuple.Create(53, 2, (fourthRegVle) & 1),

                Tuple.Create(54, 2, (thirdRegVle >> 7) & 1),
                Tuple.Create(55, 2, (thirdRegVle >> 6) & 1),
                Tuple.Create(56, 2, (thirdRegVle >> 5) & 1),
                Tuple.Create(57, 2, (thirdRegVle >> 4) & 1),
                Tuple.Create(58, 2, (thirdRegVle >> 3) & 1),
                Tuple.Create(59, 2, (thirdRegVle >> 2) & 1),
                Tuple.Create(60, 2, (thirdRegVle >> 1) & 1),
                Tuple.Create(61, 2, (thirdRegVle) & 1),

                Tuple.Create(62, 2, (fourthRegVle >> 7) & 1),
                Tuple.Create(63, 2, (fourthRegVle >> 6) & 1),
                Tuple.Create(64, 2, (fourthRegVle >> 5) & 1),
                Tuple.Create(65, 2, (fourthRegVle >> 4) & 1),
                Tuple.Create(66, 2, (fourthRegVle >> 3) & 1),
                Tuple.Create(67, 2, (fourthRegVle >> 2) & 1),
                Tuple.Create(68, 2, (fourthRegVle >> 1) & 1),
                Tuple.Create(69, 2, (fourthRegVle) & 1),

                Tuple.Create(70, 2, (thirdRegVle >> 7) & 1),
                Tuple.Create(71, 2, (thirdRegVle >> 6) & 1),
                Tuple.Create(72, 2, (thirdRegVle >> 5) & 1),
                Tuple.Create(73, 2, (thirdRegVle >> 4) & 1),
                Tuple.Create(74, 2, (thirdRegVle >> 3) & 1),
                Tuple.Create(75, 2, (thirdRegVle >> 2) & 1),
                Tuple.Create(76, 2, (thirdRegVle >> 1) & 1),
                Tuple.Create(77, 2, (thirdRegVle) & 1)
            };
            // Replaces ramTable, which GetDecodeRamTable later reads as its starting text.
            ramTable = DecodeScanboardData(doTable, dataItem);
        }

        public override byte[] GetDecodeRamTable(ScanBoardProperty scanBoard)
        {
            byte[] decodeRamTableB = null;
            // The decode type is set on the board before the base calls run.
            scanBoard.StandardLedModuleProp.DecType = DecodeType.MBI5988ND;

            base.GetDecodeRamTable(scanBoard);

            base.UpdateDecodeRamTable(scanBoard);
            // These assignments follow the base calls, so these are the values left on
            // DecodeParamCBB when this method returns.
            scanBoard.DecodeParamCBB.TimingConfigMode = 2;
            scanBoard.DecodeParamCBB.TimingComEn = true;
            scanBoard.DecodeParamCBB.TimingTableMultiple = 16;
            //这个值导致MBI5988判断齿数 2为8齿数 1是4齿数 这里强制设置MBI5988全部按照8齿数码处理 无论这个扫描寄存器几几 只判断为8齿数码
            scanBoard.DecodeParamCBB.DecodACfgPhase = 2;
            // When the IC count is enabled, the stored ICNumber gives the tooth count; otherwise
            // it is the ScanType integer value divided by 16 with integer division, so a value of
            // 64 gives 4 and any value below 16 gives 0.
            int tooth = ICNumberEn ? ICNumber : (Convert.ToInt32(scanBoard.StandardLedModuleProp.ScanType) / 16);

            // The two tuples are chosen by tooth count. A count of 1 gives (7,24,1) and (45,62,1).
            // Any other count gives (23,8,tooth-2) and (61,46,tooth-2), so a count of 4 gives
            // (23,8,2) and (61,46,2).
            var modifyBits= new List<Tuple<int, int, int>>
            {
                tooth == 1 ? Tuple.Create(7, 24, 1) :  Tuple.Create(23, 8, tooth-2),
                tooth == 1 ? Tuple.Create(45, 62, 1) : Tuple.Create(61, 46, tooth-2)
            };

            char[] resultCArr = ProcessArray(ramTable.ToCharArray(), modifyBits);
            // DecodeRamTableC gets its own copy, so it does not share an array with resultCArr,
            // which is passed on to CopyArrayMerge.
            scanBoard.DecodeParamCBB.DecodeRamTableC = (char[])resultCArr.Clone();

            // Rounds the C table length up to even, so a length of 83 gives 84.
            scanBoard.DecodeParamCBB.ScanSwitchBaseAddr = (uint)(resultCArr.Length % 2 == 0 ? resultCArr.Length : resultCArr.Length + 1);

            int numOfA = scanBoard.DecodeParamCBB.DecodeRamTableA == null ? 0 : scanBoard.DecodeParamCBB.DecodeRamTableA.Length;
            // Rounds the combined C and A lengths up to even, with a null A table counted as 0, so
            // 83 plus 10 gives 94.
            scanBoard.DecodeParamCBB.FirstScanSwitchBaseAddr = (uint)((resultCArr.Length + numOfA) % 2 == 0 ? (resultCArr.Length + numOfA) : (resultCArr.Length + numOfA + 1));
            
            //合并消隐表
            CopyArrayMerge(resultCArr, scanBoard.DecodeParamCBB.DecodeRamTableA, scanBoard.DecodeParamCBB.DecodeRamTableB, ref decodeRamTableB);

            // Starts as null and holds whatever CopyArrayMerge assigned through its ref parameter.
            return decodeRamTableB;
        }
        #endregion 专用方法
    }
}
