using System;
using Nova.DMLayer.Common;
using Nova.SampleFrameWork.Utilities;

namespace Nova.DMLayer.Object.CabinetPropertySet
{
    /// <summary>
    /// Summary of a cabinet file: name, model, state, chips and pixel size, gathered from the
    /// cabinet's construction info.
    /// </summary>
    public class CabinetBasePropertySet
    {
        public string Name { get; set; }
        public DateTime ModifiedTime { get; set; }
        public string Model { get; set; }
        public CabinetFileStatus Status { get; set; }
        public NcfPackageUtils.CabinetFileStatusNew NewState { get; set; }
        public ModuleDecodeType DecType { get; set; }
        public int DecodeTypePro { get; set; }
        public ModuleChipType DriverChipType { get; set; } = ModuleChipType.Unknown;
        public int DriverTypePro { get; set; }
        public int WidthPixel { get; set; }
        public int HeightPixel { get; set; }
        public ModuleScanType ScanType { get; set; }
        public int AmendmentNum { get; set; }
    }
}
