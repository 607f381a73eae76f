using SyveTra.GigabitSystem.ChipDataClass.ChipCommonData;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass.ChipInterface
{
    /// <summary>How a chip detects faulty LEDs and which register group it needs set first.</summary>
    public class PointDetectParameter
    {
        public DetectPointType DetectType { get; set; }

        public bool IsUseThreshold { get; set; }

        public ThresholdType Threshold { get; set; }

        public int ThresholdGradeCount { get; set; }

        public RegisterGroupType ConfigGroupType { get; set; }

        public bool IsNeedConfigRegister { get; set; }
    }
}
