namespace Nova.DMLayer.Object.XxController
{
    /// <summary>A chip's default current-gain register value per colour (IChipCurrentGain.GetDefaultGain).</summary>
    public class DefaultGain
    {
        public uint RLevel { get; set; }
        public uint GLevel { get; set; }
        public uint BLevel { get; set; }
    }
}
