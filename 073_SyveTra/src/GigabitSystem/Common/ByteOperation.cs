namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Bit fields of a register byte, as the chip data classes name them (the framework's ByteOperation does the work).</summary>
    public static class ByteOperation
    {
        /// <summary>Value of bits bitHightIndex..bitLowIndex of value, shifted down to bit 0.</summary>
        public static byte GetBitsValue(byte value, int bitHightIndex, int bitLowIndex)
        {
            return Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(value, bitHightIndex, bitLowIndex);
        }

        /// <summary>value with bits bitHightIndex..bitLowIndex replaced by the low bits of newValue.</summary>
        public static byte SetBitsValue(byte value, int bitHightIndex, int bitLowIndex, byte newValue)
        {
            return Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.SetBitsValue(value, bitHightIndex, bitLowIndex, newValue);
        }
    }
}
