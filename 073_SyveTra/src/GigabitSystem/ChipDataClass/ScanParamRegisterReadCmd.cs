using SyveTra.GigabitSystem.ChipDataClass.ChipCommonData;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>A register read of a chip: which group, where, and how many bytes.</summary>
    public class ScanParamRegisterReadCmd
    {
        public RegisterGroupType RegisterType { get; set; }

        public RegisterAddress Address { get; set; }

        public int ReadParamDataLength { get; set; }
    }
}
