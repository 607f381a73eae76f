namespace Nova.SampleFrameWork.Utilities.Converter
{
    /// <summary>Conversions of module settings into the software-space bytes (028 CovertOperate).</summary>
    public static class ConvertsUtils
    {
        /// <summary>
        /// The virtual-pixel colour arrangement as one byte: the colour code of each of up to
        /// four positions (VirtualModeRGB, R 0, G 1, B 2, V 3), 2 bits a position, the first in
        /// the low bits, as the capability block packs its RGB code (byte 92); positions beyond
        /// the arrangement take the virtual colour (indexVirtualColor). 0 for virtual mode 0 (off).
        /// </summary>
        public static byte ConvertRGBV(byte virtualMode, int indexVirtualColor, byte[] virtualModeRGB)
        {
            if (virtualMode == 0)
            {
                return 0;
            }
            int value = 0;
            for (int i = 0; i < 4; i++)
            {
                int code = virtualModeRGB != null && i < virtualModeRGB.Length ? virtualModeRGB[i] : indexVirtualColor;
                value |= (code & 0x03) << (i * 2);
            }
            return (byte)value;
        }
    }
}
