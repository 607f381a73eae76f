/*
 * Holds the key-name string arrays for cabinet, module, brightness-gain, property and version-info
 * records, each with an enum whose member order gives the array positions, so (int) of an enum
 * member indexes the matching array. Most enums end with EndFlag, which can bound a loop over the
 * keys. Some enums also have members past the end of their array, so those members cannot be used
 * as indexes into it.
 */
namespace SelnoTor.ModuleInfo
{
    /// <summary>
    /// 常量数据都放在这个类里
    /// </summary> 
    public class CommonData
    {
        #region 常规箱体Key
        /// <summary>
        /// 常规箱体的KEY名称
        /// </summary>
        public static string[] IrRegularCabinetModuleField = new[] { "ModuleGroupInCabinet", "ModuleSize", "ModulePosition" };
        /// <summary>
        /// Members 0 to 2 line up with IrRegularCabinetModuleField, and EndFlag is 3, the array
        /// length.
        /// </summary>
        public enum IrRegularCabinetModuleIndex {
            ModuleGroupInCabinet,//模组分组ID,得到layout时传出来
            ModuleSize,
            ModulePosition,
            EndFlag
        }
        /// <summary>
        /// 常规箱体的KEY名称
        /// </summary>
        public static string[] RegularCabinetField = new[] { "Name", "Width", "Height","ModColsInCabinet",
            "ModRowsInCabinet", "PointTableData", "ModCascadeType" ,"Module"};
        /// <summary>
        /// Eight members, Name = 0 to Module = 7, line up with RegularCabinetField, so EndFlag = 8
        /// equals its length.
        /// </summary>
        public enum RegularCabinetIndex
        {
            Name, Width, Height, ModColsInCabinet,
            ModRowsInCabinet, PointTableData, ModCascadeType ,Module,
            EndFlag
        }
        #endregion 常规箱体Key

        #region 异步箱体Key
        /// <summary>
        /// 异步箱体的KEY名称
        /// </summary>
        public static string[] IrRegularCabinetField = new[] { "Name", "Width", "Height",
            "PhysicalDataGroupNum","MaxSumOfScanPointInGroup","PointTableData","ModuleList" };
        /// <summary>
        /// The first seven members line up with IrRegularCabinetField. pumpGroupsLines,
        /// PumpWidthReduction and PumpHeightReduction take 7 to 9 and have no key name, so EndFlag
        /// is 10. IrRegularCabinetField[(int)pumpGroupsLines] would throw IndexOutOfRangeException.
        /// </summary>
        public enum IrRegularCabinetIndex
        {
            Name, Width, Height,PhysicalDataGroupNum,MaxSumOfScanPointInGroup,PointTableData,ModuleList,
            pumpGroupsLines,PumpWidthReduction,PumpHeightReduction,//赋值点数表时生成的,操作点数表过程中保存
            EndFlag
        }
        #endregion 异步箱体Key

        #region 模组Key
        /// <summary>
        /// 模组的KEY名称
        /// </summary>
        public static string[] ModuleField = new[] { "Name", "PixelCols", "PixelRows", "DataDirectType",
            "DriverChipType", "DecType", "OEPolarity", "ScanType", "TotalPointInTable", "DataGroup",
            "PointTableData", "DataGroupSequence", "ScanABCDCode", "RGBCode","RowsCtrlByDataGroup"};

        // 模组结构内使用的偏移
        public enum ModuleIndex
        {
            /// <summary>
            /// Name through RowsCtrlByDataGroup are 0 to 14 and match the 15 entries of
            /// ModuleField. Status is 15 and has no key name, and EndFlag is 16.
            /// </summary>
            Name = 0, PixelCols, PixelRows, DataDirectType,
            DriverChipType, DecType, OEPolarity, ScanType, TotalPointInTable, DataGroup,
            PointTableData, DataGroupSequence, ScanABCDCode, RGBCode, RowsCtrlByDataGroup,
            Status,
            EndFlag
        }
        #endregion 模组Key

        #region 亮度红蓝绿增益Key
        /// <summary>
        /// 亮度红蓝绿增益的KEY名称
        /// </summary>
        public static string[] BrightInfoField = new[] { "RedGain", "GreenGain", "BlueGain",
            "RedBright", "GreenBright", "BlueBright" };

        // 亮度红蓝绿增益的偏移
        public enum BrightInfoIndex
        {
            /// <summary>
            /// Six gain and bright members, 0 to 5, match BrightInfoField, and EndFlag is 6.
            /// </summary>
            RedGain = 0, GreenGain, BlueGain, RedBright, GreenBright, BlueBright,
            EndFlag
        }
        #endregion 亮度红蓝绿增益Key

        #region 时间 色温 亮度
        /// <summary>
        /// 时间 色温 亮度的KEY名称索引
        /// </summary>
        public static string[] PropertyName = new[] { "Time", "Bright", "Gamma", "ColorTemp", "EndFlg" };

        // 主响应项中的项名称列表里的索引
        public enum PropertyNameIndex
        {
            /// <summary>
            /// PropertyName has a fifth entry at index 4, so PropertyName[(int)EndFlag] returns a
            /// string instead of going out of range.
            /// </summary>
            Time = 0, Bright, Gamma, ColorTemp, EndFlag
        }

        /// <summary>
        /// 主项中子项的KEY名称索引
        /// </summary>
        public static string[] ChildPropertyName = new[] { "Enable", "Value", "RedTableData" };

        // 主响应项中的子项名称列表里的索引
        // 主要是判断是否有 PropertyNameValue 、RedTableData之类的
        public enum ChildPropertyNameIndex
        {
            /// <summary>
            /// EndFlag = 3 equals the length of ChildPropertyName.
            /// </summary>
            Enable = 0, Value, RedTableData, EndFlag
        }
        #endregion 时间 色温 亮度

        #region 版本信息Key
        /// <summary>
        /// 版本信息的KEY名称
        /// </summary>
        public static string[] VersionInfoField = new[] {
            "Name", "SenderMCU", "SenderFPGA","SenderAnotherFPGA","ScanBoardFPGA","ScanBoardModel", "SenderModel",
            "ModuleMCU","ScanBoardMCU","ScanBoardMCUModel","ScanBoardFontLib"};

        /// <summary>
        /// EndFlag is 6, so a loop up to it covers Name through SenderModel only. The members
        /// declared after it take the values 7 to 11.
        /// </summary>
        public enum VersionInfoIndex
        {
            Name = 0, SenderMCU, SenderFPGA, ScanBoardFPGA, ScanBoardModel, SenderModel,
            EndFlag,
            SenderAnotherFPGA,ModuleMCU,ScanBoardMCU,ScanBoardMCUModel, ScanBoardFontLib
        }
        #endregion 版本信息Key
    }
}
