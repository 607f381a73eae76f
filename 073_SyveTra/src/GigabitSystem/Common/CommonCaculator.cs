using System.Linq;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Calculations on module parameters.</summary>
    public static class CommonCaculator
    {
        /// <summary>
        /// Whether the first scanCount bytes are a scan sequence: each line 0..scanCount-1 once.
        /// </summary>
        public static bool FirstPointPosInScanIsValid(byte[] scanSequence, byte scanCount)
        {
            if (scanSequence == null || scanCount == 0 || scanSequence.Length < scanCount)
            {
                return false;
            }
            return scanSequence.Take(scanCount).All(b => b < scanCount)
                && scanSequence.Take(scanCount).Distinct().Count() == scanCount;
        }

        /// <summary>
        /// Row address codes in the order of the scan sequence: line i is driven with the code of
        /// line scanSequence[i]; the rest of the MAX_SCAN_NEW bytes stay zero.
        /// </summary>
        public static byte[] GetNewScanABCDCodeFromPointList(LEDModuleProperty module, byte[] scanSequence)
        {
            byte[] code = new byte[MaxValue.MAX_SCAN_NEW];
            byte[] old = module.ScanABCDCode ?? new byte[0];
            for (int i = 0; i < (int)module.ScanType && i < code.Length && i < scanSequence.Length; i++)
            {
                int line = scanSequence[i];
                code[i] = line < old.Length ? old[line] : (byte)line;
            }
            return code;
        }

        /// <summary>
        /// Driver function byte the receiving card needs for the chip: the one its chip info class
        /// gives, 0 (no special function) for other chips.
        /// </summary>
        public static byte GetHWDriverFunction(ChipType chipType)
        {
            ChipInfoBase info = SyveTra.GigabitSystem.ChipMaker.ChipDataMaker.GetChipInfo(chipType);
            return info == null ? (byte)0 : info.DriverFunction;
        }
    
        /// <summary>
        /// Shift units of a sub-field: the modules along the data direction (cabinet width over
        /// module width when data run column first, else height over height) times the points of a module.
        /// </summary>
        public static int CaculateShiftUnitNum(int modWidth, int modHeight, int modTotalPointInTable, DataDirectionType directionType, int cabinetRealWidth, int cabinetRealHeight)
        {
            int number = directionType == DataDirectionType.ColFirst ? cabinetRealWidth / modWidth : cabinetRealHeight / modHeight;
            return number * modTotalPointInTable;
        }
    }
}
