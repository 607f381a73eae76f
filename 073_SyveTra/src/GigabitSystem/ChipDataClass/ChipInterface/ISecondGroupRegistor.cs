using SyveTra.GigabitSystem.ChipDataClass.ChipCommonData;

namespace SyveTra.GigabitSystem.ChipDataClass.ChipInterface
{
    /// <summary>A chip with a second register group kept in the card's 0x02000000 block.</summary>
    public interface ISecondGroupRegistor
    {
        int SecondDataLen { get; }

        int SecondStartIndex { get; }

        int SecondRegisterAddr { get; }

        byte[] GetSecondGroupBytes();

        bool FromSecondGroupBytes(byte[] data);

        /// <summary>The register write(s) that set the group.</summary>
        RegisterCmdInfo GetSecondGroupCmdInfo();
    }
}
