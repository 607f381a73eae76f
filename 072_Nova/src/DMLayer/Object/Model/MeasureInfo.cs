namespace Nova.DMLayer.Object.Model
{
    /// <summary>
    /// One colour measurement: luminance and chromaticity.
    /// </summary>
    public class MeasureInfo
    {
        public float Y { get; set; }
        public float X { get; set; }
        public float Z { get; set; }

        public MeasureInfo Clone()
        {
            return (MeasureInfo)MemberwiseClone();
        }
    }
}
