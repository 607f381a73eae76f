using System;
using System.Collections.Generic;

namespace TBSGamma
{
    /// <summary>
    /// The TBS multi-mode high-bit-depth gamma tables ProtocolLibV3Command sends (FormateVonversion
    /// packs each table as 24-bit values in 4 bytes, in this order: the two 256-entry common
    /// tables to 0x33500000 and 0x33000000, then the 1024-entry red, green and blue tables to
    /// 0x33600000, 0x33100000 and 0x33200000). Each table follows the gamma 2.2 curve scaled to
    /// 24 bits; the low-gray set replaces its first grayNumber levels by the straight line of
    /// slope grayCoefficient where that line lies above the curve. Each list item holds the table under key true (low-gray set applied)
    /// and under key false (plain curve); FormateVonversion takes key true.
    /// </summary>
    public class GammaCommon
    {
        public const double DefaultGamma = 2.2;

        public const int MaxValue = 0xFFFFFF;

        private static readonly GammaCommon _instance = new GammaCommon();

        public static GammaCommon Instance => _instance;

        public Dictionary<GammaSource, List<Dictionary<bool, int[]>>> GetGammaTable(double grayCoefficient, int grayNumber)
        {
            var tables = new Dictionary<GammaSource, List<Dictionary<bool, int[]>>>();
            tables[GammaSource.Common] = new List<Dictionary<bool, int[]>>
            {
                Pair(256, grayCoefficient, grayNumber),
                Pair(256, grayCoefficient, grayNumber)
            };
            tables[GammaSource.Red] = new List<Dictionary<bool, int[]>> { Pair(1024, grayCoefficient, grayNumber) };
            tables[GammaSource.Green] = new List<Dictionary<bool, int[]>> { Pair(1024, grayCoefficient, grayNumber) };
            tables[GammaSource.Blue] = new List<Dictionary<bool, int[]>> { Pair(1024, grayCoefficient, grayNumber) };
            return tables;
        }

        private static Dictionary<bool, int[]> Pair(int size, double grayCoefficient, int grayNumber)
        {
            return new Dictionary<bool, int[]>
            {
                [true] = Table(size, grayCoefficient, grayNumber),
                [false] = Table(size, 0, 0)
            };
        }

        /// <summary>One table of size entries: level i gives MaxValue × (i / (size-1))^2.2, the first grayNumber levels MaxValue × i × grayCoefficient / (size-1) where that is larger.</summary>
        public static int[] Table(int size, double grayCoefficient, int grayNumber)
        {
            var table = new int[size];
            for (int i = 0; i < size; i++)
            {
                double x = size > 1 ? (double)i / (size - 1) : 0;
                double value = Math.Pow(x, DefaultGamma);
                if (i < grayNumber)
                {
                    value = Math.Max(value, x * grayCoefficient);
                }
                table[i] = (int)Math.Round(Math.Min(1.0, value) * MaxValue);
            }
            return table;
        }
    }
}
