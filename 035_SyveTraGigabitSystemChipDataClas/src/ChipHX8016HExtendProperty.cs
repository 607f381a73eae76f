/*
 * Holds the HX8016H chip configuration as an array of 16-bit register words. Typed properties read
 * and write bit fields inside that array. FirstRegValue is a separate word used for the error-gain
 * field. CopyTo and Clone duplicate the word values so that settings can be copied between chip
 * objects.
 */
using SyveTra.GigabitSystem.Common;
using System;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    [Serializable]
    public class ChipHX8016HExtendProperty : ChipBaseExtendPropey
    {
        public ChipHX8016HExtendProperty()
        {
            ChipType = new ChipType(456, false);
        }

        /// <summary>
        /// The setters index registers 1 through 7 directly. A replacement array shorter than 8
        /// makes those accessors throw.
        /// </summary>
        public ushort[] RegisterArray { get; set; } = new ushort[16];

        public override bool IsUseNewModule => true;

        public override byte ChipLibVersion
        {
            get
            {
                return 0;
            }
        }

        public ushort FirstRegValue { get; set; }

        /// <summary>
        /// 复位时间
        /// </summary>
        public byte WaitTime
        {
            // Register 6 bits 5 to 0 overlap the fields used by CouplingOptimizationEnTwo (bit 4)
            // and CouplingOptimization (bits 3 to 0). Writing this property therefore changes what
            // those two return.
            get => (byte)RegisterArray[6].GetBitsValue(5, 0);
            set
            {
                RegisterArray[6] = RegisterArray[6].SetBitsValue(5, 0, value);
            }
        }

        public byte LowGreyOrderOpt2
        {
            get
            {
                return (byte)RegisterArray[1].GetBitsValue(7, 5);
            }
            set
            {
                // Values outside 1 to 5 are stored as 0. For example, setting 6 reads back as 0.
                if (value < 1 || value > 5) { value = 0; }
                RegisterArray[1] = RegisterArray[1].SetBitsValue(7, 5, value);
            }
        }

        public byte SettingTime
        {
            get
            {
                return (byte)RegisterArray[1].GetBitsValue(4, 0);
            }
            set
            {
                RegisterArray[1] = RegisterArray[1].SetBitsValue(4, 0, value);
            }
        }
        /// <summary>
        /// 增益
        /// </summary>
        public byte CurrentGain
        {
            get
            {
                // The field is 7 bits wide, so the byte cast cannot lose data.
                ushort temp = RegisterArray[2].GetBitsValue(6, 0);
                return (byte)GetCurrentGain(temp);
            }
            set
            {
                ushort temp = SetCurrentGain(value);
                // Only the low 7 bits fit the field.
                RegisterArray[2] = RegisterArray[2].SetBitsValue(6, 0, temp);
            }
        }

        /// <summary>
        /// Both conversion helpers return their input unchanged, so the stored field equals the
        /// gain value.
        /// </summary>
        private ushort SetCurrentGain(ushort value)
        {
            return value;
        }

        private ushort GetCurrentGain(ushort value)
        {
            return value;
        }

        /// <summary>
        /// 增益
        /// </summary>
        public ushort ErrorCurrentGain
        {
            // Same 7-bit layout as CurrentGain, but held in FirstRegValue instead of the register
            // array.
            get
            {
                ushort temp = FirstRegValue.GetBitsValue(6, 0);
                return GetCurrentGain(temp);
            }
            set
            {
                ushort reg_value = SetCurrentGain(value);
                FirstRegValue = FirstRegValue.SetBitsValue(6, 0, reg_value);
            }
        }

        public byte OutputVolt
        {
            get
            {
                return (byte)RegisterArray[3].GetBitsValue(7, 6);
            }
            set
            {
                RegisterArray[3] = RegisterArray[3].SetBitsValue(7, 6, value);
            }
        }

        public byte FirstLineDark
        {
            get
            {
                return (byte)RegisterArray[3].GetBitsValue(5, 1);
            }
            set
            {
                RegisterArray[3] = RegisterArray[3].SetBitsValue(5, 1, value);
            }
        }

        public byte Reserved
        {
            get
            {
                return (byte)RegisterArray[3].GetBitsValue(0, 0);
            }
            set
            {
                RegisterArray[3] = RegisterArray[3].SetBitsValue(0, 0, value);
            }
        }

        public byte LowGreyColor
        {
            get
            {
                return (byte)RegisterArray[4].GetBitsValue(7, 5);
            }
            set
            {
                RegisterArray[4] = RegisterArray[4].SetBitsValue(7, 5, value);
            }
        }

        public byte CouplingOptimizationEnOne
        {
            get
            {
                return (byte)RegisterArray[5].GetBitsValue(7, 7);
            }
            set
            {
                RegisterArray[5] = RegisterArray[5].SetBitsValue(7, 7, value);
            }
        }

        public bool SavePowerMode
        {
            get
            {
                // The getter reports true only when the bit is exactly 1.
                return (RegisterArray[5].GetBitsValue(4, 4) == 1);
            }
            set
            {
                RegisterArray[5] = RegisterArray[5].SetBitsValue(4, 4, (ushort)(value ? 1 : 0));
            }
        }

        public byte ShadowLevel
        {
            get
            {
                return (byte)RegisterArray[5].GetBitsValue(3, 0);
            }
            set
            {
                RegisterArray[5] = RegisterArray[5].SetBitsValue(3, 0, value);
            }
        }

        public bool CouplingOptimizationEnTwo
        {
            get
            {
                return (RegisterArray[6].GetBitsValue(4, 4) == 1);
            }
            set
            {
                RegisterArray[6] = RegisterArray[6].SetBitsValue(4, 4, (ushort)(value ? 1 : 0));
            }
        }

        public byte CouplingOptimization
        {
            get
            {
                return (byte)RegisterArray[6].GetBitsValue(3, 0);
            }
            set
            {
                RegisterArray[6] = RegisterArray[6].SetBitsValue(3, 0, value);
            }
        }

        public bool CouplingOptimizationEnAdd
        {
            get
            {
                return (RegisterArray[7].GetBitsValue(5, 5) == 1);
            }
            set
            {
                RegisterArray[7] = RegisterArray[7].SetBitsValue(5, 5, (ushort)(value ? 1 : 0));
            }
        }

        public byte CouplingOptimizationVo
        {
            get
            {
                return (byte)RegisterArray[7].GetBitsValue(4, 1);
            }
            set
            {
                RegisterArray[7] = RegisterArray[7].SetBitsValue(4, 1, value);
            }
        }

        /// <summary>
        /// Copies only FirstRegValue and the register words, not base-class state. The words are
        /// copied into the destination's existing array, so the two objects don't share an array
        /// afterwards. The destination array must be at least as long as this one. A null source
        /// array leaves the destination's words unchanged.
        /// </summary>
        public override bool CopyTo(object obj)
        {
            if (obj == null) return false;
            if (!(obj is ChipHX8016HExtendProperty)) return false;

            ChipHX8016HExtendProperty dest = (ChipHX8016HExtendProperty)obj;
            dest.FirstRegValue = FirstRegValue;
            if (RegisterArray != null)
            {
                Array.Copy(RegisterArray, dest.RegisterArray, RegisterArray.Length);
            }
            return true;
        }

        /// <summary>
        /// The constructor sets ChipType, and CopyTo fills in the register state. CopyTo accepts
        /// any instance of this type, so a new instance is returned here.
        /// </summary>
        public override object Clone()
        {
            ChipHX8016HExtendProperty dest = new ChipHX8016HExtendProperty();
            if (CopyTo(dest))
            {
                return dest;
            }
            return null;
        }
    }
}
