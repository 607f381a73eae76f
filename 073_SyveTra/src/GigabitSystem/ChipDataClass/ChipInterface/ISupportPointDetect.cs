using System.Collections.Generic;
using SyveTra.GigabitSystem.ChipDataClass.ChipCommonData;

namespace SyveTra.GigabitSystem.ChipDataClass.ChipInterface
{
    /// <summary>A chip that detects faulty LEDs: its settings and the register writes and reads of a detection.</summary>
    public interface ISupportPointDetect
    {
        PointDetectParameter PointDetectParameter { get; set; }

        List<RegisterCmdInfo> GetPointDetectRegistorCmdInfo();

        List<ScanParamRegisterReadCmd> GetPointDetectRegistorReadCmds();
    }
}
