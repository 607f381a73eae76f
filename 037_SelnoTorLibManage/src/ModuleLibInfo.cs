/*
 * Holds the fields of one module as settable properties with no logic of its own; the status, chip
 * and driver types are enums from Nova.DMLayer.Common.
 */
using System;
using Nova.DMLayer.Common;

namespace SelnoTor.LibManage
{
    /// <summary>
    /// 模组库文件属性描述: one module of the module index (ModuleLibConfig.xml).
    /// </summary>
    public class ModuleLibInfo
    {
        public string ModuleName { get; set; }
        public string FolderID { get; set; }
        public ModuleStatusType State { get; set; }
        public DateTime ModifyTime { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        /// <summary>
        /// A byte, so scan counts above 255 cannot be stored here.
        /// </summary>
        public byte ScanCount { get; set; }
        public string DataGroupCount { get; set; }
        public string DriverChip { get; set; }
        public ModuleChipType DriverChipType { get; set; }
        public string DriverChipVersion { get; set; }
        public int DriverTypePro { get; set; }
        public string DecodeChip { get; set; }
        public ModuleDecodeType DecodeChipType { get; set; }
        public int DecodeTypePro { get; set; }
        /// <summary>
        /// This string sits beside the enum-typed ScreenDriverType, and the class does not keep the
        /// two in step.
        /// </summary>
        public string ModuleScreenDriverType { get; set; }
        public ModuleScreenDriverType ScreenDriverType { get; set; }
        public int SerialColorNum { get; set; }
        public int SerialDotsNumPerColor { get; set; }
        public int Tbs5312ScanNum { get; set; }
    }
}
