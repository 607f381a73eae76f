/*
 * Plain settable properties with no logic or validation; only DriverChipType starts with a value
 * other than its type default, ModuleChipType.Unknown.
 */
using System;
using Nova.DMLayer.Common;

namespace Nova.DMLayer.Object.Module
{
    /// <summary>
    /// A module (LED board) file of the module library (.module2, JSON): size, scan, chips and
    /// drive mode.
    /// </summary>
    public class LEDModuleObject
    {
        public string Name { get; set; }
        public string FolderID { get; set; }
        public ModuleStatusType Status { get; set; }
        public DateTime ModifyTime { get; set; }
        public int PixelRows { get; set; }
        public int PixelCols { get; set; }
        public ModuleScanType ScanType { get; set; }
        public int DataGroup { get; set; }
        public ModuleChipType DriverChipType { get; set; } = ModuleChipType.Unknown;
        /// <summary>
        /// DriverTypePro and DecodeTypePro are plain integers beside the enum-typed DriverChipType
        /// and DecType; nothing here keeps each pair consistent.
        /// </summary>
        public int DriverTypePro { get; set; }
        /// <summary>
        /// A reference type with no initializer, so it stays null until assigned.
        /// </summary>
        public ModuleDriverChipVersion DriverChipVersion { get; set; }
        public ModuleDecodeType DecType { get; set; }
        public int DecodeTypePro { get; set; }
        public ModuleScreenDriverType ScreenDriverType { get; set; }
        public int SerialColorNum { get; set; }
        public int SerialDotsNumPerColor { get; set; }
        public int Tbs5312ScanNum { get; set; }
    }
}
