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
    }
}
