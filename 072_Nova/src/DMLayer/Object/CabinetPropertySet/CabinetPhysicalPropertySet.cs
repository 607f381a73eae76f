namespace Nova.DMLayer.Object.CabinetPropertySet
{
    /// <summary>
    /// Physical properties of a cabinet: its size in pixels and the pixel pitch (mm).
    /// </summary>
    public class CabinetPhysicalPropertySet
    {
        public int WidthPixel { get; set; }
        public int HeightPixel { get; set; }
        public double? PointSpacing { get; set; }
    }
}
