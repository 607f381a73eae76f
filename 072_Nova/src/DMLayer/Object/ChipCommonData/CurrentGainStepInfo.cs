using System.Collections.Generic;

namespace Nova.DMLayer.Object.ChipCommonData
{
    /// <summary>How a chip's current gain steps (IChipCurrentGain.GetGainStepInfo): the step count and, per step, its register code and gain.</summary>
    public class CurrentGainStepInfo
    {
        /// <summary>Number of gain steps.</summary>
        public int TotalStep { get; set; }

        /// <summary>Index of the register group that holds the gain.</summary>
        public int RegIndexOfGain { get; set; }

        /// <summary>Register value and gain of each step, by step number.</summary>
        public Dictionary<int, RegistorGainMapping> GainStepMapping { get; set; } = new Dictionary<int, RegistorGainMapping>();
    }
}
