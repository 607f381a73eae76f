/*
 * Stores one smart-setting step's parameters for a module: chip and driver type, serial colour
 * layout, pixel size, scan, OE polarity, decoding, data groups, RGB order codes and channel
 * register values. Every property has a default, so a fresh instance is usable without setup.
 * CopyTo overwrites a target field by field. It gives PointTable its own new array, but the three
 * data-group arrays are passed on as the same array objects. Clone builds a default instance and
 * fills it through CopyTo. SmartSettingConstValue keeps two of these, one for the next step and
 * one for the last step.
 */
using System;
using System.Collections.Generic;
using Nova.SampleFrameWork.Common;
using Nova.DMLayer.Common;
using Common.SmartSetting.Enum;

namespace Common.SmartSetting.CommonData
{
    /// <summary>
    /// Serializable so whole instances can be persisted or passed as a unit, and all state lives in
    /// auto-properties with initializers.
    /// </summary>
    [Serializable()]
    public class AutoSetStepParam : IDeepCloneable<AutoSetStepParam>, IDeepCopyReferenceType<AutoSetStepParam>
    {
        #region 属性

        public String Author { get; set; } = "";
        public String Description { get; set; } = "";
        public String ModuleName { get; set; } = "未知";    //PWM驱动类型的IC名称

        /// <summary>
        /// The default chip type is built from the numeric code 118; what that code selects is up
        /// to ModuleChipType.
        /// </summary>
        public ModuleChipType ChipType { get; set; } = new ModuleChipType(118);

        public ModuleScreenDriverType ScrDriveType { get; set; } = ModuleScreenDriverType.Doubledrive;    //灯板走线

        //丝印串色
        public byte SerialColorNum { get; set; } = 3;    //串色通道数

        public byte SerialDotsNumPerColor { get; set; } = 1;    //串色通道，要求每色点数相同     

        //丝印扫描

        public int PixColsInMod { get; set; } = 64;     //列
        /// <summary>
        /// Default module size is 64 pixel columns by 32 pixel rows.
        /// </summary>
        public int PixRowsInMod { get; set; } = 32;    //行
        //各种类型的扫描数
        public ModuleScanType ScanType { get; set; } = ModuleScanType.Static;  //扫描方式  
        //扫描组数
        public int ModuleGroup { get; set; } = 1;

        //五一的扫描类型保存在单灯板属性里
        public ModuleScanType InputScanType { get; set; } = ModuleScanType.Static;  //输入扫描数
        public ModuleScanType Tbs5312ScanNum { get; set; } = ModuleScanType.Static; //TBS5312  扫描数
        public byte ForwardScanOrReverseScan { get; set; } = 0;//暂时没有用到

        //RowSharedChipCount = reg0x05h & 0x3,2bit,Row Shared Chip Count - 行IC数量，每个分区的100ns延时，行译码IC的数量
        public byte RowSharedChipCount { get; set; } = 1;

        public byte EdgeMode { get; set; } = 0;
        //OE极性
        public ModuleOEPolarityType OEPolarityType { get; set; } = ModuleOEPolarityType.Lowvalid;

        //写在这里的单个字节
        //译码
        public ModuleDecodeType DecodeType { get; set; } = ModuleDecodeType.C;

        /// <summary>
        /// Defaults to 1 data group; the three per-group byte arrays below each have eight slots,
        /// indexed by data group.
        /// </summary>
        public byte DataGroup { get; set; } = 1;

        //Concurrent RGB Code,由于是4/8点并行单此来代替bank，不仅设置并行时，三个颜色，还设置24bit中由哪些是软件bank 
        public byte ConcurrentRGBCode { get; set; } = 0xE4;

        //Serial RGB Code,由于是串行序数可以自由设置，这里作为序数。串色
        public byte SerialRGBCode { get; set; } = 0xE4;

        //Data Direction Selector
        public ModuleDataDirectionType DataDirectionType { get; set; } = ModuleDataDirectionType.Positive;    //数据传输方向

        public UInt16 ChipNumPerColor { get; set; } = 2;

        //寄存器数组 根据组数而定，每个数据组控制的扫描行数组。普通行用不到，当前所选数据组要控制多少行扫描。
        //这个写死了
        public byte[] DataGroupSequence { get; set; } = new byte[] { 0, 1, 0, 0, 0, 0, 0, 0 };

        //寄存器数组，每个数据组控制的扫描行数组。普通行用不到
        public byte[] RowsCtrlByDataGroup { get; set; } = new byte[] { 16, 16, 0, 0, 0, 0, 0, 0 };

        //每个数据组起始扫描行。普通行用不到
        public byte[] StartPositionOfDataGroup { get; set; } = new byte[] { 0, 16, 0, 0, 0, 0, 0, 0 };

        //每次同时点亮的灯珠排数
        public byte LightRowsOrColum { get; set; } = 1;

        //点亮的扫描行数
        public byte OneScanLightLines { get; set; } = 1;

        //该值暂时不能设置检测到多少行开始全部点亮。因为此值来源于查表
        public int TotalPointInTable { get; set; } = 128;

        //从查表返回的值,内部把行列进行了转换

        public byte[] PointTable { get; set; } = new byte[256];

        //根据芯片类型区分进入不同的案例分析分区找排
        public bool IsPWMChip { get; set; } = true;

        //选中的分区
        public int SelectDataGroup { get; set; } = 0;

        public bool IsChannelDrawPoint { get; set; }=false;

        #region 通道选择新增

        //串色通道选择(通道)
        public byte ChannelIndex { get; set; } = 0;
        //smart A寄存器值
        public UInt16 ChannelReg_Red { get; set; } = 0;
        //smart B寄存器值
        public UInt16 ChannelReg_Green { get; set; } = 0;
        //smart C寄存器值
        public UInt16 ChannelReg_Blue { get; set; } = 0;
        //smart D寄存器值
        public UInt16 ChannelReg_Red1 { get; set; } = 0;
        //smart E寄存器值
        public UInt16 ChannelReg_Green1 { get; set; } = 0;
        //smart F寄存器值
        public UInt16 ChannelReg_Blue1 { get; set; } = 0;
        //全部设置完成 真正可以写表
        public bool IsSmartSettingCompleted { get; set; } = false;
        public byte DriverTypePro { get; set; }//智能设置驱动类型
        public byte DecodeTypePro { get; set; }//智能设置译码类型
        public byte EnterRepeatTimes { get; set; }//回车按键次数
        public bool IsRowLight { get; set; }//是否是行灯
        //异形大屏新寄存器参数
        public int? RowPipe { get; set; } = null;
        /// <summary>
        /// The three resistance values are nullable, and null means no value has been set, as
        /// distinct from 0. CopyTo carries a null across unchanged.
        /// </summary>
        public float? WhiteResistanceR { get; set; } = null;
        public float? WhiteResistanceG { get; set; } = null;
        public float? WhiteResistanceB { get; set; } = null;

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Empty; every value comes from the property initializers above.
        /// </summary>
        public AutoSetStepParam()
        {
        }

        #endregion

        #region Method

        #region 深拷贝,设置ref或者out参数时拷贝

        /// <summary>
        /// Overwrites obj with this instance's values and returns true. If obj is null it returns
        /// false and changes nothing. Nearly every property is a plain assignment, so obj ends up
        /// holding exactly what this instance holds at the moment of the call.
        /// </summary>
        public bool CopyTo(AutoSetStepParam obj)
        {
            if (obj == null)
            {
                return false;
            }
            obj.Author = this.Author;
            obj.Description = this.Description;
            obj.ChipType = this.ChipType;
            obj.DriverTypePro = this.DriverTypePro;
            obj.DecodeType = this.DecodeType;
            obj.DecodeTypePro = this.DecodeTypePro;
            obj.DataDirectionType = this.DataDirectionType;
            //key boardargs数据                        
            obj.ConcurrentRGBCode = this.ConcurrentRGBCode;
            obj.DataGroup = this.DataGroup;
            obj.SerialColorNum = this.SerialColorNum;
            obj.SerialDotsNumPerColor = this.SerialDotsNumPerColor;
            obj.Tbs5312ScanNum = this.Tbs5312ScanNum;
            obj.SerialRGBCode = this.SerialRGBCode;
            obj.ScrDriveType = this.ScrDriveType;
            obj.ScanType = this.ScanType;
            obj.PixRowsInMod = this.PixRowsInMod;
            obj.PixColsInMod = this.PixColsInMod;
            obj.OEPolarityType = this.OEPolarityType;
            obj.ChannelIndex = this.ChannelIndex;
            obj.ChannelReg_Red = this.ChannelReg_Red;
            obj.ChannelReg_Green = this.ChannelReg_Green;
            obj.ChannelReg_Blue = this.ChannelReg_Blue;
            obj.ChannelReg_Red1 = this.ChannelReg_Red1;
            obj.ChannelReg_Green1 = this.ChannelReg_Green1;
            obj.ChannelReg_Blue1 = this.ChannelReg_Blue1;
            obj.IsSmartSettingCompleted = this.IsSmartSettingCompleted;
            obj.OneScanLightLines = this.OneScanLightLines;
            obj.IsRowLight = this.IsRowLight;
            obj.LightRowsOrColum = this.LightRowsOrColum;
            // These three arrays are assigned by reference, so afterwards both instances point at
            // the same arrays. Changing an element through one instance changes it in the other
            // too, while replacing the whole array on one side does not affect the other.
            obj.DataGroupSequence = this.DataGroupSequence;
            obj.RowsCtrlByDataGroup = this.RowsCtrlByDataGroup;
            obj.StartPositionOfDataGroup = this.StartPositionOfDataGroup;
            obj.RowSharedChipCount = this.RowSharedChipCount;
            obj.ModuleGroup = this.ModuleGroup;
            obj.InputScanType = this.InputScanType;
            obj.ChipNumPerColor = this.ChipNumPerColor;
            obj.EnterRepeatTimes = this.EnterRepeatTimes;
            obj.TotalPointInTable = this.TotalPointInTable;
            obj.IsPWMChip = this.IsPWMChip;
            obj.EdgeMode = this.EdgeMode;
            obj.SelectDataGroup = this.SelectDataGroup;
            //异形大屏新寄存器参数
            obj.RowPipe = this.RowPipe;
            obj.WhiteResistanceR = this.WhiteResistanceR;
            obj.WhiteResistanceG = this.WhiteResistanceG;
            obj.WhiteResistanceB = this.WhiteResistanceB;
            // PointTable is duplicated only when it is non-null and non-empty. Otherwise obj keeps
            // the table it already had, such as the zeroed 256-byte default when called from
            // Clone. For a 256-byte source, a new 256-byte array is allocated and all 256 bytes
            // are copied, so later edits to either table stay separate.
            if (this.PointTable != null && this.PointTable.Length > 0)
            {
                obj.PointTable = new byte[PointTable.Length];
                Array.Copy(this.PointTable, obj.PointTable, PointTable.Length);
            }
            return true;
        }

        /// <summary>
        /// The new instance passed to CopyTo is never null, so CopyTo returns true and Clone
        /// returns the filled copy rather than null.
        /// </summary>
        public AutoSetStepParam Clone()
        {
            AutoSetStepParam instance = new AutoSetStepParam();
            if (!this.CopyTo(instance))
                return null;
            return instance;
        }


        #endregion

        #endregion
    }   
}
