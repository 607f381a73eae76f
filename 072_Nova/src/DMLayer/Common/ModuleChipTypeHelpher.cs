namespace Nova.DMLayer.Common
{
    /// <summary>Turns a chip code (as stored in ModuleInfo.DriverChipType) into its ModuleChipType.</summary>
    public static class ModuleChipTypeHelpher
    {
        public static ModuleChipType Parse(int chipCode)
        {
            return new ModuleChipType(chipCode);
        }
    }
}
