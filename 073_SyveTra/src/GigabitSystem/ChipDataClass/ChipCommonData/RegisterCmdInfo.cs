using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass.ChipCommonData
{
    /// <summary>A register write of a chip: which group, where, and the bytes.</summary>
    public class RegisterCmdInfo
    {
        public RegisterGroupType RegisterType { get; set; }

        public RegisterAddress Address { get; set; }

        public byte[] RegisterData { get; set; }
    }
}
