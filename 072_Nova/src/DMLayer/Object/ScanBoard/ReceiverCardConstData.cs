using Nova.DMLayer.Object.CabinetConstruction;
using Nova.DMLayer.Object.RegValue;

namespace Nova.DMLayer.Object.ScanBoard
{
    /// <summary>
    /// The parameters a receiving card holds: cabinet construction and driver chip registers.
    /// </summary>
    public class ReceiverCardConstData
    {
        public CabinetConstructionInfo CabinetConstructionInfo { get; set; } = new CabinetConstructionInfo();
        public RegValueGroup[] ChipRegisterGroups { get; set; }
    }
}
