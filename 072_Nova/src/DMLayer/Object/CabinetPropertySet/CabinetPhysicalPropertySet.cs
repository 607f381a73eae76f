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

        public CabinetFourthCorrectParameter FourthCorrectParameter { get; set; } = new CabinetFourthCorrectParameter();
        public CabinetFunctionFlagPropertySet FunctionFlagPropertySet { get; set; } = new CabinetFunctionFlagPropertySet();
        public float? HeightPhysicalSize { get; set; }
        public double? RatedPower { get; set; }
        public double? Weight { get; set; }
        public float? WidthPhysicalSize { get; set; }
        public byte devCtrAttribute { get; set; }
    }
}
