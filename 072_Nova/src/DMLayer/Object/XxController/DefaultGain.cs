namespace Nova.DMLayer.Object.XxController
{
    /// <summary>A chip's default current gain (IChipCurrentGain.GetDefaultGain): the gain step of each channel.</summary>
    public class DefaultGain
    {
        /// <summary>Default gain levels of red, green and blue.</summary>
        public int RLevel { get; set; }
        public int GLevel { get; set; }
        public int BLevel { get; set; }
    }
}
