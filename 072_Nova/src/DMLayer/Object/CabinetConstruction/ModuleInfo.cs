namespace Nova.DMLayer.Object.CabinetConstruction
{
    /// <summary>
    /// One module of a cabinet.
    /// </summary>
    public class ModuleInfo
    {
        public ushort DriverChipType { get; set; }
        public ModuleGroupInfo[] ModuleGroupInfoArr { get; set; }
    }
}
