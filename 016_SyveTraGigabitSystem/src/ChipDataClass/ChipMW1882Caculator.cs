using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// Gray-clock calculations of the MW1882 (ChipMW1882Info.CommonCaculator). The slice gives no
    /// formula of its own; written after its RZ single-wire sibling ChipKXRSL9838BCaculator (065),
    /// whose figures it keeps.
    /// </summary>
    public class ChipMW1882Caculator : ICommonCaculator
    {
        /// <summary>Gray depth of a gray-clock count: 16 above 32768, one bit less each halving, 10 at 1024 and below.</summary>
        public byte GetGrayScaleByGclkNumPerRef(ScanBoardProperty scanPop, int gclkNumPerRef)
        {
            if (gclkNumPerRef > 32768)
            {
                return 16;
            }
            if (gclkNumPerRef > 16384)
            {
                return 15;
            }
            if (gclkNumPerRef > 8192)
            {
                return 14;
            }
            if (gclkNumPerRef > 4096)
            {
                return 13;
            }
            if (gclkNumPerRef > 2048)
            {
                return 12;
            }
            if (gclkNumPerRef > 1024)
            {
                return 11;
            }
            return 10;
        }

        /// <summary>The chip's fixed gray clocks (257 a scan, 256 valid and lit); false: not derived from the card.</summary>
        public bool GetGclkInfoByPartNumPerRef(ScanBoardProperty scanBdProp, out int gclkNumPerScan, out int validGclkNumPerScan, out int brightGclkNumPerScan)
        {
            gclkNumPerScan = 257;
            validGclkNumPerScan = 256;
            brightGclkNumPerScan = 256;
            return false;
        }
    }
}
