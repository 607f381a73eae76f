using System;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Inherent properties of one driver chip as the windows show them (ChipInherentProperty).</summary>
    [Serializable]
    public class ChipInfo
    {
        public ChipType ChipType { get; set; }

        /// <summary>Driver function byte the receiving card needs for this chip.</summary>
        public byte DriverFunction { get; set; }

        /// <summary>Whether the chip can report faulty LEDs (point detection).</summary>
        public bool IsSupportPointDetect { get; set; }
    }
}
