using System;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>The card's base clock in MHz (125 for the DCLK divider tables) and the phase chosen with it.</summary>
    [Serializable]
    public class ClockAndPhaseValue
    {
        public int Clock { get; set; }

        public int Phase { get; set; }
    }
}
