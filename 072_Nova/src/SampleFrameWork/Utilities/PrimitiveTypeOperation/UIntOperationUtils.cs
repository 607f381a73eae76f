using System;

namespace Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation
{
    /// <summary>
    /// Reads and writes a bit field of a uint register value. A field runs from its high bit
    /// (startBit) down to its low bit (endBit), as the register tables write them ("bits 7..0");
    /// the two may also be given the other way round. The byte, ushort and uint operations of the
    /// program and the chip plug-ins share GetBits/SetBits, given the width of their type.
    /// </summary>
    public static class UIntOperationUtils
    {
        private const int Width = sizeof(uint) * 8;

        /// <summary>Value of bits startBit..endBit of <paramref name="value"/>, shifted down to bit 0.</summary>
        public static uint GetBitsValue(uint value, int startBit, int endBit)
        {
            return (uint)GetBits(value, startBit, endBit, Width);
        }

        /// <summary><paramref name="value"/> with bits startBit..endBit replaced by the low bits of <paramref name="bitsValue"/>.</summary>
        public static uint SetBitsValue(uint value, int startBit, int endBit, uint bitsValue)
        {
            return (uint)SetBits(value, startBit, endBit, bitsValue, Width);
        }

        /// <summary>Bits startBit..endBit of a value of the given width, shifted down to bit 0.</summary>
        internal static ulong GetBits(ulong value, int startBit, int endBit, int width)
        {
            int high = Math.Max(startBit, endBit);
            int low = Math.Min(startBit, endBit);
            CheckRange(high, low, width);
            ulong mask = Mask(high - low + 1);
            return (value >> low) & mask;
        }

        /// <summary>A value of the given width with bits startBit..endBit replaced by the low bits of bitsValue.</summary>
        internal static ulong SetBits(ulong value, int startBit, int endBit, ulong bitsValue, int width)
        {
            int high = Math.Max(startBit, endBit);
            int low = Math.Min(startBit, endBit);
            CheckRange(high, low, width);
            ulong mask = Mask(high - low + 1) << low;
            return (value & ~mask) | ((bitsValue << low) & mask);
        }

        private static ulong Mask(int bitCount)
        {
            return bitCount >= 64 ? ulong.MaxValue : (1UL << bitCount) - 1;
        }

        private static void CheckRange(int high, int low, int width)
        {
            if (low < 0 || high >= width)
            {
                throw new ArgumentOutOfRangeException(nameof(high), "Bit " + low + ".." + high + " is outside a " + width + "-bit value.");
            }
        }
    }
}
