/*
 * Holds the decode-chip settings for the DP32019ND chip in one register byte, Registor. Bit 3 and
 * bits 1–0 form a 3-bit blank-voltage code, and bit 2 is the blank-pattern flag. Every property
 * setter rebuilds the private ramTable string through UpdateCabaplity. GetDecodeRamTable also
 * rebuilds it, then turns it into the C table on the scan board and merges it with the board's A
 * and B tables. ToArray and FromArray move the register to and from byte offset 398 of a block of
 * at least 512 bytes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    [Serializable]
    [Export(typeof(DecodeChipParamBase))]
    public class ChipDP32019NDDecodeParam : DecodeChipParamBase
    {
        #region 成员变量-public

        /// <summary>
        /// 寄存器存储区
        /// </summary>
        public byte Registor { get; set; } = 0x08;

        /// <summary>
        /// 解码芯片类型
        /// </summary>
        public override DecodeType DecodeChipType
        {
            get
            {
                return DecodeType.DP32019ND;
            }
        }

        /// <summary>
        /// 是否新解码类型
        /// </summary>
        public override bool IsNewDecodeType
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region 成员变量-Private
        //解码芯片RAM表
        private string ramTable = "040404040404040408";

        #endregion

        #region 成员方法
 
        /// <summary>
        /// 消隐电压：
        /// 000 ：1.75V
        /// 001 ：2.00V
        /// 010 ：2.25V
        /// 011 ：2.50V
        /// 100 ：2.75V
        /// 101 ：3.00V
        /// 110 ：3.25V
        /// 111 ：3.50V
        /// </summary>
        public byte BlankVoltage
        {
            get
            {
                // Puts bit 3 back on top of bits 1–0. For example, a register of 0x09 gives (1 <<
                // 2) + 1 = 5.
                return (byte)((ByteOperation.GetBitsValue(Registor, 3, 3) << 2) + ByteOperation.GetBitsValue(Registor, 1, 0));
            }
            set
            {
                // Splits the 3-bit code. For value 5 (binary 101), bit 3 gets 1 and bits 1–0 get
                // 01, while bit 2 (the pattern) is left unchanged. Bits above the low three of
                // value are dropped.
                Registor = ByteOperation.SetBitsValue(Registor, 3, 3, (byte)((value >> 2) & 0x01));
                Registor = ByteOperation.SetBitsValue(Registor, 1, 0, (byte)(value & 0x03));

                // Rebuilds ramTable before notifying, so listeners always see a table that matches
                // the register.
                UpdateCabaplity();

                NotifyPropertyChanged("BlankVoltage");
            }
        }

        /// <summary>
        /// 消隐模式：
        /// 0:正常模式
        /// 1:开路显示增强模式
        /// </summary>
        public bool BlankPattern
        {
            get
            {
                return (ByteOperation.GetBitsValue(Registor, 2, 2) > 0);
            }
            set
            {
                Registor = ByteOperation.SetBitsValue(Registor, 2, 2, (byte)(value ? 1 : 0));

                UpdateCabaplity();

                NotifyPropertyChanged("BlankPattern");
            }
        }

        public override bool CopyTo(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (!(obj is ChipDP32019NDDecodeParam))
            {
                return false;
            }
            ChipDP32019NDDecodeParam param = (ChipDP32019NDDecodeParam)obj;
            // Registor is copied first, and then the two setters run on the target. This also
            // rebuilds the target's ramTable and raises its change notifications.
            param.Registor = Registor;
            param.BlankVoltage = BlankVoltage;
            param.BlankPattern = BlankPattern;

            return true;
        }

        public override object Clone()
        {
            ChipDP32019NDDecodeParam decodeParam = new ChipDP32019NDDecodeParam();
            // Returns null only if CopyTo reports failure.
            if (CopyTo(decodeParam))
            {
                return decodeParam;
            }
            return null;
        }

        public override void SetDecodeChipDefaultParam()
        {
            // Resets the register only and does not rebuild ramTable. GetDecodeRamTable rebuilds
            // it before use.
            Registor = 0x08;
        }

        public override bool ToArray(ScanBoardProperty scanProperty, ref byte[] data)
        {
            if (data == null || data.Length < 512)
            {
                return false;
            }
            // Only the low four bits are written, and these are the only bits the properties use.
            data[398] = ByteOperation.GetBitsValue(Registor, 3, 0);
            return true;
        }

        public override bool FromArray(byte[] data, ref ScanBoardProperty scanProperty)
        {
            if (data == null || data.Length < 512)
            {
                return false;
            }
            // Takes the whole byte without calling UpdateCabaplity. The table is refreshed on the
            // next setter call or in GetDecodeRamTable.
            Registor = data[398];

            return true;
        }

        private void UpdateCabaplity()
        {
            int blankV = BlankVoltage;
            int blankP = BlankPattern ? 1 : 0;
            // Base table handed to DecodeScanboardData together with the per-position values
            // below.
            byte[] ro = { 0x00, 0x04, 0x00, 0x04, 0x00, 0x04, 0x00, 0x04,
                0x00, 0x04, 0x00, 0x04, 0x00, 0x04, 0x00, 0x04, 0x00, 0x08};

            //解码芯片里的常规配置
            List<Tuple<int, int, int>> lstDecComParam = new List<Tuple<int, int, int>>
            {
                Tuple.Create(8, 1, (blankV & 0x04)>>2),
                Tuple.Create(9, 1, (blankV & 0x04)>>2),
                Tuple.Create(10, 1, blankP & 0x01),
                Tuple.Create(11, 1, blankP & 0x01),
                Tuple.Create(12, 1, (blankV & 0x02)>>1),
                Tuple.Create(13, 1, (blankV & 0x02)>>1),
                Tuple.Create(14, 1, (blankV & 0x01)),
                Tuple.Create(15, 1, (blankV & 0x01)),
            };

            // Positions 8–15 are set in pairs to the same bit: 8/9 the voltage high bit, 10/11 the
            // pattern, 12/13 the voltage middle bit, 14/15 the voltage low bit.
            ramTable = DecodeScanboardData(ro, lstDecComParam);
        }

        public override byte[] GetDecodeRamTable(ScanBoardProperty scanBoard)
        {
            byte[] resultData = null;

            scanBoard.StandardLedModuleProp.DecType = DecodeType.DP32019ND;
            base.GetDecodeRamTable(scanBoard);
            // Rebuilds ramTable from the current register, so the table is current even after
            // FromArray or SetDecodeChipDefaultParam.
            UpdateCabaplity();

            scanBoard.DecodeParamCBB.DecodeParallel = 1;
            scanBoard.DecodeParamCBB.TimingConfigMode = 1;
            scanBoard.DecodeParamCBB.DecodeParallel = 1;
            List<Tuple<int, int, int>> replaceList = new List<Tuple<int, int, int>>
                {
                    Tuple.Create(0,0,20),
                };

            char[] resultValue = ProcessArray(ramTable.ToCharArray(), replaceList);
            // A copy is stored, so the board's C table does not share the array that is merged
            // below.
            scanBoard.DecodeParamCBB.DecodeRamTableC = (char[])resultValue.Clone();

            // Rounds the C-table length up to an even number, so a length of 17 gives 18 and 18
            // stays 18.
            scanBoard.DecodeParamCBB.ScanSwitchBaseAddr = (uint)((resultValue.Length % 2 == 0) ? resultValue.Length : resultValue.Length + 1);
            int aLength_back = scanBoard.DecodeParamCBB.DecodeRamTableA == null ? 0 : scanBoard.DecodeParamCBB.DecodeRamTableA.Length;
            // The same rounding over the C and A lengths combined, with a null A counting as zero.
            // For example, 17 + 4 = 21 becomes 22.
            scanBoard.DecodeParamCBB.FirstScanSwitchBaseAddr = (uint)(((resultValue.Length + aLength_back) % 2 == 0) ? (resultValue.Length + aLength_back) : (resultValue.Length + aLength_back + 1));

            // resultData stays null unless CopyArrayMerge assigns it.
            CopyArrayMerge(resultValue, scanBoard.DecodeParamCBB.DecodeRamTableA, scanBoard.DecodeParamCBB.DecodeRamTableB, ref resultData);

            return resultData;
        }
        #endregion
    }
}
