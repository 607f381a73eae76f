/*
 * Holds the SM16399 chip's extended settings as a 37-word register image plus a 7-word block of
 * bad-point removal values, and exposes named settings as bit ranges inside those words. Every
 * setting property reads or writes one or two RegisterArray elements through UShortOperation, so
 * the array is the only store behind them. CopyTo first pads the source's arrays to their fixed
 * lengths, then gives the target arrays of those lengths and copies the words across; Clone builds
 * a fresh instance and fills it through CopyTo. Several settings share a word (for example 7, 9,
 * 14, 18, 19, 24), so their bit ranges are laid out not to overlap.
 */
using System;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    [Serializable]
    public class ChipSM16399ExtendProperty : ChipBaseExtendPropey
    {
        /// <summary>
        /// Size of the register image; the highest index used by the properties below is 35, which
        /// fits inside it.
        /// </summary>
        public const int REG_LENGTH = 37;
        public const int REMOVEBADPOINTSLENGTH = 7;
        /// <summary>
        /// Kept outside RegisterArray; CopyTo and Clone carry over only the two arrays.
        /// </summary>
        public UInt16 FirstRegValue { get; set; }

        /// <summary>
        /// Zero-filled at construction; every setting property below indexes straight into this
        /// array.
        /// </summary>
        public UInt16[] RegisterArray { get; set; } = new UInt16[REG_LENGTH];

        public UInt16[] RemoveBadPointsRegValue { get; set; } = new UInt16[REMOVEBADPOINTSLENGTH];

        public ChipSM16399ExtendProperty()
            : base()
        {
            // The constructor fixes the chip type to SM16399, so both new objects and clones
            // report that protocol.
            ChipType = new ChipType(ProtocolEnum.ChipProtocolType.SM16399, false);
        }

        /// <summary>
        /// Returns false for null or for an object of another type; otherwise it overwrites the
        /// target's two arrays with copies of this object's words and returns true.
        /// </summary>
        public override bool CopyTo(object obj)
        {
            if (obj == null) { return false; }
            if (!(obj is ChipSM16399ExtendProperty)) { return false; }
            ChipSM16399ExtendProperty cp = (ChipSM16399ExtendProperty)obj;

            //reset RegisterArray length
            if (RegisterArray.Length < REG_LENGTH)
            {
                // Growing keeps existing words at their indexes and zero-fills the rest; a 30-word
                // array becomes 37 words with indexes 30 to 36 set to 0. Note this pads the source
                // object itself, not just the copy.
                UInt16[] temp = (UInt16[])RegisterArray;
                RegisterArray = new UInt16[REG_LENGTH];
                Array.Copy(temp, RegisterArray, temp.Length);
            }

            // This compares references, not contents: unless the target already holds the very
            // same array instance, it gets a new 37-word array, so the copy does not share storage
            // with the source.
            if (cp.RegisterArray == null || cp.RegisterArray != RegisterArray)
                cp.RegisterArray = new UInt16[REG_LENGTH];

            if (RegisterArray != null)
                Array.Copy(RegisterArray, cp.RegisterArray, RegisterArray.Length);

            //reset RemoveBadPointsRegValue array length
            if (RemoveBadPointsRegValue.Length < REMOVEBADPOINTSLENGTH)
            {
                UInt16[] temp = (UInt16[])RemoveBadPointsRegValue;
                RemoveBadPointsRegValue = new UInt16[REMOVEBADPOINTSLENGTH];
                Array.Copy(temp, RemoveBadPointsRegValue, temp.Length);
            }

            // Same reference check as for RegisterArray, giving the target its own 7-word array
            // before the copy.
            if (cp.RemoveBadPointsRegValue == null || cp.RemoveBadPointsRegValue != RemoveBadPointsRegValue)
                cp.RemoveBadPointsRegValue = new UInt16[REMOVEBADPOINTSLENGTH];

            if (RemoveBadPointsRegValue != null)
                Array.Copy(RemoveBadPointsRegValue, cp.RemoveBadPointsRegValue, RemoveBadPointsRegValue.Length);

            return true;
        }

        /// <summary>
        /// CopyTo's type check always passes for the new instance, so the result carries the
        /// SM16399 chip type from the constructor plus copies of both arrays.
        /// </summary>
        public override object Clone()
        {
            ChipSM16399ExtendProperty cp = new ChipSM16399ExtendProperty();

            if (CopyTo(cp))
                return cp;

            return null;
        }

        #region Gamut
        //Reg23.3:0
        public byte ShadowEliminationLevel1
        {
            // UShortOperation calls take the high bit and then the low bit of the range, matching
            // the Reg23.3:0 note above; the setter writes the whole word back into the array.
            get { return (byte)UShortOperation.GetBitsValue(RegisterArray[23], 3, 0); }
            set { RegisterArray[23] = UShortOperation.SetBitsValue(RegisterArray[23], 3, 0, value); }
        }

        //Reg23.6:4
        public byte EliminationGhostedText
        {
            get { return (byte)UShortOperation.GetBitsValue(RegisterArray[23], 6, 4); }
            set { RegisterArray[23] = UShortOperation.SetBitsValue(RegisterArray[23], 6, 4, value); }
        }

        //Reg27.7
        public bool ShadowEliminationLevel2En
        {
            // Single-bit flags read as true when the bit is set and write 1 for true and 0 for
            // false.
            get { return ((byte)UShortOperation.GetBitsValue(RegisterArray[27], 7, 7)) > 0 ? true : false; }
            set { RegisterArray[27] = UShortOperation.SetBitsValue(RegisterArray[27], 7, 7, (ushort)(value ? 1 : 0)); }
        }

        //Reg27.3:0
        public byte ShadowEliminationLevel2
        {
            get { return (byte)UShortOperation.GetBitsValue(RegisterArray[27], 3, 0); }
            set { RegisterArray[27] = UShortOperation.SetBitsValue(RegisterArray[27], 3, 0, value); }
        }

        //Reg24.3:0
        public byte FirstLineDarkCompensationLevel
        {
            get { return (byte)UShortOperation.GetBitsValue(RegisterArray[24], 3, 0); }
            set { RegisterArray[24] = UShortOperation.SetBitsValue(RegisterArray[24], 3, 0, value); }
        }

        //Reg12.4:0
        public byte FirstLineDarkCompensationTime
        {
            get { return (byte)UShortOperation.GetBitsValue(RegisterArray[12], 4, 0); }
            set { RegisterArray[12] = UShortOperation.SetBitsValue(RegisterArray[12], 4, 0, value); }
        }

        //Reg9.3:2  
        public byte LowAshUniformity
        {
            get { return (byte)UShortOperation.GetBitsValue(RegisterArray[9], 3, 2); }
            set { RegisterArray[9] = UShortOperation.SetBitsValue(RegisterArray[9], 3, 2, value); }
        }

        //Reg19.7:4
        public byte LowAshCompensation1
        {
            get { return (byte)UShortOperation.GetBitsValue(RegisterArray[19], 7, 4); }
            set { RegisterArray[19] = UShortOperation.SetBitsValue(RegisterArray[19], 7, 4, value); }
        }

        //Reg22.2:0
        public byte LowAshCompensation2
        {
            get { return (byte)UShortOperation.GetBitsValue(RegisterArray[22], 2, 0); }
            set { RegisterArray[22] = UShortOperation.SetBitsValue(RegisterArray[22], 2, 0, value); }
        }

        //19.3:0
        public byte GradientTransitionOptimization1
        {
            get { return (byte)UShortOperation.GetBitsValue(RegisterArray[19], 3, 0); }
            set { RegisterArray[19] = UShortOperation.SetBitsValue(RegisterArray[19], 3, 0, value); }
        }

        /// <summary>
        /// Uses bits 6:4 of word 18, which it shares with CrossEliminationLevel in bits 2:0.
        /// </summary>
        public byte GradientTransitionOptimization2
        {
            get { return (byte)UShortOperation.GetBitsValue(RegisterArray[18], 6, 4); }
            set { RegisterArray[18] = UShortOperation.SetBitsValue(RegisterArray[18], 6, 4, value); }
        }

        /// <summary>
        /// Two-bit field in bits 7:6 of word 13, so the read value lies in 0 to 3.
        /// </summary>
        public byte CrossCouplingToAdjust
        {
            get { return (byte)UShortOperation.GetBitsValue(RegisterArray[13], 7, 6); }
            set { RegisterArray[13] = UShortOperation.SetBitsValue(RegisterArray[13], 7, 6, value); }
        }

        //Reg24.5
        public bool LedShortCircuitOptimization1En
        {
            get { return UShortOperation.GetBitsValue(RegisterArray[24], 5, 5) > 0 ? true : false; }
            set { RegisterArray[24] = UShortOperation.SetBitsValue(RegisterArray[24], 5, 5, (ushort)(value ? 1 : 0)); }
        }

        //Reg7.5:2
        public byte LedShortCircuitOptimization1
        {
            get { return (byte)UShortOperation.GetBitsValue(RegisterArray[7], 5, 2); }
            set { RegisterArray[7] = UShortOperation.SetBitsValue(RegisterArray[7], 5, 2, value); }
        }

        //Reg14.5:2
        public byte LedShortCircuitOptimization2
        {
            get { return (byte)UShortOperation.GetBitsValue(RegisterArray[14], 5, 2); }
            set { RegisterArray[14] = UShortOperation.SetBitsValue(RegisterArray[14], 5, 2, value); }
        }

        //Reg25.7
        public bool LedShortCircuitOptimization3En
        {
            get { return UShortOperation.GetBitsValue(RegisterArray[25], 7, 7) > 0 ? true : false; }
            set { RegisterArray[25] = UShortOperation.SetBitsValue(RegisterArray[25], 7, 7, (ushort)(value ? 1 : 0)); }
        }

        //Reg25.3:0
        public byte LedShortCircuitOptimization3
        {
            get { return (byte)UShortOperation.GetBitsValue(RegisterArray[25], 3, 0); }
            set { RegisterArray[25] = UShortOperation.SetBitsValue(RegisterArray[25], 3, 0, value); }
        }

        //Reg14.6
        public byte CouplingOptimization
        {
            // A single bit exposed as a byte, so reads give only 0 or 1.
            get { return (byte)UShortOperation.GetBitsValue(RegisterArray[14], 6, 6); }
            set { RegisterArray[14] = UShortOperation.SetBitsValue(RegisterArray[14], 6, 6, value); }
        }

        //Reg9.1:0+Reg10.7:0
        public UInt16 CrossVersionOptimization1
        {
            // A 10-bit value split across two words: bits 1:0 of word 9 are the top two bits and
            // word 10's low byte the rest. Setting 677 (0x2A5) stores 2 in word 9 and 0xA5 in word
            // 10; reading gives (2 << 8) + 0xA5 = 677.
            get { return (UInt16)((UShortOperation.GetBitsValue(RegisterArray[9], 1, 0) << 8) + UShortOperation.GetBitsValue(RegisterArray[10], 7, 0)); }
            set
            {
                RegisterArray[9] = UShortOperation.SetBitsValue(RegisterArray[9], 1, 0, (ushort)(value >> 8));
                RegisterArray[10] = UShortOperation.SetBitsValue(RegisterArray[10], 7, 0, (ushort)(value & 0xFF));
            }
        }

        //Reg26.7
        public bool CrossVersionOptimization2En
        {
            get { return (byte)UShortOperation.GetBitsValue(RegisterArray[26], 7, 7) > 0 ? true : false; }
            set { RegisterArray[26] = UShortOperation.SetBitsValue(RegisterArray[26], 7, 7, (ushort)(value ? 1 : 0)); }
        }

        //Reg26.3:0
        public byte CrossVersionOptimization2
        {
            get { return (byte)UShortOperation.GetBitsValue(RegisterArray[26], 3, 0); }
            set { RegisterArray[26] = UShortOperation.SetBitsValue(RegisterArray[26], 3, 0, value); }
        }

        //Reg5.7:0+Reg7.7:6
        public UInt16 CouplingLevel
        {
            // A 10-bit value with the high eight bits in word 5 and the low two bits in bits 7:6
            // of word 7. Setting 1023 stores 0xFF in word 5 and 3 in word 7; reading gives (0xFF
            // << 2) + 3 = 1023. Word 7 also holds LedShortCircuitOptimization1 in bits 5:2.
            get { return (UInt16)((UShortOperation.GetBitsValue(RegisterArray[5], 7, 0) << 2) + UShortOperation.GetBitsValue(RegisterArray[7], 7, 6)); }
            set
            {
                RegisterArray[5] = UShortOperation.SetBitsValue(RegisterArray[5], 7, 0, (ushort)(value >> 2));
                RegisterArray[7] = UShortOperation.SetBitsValue(RegisterArray[7], 7, 6, (ushort)(value & 0x3));
            }
        }

        //Reg18.2:0
        public byte CrossEliminationLevel
        {
            get { return (byte)UShortOperation.GetBitsValue(RegisterArray[18], 2, 0); }
            set { RegisterArray[18] = UShortOperation.SetBitsValue(RegisterArray[18], 2, 0, value); }
        }

        //Reg20.5:0  
        public int Gain
        {
            // A six-bit field, so it reads back in the range 0 to 63; the setter casts the int to
            // ushort before handing it over.
            get { return UShortOperation.GetBitsValue(RegisterArray[20], 5, 0); }
            set { RegisterArray[20] = UShortOperation.SetBitsValue(RegisterArray[20], 5, 0, (ushort)value); }
        }

        /// <summary>
        /// Read-only; F0reg and F5reg both return the low byte of word 35.
        /// </summary>
        public byte F0reg
        {
            get { return (byte)UShortOperation.GetBitsValue(RegisterArray[35], 7, 0); }
        }

        public byte F5reg
        {
            get { return (byte)UShortOperation.GetBitsValue(RegisterArray[35], 7, 0); }
        }
        #endregion


    }
}
