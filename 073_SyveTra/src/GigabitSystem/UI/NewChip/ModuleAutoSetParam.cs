using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.UI.NewChip
{
    /// <summary>What the first page of the smart-setting wizard knows of the module (UC_AutoSetStepHomeBase.ModuleAutoSetParam).</summary>
    public class ModuleAutoSetParam
    {
        /// <summary>Facts of the module's driver chip.</summary>
        public ChipInfoBase ChipInfo { get; set; }

        public byte DriverNumPerColor { get; set; } = 1;

        /// <summary>Whether the module is a normal one (not an abnormal, irregular one).</summary>
        public bool IsNornalModule { get; set; } = true;

        public byte LogicalPixColsInMod { get; set; }

        public byte LogicalPixRowsInMod { get; set; }

        public NeedIntelligentDiscern NeedDiscernItem { get; set; } = new NeedIntelligentDiscern();

        public SmartSetRunMode SmartSetRunType { get; set; }

        public TempParameterData TempParaData { get; set; } = new TempParameterData();
    }
}
