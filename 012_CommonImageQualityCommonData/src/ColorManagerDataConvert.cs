using System;

namespace Common.ImageQuality.CommonData
{
    /// <summary>
    /// Encodes a fraction (a chromaticity coordinate, or the fractional part of a luminance) into
    /// the two bytes the colour management block stores it in: the fraction in units of 1/65536,
    /// little-endian (low byte first). ColorManageConvert.CovertToDouble is its inverse.
    /// </summary>
    public static class ColorManagerDataConvert
    {
        /// <summary>Two bytes, low byte first, of value × 65536 (clamped to 0..65535).</summary>
        public static byte[] CovertDoubleToBtye(double value)
        {
            double scaled = Math.Round(value * 65536.0);
            int raw = scaled < 0 ? 0 : scaled > 65535 ? 65535 : (int)scaled;
            return new byte[] { (byte)raw, (byte)(raw >> 8) };
        }
    }
}
