namespace SyveTra.GigabitSystem.ChipDataClass.ChipInterface
{
    /// <summary>A chip with a first register group kept in the card's 0x02000000 block.</summary>
    public interface IFirstGroupRegistor
    {
        int FirstDataLen { get; }

        int FirstStartIndex { get; }

        int FirstRegisterAddr { get; }

        bool FromFirstGroupBytes(byte[] data);

        byte[] GetFirstGroupBytes();
    }
}
