namespace Nova.DMLayer.Object
{
    /// <summary>
    /// Brightness overdrive: whether it is on and the current it drives (written low byte first).
    /// </summary>
    public class BrightnessOverDive
    {
        public bool IsBrightnessOverDive { get; set; }
        public int BrightnessCur { get; set; }
    }
}
