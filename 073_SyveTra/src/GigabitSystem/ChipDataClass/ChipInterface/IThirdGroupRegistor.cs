using SyveTra.GigabitSystem.ChipDataClass.ChipCommonData;

namespace SyveTra.GigabitSystem.ChipDataClass.ChipInterface
{
    /// <summary>A chip with a third register group kept in the card's 0x02000000 block.</summary>
    public interface IThirdGroupRegistor
    {
        int ThirdDataLen { get; }

        int ThirdDataStartIndex { get; }

        int ThirdRegisterAddr { get; }

        byte[] GetThirdGroupBytes();

        bool FromThirdGroupBytes(byte[] data);

        /// <summary>The register write(s) that set the group.</summary>
        RegisterCmdInfo GetThirdGroupCmdInfo();
    }
}
