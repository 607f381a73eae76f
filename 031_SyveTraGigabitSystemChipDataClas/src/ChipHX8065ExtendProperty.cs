/*
 * Holds a serializable image of the chip's configuration registers: sixteen 16-bit words in
 * RegisterArray plus a separate FirstRegValue. Each typed property reads or writes one bit range
 * inside one word through UShortOperation, passing the high bit and then the low bit, so a setter
 * changes just that one word. CopyTo and Clone duplicate both the array contents and
 * FirstRegValue.
 */
using System;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.ChipDataClass.ChipCommonData;


namespace SyveTra.GigabitSystem.ChipDataClass
{
    [Serializable]
    public class ChipHX8065ExtendProperty : ChipBaseExtendPropey
    {
        /// <summary>
        /// Sixteen words by default, of which the properties use indexes 1 to 7. The setter can
        /// swap in another array, and CopyTo copies this array's length into the target.
        /// </summary>
        public ushort[] RegisterArray { get; set; } = new ushort[16];
        public ushort FirstRegValue { get; set; }
        public ChipHX8065ExtendProperty()
        {
            // The same ChipType value that ChipHX8065Info reports.
            ChipType = new ChipType(473, false);
        }

        public byte WaitTime
        {
            // Bits 5..0 of word 6, cast to byte.
            get { return (byte)(UShortOperation.GetBitsValue(RegisterArray[6], 5, 0)); }
            set { RegisterArray[6] = UShortOperation.SetBitsValue(RegisterArray[6], 5, 0, (ushort)value); }
        }

        public byte LowGreyOrderOpt2
        {
            // Bits 7..5 of word 1.
            get { return (byte)(UShortOperation.GetBitsValue(RegisterArray[1], (byte)7, (byte)5)); }
            set
            {
                if (value < 1 && value > 5)
                    value = 0;
                RegisterArray[1] = UShortOperation.SetBitsValue(RegisterArray[1], (byte)7, (byte)5, value); ;
            }
        }
        public byte SettingTime
        {
            get { return (byte)(UShortOperation.GetBitsValue(RegisterArray[1], 4, 0)); }
            set { RegisterArray[1] = UShortOperation.SetBitsValue(RegisterArray[1], 4, 0, (ushort)value); }
        }

        public byte CurrentGain
        {
            // Bits 6..0 of word 2 pass through GetCurrentGain unchanged and are narrowed to byte;
            // the setter stores the value as given.
            get { ushort currentGain = UShortOperation.GetBitsValue(RegisterArray[2], 6, 0); return (byte)GetCurrentGain(currentGain); }
            set { ushort regValue = SetCurrentGain(value); RegisterArray[2] = UShortOperation.SetBitsValue(RegisterArray[2], 6, 0, regValue); }
        }

        public ushort ErrorCurrentGain
        {
            get
            {
                // Reads FirstRegValue rather than RegisterArray, using the same bits 6..0.
                ushort errorValue = UShortOperation.GetBitsValue(FirstRegValue, 6, 0);
                return GetCurrentGain(errorValue);
            }
            set { ushort regValue = SetCurrentGain(value); FirstRegValue = UShortOperation.SetBitsValue(FirstRegValue, 6, 0, regValue); }
        }


        public byte OutputVolt
        {
            // Word 3 is split three ways: OutputVolt in bits 7..6, FirstLineDark in bits 5..1 and
            // Reserved in bit 0.
            get => (byte)UShortOperation.GetBitsValue(RegisterArray[3], 7, 6);
            set { RegisterArray[3] = UShortOperation.SetBitsValue(RegisterArray[3], 7, 6, (ushort)value); }
        }

        public byte FirstLineDark
        {
            get => (byte)UShortOperation.GetBitsValue(RegisterArray[3], 5, 1);
            set { RegisterArray[3] = UShortOperation.SetBitsValue(RegisterArray[3], 5, 1, (ushort)value); }
        }

        public byte Reserved
        {
            get => (byte)UShortOperation.GetBitsValue(RegisterArray[3], 0, 0);
            set { RegisterArray[3] = UShortOperation.SetBitsValue(RegisterArray[3], 0, 0, (ushort)value); }
        }

        public byte LowGreyColor
        {
            // Bits 7..5 of word 4.
            get => (byte)UShortOperation.GetBitsValue(RegisterArray[4], 7, 5);
            set { RegisterArray[4] = UShortOperation.SetBitsValue(RegisterArray[4], 7, 5, (ushort)value); }
        }


        public byte CouplingOptimizationEnOne
        {
            // Word 5 holds CouplingOptimizationEnOne in bit 7, SavePowerMode in bit 4 and
            // ShadowLevel in bits 3..0.
            get => (byte)UShortOperation.GetBitsValue(RegisterArray[5], 7, 7);
            set { RegisterArray[5] = UShortOperation.SetBitsValue(RegisterArray[5], 7, 7, (ushort)value); }
        }
        public bool SavePowerMode
        {
            // True only when the bit reads exactly 1; the setter writes 1 or 0.
            get => (UShortOperation.GetBitsValue(RegisterArray[5], 4, 4) == 1);
            set { RegisterArray[5] = UShortOperation.SetBitsValue(RegisterArray[5], 4, 4, (ushort)(value ? (byte)1 : (byte)(0))); }
        }
        public byte ShadowLevel
        {
            get => (byte)UShortOperation.GetBitsValue(RegisterArray[5], 3, 0);
            set { RegisterArray[5] = UShortOperation.SetBitsValue(RegisterArray[5], 3, 0, (ushort)value); }
        }
        public bool CouplingOptimizationEnTwo
        {
            get => (UShortOperation.GetBitsValue(RegisterArray[6], 4, 4) == 1);
            set { RegisterArray[6] = UShortOperation.SetBitsValue(RegisterArray[6], 4, 4, (ushort)(value ? (byte)1 : (byte)0)); }
        }
        public byte CouplingOptimization
        {
            get => (byte)(UShortOperation.GetBitsValue(RegisterArray[6], 3, 0));
            set { RegisterArray[6] = UShortOperation.SetBitsValue(RegisterArray[6], 3, 0, (ushort)value); }
        }
        public bool CouplingOptimizationEnAdd
        {
            // Word 7 holds CouplingOptimizationEnAdd in bit 5 and CouplingOptimizationVo in bits
            // 4..1.
            get => (UShortOperation.GetBitsValue(RegisterArray[7], 5, 5) == 1);
            set { RegisterArray[7] = UShortOperation.SetBitsValue(RegisterArray[7], 5, 5, (ushort)(value ? (byte)1 : (byte)(0))); }
        }
        public byte CouplingOptimizationVo
        {
            get => (byte)UShortOperation.GetBitsValue(RegisterArray[7], 4, 1);
            set { RegisterArray[7] = UShortOperation.SetBitsValue(RegisterArray[7], 4, 1, (ushort)value); }
        }
        public override bool IsUseNewModule => true;

        public override byte ChipLibVersion => 0;

        /// <summary>
        /// Returns false, changing nothing, for null or for an object that is not a
        /// ChipHX8065ExtendProperty. Otherwise it copies FirstRegValue and the words into the
        /// target's existing array, so a shorter target array makes Array.Copy throw. A null
        /// RegisterArray is skipped, and the target keeps its own words.
        /// </summary>
        public override bool CopyTo(object obj)
        {
            if (obj == null) return false;
            if (!(obj is ChipHX8065ExtendProperty)) return false;
            var chipProerty = (ChipHX8065ExtendProperty)obj;
            chipProerty.FirstRegValue = FirstRegValue;
            if (null != RegisterArray)
                Array.Copy(RegisterArray, chipProerty.RegisterArray, RegisterArray.Length);
            return true;
        }

        /// <summary>
        /// Builds a fresh instance whose default 16-word array receives the copy; it returns null
        /// only if CopyTo refuses.
        /// </summary>
        public override object Clone()
        {
            var newPropeety = new ChipHX8065ExtendProperty();
            if (null != newPropeety && CopyTo(newPropeety))
                return newPropeety;
            return null;
        }

        /// <summary>
        /// Stores the value as given, with no conversion.
        /// </summary>
        private ushort SetCurrentGain(ushort value)
        {
            ushort hexStr = value;

            return hexStr;
        }
        private ushort GetCurrentGain(ushort value)
        {
            ushort decStr = value;
            return decStr;
        }
    }
}
