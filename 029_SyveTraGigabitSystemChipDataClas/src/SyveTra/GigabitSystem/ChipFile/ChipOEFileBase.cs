using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipFile
{
    /// <summary>A chip's OE (blanking) table: its bytes and its file. The base chip has none.</summary>
    public abstract class ChipOEFileBase
    {
        /// <summary>Writes the chip's OE table file; false when the chip has none.</summary>
        public abstract bool SaveAsOETableFile(string filename, ref ScanBoardProperty scanBdProp);

        /// <summary>The chip's OE table for the minimum OE; null when the chip has none (as ChipScannerConfigDataBase.GetNewOETable).</summary>
        public virtual byte[] GetNewOETableData(ScanBoardProperty scanBdProp, int minOE)
        {
            return null;
        }
    }
}
