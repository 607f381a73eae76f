using System;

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
            int high = Math.Max(startBit, endBit);
            int low = Math.Min(startBit, endBit);
            CheckRange(high, low);
            ulong mask = Mask(high - low + 1);
            return (ushort)(((ulong)value >> low) & mask);
        }

        /// <summary><paramref name="value"/> with bits startBit..endBit replaced by the low bits of <paramref name="bitsValue"/>.</summary>
        public static ushort SetBitsValue(ushort value, int startBit, int endBit, ushort bitsValue)
        {
            int high = Math.Max(startBit, endBit);
            int low = Math.Min(startBit, endBit);
            CheckRange(high, low);
            ulong mask = Mask(high - low + 1) << low;
            ulong result = ((ulong)value & ~mask) | (((ulong)bitsValue << low) & mask);
            return (ushort)result;
        }

        private static ulong Mask(int bitCount)
        {
            return bitCount >= 64 ? ulong.MaxValue : (1UL << bitCount) - 1;
        }

        private static void CheckRange(int high, int low)
        {
            if (low < 0 || high >= Width)
            {
                throw new ArgumentOutOfRangeException(nameof(high), "Bit " + low + ".." + high + " is outside a " + Width + "-bit value.");
            }
        }
    }
}
