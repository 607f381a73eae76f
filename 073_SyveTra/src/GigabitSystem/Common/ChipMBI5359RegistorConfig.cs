using System;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Reads the MBI5359 register block into working copies of the chip property and the card's
    /// property; the caller copies them back (ScanBdPrpperty.CopyTo, ExtendProperty.CopyTo).
    /// </summary>
    public class ChipMBI5359RegistorConfig
    {
        /// <summary>Bytes of the MBI5359 register block.</summary>
        public const int RegisterLength = 54;

        public ChipMBI5359RegistorConfig(Chip5359RGBExtendProperty extendProperty, ScanBoardProperty scanBdProperty)
        {
            ExtendProperty = new Chip5359RGBExtendProperty();
            if (extendProperty != null)
            {
                extendProperty.CopyTo(ExtendProperty);
            }
            ScanBdPrpperty = new ScanBoardProperty();
            scanBdProperty.CopyTo(ScanBdPrpperty);
        }

        public Chip5359RGBExtendProperty ExtendProperty { get; private set; }

        public ScanBoardProperty ScanBdPrpperty { get; private set; }

        /// <summary>Takes the register bytes; a block of another length is refused.</summary>
        public bool FromBytes(byte[] data)
        {
            if (data == null || data.Length != RegisterLength)
            {
                return false;
            }
            ExtendProperty.RegisterList = (byte[])data.Clone();
            ScanBdPrpperty.ChipPropey = ExtendProperty;
            return true;
        }
    }
}
