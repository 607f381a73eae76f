using System.Collections.Generic;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.Files
{
    /// <summary>
    /// The OE (blanking) table of a card's gray settings. No slice gives the table's layout or how
    /// sub-fields are shared between refreshes, so it makes neither: the division is empty and no
    /// file is written (false), as the chips' own OE files (ChipGS6112OEFile) answer.
    /// </summary>
    public static class OEFileCreator
    {
        /// <summary>Sub-fields of each refresh; empty: the division is not known.</summary>
        public static bool DivideSubFieldNumPerRef(LowGrayQueryMode lowGrayQuery, GrayRealizeType grayRealize, byte grayDepth, GrayModeType grayMode, int subFields, out List<byte> arrayEachRef)
        {
            arrayEachRef = new List<byte>();
            return false;
        }

        /// <summary>Writes the OE table file; false: its layout is not known, nothing is written.</summary>
        public static bool SaveAsOETableFile(string fileName, GrayRealizeType grayRealize, LowGrayQueryMode lowGrayQuery, byte grayDepth, GrayModeType grayMode, int subFields)
        {
            return false;
        }
    }
}
