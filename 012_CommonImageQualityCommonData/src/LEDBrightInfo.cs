namespace Common.ImageQuality.CommonData
{
    /// <summary>
    /// Brightness of the LED board (.bright file JSON, or read back from the card's NCP space):
    /// maximum and peak brightness, the brightness gain (register value / 4096) and the maximum
    /// brightness gain (percent / 100).
    /// </summary>
    public class LEDBrightInfo
    {
        public double MaxBrightness { get; set; }
        public double PeakBrightness { get; set; }
        public double BrightnessGain { get; set; }
        public double MaxBrightGain { get; set; }

        /// <summary>Brightness after correction, the peak brightness the card's NCP space takes.</summary>
        public double AfterCorrectBrightness { get; set; }

        /// <summary>Brightness before correction.</summary>
        public double BeforeCorrectBrightness { get; set; }

        /// <summary>Corrections on when the brightness before correction, after correction and at peak were measured.</summary>
        public CorrectState CorrectStateBefore { get; set; } = new CorrectState();
        public CorrectState CorrectStateAfter { get; set; } = new CorrectState();
        public CorrectState CorrectStatePeak { get; set; } = new CorrectState();
    }
}
