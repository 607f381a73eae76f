using System;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Driver-chip part of a receiving card's parameters (ScanBoardProperty.ChipPropey). A chip
    /// class derives from it, is marked [NeedReflect] and is found by its ChipType.
    /// </summary>
    [Serializable]
    public class ChipBaseExtendPropey
    {
        public ChipType ChipType { get; set; } = ChipType.Chip_CommonBase;

        /// <summary>Whether the chip's registers are decoded from the 0x02000000 block (FromArray).</summary>
        public virtual bool IsUseNewModule
        {
            get { return false; }
        }

        /// <summary>Raw bytes of the chip's special register group.</summary>
        public byte[] RegGoups { get; set; } = new byte[0];

        /// <summary>Reads the chip's values from the 0x02000000 block; the base class has none.</summary>
        public virtual void FromArray(byte[] data, ref ScanBoardProperty scanProp)
        {
        }

        /// <summary>Copies the values into des.</summary>
        public virtual void CopyTo(ChipBaseExtendPropey des)
        {
            if (des == null)
            {
                return;
            }
            des.ChipType = ChipType;
            des.RegGoups = RegGoups == null ? null : (byte[])RegGoups.Clone();
        }
    }
}
