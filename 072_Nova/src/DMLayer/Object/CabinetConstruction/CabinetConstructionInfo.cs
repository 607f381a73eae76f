namespace Nova.DMLayer.Object.CabinetConstruction
{
    /// <summary>
    /// How a cabinet is built from modules.
    /// </summary>
    public class CabinetConstructionInfo
    {
        public ModuleInfo[] ModuleInfos { get; set; }
    }
}
