using System;

namespace Common.ImageQuality.CommonData
{
    /// <summary>
    /// Colour temperature of a white point, for bytes 98..99 of the colour management block.
    /// </summary>
    public static class ColorManagerCoefConvert
    {
        /// <summary>
        /// Correlated colour temperature (kelvin) of the chromaticity x, y by McCamy's formula.
        /// Item1 is 0 when the point gives a temperature and -1 when it does not (x or y outside
        /// 0..1, or y at the formula's pole); Item2 is the temperature (0 when Item1 is -1).
        /// </summary>
        public static Tuple<double, double> GetTemperatureFromXY(double x, double y)
        {
            if (x <= 0 || y <= 0 || x >= 1 || y >= 1 || Math.Abs(0.1858 - y) < 1e-9)
            {
                return Tuple.Create(-1d, 0d);
            }
            double n = (x - 0.3320) / (0.1858 - y);
            double cct = 449 * n * n * n + 3525 * n * n + 6823.3 * n + 5520.33;
            if (double.IsNaN(cct) || cct <= 0)
            {
                return Tuple.Create(-1d, 0d);
            }
            return Tuple.Create(0d, cct);
        }

        /// <summary>
        /// The colour-conversion matrix the card applies to reach the target gamut from the LED
        /// gamut: inverse(LED RGB→XYZ) × (target RGB→XYZ), each RGB→XYZ built from the red, green
        /// and blue points (x, y, luminance as Y), scaled so that no output row sums above 1.
        /// Item1 holds the nine coefficients row by row in 16-bit fixed point (4096 = 1.0,
        /// negatives as two's complement), Item2 the same as numbers. Null when a gamut or point
        /// is missing or the LED matrix cannot be inverted.
        /// </summary>
        public static Tuple<int[], double[]> GetICCMatrixCoef(LEDColorGamutInfo info)
        {
            double[,] led = ToXyz(info?.LEDColorGamnut);
            double[,] target = ToXyz(info?.TargetColorGamnut);
            double[,] inv = led == null ? null : Invert(led);
            if (inv == null || target == null)
            {
                return null;
            }
            var m = new double[9];
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 3; c++)
                    for (int k = 0; k < 3; k++)
                        m[r * 3 + c] += inv[r, k] * target[k, c];
            double maxRow = 0;
            for (int r = 0; r < 3; r++)
                maxRow = Math.Max(maxRow, m[r * 3] + m[r * 3 + 1] + m[r * 3 + 2]);
            if (maxRow <= 0 || double.IsNaN(maxRow) || double.IsInfinity(maxRow))
            {
                return null;
            }
            var coef = new int[9];
            for (int i = 0; i < 9; i++)
            {
                m[i] /= maxRow;
                int q = (int)Math.Round(m[i] * 4096);
                coef[i] = Math.Max(short.MinValue, Math.Min(short.MaxValue, q)) & 0xFFFF;
            }
            return Tuple.Create(coef, m);
        }

        private static double[,] ToXyz(ColorGamut gamut)
        {
            var points = new[] { gamut?.RedPoint, gamut?.GreenPoint, gamut?.BluePoint };
            var m = new double[3, 3];
            for (int c = 0; c < 3; c++)
            {
                var p = points[c];
                if (p == null || p.Y <= 0)
                {
                    return null;
                }
                double lum = p.Lum > 0 ? p.Lum : 1;
                m[0, c] = p.X / p.Y * lum;
                m[1, c] = lum;
                m[2, c] = (1 - p.X - p.Y) / p.Y * lum;
            }
            return m;
        }

        private static double[,] Invert(double[,] a)
        {
            double det = a[0, 0] * (a[1, 1] * a[2, 2] - a[1, 2] * a[2, 1])
                       - a[0, 1] * (a[1, 0] * a[2, 2] - a[1, 2] * a[2, 0])
                       + a[0, 2] * (a[1, 0] * a[2, 1] - a[1, 1] * a[2, 0]);
            if (Math.Abs(det) < 1e-12)
            {
                return null;
            }
            var r = new double[3, 3];
            r[0, 0] = (a[1, 1] * a[2, 2] - a[1, 2] * a[2, 1]) / det;
            r[0, 1] = (a[0, 2] * a[2, 1] - a[0, 1] * a[2, 2]) / det;
            r[0, 2] = (a[0, 1] * a[1, 2] - a[0, 2] * a[1, 1]) / det;
            r[1, 0] = (a[1, 2] * a[2, 0] - a[1, 0] * a[2, 2]) / det;
            r[1, 1] = (a[0, 0] * a[2, 2] - a[0, 2] * a[2, 0]) / det;
            r[1, 2] = (a[0, 2] * a[1, 0] - a[0, 0] * a[1, 2]) / det;
            r[2, 0] = (a[1, 0] * a[2, 1] - a[1, 1] * a[2, 0]) / det;
            r[2, 1] = (a[0, 1] * a[2, 0] - a[0, 0] * a[2, 1]) / det;
            r[2, 2] = (a[0, 0] * a[1, 1] - a[0, 1] * a[1, 0]) / det;
            return r;
        }
    }
}
