using System;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Point-detection settings of one screen with one driver chip, kept in
    /// ProgramConfig.PointDetectConfigDict under GetKey.
    /// </summary>
    [Serializable]
    public class PointDetectConfig
    {
        public DetectPointType DetectType { get; set; }

        /// <summary>Detection threshold (current level) of the driver chip.</summary>
        public int DetectThreshold { get; set; }

        /// <summary>Whether the gain steps below are applied during detection.</summary>
        public bool IsUseGain { get; set; }

        public int DetectRedGainStep { get; set; }

        public int DetectGreenGainStep { get; set; }

        public int DetectBlueGainStep { get; set; }

        /// <summary>Key of a screen's settings: port, screen index (from 0) and chip code.</summary>
        public static string GetKey(string portName, int screenIndex, ChipType chipType)
        {
            return string.Format("{0}_{1}_{2}", portName, screenIndex, chipType == null ? 0 : chipType.ChipCode);
        }
    }
}
