/*
 * Turns a chip's GCLK count per refresh into a gray-scale bit depth, and reports fixed per-scan
 * GCLK counts. Both methods work only from their numeric arguments and constants, so an instance
 * keeps no state between calls.
 */
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    public class ChipKXRSL9838BCaculator : ICommonCaculator
    {
        /// <summary>
        /// 根据IC需刷新频率和最大亮度步数，计算灰度值
        /// </summary>
        /// <param name="gclkNumPerRef">最大的GCLK数</param>
        /// <returns>灰度，子场数</returns>
        public byte GetGrayScaleByGclkNumPerRef(ScanBoardProperty scanPop, int gclkNumPerRef)
        {
            byte grayScale;
            // Each branch doubles the threshold and adds one bit. For example, 5000 falls in
            // (4096, 8192] and gives 13. Counts of 1024 or less, including zero and negative
            // values, give 10.
            if (gclkNumPerRef > 65536)
            {
                // Above 32768 the result stays at 16, so this branch and the next one give the
                // same value.
                grayScale = 16;
            }
            else if (gclkNumPerRef > 32768)
            {
                grayScale = 16;
            }
            else if (gclkNumPerRef > 16384)
            {
                grayScale = 15;
            }
            else if (gclkNumPerRef > 8192)
            {
                grayScale = 14;
            }
            else if (gclkNumPerRef > 4096)
            {
                grayScale = 13;
            }
            else if (gclkNumPerRef > 2048)
            {
                grayScale = 12;
            }
            else if (gclkNumPerRef > 1024)
            {
                grayScale = 11;
            }
            else
            {
                grayScale = 10;
            }
            return grayScale;
        }

        public bool GetGclkInfoByPartNumPerRef(ScanBoardProperty scanBdProp,
            out int gclkNumPerScan, out int validGclkNumPerScan, out int brightGclkNumPerScan)
        {
            // The outputs are fixed at 257 GCLKs per scan, with 256 valid and 256 bright, whatever
            // scanBdProp holds. The method returns false after filling them.
            gclkNumPerScan = 257;
            brightGclkNumPerScan = 256;
            validGclkNumPerScan = 256;

            return false;
        }
        public ChipKXRSL9838BCaculator()
        {

        }
    }
}
