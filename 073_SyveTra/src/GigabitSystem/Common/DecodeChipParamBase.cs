using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Decoder-chip part of a receiving card's parameters (ScanBoardProperty.DecodeChipParamExtendProp).
    /// A decoder class derives from it, is marked [NeedReflect] (or exported as a DecodeChipParamBase)
    /// and is found by its DecodeChipType.
    /// </summary>
    [Serializable]
    public class DecodeChipParamBase : INotifyPropertyChanged
    {
        public DecodeType DecType { get; set; }

        /// <summary>Whether the decoder's values are read from the 0x02000000 block (FromArray).</summary>
        public virtual bool IsNewDecodeType
        {
            get { return false; }
        }

        /// <summary>Reads the decoder's values from the 0x02000000 block; the base class has none.</summary>
        public virtual bool FromArray(byte[] data, ref ScanBoardProperty scanProp)
        {
            return true;
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The decode type the class serves; the base class serves its DecType.</summary>
        public virtual DecodeType DecodeChipType
        {
            get { return DecType; }
        }

        /// <summary>Copies the values into obj; false when obj is not of this class.</summary>
        public virtual bool CopyTo(object obj)
        {
            DecodeChipParamBase des = obj as DecodeChipParamBase;
            if (des == null)
            {
                return false;
            }
            des.DecType = DecType;
            return true;
        }

        public virtual object Clone()
        {
            DecodeChipParamBase copy = (DecodeChipParamBase)Activator.CreateInstance(GetType());
            return CopyTo(copy) ? copy : null;
        }

        /// <summary>Puts the decoder's registers back to the chip's defaults; the base class has none.</summary>
        public virtual void SetDecodeChipDefaultParam()
        {
        }

        /// <summary>Writes the decoder's bytes into the 0x02000000 block; the base class writes none.</summary>
        public virtual bool ToArray(ScanBoardProperty scanProperty, ref byte[] data)
        {
            return data != null;
        }

        /// <summary>The register writes that set the decoder's parameters; the base class has none.</summary>
        public virtual List<ScanParamRegisterSendCmd> GetDecodeParamSendList()
        {
            return new List<ScanParamRegisterSendCmd>();
        }

        /// <summary>
        /// The decode RAM of the card: puts the card's timing registers (DecodeParamCBB) back to
        /// the standard decoding, rebuilds the row tables A and B of the module and returns them
        /// merged. A decoder class adds its own table C in front (CopyArrayMerge).
        /// </summary>
        public virtual byte[] GetDecodeRamTable(ScanBoardProperty scanBoard)
        {
            scanBoard.DecodeParamCBB = new DecodeParamCBBInfo();
            UpdateDecodeRamTable(scanBoard);
            byte[] merged = null;
            CopyArrayMerge(new char[0], scanBoard.DecodeParamCBB.DecodeRamTableA, scanBoard.DecodeParamCBB.DecodeRamTableB, ref merged);
            return merged;
        }

        /// <summary>
        /// Rebuilds the row tables of the module: table A holds, for each scan line in order, the
        /// row address code of the line (hex digit of its low nibble); table B the code of the
        /// first line, where a frame starts.
        /// </summary>
        public virtual void UpdateDecodeRamTable(ScanBoardProperty scanBoard)
        {
            LEDModuleProperty module = scanBoard.StandardLedModuleProp;
            int lines = Math.Max(1, (int)module.ScanType);
            byte[] codes = module.ScanABCDCode ?? new byte[0];
            char[] tableA = new char[lines];
            for (int i = 0; i < lines; i++)
            {
                tableA[i] = HexDigit(i < codes.Length ? codes[i] : i);
            }
            scanBoard.DecodeParamCBB.DecodeRamTableA = tableA;
            scanBoard.DecodeParamCBB.DecodeRamTableB = new char[] { tableA[0] };
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// A decode table as the chip slices keep it, one hex digit per entry: each item
        /// (entry, bit, value) sets bit "bit" of entry "entry" of the default table to value (0 or 1).
        /// </summary>
        public static string DecodeScanboardData(byte[] defaultTable, List<Tuple<int, int, int>> bitList)
        {
            byte[] table = (byte[])defaultTable.Clone();
            foreach (Tuple<int, int, int> item in bitList)
            {
                if (item.Item1 < 0 || item.Item1 >= table.Length)
                {
                    continue;
                }
                byte mask = (byte)(1 << item.Item2);
                table[item.Item1] = (byte)((item.Item3 & 0x1) == 0 ? table[item.Item1] & ~mask : table[item.Item1] | mask);
            }
            return new string(table.Select(b => HexDigit(b)).ToArray());
        }

        /// <summary>
        /// A copy of the decode table with the counts of its loops written in: each item
        /// (low, high, count) puts the low hex digit of count at entry "low" and the next digit at
        /// entry "high" (entries beyond the table are left out).
        /// </summary>
        public static char[] ProcessArray(char[] table, List<Tuple<int, int, int>> countList)
        {
            char[] result = (char[])table.Clone();
            foreach (Tuple<int, int, int> item in countList)
            {
                if (item.Item2 >= 0 && item.Item2 < result.Length && item.Item2 != item.Item1)
                {
                    result[item.Item2] = HexDigit((item.Item3 >> 4) & 0xF);
                }
                if (item.Item1 >= 0 && item.Item1 < result.Length)
                {
                    result[item.Item1] = HexDigit(item.Item3 & 0xF);
                }
            }
            return result;
        }

        /// <summary>
        /// The decode RAM: table C from entry 0, table A from C's length rounded up to even, table B
        /// from the length of C and A rounded up to even (ScanSwitchBaseAddr, FirstScanSwitchBaseAddr);
        /// one byte per entry, the value of its hex digit. Null tables count as empty.
        /// </summary>
        public static void CopyArrayMerge(char[] tableC, char[] tableA, char[] tableB, ref byte[] result)
        {
            tableC = tableC ?? new char[0];
            tableA = tableA ?? new char[0];
            tableB = tableB ?? new char[0];
            int startA = tableC.Length + tableC.Length % 2;
            int startB = (tableC.Length + tableA.Length) + (tableC.Length + tableA.Length) % 2;
            startB = Math.Max(startB, startA + tableA.Length);
            result = new byte[startB + tableB.Length];
            for (int i = 0; i < tableC.Length; i++)
            {
                result[i] = DigitValue(tableC[i]);
            }
            for (int i = 0; i < tableA.Length; i++)
            {
                result[startA + i] = DigitValue(tableA[i]);
            }
            for (int i = 0; i < tableB.Length; i++)
            {
                result[startB + i] = DigitValue(tableB[i]);
            }
        }

        private static char HexDigit(int value)
        {
            return "0123456789ABCDEF"[value & 0xF];
        }

        private static byte DigitValue(char digit)
        {
            return (byte)Convert.ToInt32(digit.ToString(), 16);
        }
    }
}
