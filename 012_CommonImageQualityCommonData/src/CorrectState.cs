namespace Common.ImageQuality.CommonData
{
    /// <summary>Which corrections were on when a brightness of <see cref="LEDBrightInfo"/> was measured.</summary>
    public class CorrectState
    {
        public bool BrightnessSwitch { get; set; }
        public bool ColorSwitch { get; set; }
        public bool FullGrayCorrectSwitch { get; set; }
        public bool AutoCorrect20Swtich { get; set; }
        public bool TempCorrectSwtich { get; set; }
        public bool MultiBatchSwitch { get; set; }
    }
}
