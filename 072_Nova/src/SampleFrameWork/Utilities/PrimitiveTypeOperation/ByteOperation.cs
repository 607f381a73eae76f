
namespace Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation
{
    /// <summary>
    /// Reads and writes a bit field of a byte register value. A field runs from its high bit
    /// (startBit) down to its low bit (endBit), as the register tables write them ("bits 7..0");
    /// the two may also be given the other way round.
    /// </summary>
    public static class ByteOperation
    {
        private const int Width = sizeof(byte) * 8;

        /// <summary>Value of bits startBit..endBit of <paramref name="value"/>, shifted down to bit 0.</summary>
        public static byte GetBitsValue(byte value, int startBit, int endBit)
        {
            return (byte)UIntOperationUtils.GetBits(value, startBit, endBit, Width);
        }

        /// <summary><paramref name="value"/> with bits startBit..endBit replaced by the low bits of <paramref name="bitsValue"/>.</summary>
        public static byte SetBitsValue(byte value, int startBit, int endBit, byte bitsValue)
        {
            return (byte)UIntOperationUtils.SetBits(value, startBit, endBit, bitsValue, Width);
        }
    }
}
