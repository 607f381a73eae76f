namespace Nova.DMLayer.Object
{
    /// <summary>
    /// Brightness overdrive of one mode.
    /// </summary>
    public class OneModeBrightnessOverDive
    {
        public BrightnessOverDive BrightnessOverDive { get; set; } = new BrightnessOverDive();
    }
}
