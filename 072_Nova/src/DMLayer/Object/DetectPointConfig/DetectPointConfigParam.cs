namespace Nova.DMLayer.Object.DetectPointConfig
{
    /// <summary>Parameters of a chip's point (open/short LED) detection (IChipPointDetect).</summary>
    public class DetectPointConfigParam
    {
    }
}
