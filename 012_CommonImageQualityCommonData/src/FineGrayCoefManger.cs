using System;

namespace Common.ImageQuality.CommonData
{
    /// <summary>
    /// Crops the collected fine-grey (precise grayscale) calibration to the card's grey depth:
    /// the gamma table of the 1024 coefficient points at the card's depth, and the coefficient
    /// bytes each colour sends (1024 little-endian 16-bit values, LEDFineGrayInfo.RGrayCoeffs...)
    /// taken from the collected 22-bit calibration at those points.
    /// </summary>
    public static class FineGrayCoefManger
    {
        /// <summary>Number of coefficient points per colour (2048 bytes / 2).</summary>
        public const int CoefCount = 1024;

        /// <summary>
        /// Target code of each of the 1024 coefficient points: gamma 2.2 from 0 to
        /// maxLuminanceCode (65535 when 0 is given). With isCorrectBitDepth the codes are
        /// rounded to the card's grey depth (multiples of 2^(16 - grayDepth)), as a card without
        /// valid high bits shows only grayDepth bits.
        /// </summary>
        public static int[] CroppingGrayGammaTable(uint grayDepth, bool isCorrectBitDepth, int maxLuminanceCode)
        {
            int max = maxLuminanceCode > 0 ? maxLuminanceCode : 65535;
            int step = isCorrectBitDepth && grayDepth > 0 && grayDepth < 16 ? 1 << (16 - (int)grayDepth) : 1;
            var table = new int[CoefCount];
            for (int i = 0; i < CoefCount; i++)
            {
                double code = max * Math.Pow(i / (double)(CoefCount - 1), 2.2);
                int value = (int)Math.Round(code / step) * step;
                table[i] = Math.Min(value, max);
            }
            return table;
        }

        /// <summary>
        /// Fills fgi's RGrayCoeffs, GGrayCoeffs and BGrayCoeffs from its collected 22-bit
        /// coefficients (Coef_Cali_Red22bit...) at the gamma table's points: point i takes the
        /// collected coefficient at code gammaList[i] scaled onto the 2048 collected entries, and
        /// is limited to maxLuminanceCode. With isCheckStartGrayLevel, points below a colour's
        /// start grey level (selectGrayLevelR/G/B) are 0. False when fgi, the table or the
        /// collected coefficients are missing.
        /// </summary>
        public static bool GetFineGrayCoef(ref LEDFineGrayInfo fgi, int[] gammaList, bool isCheckStartGrayLevel, int selectGrayLevelR, int selectGrayLevelG, int selectGrayLevelB, int maxLuminanceCode)
        {
            if (fgi == null || gammaList == null || gammaList.Length == 0)
            {
                return false;
            }
            if (fgi.Coef_Cali_Red22bit == null || fgi.Coef_Cali_Green22bit == null || fgi.Coef_Cali_Blue22bit == null
                || fgi.Coef_Cali_Red22bit.Length == 0 || fgi.Coef_Cali_Green22bit.Length == 0 || fgi.Coef_Cali_Blue22bit.Length == 0)
            {
                return false;
            }
            int max = maxLuminanceCode > 0 ? Math.Min(maxLuminanceCode, 65535) : 65535;
            fgi.RGrayCoeffs = Crop(fgi.Coef_Cali_Red22bit, gammaList, isCheckStartGrayLevel ? selectGrayLevelR : 0, max);
            fgi.GGrayCoeffs = Crop(fgi.Coef_Cali_Green22bit, gammaList, isCheckStartGrayLevel ? selectGrayLevelG : 0, max);
            fgi.BGrayCoeffs = Crop(fgi.Coef_Cali_Blue22bit, gammaList, isCheckStartGrayLevel ? selectGrayLevelB : 0, max);
            return true;
        }

        private static byte[] Crop(int[] collected, int[] gammaList, int startGrayLevel, int max)
        {
            var data = new byte[CoefCount * 2];
            int tableMax = Math.Max(1, gammaList[gammaList.Length - 1]);
            for (int i = 0; i < CoefCount && i < gammaList.Length; i++)
            {
                int value = 0;
                if (i >= startGrayLevel)
                {
                    int index = (int)Math.Round(gammaList[i] / (double)tableMax * (collected.Length - 1));
                    value = Math.Max(0, Math.Min(collected[Math.Max(0, Math.Min(index, collected.Length - 1))], max));
                }
                data[i * 2] = (byte)value;
                data[i * 2 + 1] = (byte)(value >> 8);
            }
            return data;
        }
    }
}
