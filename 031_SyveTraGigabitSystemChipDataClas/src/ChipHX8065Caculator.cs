/*
 * Chip arithmetic for the scan board. Every GCLK-per-scan figure is 1024 divided by the sub-field
 * count using integer division. The gray depth is picked from a gamma value built from that
 * figure, the refresh count and the low-gray level register. A sub-field count or level of 0
 * throws here uncaught.
 */
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.ChipDataClass;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using System;
using System.ComponentModel.Composition;
using System.IO.Ports;
using System.Windows.Forms;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    public class ChipHX8065Caculator : ICommonCaculator
    {
        /// <summary>
        /// All three outputs get the same value; for example, 8 sub-fields give 128 each.
        /// </summary>
        public bool GetGclkInfoByPartNumPerRef(ScanBoardProperty scanBdProp, out int gclkNumPerScan, out int validGclkNumPerScan, out int brightGclkNumPerScan)
        {
            var partNumPerRef = scanBdProp.SubFields;
            gclkNumPerScan = 1024 / partNumPerRef;
            validGclkNumPerScan = 1024 / partNumPerRef;
            brightGclkNumPerScan = 1024 / partNumPerRef;
            return true;
        }

        public int GetGclkNumPerScan(int sub)
        {
            return 1024 / sub;
        }

        public byte GetGrayScaleByGclkNumPerRef(ScanBoardProperty scanPop, int gclkNumPerRef)
        {

            byte maxGrayValue = (scanPop.ChipPropey as ChipHX8065RGBVExtendProperty).Reg_LowGrayHighBrushLevel;
            // The refresh count is capped at 255, matching the cap the capability writes into
            // RefNumPerVsToReg_0x0B.
            int  refNumPerVs = scanPop.RefNumPerVs > 255 ? 255 : scanPop.RefNumPerVs;  
            // Evaluated left to right in integers: 8 sub-fields, 40 refreshes and level 2 give
            // 128*40/2-1 = 2559, which selects 12.
            int gammaVal = (1024 / scanPop.SubFields * refNumPerVs / maxGrayValue) - 1;
            byte grayScale = 14;
            // The thresholds 2048, 4096, 8192 and 16384 pick depths 11 to 14; above 16384 the
            // default of 14 stands.
            if (gammaVal <= System.Math.Pow(2, 11))
                grayScale = 11;
            else if (gammaVal <= System.Math.Pow(2, 12))
                grayScale = 12;
            else if (gammaVal <= System.Math.Pow(2, 13))
                grayScale = 13;
            else if (gammaVal > System.Math.Pow(2, 13) && gammaVal <= System.Math.Pow(2, 14))
                grayScale = 14;

            // Capped at 16383.
            scanPop.MaxGammaValue = gammaVal >= (Math.Pow(2, 14) - 1) ? ((int)Math.Pow(2, 14) - 1) : gammaVal;
            return grayScale;
        }
    }
}
