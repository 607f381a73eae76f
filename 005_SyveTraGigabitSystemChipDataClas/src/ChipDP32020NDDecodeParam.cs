/*
 * Keeps the DP3202 ND decode settings in one register byte, Registor, and exposes a 3-bit blank
 * voltage and a 1-bit blank pattern as views onto its bits. The BlankVoltage and BlankPattern
 * setters, FromArray and SetDecodeChipDefaultParam rebuild the private ramTable string through
 * UpdateCabaplity. GetDecodeRamTable later expands ramTable and merges it with the scan board's
 * other decode tables. ToArray and FromArray move the register to and from byte 398 of a parameter
 * buffer. GetDecodeParamSendList wraps the register in a single register-write command. The class
 * is exported through MEF as a DecodeChipParamBase.
 */
using System;
using System.Collections.Generic;
using SyveTra.GigabitSystem.Common;
using System.ComponentModel.Composition;


namespace SyveTra.GigabitSystem.ChipDataClass
{
    [Serializable]
    [Export(typeof(DecodeChipParamBase))]
    public class ChipDP32020NDDecodeParam : DecodeChipParamBase
    {
        public override DecodeType DecodeChipType
        {
            get
            {
                return DecodeType.EnumDecTypeDP3202_ND;
            }
        }

        public override bool IsNewDecodeType
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Bit 3 and bits 1..0 hold the blank voltage and bit 2 holds the blank pattern. Assigning
        /// Registor directly does not rebuild ramTable, so code that writes it calls
        /// UpdateCabaplity afterwards, as SetDecodeChipDefaultParam and FromArray do.
        /// </summary>
        public byte Registor { get; set; } = 0x8;

        public byte BlankVoltage
        {
            get
            {
                // Register bit 3 becomes bit 2 of the result and bits 1..0 stay in place, giving a
                // code from 0 to 7; the default 0x8 reads as 4.
                return (byte)((ByteOperation.GetBitsValue(Registor, 3, 3) << 2) + ByteOperation.GetBitsValue(Registor, 1, 0));
            }
            set
            {
                // Only the low three bits of value count: for 5 (binary 101) register bit 3 is set
                // and bits 1..0 become 01, and any higher bits of value are dropped.
                Registor = ByteOperation.SetBitsValue(Registor, 3, 3, (byte)((value >> 2) & 0x1));
                Registor = ByteOperation.SetBitsValue(Registor, 1, 0, (byte)((value) & 0x3));
                UpdateCabaplity();
                this.NotifyPropertyChanged("BlankVoltage");
            }
        }

        public bool BlankPattern
        {
            get
            {
                return ByteOperation.GetBitsValue(Registor, 2, 2) > 0;
            }
            set
            {
                Registor = ByteOperation.SetBitsValue(Registor, 2, 2, (byte)(value == true ? 1 : 0));
                UpdateCabaplity();
                this.NotifyPropertyChanged("BlankPattern");
            }
        }

        public override bool CopyTo(object obj)
        {
            if (null == obj)
                return false;

            if (!(obj is ChipDP32020NDDecodeParam))
                return false;

            ChipDP32020NDDecodeParam DecodeParam = (ChipDP32020NDDecodeParam)obj;
            // Registor is copied first, then both properties are assigned through their setters,
            // which makes the target rebuild its own ramTable and raise change notifications;
            // copying Registor alone would leave the target's table as it was.
            DecodeParam.Registor = this.Registor;
            DecodeParam.BlankVoltage = this.BlankVoltage;
            DecodeParam.BlankPattern = this.BlankPattern;
            return true;
        }

        public override object Clone()
        {
            ChipDP32020NDDecodeParam param = new ChipDP32020NDDecodeParam();
            // CopyTo fails only for a null or differently typed target, so with this fresh
            // instance the copy is returned.
            if (this.CopyTo(param))
                return param;

            return null;
        }



        public override void SetDecodeChipDefaultParam()
        {
            // Same value as the field initializer; UpdateCabaplity is called because writing
            // Registor does not refresh ramTable.
            this.Registor = 0x8;
            UpdateCabaplity();
        }


        #region  =====转换方法=====

        public override bool ToArray(ScanBoardProperty scanProperty, ref byte[] data)
        {
            /*
                * 只写消隐电压和图案，这两个参数的共有地址，防止将AddOnCode区域的数据重置 
                */

            if (data != null && data.Length > 0x18F)
            {
                // Only register bits 3..0 go into byte 398 (0x18E); higher register bits are not
                // stored and every other byte of data is left unchanged.
                data[398] = ByteOperation.GetBitsValue(Registor, 3, 0);
                return true;
            }

            return false;
        }


        public override bool FromArray(byte[] data, ref ScanBoardProperty scanProperty)
        {
            if (data == null || data.Length < 0x200)
                return false;

            // The whole byte is taken, including bits above 3, and the buffer must hold at least
            // 0x200 bytes, a larger minimum than ToArray's.
            Registor = data[398];
            UpdateCabaplity();

            return true;
        }

        #endregion

        #region ======发送/设置数据=======

        #region ===========接收卡校正参数==============

        public override List<ScanParamRegisterSendCmd> GetDecodeParamSendList()
        {
            List<ScanParamRegisterSendCmd> listCmd = new List<ScanParamRegisterSendCmd>();

            ScanParamRegisterSendCmd scanCmd = new ScanParamRegisterSendCmd()
            {
                Address = new RegisterAddress() { HightAddress = 0x200, LowAddress = (ushort)398 },
                DelayTimeMilllSecond = 0,
            };
            // The full register byte is sent in one command with no delay, addressed as high
            // 0x200, low 398, matching the buffer offset ToArray and FromArray use.
            scanCmd.ScanParamDataBytes = new byte[] { Registor };

            listCmd.Add(scanCmd);

            return listCmd;
        }

        #endregion


        #endregion


        #region ====== 128 RAM数据表 ======

        /// <summary>
        /// Table text that GetDecodeRamTable expands; it keeps this initial literal until
        /// UpdateCabaplity first runs on this instance.
        /// </summary>
        string ramTable = "020202020202020208";

        private void UpdateCabaplity()
        {
            int blankVoltage = BlankVoltage;
            int blankPattern = BlankPattern ? 1 : 0;
            byte[] defaultTable = new byte[] { 0x0, 0x2, 0x0, 0x2, 0x0, 0x2, 0x0, 0x2, 0x0, 0x2, 0x0, 0x2, 0x0, 0x2, 0x0, 0x2, 0x0, 0x8 };

            // Each tuple pairs a position in defaultTable with one setting bit, and each bit goes
            // to two adjacent positions: 8-9 voltage bit 2, 10-11 the pattern, 12-13 voltage bit
            // 1, 14-15 voltage bit 0. For voltage 5 with the pattern off, positions 8, 9, 14 and
            // 15 get 1 and 10 to 13 get 0.
            List<Tuple<int, int, int>> pairList = new List<Tuple<int, int, int>>()
                {
                    Tuple.Create(8, 0, (blankVoltage & 0x4) >> 2),
                    Tuple.Create(9, 0, (blankVoltage & 0x4) >> 2),
                    Tuple.Create(10, 0, blankPattern & 0x1),
                    Tuple.Create(11, 0, blankPattern & 0x1),
                    Tuple.Create(12, 0, (blankVoltage & 0x2) >> 1),
                    Tuple.Create(13, 0, (blankVoltage & 0x2) >> 1),
                    Tuple.Create(14, 0, blankVoltage & 0x1),
                    Tuple.Create(15, 0, blankVoltage & 0x1),
                };

            ramTable = DecodeChipParamBase.DecodeScanboardData(defaultTable, pairList);
        }

        /// <summary>
        /// DP3202 0ND 128 ram表
        /// </summary>
        /// <returns></returns>
        public override byte[] GetDecodeRamTable(ScanBoardProperty scanBoard)
        {
            byte[] array = null;
            // DecType is set before the base call, which receives this same scanBoard, and
            // DecodeParallel and TimingConfigMode are assigned after it so these are the values
            // left on the board; the base call's return value is not used.
            scanBoard.StandardLedModuleProp.DecType = this.DecodeChipType;
            base.GetDecodeRamTable(scanBoard);
            scanBoard.DecodeParamCBB.DecodeParallel = 0;
            scanBoard.DecodeParamCBB.TimingConfigMode = 0x1; 

            List<Tuple<int, int, int>> VirtualPairList = new List<Tuple<int, int, int>>()
                {
                    Tuple.Create(0,0,20),
                };

            // The current ramTable is processed as a char array with the single pair (0, 0, 20),
            // and a clone of the result is stored as table C.
            var processedArray = DecodeChipParamBase.ProcessArray(ramTable.ToCharArray(), VirtualPairList);
            scanBoard.DecodeParamCBB.DecodeRamTableC = (char[])(processedArray.Clone());

            // Both base addresses are rounded up to an even count: a 37-entry processed table
            // gives 38, and adding a 10-entry table A (null counts as 0) gives 47, rounded to 48.
            scanBoard.DecodeParamCBB.ScanSwitchBaseAddr = (uint)(processedArray.Length % 2 == 0 ? processedArray.Length : processedArray.Length + 1);
            var DecodeRamTableALen = scanBoard.DecodeParamCBB.DecodeRamTableA == null ? 0 : scanBoard.DecodeParamCBB.DecodeRamTableA.Length;
            scanBoard.DecodeParamCBB.FirstScanSwitchBaseAddr = (uint)((processedArray.Length + DecodeRamTableALen) % 2 == 0 ? processedArray.Length + DecodeRamTableALen : processedArray.Length + DecodeRamTableALen + 1);
            // CopyArrayMerge combines the processed table with tables A and B into array, which is
            // returned as that call leaves it.
            DecodeChipParamBase.CopyArrayMerge(processedArray, scanBoard.DecodeParamCBB.DecodeRamTableA, scanBoard.DecodeParamCBB.DecodeRamTableB, ref array);

            return array;
        }

        #endregion

    }
}
