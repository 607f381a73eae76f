using System;

namespace SyveTra.GigabitSystem.CorrectionConfig
{
    /// <summary>
    /// The calibration switches the calibration window changed; the main window copies them into
    /// its receiving-card properties.
    /// </summary>
    public class CorrectionSwitchChangeEventArgs : EventArgs
    {
        public bool IsEnable { get; set; }

        public bool IsChromaCorrentionLowGray { get; set; }

        public byte CorrectionMode { get; set; }

        public bool IsEnableBrightDarkLine { get; set; }

        public bool IsEnableTotalGrayScale { get; set; }

        public bool IsEnableBlueAndWhite { get; set; }
    }
}
