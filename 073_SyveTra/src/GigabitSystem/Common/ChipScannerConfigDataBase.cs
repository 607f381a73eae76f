using System.Collections.Generic;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// What a driver chip sets in a receiving card's parameters beyond its registers: driver
    /// function, OE (blanking) table, extra blocks and the smart (brightness) mode.
    /// </summary>
    public abstract class ChipScannerConfigDataBase
    {
        public abstract ChipType ChipType { get; }

        /// <summary>Version of the chip's register library the card runs.</summary>
        public virtual byte ChipLibVersion
        {
            get { return 0; }
        }

        /// <summary>Sets the card's module to this chip with the driver function the chip needs.</summary>
        public virtual void ScanBoardPropertyConfigEx(ref ScanBoardProperty scanProperty)
        {
            if (scanProperty == null)
            {
                return;
            }
            scanProperty.StandardLedModuleProp.DriverChipType = ChipType;
            scanProperty.DriverFucntion = CommonCaculator.GetHWDriverFunction(ChipType);
        }

        /// <summary>The card's parameters with the chip's extension data; the base class adds none.</summary>
        public virtual ScanBoardProperty UpDataExtendParam(ScanBoardProperty scanProperty)
        {
            return scanProperty;
        }

        /// <summary>The OE table for the minimum OE; null when the chip has none.</summary>
        public virtual byte[] GetNewOETable(ScanBoardProperty scanBoardProp, int minOE)
        {
            return null;
        }

        /// <summary>Writes the OE table file; false when the chip has none.</summary>
        public virtual bool GetOETableCreateFile(string oefilename, ScanBoardProperty scanBoardProp)
        {
            return false;
        }

        /// <summary>Blocks to write besides the standard parameters; the base class has none.</summary>
        public virtual List<SendWriteDataPackages> GetOtherSendWriteDataPackages()
        {
            return new List<SendWriteDataPackages>();
        }

        /// <summary>Smart-mode byte: 1 when smart mode is on, else 0.</summary>
        public virtual byte GetSmartMode(bool isSmartMode, ScreenDriveType screenType)
        {
            return (byte)(isSmartMode ? 1 : 0);
        }
    }
}
