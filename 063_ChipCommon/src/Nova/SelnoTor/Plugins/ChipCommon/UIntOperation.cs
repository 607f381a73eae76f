using Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation;

namespace Nova.SelnoTor.Plugins.ChipCommon
{
    /// <summary>
    /// Reads and writes a bit field of a uint register value. A field runs from its high bit
    /// (startBit) down to its low bit (endBit), as the register tables write them ("bits 7..0");
    /// the two may also be given the other way round.
    /// </summary>
    public static class UIntOperation
    {
        private const int Width = sizeof(uint) * 8;

        /// <summary>Value of bits startBit..endBit of <paramref name="value"/>, shifted down to bit 0.</summary>
        public static uint GetBitsValue(this uint value, int startBit, int endBit)
        {
            return (uint)UIntOperationUtils.GetBits(value, startBit, endBit, Width);
        }

        /// <summary><paramref name="value"/> with bits startBit..endBit replaced by the low bits of <paramref name="bitsValue"/>.</summary>
        public static uint SetBitsValue(this uint value, int startBit, int endBit, uint bitsValue)
        {
            return (uint)UIntOperationUtils.SetBits(value, startBit, endBit, bitsValue, Width);
        }
    }
}
