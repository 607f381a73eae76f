namespace Nova.DMLayer.Object.CabinetConstruction
{
    /// <summary>
    /// One point of a module's point table: its place in the module (-1 for an empty place) and
    /// the data group that drives it.
    /// </summary>
    public class ModulePointInfo
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int DataGroupIndex { get; set; }

        public int PositionIndex { get; set; }
        public int ScanIndex { get; set; }
    }
}
