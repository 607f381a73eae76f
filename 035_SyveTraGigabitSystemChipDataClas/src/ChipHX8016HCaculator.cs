/*
 * Gives the chip's GCLK counts per scan as 1024 divided by the sub-field count. It also derives
 * the gray depth from the sub-field count and the refresh count that the capability class has
 * already stored in the board property.
 */
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    public class ChipHX8016HCaculator : ICommonCaculator
    {
        /// <summary>
        /// All three outputs are the same value, 1024 / SubFields. A SubFields of 0 throws
        /// DivideByZeroException.
        /// </summary>
        public bool GetGclkInfoByPartNumPerRef(ScanBoardProperty scanBdProp, out int gclkNumPerScan, out int validGclkNumPerScan, out int brightGclkNumPerScan)
        {
            int partNum = scanBdProp.SubFields;
            gclkNumPerScan = 1024 / partNum;
            validGclkNumPerScan = 1024 / partNum;
            brightGclkNumPerScan = 1024 / partNum;
            return true;
        }

        public int GetGclkNumPerScan(int sub)
        {
            return 1024 / sub;
        }

        public byte GetGrayScaleByGclkNumPerRef(ScanBoardProperty scanPop, int gclkNumPerRef)
        {
            ChipHX8016HRGBVExtendProperty extend = scanPop.ChipPropey as ChipHX8016HRGBVExtendProperty;
            bool isADVMode = extend.IsAdvancedsMode;
            int maxGray = 0;
            int gamma_refresh = 0;

            // The refresh count is read from the property, not from the gclkNumPerRef argument,
            // and is capped at 255 to match the register.
            gamma_refresh = scanPop.RefNumPerVs > 255 ? 255 : scanPop.RefNumPerVs;
            if (isADVMode)
            {
                // Example in advanced mode with 16 sub-fields and 79 refreshes: 64 × 79 / 2 − 1 =
                // 2527.
                maxGray = (1024 / scanPop.SubFields) * gamma_refresh / 2 - 1;
            }
            else
            {
                maxGray = (1024 / scanPop.SubFields) * gamma_refresh - 1;
            }

            byte value = 14;
            // The bands cover every integer, so one of them always replaces the starting value.
            // For example, 2527 gives 13, and 65,279 (4 sub-fields, 255 refreshes) gives 16.
            if (maxGray <= 8192)
            {
                value = 13;
            }
            else if ((maxGray > 8192) && (maxGray <= 16384))
            {
                value = 14;
            }
            else if ((maxGray > 16384) && (maxGray <= 32768))
            {
                value = 15;
            }
            else if (maxGray > 32768)
            {
                value = 16;
            }

            scanPop.MaxGammaValue = maxGray;

            return value;
        }
    }
}
