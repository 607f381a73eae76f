namespace Nova.DMLayer.Object.DetectPointConfig
{
    /// <summary>
    /// Point detection setting of the card.
    /// </summary>
    public class DetectPointConfig
    {
        public bool IsOpenDetectPoint { get; set; }
        public Nova.DMLayer.Common.HWDetectPointType DetectPointType { get; set; }
    }
}
