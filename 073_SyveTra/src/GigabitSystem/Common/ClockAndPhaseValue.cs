using System;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>The card's base clock (in 125 MHz units of the DCLK cycle table) and the phase chosen with it.</summary>
    [Serializable]
    public class ClockAndPhaseValue
    {
        public int Clock { get; set; }

        public int Phase { get; set; }
    }
}
