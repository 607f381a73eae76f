namespace Common.ImageQuality.CommonData
{
    /// <summary>
    /// The two-byte fraction of the colour management block in both directions: CovertToDouble
    /// takes the high byte (block index + 1) and the low byte (block index) as its callers pass
    /// them and gives the fraction back; CovertDoubleToBtye gives the two bytes, low byte first.
    /// </summary>
    public static class ColorManageConvert
    {
        /// <summary>((high &lt;&lt; 8) | low) / 65536.</summary>
        public static double CovertToDouble(byte high, byte low)
        {
            return ((high << 8) | low) / 65536.0;
        }

        /// <summary>Two bytes, low byte first (see ColorManagerDataConvert).</summary>
        public static byte[] CovertDoubleToBtye(double value)
        {
            return ColorManagerDataConvert.CovertDoubleToBtye(value);
        }
    }
}
