using Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation;

namespace Nova.SelnoTor.Plugins.ChipCommon
{
    /// <summary>
    /// Reads and writes a bit field of a ushort register value. A field runs from its high bit
    /// (startBit) down to its low bit (endBit), as the register tables write them ("bits 7..0");
    /// the two may also be given the other way round.
    /// </summary>
    public static class UShortOperation
    {
        private const int Width = sizeof(ushort) * 8;

        /// <summary>Value of bits startBit..endBit of <paramref name="value"/>, shifted down to bit 0.</summary>
        public static ushort GetBitsValue(this ushort value, int startBit, int endBit)
        {
            return (ushort)UIntOperationUtils.GetBits(value, startBit, endBit, Width);
        }

        /// <summary><paramref name="value"/> with bits startBit..endBit replaced by the low bits of <paramref name="bitsValue"/>.</summary>
        public static ushort SetBitsValue(this ushort value, int startBit, int endBit, ushort bitsValue)
        {
            return (ushort)UIntOperationUtils.SetBits(value, startBit, endBit, bitsValue, Width);
        }
    }
}
