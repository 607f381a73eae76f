using System;
using System.ComponentModel;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Driver-chip part of a receiving card's parameters (ScanBoardProperty.ChipPropey). A chip
    /// class derives from it, is marked [NeedReflect] and is found by its ChipType.
    /// </summary>
    [Serializable]
    public class ChipBaseExtendPropey : INotifyPropertyChanged
    {
        /// <summary>A value of the chip changed.</summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public ChipType ChipType { get; set; } = ChipType.Chip_CommonBase;

        /// <summary>Whether the chip's registers are decoded from the 0x02000000 block (FromArray).</summary>
        public virtual bool IsUseNewModule
        {
            get { return false; }
        }

        /// <summary>Raw bytes of the chip's special register group.</summary>
        public byte[] RegGoups { get; set; } = new byte[0];

        /// <summary>Reads the chip's values from the 0x02000000 block; the base class has none.</summary>
        public virtual bool FromArray(byte[] data, ref ScanBoardProperty scanProp)
        {
            return true;
        }

        /// <summary>Copies the values into obj; false when obj is no chip property.</summary>
        public virtual bool CopyTo(object obj)
        {
            ChipBaseExtendPropey des = obj as ChipBaseExtendPropey;
            if (des == null)
            {
                return false;
            }
            des.ChipType = ChipType;
            des.RegGoups = RegGoups == null ? null : (byte[])RegGoups.Clone();
            return true;
        }

        public virtual object Clone()
        {
            ChipBaseExtendPropey copy = (ChipBaseExtendPropey)Activator.CreateInstance(GetType());
            return CopyTo(copy) ? copy : null;
        }

        /// <summary>Version of the chip's register library the card runs.</summary>
        public virtual byte ChipLibVersion
        {
            get { return 0; }
        }

        /// <summary>Writes the chip's bytes into the 0x02000000 block; the base class writes none.</summary>
        public virtual bool ToArray(ScanBoardProperty scanProperty, ref byte[] data)
        {
            return data != null;
        }

        /// <summary>Takes the card settings the chip's registers depend on; the base chip has none.</summary>
        public virtual bool UpdateParamer(ScanBoardProperty scanBoardProperty)
        {
            return true;
        }

        /// <summary>Puts the chip's registers back to their defaults; the base class has none.</summary>
        public virtual void SetChipRegisterDefaultValue()
        {
        }
    }
}
