namespace SyveTra.GigabitSystem.ChipDataClass.ChipInterface
{
    /// <summary>A decoder chip with its own register group read from its own address.</summary>
    public interface IDecodeChipSpecialRegistor
    {
        int SpecialDataLen { get; }

        uint SpecialRegisterAddr { get; }

        void FromDecodeChipSpecialGroupBytes(byte[] data);
    }
}
