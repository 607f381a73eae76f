namespace SyveTra.GigabitSystem.ChipDataClass.ChipInterface
{
    /// <summary>A driver chip with a special register group read from its own address.</summary>
    public interface ISpecialGroupRegistor
    {
        int SpecialDataLen { get; }

        uint SpecialRegisterAddr { get; }

        bool FromSpecialGroupBytes(byte[] data);
    }
}
