using System.Collections.Generic;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>The current-gain steps of a chip, by step number.</summary>
    public class CurrentGainStepInfo
    {
        public int TotalStep { get; set; }

        public Dictionary<int, RegistorGainMapping> GainStepMapping { get; set; } = new Dictionary<int, RegistorGainMapping>();
    }
}
