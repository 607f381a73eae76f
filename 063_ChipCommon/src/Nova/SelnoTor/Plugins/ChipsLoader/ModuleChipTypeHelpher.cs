using Nova.DMLayer.Common;

namespace Nova.SelnoTor.Plugins.ChipsLoader
{
    /// <summary>(Beside FourthChipLoader: every caller imports this namespace, none Nova.DMLayer.Common alone.)
    /// Turns a chip code (as stored in ModuleInfo.DriverChipType) into its ModuleChipType.</summary>
    public static class ModuleChipTypeHelpher
    {
        public static ModuleChipType Parse(int chipCode)
        {
            return new ModuleChipType(chipCode);
        }
    }
}
