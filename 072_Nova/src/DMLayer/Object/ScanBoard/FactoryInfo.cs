namespace Nova.DMLayer.Object.ScanBoard
{
    /// <summary>
    /// Maker of a cabinet and the library folder the cabinet file is sorted into.
    /// </summary>
    public class FactoryInfo
    {
        public string Manufacture { get; set; }
        public string ManufactureID { get; set; }
        public string FolderId { get; set; }
    }
}
