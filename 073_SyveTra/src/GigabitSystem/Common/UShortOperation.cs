namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Bit fields of a 16-bit register value, as the chip data classes name them (the chip framework's UShortOperation does the work).</summary>
    public static class UShortOperation
    {
        /// <summary>Value of bits startBit..endBit of value, shifted down to bit 0.</summary>
        public static ushort GetBitsValue(this ushort value, int startBit, int endBit)
        {
            return Nova.SelnoTor.Plugins.ChipCommon.UShortOperation.GetBitsValue(value, startBit, endBit);
        }

        /// <summary>value with bits startBit..endBit replaced by the low bits of bitsValue.</summary>
        public static ushort SetBitsValue(this ushort value, int startBit, int endBit, ushort bitsValue)
        {
            return Nova.SelnoTor.Plugins.ChipCommon.UShortOperation.SetBitsValue(value, startBit, endBit, bitsValue);
        }
    }
}
