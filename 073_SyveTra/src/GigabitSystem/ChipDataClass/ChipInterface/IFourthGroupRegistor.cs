using System.Collections.Generic;
using SyveTra.GigabitSystem.ChipDataClass.ChipCommonData;

namespace SyveTra.GigabitSystem.ChipDataClass.ChipInterface
{
    /// <summary>A chip with a fourth register group kept in the card's 0x02000000 block.</summary>
    public interface IFourthGroupRegistor
    {
        int FourthDataLen { get; }

        int FourthStartIndex { get; }

        int FourthRegisterAddr { get; }

        byte[] GetFourthGroupBytes();

        bool FromFourthGroupBytes(byte[] data);

        /// <summary>The register write(s) that set the group.</summary>
        List<RegisterCmdInfo> GetFourthGroupCmdInfo();
    }
}
