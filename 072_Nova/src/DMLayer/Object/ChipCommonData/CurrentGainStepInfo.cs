using System.Collections.Generic;

namespace Nova.DMLayer.Object.ChipCommonData
{
    /// <summary>How a chip's current gain steps (IChipCurrentGain.GetGainStepInfo): the register value and gain of each step.</summary>
    public class CurrentGainStepInfo
    {
        public int TotalStep { get; set; }

        public Dictionary<int, RegistorGainMapping> GainStepMapping { get; set; } = new Dictionary<int, RegistorGainMapping>();
    }
}
