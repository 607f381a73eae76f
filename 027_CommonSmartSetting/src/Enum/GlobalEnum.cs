/*
 * Declares two serializable enums: the controller work mode and the smart-setting step kinds. Each
 * member carries a Description label and an explicit value, with 255 reserved for Unknown.
 */
using System;
using Nova.DMLayer.Object.ScanBoard;
using Nova.DMLayer.Common;
using Nova.SampleFrameWork.Common;
using System.ComponentModel;

namespace Common.SmartSetting.Enum//Common.SmartSetting.Enum
{
    [Serializable()]
    public enum ControlWorkMode
    {
        [Description("正常模式")]
        Normal = 0,
        [Description("智能设置模式")]
        SmartMode = 1,
        [Description("未知")]
        Unknown = 255,
    }

    /// <summary>
    /// Values are explicit, so adding or reordering members does not change the number stored for
    /// an existing step.
    /// </summary>
    [Serializable()]
    public enum AutoSetStepType
    {
        [Description("灯板信息")]
        ModuleInfo = 0,
        [Description("OE极性")]
        OE = 1,
        [Description("RGB顺序")]
        RGBMapping = 2,
        [Description("数据组数")]
        DataGroup = 3,
        [Description("异型灯板数据组数")]
        IrregularDataGroup = 4,
        [Description("扫描数")]
        ScanType = 5,
        [Description("IC单色驱动点数")]
        ICNum = 6,
        [Description("灯板走线")]
        PointDistribute = 7,
        [Description("裁剪")]
        Cut = 8,
        [Description("完成")]
        Complete = 9,
        [Description("通道选择")]
        ChannelChoice = 10,
        [Description("未知")]
        Unknown = 255,      
    }
}
