using Newtonsoft.Json;
using System.Collections.Generic;

namespace ChipCommon.Model.LSExtend
{
    /// <summary>
    /// 芯片扩展属性
    /// </summary>
    public partial class ChipLSExtendProperty
    {
        /// <summary>
        /// 需要设置在IC编号的芯片列表
        /// </summary>
        private List<int> _needSetICNumChipList = new List<int>
        {
            (int)CHIP.ICN2038S,
            (int)CHIP.ICN2037S,
            (int)CHIP.ICN2153S,
            (int)CHIP.ICN2019S,
            (int)CHIP.ICN2053,
            (int)CHIP.ICN2053P,
        };

        /// <summary>
        /// pm路径
        /// </summary>
        private string m_PmPath = ConstValue.PMDataFolder + "pm9901.dat";
        /// <summary>
        /// dm第一段路径
        /// </summary>
        private string m_DmFirstPath = ConstValue.PMDataFolder + "dm09901.txt";
        /// <summary>
        /// dm第二段路径
        /// </summary>
        private string m_DmSecondPath = ConstValue.PMDataFolder + "dm19901.txt";
        /// <summary>
        /// dm第三段路径
        /// </summary>
        private string m_DmThirdPath = ConstValue.PMDataFolder + "dm29901.txt";

        /// <summary>
        /// 通道号
        /// </summary>
        [JsonIgnore]
        public int ChannelNum { get; set; } = 0x10;

        /// <summary>
        /// RGB顺序
        /// </summary>
        [JsonIgnore]
        public int RGBSeq { get; set; } = 0x0;

        #region 相关参数
        /// <summary>
        /// 新参数的PM文件
        /// </summary>
        public byte[] PmData { get; set; } = new byte[4096];
        /// <summary>
        /// 新参数的DM文件
        /// </summary>
        [JsonIgnore]
        public byte[] DmFirstData { get; set; } = new byte[2048];
        /// <summary>
        /// Second of the three DM buffers, paired with m_DmSecondPath and the same 2048-byte size
        /// as DmFirstData. Because of JsonIgnore, loading saved settings does not restore its
        /// contents, so after a reload it stays the zero-filled array from the initializer.
        /// </summary>
        [JsonIgnore]
        public byte[] DmSecondData { get; set; } = new byte[2048];

        /// <summary>
        /// The third DM buffer is 4096 bytes, twice the size of the first two and the same size as
        /// PmData. Code that copies or sends the three segments cannot assume they share one
        /// length.
        /// </summary>
        [JsonIgnore]
        public byte[] DmThridData { get; set; } = new byte[4096];



        /// <summary>
        /// 伽马开始值
        /// </summary>
        [JsonIgnore]
        public int GammaStartValue { get; set; } = 0;

        /// <summary>
        /// 伽马最大值
        /// </summary>
        [JsonIgnore]
        public int GammaMaxValue { get; set; } = 0;

        /// <summary>
        /// 伽马移位值
        /// </summary>
        [JsonIgnore]
        public int GammaShift { get; set; } = 0;

        /// <summary>
        /// 伽马值
        /// </summary>
        [JsonIgnore]
        public byte[] GammaTable { get; set; } = new byte[512];

        /// <summary>
        /// 伽马值默认2.8
        /// </summary>
        private float _gammaValue = 2.8f;

        /// <summary>
        /// 系统时钟
        /// </summary>
        [JsonIgnore]
        public int SystemClock { get; set; } = 0;

        /// <summary>
        /// SCLK移位值
        /// </summary>
        [JsonIgnore]
        public double ShiftClock { get; set; } = 0;

        /// <summary>
        /// SCLK移位值列表
        /// </summary>
        [JsonIgnore]
        public List<double> ShiftClockList { get; set; } = new List<double>();

        /// <summary>
        /// 对比度值
        /// </summary>
        [JsonIgnore]
        public int ContrastValue { get; set; } = 0;

        /// <summary>
        /// 跳变显示型号
        /// </summary>
        [JsonIgnore]
        public int FriedFreuquance { get; set; } = 0x3C;

        /// <summary>
        /// 开始刷新频率
        /// </summary>
        [JsonIgnore]
        public int StarRefreshRate { get; set; } = 0;

        /// <summary>
        /// 开始刷新频率列表
        /// </summary>
        [JsonIgnore]
        public List<int> StarRefreshRateList { get; set; } = new List<int>();

        /// <summary>
        /// 最大刷新频率
        /// </summary>
        [JsonIgnore]
        public int MaxRefreshRate { get; set; } = 0;

        /// <summary>
        /// 最大刷新频率列表
        /// </summary>
        [JsonIgnore]
        public List<int> MaxRefreshRateList { get; set; } = new List<int>();

        /// <summary>
        /// 高电平值个数
        /// </summary>
        [JsonIgnore]
        public int HighNumber { get; set; } = 0;

        /// <summary>
        /// 高电平值个数
        /// </summary>
        [JsonIgnore]
        public List<int> HighNumberList { get; set; } = new List<int>();

        /// <summary>
        /// 正扫描
        /// </summary>
        [JsonIgnore]
        public int PositiveScan { get; set; } = 0;

        /// <summary>
        /// 负扫描
        /// </summary>
        [JsonIgnore]
        public int NegetiveScan { get; set; } = 0;

        /// <summary>
        /// 亮度效应
        /// </summary>
        [JsonIgnore]
        public int BrightnessEfficiency { get; set; } = 0;

        /// <summary>
        /// 钳位电压
        /// </summary>
        [JsonIgnore]
        public int VoltageClamp { get; set; } = 0;

        /// <summary>
        /// 钳位电压使能
        /// </summary>
        [JsonIgnore]
        public bool VoltageClampEn { get; set; } = false;

        /// <summary>
        /// 显示位数模式
        /// </summary>
        [JsonIgnore]
        public int DisplayBitMode { get; set; } = 0;

        /// <summary>
        /// 移位长度
        /// </summary>
        [JsonIgnore]
        public int ShiftLenth { get; set; } = 0;

        /// <summary>
        /// 扫描方式
        /// </summary>
        [JsonIgnore]
        public int ScanType { get; set; } = 0;

        /// <summary>
        /// 消影区数量
        /// </summary>
        [JsonIgnore]
        public int Version16To16 { get; set; } = 0;

        /// <summary>
        /// 消影区数量
        /// </summary>
        [JsonIgnore]
        public List<double> Version16To16List { get; set; } = new List<double>();

        /// <summary>
        /// 行消隐
        /// </summary>
        [JsonIgnore]
        public int RowShadow { get; set; } = 0;

        /// <summary>
        /// 行充电
        /// </summary>
        [JsonIgnore]
        public int LineCharge { get; set; } = 0;

        /// <summary>
        /// 消影区数量
        /// </summary>
        [JsonIgnore]
        public int ShadowZone { get; set; } = 0;

        /// <summary>
        /// 消影区3
        /// </summary>
        [JsonIgnore]
        public int ShadowThree { get; set; } = 0;

        /// <summary>
        /// OE数据
        /// </summary>
        [JsonIgnore]
        public byte[] OEData { get; set; } = new byte[512];

        /// <summary>
        /// 消影区数量
        /// </summary>
        [JsonIgnore]
        public int BitsNum { get; set; } = 2;

        /// <summary>
        /// 子场数量
        /// </summary>
        [JsonIgnore]
        public int SubFrameNum { get; set; } = 3;

        /// <summary>
        /// 因子值
        /// </summary>
        [JsonIgnore]
        public int Factor { get; set; } = 0;

        /// <summary>
        /// 点屏亮度最大值
        /// </summary>
        [JsonIgnore]
        public int MaxBrightness { get; set; } = 0;

        /// <summary>
        /// 透传模式
        /// </summary>
        [JsonIgnore]
        public int PassThroughMode { get; set; } = 0;

        /// <summary>
        /// 消影值0
        /// </summary>
        [JsonIgnore]
        public int ShadowZeroVal0 { get; set; } = 0;

        /// <summary>
        /// 消影值1
        /// </summary>
        [JsonIgnore]
        public int ShadowZeroVal1 { get; set; } = 0;

        /// <summary>
        /// 消影值2
        /// </summary>
        [JsonIgnore]
        public int ShadowZeroVal2 { get; set; } = 0;

        /// <summary>
        /// 当前R
        /// </summary>
        [JsonIgnore]
        public int CurrentRed { get; set; } = 0;
        /// <summary>
        /// 当前G
        /// </summary>
        [JsonIgnore]
        public int CurrentGreen { get; set; } = 0;
        /// <summary>
        /// 当前B
        /// </summary>
        [JsonIgnore]
        public int CurrentBlue { get; set; } = 0;

        /// <summary>
        /// 红1跳变起点
        /// </summary>
        [JsonIgnore]
        public double RedJumpOne { get; set; } = 0;

        /// <summary>
        /// 红2跳变起点
        /// </summary>
        [JsonIgnore]
        public double RedJumpTwo { get; set; } = 0;
        /// <summary>
        /// 红3跳变起点
        /// </summary>
        [JsonIgnore]
        public double RedJumpThree { get; set; } = 0;
        /// <summary>
        /// 红4跳变起点
        /// </summary>
        [JsonIgnore]
        public double RedJumpFour { get; set; } = 0;
        /// <summary>
        /// 红5跳变起点
        /// </summary>
        [JsonIgnore]
        public double RedJumpFive { get; set; } = 0;

        /// <summary>
        /// 绿1跳变起点
        /// </summary>
        [JsonIgnore]
        public double GreenJumpOne { get; set; } = 0;
        /// <summary>
        /// 绿2跳变起点
        /// </summary>
        [JsonIgnore]
        public double GreenJumpTwo { get; set; } = 0;
        /// <summary>
        /// 绿3跳变起点
        /// </summary>
        [JsonIgnore]
        public double GreenJumpThree { get; set; } = 0;
        /// <summary>
        /// 绿4跳变起点
        /// </summary>
        [JsonIgnore]
        public double GreenJumpFour { get; set; } = 0;
        /// <summary>
        /// 绿5跳变起点
        /// </summary>
        [JsonIgnore]
        public double GreenJumpFive { get; set; } = 0;

        /// <summary>
        /// 蓝1跳变起点
        /// </summary>
        [JsonIgnore]
        public double BlueJumpOne { get; set; } = 0;
        /// <summary>
        /// 蓝2跳变起点
        /// </summary>
        [JsonIgnore]
        public double BlueJumpTwo { get; set; } = 0;
        /// <summary>
        /// 蓝3跳变起点
        /// </summary>
        [JsonIgnore]
        public double BlueJumpThree { get; set; } = 0;
        /// <summary>
        /// 蓝4跳变起点
        /// </summary>
        [JsonIgnore]
        public double BlueJumpFour { get; set; } = 0;
        /// <summary>
        /// 蓝5跳变起点
        /// </summary>
        [JsonIgnore]
        public double BlueJumpFive { get; set; } = 0;

        /// <summary>
        /// 补偿值
        /// </summary>
        [JsonIgnore]
        public double CompensateValue { get; set; } = 0;

        /// <summary>
        /// 最小宽度
        /// </summary>
        [JsonIgnore]
        public int MinWidth { get; set; } = 0;

        /// <summary>
        /// 行使能高电平
        /// </summary>
        [JsonIgnore]
        public int OEHiLevel { get; set; } = 0;

        /// <summary>
        /// 行使能低电平
        /// </summary>
        [JsonIgnore]
        public int OELoLevel { get; set; } = 0;

        /// <summary>
        /// 时钟相位
        /// </summary>
        [JsonIgnore]
        public int ClockPhase { get; set; } = 0;

        /// <summary>
        /// 是否采用新型pcb布局顺序
        /// </summary>
        [JsonIgnore]
        public bool IsNewPcbVersion { get; set; } = false;

        /// <summary>
        /// 行消影清除
        /// </summary>
        [JsonIgnore]
        public bool IsLineShadowOK { get; set; } = false;

        /// <summary>
        /// 换行开关
        /// </summary>
        [JsonIgnore]
        public bool IsRowSwitch { get; set; } = false;

        /// <summary>
        /// 选择换行开关
        /// </summary>
        [JsonIgnore]
        public int SelectRowSwitch { get; set; } = 0;

        /// <summary>
        /// 选择换行开关G
        /// </summary>
        [JsonIgnore]
        public int SelectRowSwitchG { get; set; } = 0;

        /// <summary>
        /// 选择换行开关B
        /// </summary>
        [JsonIgnore]
        public int SelectRowSwitchB { get; set; } = 0;

        /// <summary>
        /// 选择32端口
        /// </summary>
        [JsonIgnore]
        public int Select32Port { get; set; } = 0;

        /// <summary>
        /// 第一行红值
        /// </summary>
        [JsonIgnore]
        public int FirstLineRed { get; set; } = 0;

        /// <summary>
        /// 第一行绿值
        /// </summary>
        [JsonIgnore]
        public int FirstLineGreen { get; set; } = 0;

        /// <summary>
        /// 第一行蓝值
        /// </summary>
        [JsonIgnore]
        public int FirstLineBlue { get; set; } = 0;

        /// <summary>
        /// R数据相位
        /// </summary>
        [JsonIgnore]
        public int RDataPhase { get; set; } = 0;
        /// <summary>
        /// G数据相位
        /// </summary>
        [JsonIgnore]
        public int GDataPhase { get; set; } = 0;
        /// <summary>
        /// B数据相位
        /// </summary>
        [JsonIgnore]
        public int BDataPhase { get; set; } = 0;

        /// <summary>
        /// 高频状态开关
        /// </summary>
        [JsonIgnore]
        public int HighFrequenceStatus { get; set; } = 0;

        /// <summary>
        /// 9739的模式
        /// </summary>
        [JsonIgnore]
        public int Mode9739 { get; set; } = 0;

        /// <summary>
        /// 固定值
        /// </summary>
        [JsonIgnore]
        public int FixValue { get; set; } = 0;

        /// <summary>
        /// RO 电阻比例系数
        /// </summary>
        [JsonIgnore]
        public double ROScale { get; set; } = 0;

        /// <summary>
        /// 列消影消除点1
        /// </summary>
        [JsonIgnore]
        public int ColEliminateUpPointOne { get; set; } = 0;
        /// <summary>
        /// 列消影消除点2
        /// </summary>
        [JsonIgnore]
        public int ColEliminateUpPointTwo { get; set; } = 0;
        /// <summary>
        /// 列消影消除点3
        /// </summary>
        [JsonIgnore]
        public int ColEliminateUpPointThree { get; set; } = 0;

        /// <summary>
        /// 列消影电压1
        /// </summary>
        [JsonIgnore]
        public int ColUpVoltageOne { get; set; } = 0;
        /// <summary>
        /// 列消影电压2
        /// </summary>
        [JsonIgnore]
        public int ColUpVoltageTwo { get; set; } = 0;
        /// <summary>
        /// 列消影电压3
        /// </summary>
        [JsonIgnore]
        public int ColUpVoltageThree { get; set; } = 0;

        /// <summary>
        /// 电流阈值电压1
        /// </summary>
        [JsonIgnore]
        public int CurrentThresholdVoltateOne { get; set; } = 0;
        /// <summary>
        /// 电流阈值电压2
        /// </summary>
        [JsonIgnore]
        public int CurrentThresholdVoltateTwo { get; set; } = 0;
        /// <summary>
        /// 电流阈值电压3
        /// </summary>
        [JsonIgnore]
        public int CurrentThresholdVoltateThree { get; set; } = 0;

        /// <summary>
        /// 列消影拉电平1
        /// </summary>
        [JsonIgnore]
        public int ColUpDriveOne { get; set; } = 0;
        /// <summary>
        /// 列消影拉电平2
        /// </summary>
        [JsonIgnore]
        public int ColUpDriveTwo { get; set; } = 0;
        /// <summary>
        /// 列消影拉电平3
        /// </summary>
        [JsonIgnore]
        public int ColUpDriveThree { get; set; } = 0;

        /// <summary>
        /// mode脚控制1
        /// </summary>
        [JsonIgnore]
        public int ModePinControlOne { get; set; } = 0;
        /// <summary>
        /// mode脚控制2
        /// </summary>
        [JsonIgnore]
        public int ModePinControlTwo { get; set; } = 0;
        /// <summary>
        /// mode脚控制3
        /// </summary>
        [JsonIgnore]
        public int ModePinControlThree { get; set; } = 0;

        /// <summary>
        /// 行消影模式1
        /// </summary>
        [JsonIgnore]
        public int RowEliminateModeOne { get; set; } = 0;
        /// <summary>
        /// 行消影模式2
        /// </summary>
        [JsonIgnore]
        public int RowEliminateModeTwo { get; set; } = 0;
        /// <summary>
        /// 行消影模式3
        /// </summary>
        [JsonIgnore]
        public int RowEliminateModeThree { get; set; } = 0;

        /// <summary>
        /// 行消影断开点电压1
        /// </summary>
        [JsonIgnore]
        public int RowDownVoltagePointOne { get; set; } = 0;
        /// <summary>
        /// 行消影断开点电压2
        /// </summary>
        [JsonIgnore]
        public int RowDownVoltagePointTwo { get; set; } = 0;
        /// <summary>
        /// 行消影断开点电压3
        ///</summary>
        [JsonIgnore]
        public int RowDownVoltagePointThree { get; set; } = 0;

        /// <summary>
        /// 行消影断开点电压钳位1
        /// </summary>
        [JsonIgnore]
        public int RowDownVoltageClampPointOne { get; set; } = 0;
        /// <summary>
        /// 行消影断开点电压钳位2
        /// </summary>
        [JsonIgnore]
        public int RowDownVoltageClampPointTwo { get; set; } = 0;
        /// <summary>
        /// 行消影断开点电压钳位3
        /// </summary>
        [JsonIgnore]
        public int RowDownVoltageClampPointThree { get; set; } = 0;

        /// <summary>
        /// 消影开扫槽点1
        /// </summary>
        [JsonIgnore]
        public int StartColorOne { get; set; } = 0;
        /// <summary>
        /// 消影开扫槽点2
        /// </summary>
        [JsonIgnore]
        public int StartColorTwo { get; set; } = 0;
        /// <summary>
        /// 消影开扫槽点3
        /// </summary>
        [JsonIgnore]
        public int StartColorThree { get; set; } = 0;
        /// <summary>
        /// 消影开扫槽点4
        /// </summary>
        [JsonIgnore]
        public int StartColorFour { get; set; } = 0;

        /// <summary>
        /// 消影开扫槽点5
        /// </summary>
        [JsonIgnore]
        public int StartScanOne { get; set; } = 0;
        /// <summary>
        /// 消影开扫槽点6
        /// </summary>
        [JsonIgnore]
        public int StartScanTwo { get; set; } = 0;
        /// <summary>
        /// 消影开扫槽点7
        /// </summary>
        [JsonIgnore]
        public int StartScanThree { get; set; } = 0;
        /// <summary>
        /// 消影开扫槽点8
        /// </summary>
        [JsonIgnore]
        public int StartScanFour { get; set; } = 0;

        /// <summary>
        /// 拉电平占空比
        /// </summary>
        [JsonIgnore]
        public int DutyRation { get; set; } = 0;
        /// <summary>
        /// 拉电平占空比列表
        /// </summary>
        [JsonIgnore]
        public List<double> DutyRationList { get; set; } = new List<double>();

        /// <summary>
        /// 行混排模式
        /// </summary>
        [JsonIgnore]
        public int RowMergeMode { get; set; } = 0;

        /// <summary>
        /// 行BANK预设
        /// </summary>
        [JsonIgnore]
        public int BankPreset { get; set; } = 0;

        /// <summary>
        /// 行BANK预设列表
        /// </summary>
        [JsonIgnore]
        public List<string> BankPresetList { get; set; } = new List<string>();

        /// <summary>
        /// 行BANK预设
        /// </summary>
        [JsonIgnore]
        public string BankPresetStr { get; set; } = "";

        /// <summary>
        /// 行BANK阈值电压红
        /// </summary>
        [JsonIgnore]
        public int RowBankVoltageRed { get; set; } = 0;

        /// <summary>
        /// 行BANK阈值电压绿
        /// </summary>
        [JsonIgnore]
        public int RowBankVoltageGreen { get; set; } = 0;

        /// <summary>
        /// 行BANK阈值电压蓝
        /// </summary>
        [JsonIgnore]
        public int RowBankVoltageBlue { get; set; } = 0;

        /// <summary>
        /// 行充电时间
        /// </summary>
        [JsonIgnore]
        public int LineClockPhase { get; set; } = 0;

        /// <summary>
        /// 行占空比
        /// </summary>
        [JsonIgnore]
        public int LineDutyCycle { get; set; } = 0;

        /// <summary>
        /// 行占空比列表
        /// </summary>
        [JsonIgnore]
        public List<double> LineDutyCycleList { get; set; } = new List<double>();

        /// <summary>
        /// 行输出延时
        /// </summary>
        [JsonIgnore]
        public int LineOutPutDalay { get; set; } = 0;

        /// <summary>
        /// 行错行专用调屏1
        /// </summary>
        [JsonIgnore]
        public int RowJiangPing { get; set; } = 0;

        /// <summary>
        /// 是18bit还是16bit1
        /// </summary>
        [JsonIgnore]
        public int Is18Bit { get; set; } = 0;

        /// <summary>
        /// 段脚位总数
        /// </summary>
        [JsonIgnore]
        public int TotalNumber { get; set; } = 0;

        /// <summary>
        /// 衰减模式
        /// </summary>
        [JsonIgnore]
        public int BackMode { get; set; } = 0;

        /// <summary>
        /// 模式值
        /// </summary>
        [JsonIgnore]
        public int ModeValue { get; set; } = 0;

        /// <summary>
        /// 模式列表
        /// </summary>
        [JsonIgnore]
        public List<string> ModeList { get; set; } = new List<string>();

        /// <summary>
        /// 对位起始
        /// </summary>
        [JsonIgnore]
        public int ErrorBegin { get; set; } = 0;

        /// <summary>
        /// 频率分屏
        /// </summary>
        [JsonIgnore]
        public int FrequenceDivsion { get; set; } = 0;

        /// <summary>
        /// 当前闪灯索引
        /// </summary>
        [JsonIgnore]
        public int CurFlashIndex
        {
            // There is no initializer, so a new instance starts at 0, the default for int.
            // CurLeakageIndex writes = 0 explicitly, which has the same effect.
            get;
            set;
        }

        /// <summary>
        /// 当前闪灯总数
        /// </summary>
        [JsonIgnore]
        public int CurFlashTotal
        {
            // This also starts at 0. The setters do not tie CurFlashIndex to this total, so an
            // index at or beyond the total is accepted without complaint.
            get;
            set;
        }

        /// <summary>
        /// 当前漏电索引
        /// </summary>
        [JsonIgnore]
        public int CurLeakageIndex
        {
            // Both leakage counters are ignored in JSON, like the flash counters, so reloading
            // saved settings resets them to 0.
            get;
            set;
        } = 0;

        /// <summary>
        /// 当前漏电总数
        /// </summary>
        [JsonIgnore]
        public int CurLeakageTotal
        {
            // As with the flash pair, the setter does not check the index against this total. Any
            // range check has to be done where the two are used together.
            get;
            set;
        } = 0;

        /// <summary>
        /// 3D金线值
        /// </summary>
        [JsonIgnore]
        public int Value3DMax { get; set; } = 0x11CF;

        /// <summary>
        /// 是否是点击下载检测
        /// </summary>
        [JsonIgnore]
        public int IsClickDetection { get; set; } = 0;

        /// <summary>
        /// 模组开关 0:关闭 1:打开
        /// </summary>
        [JsonIgnore]
        public int ModuleSwitch { get; set; } = 0;

        /// <summary>
        /// 红开路侦测 0:关闭 1:打开
        /// </summary>
        [JsonIgnore]
        public int RedOpenDetection { get; set; } = 0;

        /// <summary>
        /// 绿开路侦测 0:关闭 1:打开
        /// </summary>
        [JsonIgnore]
        public int GreenOpenDetection { get; set; } = 0;

        /// <summary>
        /// 蓝开路侦测 0:关闭 1:打开
        /// </summary>
        [JsonIgnore]
        public int BlueOpenDetection { get; set; } = 0;

        /// <summary>
        /// 省电烟感1 0:关闭 1:打开
        /// </summary>
        [JsonIgnore]
        public int PowerLazy1 { get; set; } = 0;

        /// <summary>
        /// 省电烟感2 0:关闭 1:打开
        /// </summary>
        [JsonIgnore]
        public int PowerLazy2 { get; set; } = 0;

        /// <summary>
        /// 虚焊使能 0:关闭 1:打开
        /// </summary>
        [JsonIgnore]
        public int DryJointEn { get; set; } = 0;

        /// <summary>
        /// 虚焊侦测门限
        /// </summary>
        [JsonIgnore]
        public int DryJointLevel { get; set; } = 0;

        /// <summary>
        /// 虚焊侦测次数
        /// </summary>
        [JsonIgnore]
        public int DryJointNum { get; set; } = 0;

        /// <summary>
        /// 低灰色彩补偿中首行红色值
        /// </summary>
        [JsonIgnore]
        public int RedLowGrayFirstLine { get; set; } = 0;

        /// <summary>
        /// 低灰色彩补偿中首行绿色值
        /// </summary>
        [JsonIgnore]
        public int GreenLowGrayFirstLine { get; set; } = 0;

        /// <summary>
        /// 低灰色彩补偿中首行蓝色值
        /// </summary>
        [JsonIgnore]
        public int BlueLowGrayFirstLine { get; set; } = 0;

        /// <summary>
        /// 无列消影拉升电压值R
        /// </summary>
        [JsonIgnore]
        public int NoColUpVoltateR { get; set; } = 2;

        /// <summary>
        /// 无列消影拉升电压值G
        /// </summary>
        [JsonIgnore]
        public int NoColUpVoltateG { get; set; } = 2;

        /// <summary>
        /// 无列消影拉升电压值B
        /// </summary>
        [JsonIgnore]
        public int NoColUpVoltateB { get; set; } = 2;

        /// <summary>
        /// 线噪检测使能
        /// </summary>
        [JsonIgnore]
        public bool LineNoiseCheck { get; set; } = false;

        /// <summary>
        /// 线噪检测行号
        /// </summary>
        [JsonIgnore]
        public int LineNoiseNum { get; set; } = 0;

        /// <summary>
        /// 线噪检测门限
        /// </summary>
        [JsonIgnore]
        public int LineNoiseLab { get; set; } = 0;

        /// <summary>
        /// 红色信号增益
        /// </summary>
        [JsonIgnore]
        public int RedPresentGain { get; set; } = 0;

        /// <summary>
        /// 绿色信号增益
        /// </summary>
        [JsonIgnore]
        public int GreenPresentGain { get; set; } = 0;

        /// <summary>
        /// 蓝色信号增益
        /// </summary>
        [JsonIgnore]
        public int BluePresentGain { get; set; } = 0;

        /// <summary>
        /// 预置参数是否使能
        /// </summary>
        [JsonIgnore]
        public bool PreParamEnable { get; set; } = false;

        /// <summary>
        /// 预置参数的值
        /// </summary>
        [JsonIgnore]
        public double PreParamValue { get; set; } = 0;

        /// <summary>
        /// 是否低功耗
        /// </summary>
        [JsonIgnore]
        public bool IsLowPower { get; set; } = false;

        /// <summary>
        /// 低功耗模式
        /// </summary>
        [JsonIgnore]
        public int LowPowerMode { get; set; } = 0;

        /// <summary>
        /// 红色电阻值
        /// </summary>
        [JsonIgnore]
        public int RedResistance { get; set; } = 1000;
        /// <summary>
        /// 绿色电阻值
        /// </summary>
        [JsonIgnore]
        public int GreenResistance { get; set; } = 1000;
        /// <summary>
        /// 蓝色电阻值
        /// </summary>
        [JsonIgnore]
        public int BlueResistance { get; set; } = 1000;


        /// <summary>
        /// 连显计数
        /// </summary>
        [JsonIgnore]
        public int ConnnectUnitCount { get; set; } = 1;

        /// <summary>
        /// 单元IC个数
        /// </summary>
        [JsonIgnore]
        public int UnitIcCount { get; set; } = 0;

        /// <summary>
        /// IC编号
        /// </summary>
        [JsonIgnore]
        public string ICNumberOrder { get; set; } = string.Empty;

        /// <summary>
        /// 优化拍照
        /// </summary>
        [JsonIgnore]
        public byte TakePicturesOptimization { get; set; } = 0;

        /// <summary>
        /// 分时开启1
        /// </summary>
        [JsonIgnore]
        public byte TimeDivisionOpenOne { get; set; } = 0;
        /// <summary>
        /// 分时开启2
        /// </summary>
        [JsonIgnore]
        public byte TimeDivisionOpenTwo { get; set; } = 0;
        /// <summary>
        /// 分时开启3
        /// </summary>
        [JsonIgnore]
        public byte TimeDivisionOpenThree { get; set; } = 0;

        /// <summary>
        /// 毛毛虫优化1
        /// </summary>
        [JsonIgnore]
        public byte CaterpillarOptimizationOne { get; set; } = 0;
        /// <summary>
        /// 毛毛虫优化2
        /// </summary>
        [JsonIgnore]
        public byte CaterpillarOptimizationTwo { get; set; } = 0;
        /// <summary>
        /// 毛毛虫优化3
        /// </summary>
        [JsonIgnore]
        public byte CaterpillarOptimizationThree { get; set; } = 0;

        /// <summary>
        /// 耦合优化开关1
        /// </summary>
        [JsonIgnore]
        public byte CouplingOptimizationOneOne { get; set; } = 0;
        /// <summary>
        /// 耦合优化开关2
        /// </summary>
        [JsonIgnore]
        public byte CouplingOptimizationOneTwo { get; set; } = 0;
        /// <summary>
        /// 耦合优化开关3
        /// </summary>
        [JsonIgnore]
        public byte CouplingOptimizationOneThree { get; set; } = 0;


        /// <summary>
        /// 包围层点
        /// </summary>
        [JsonIgnore]
        public byte BlankingLevelOne { get; set; } = 0;
        /// <summary>
        /// 包围层点2
        /// </summary>
        [JsonIgnore]
        public byte BlankingLevelTwo { get; set; } = 0;

        /// <summary>
        /// 包围层点3
        /// </summary>
        [JsonIgnore]
        public byte BlankingLevelThree { get; set; } = 0;

        /// <summary>
        /// VC1
        /// </summary>
        [JsonIgnore]
        public int VC1One { get; set; } = 0;
        /// <summary>
        /// VC1
        /// </summary>
        [JsonIgnore]
        public int VC1Two { get; set; } = 0;
        /// <summary>
        /// VC1
        /// </summary>
        [JsonIgnore]
        public int VC1Three { get; set; } = 0;

        /// <summary>
        /// 慢开启1
        /// </summary>
        [JsonIgnore]
        public byte SlowOpen1One { get; set; } = 0;
        /// <summary>
        /// 慢开启1
        /// </summary>
        [JsonIgnore]
        public byte SlowOpen1Two { get; set; } = 0;
        /// <summary>
        /// 慢开启1
        /// </summary>
        [JsonIgnore]
        public byte SlowOpen1Three { get; set; } = 0;

        /// <summary>
        /// 慢开启2
        /// </summary>
        [JsonIgnore]
        public int SlowOpen2One { get; set; } = 0;
        /// <summary>
        /// 慢开启2
        /// </summary>
        [JsonIgnore]
        public int SlowOpen2Two { get; set; } = 0;
        /// <summary>
        /// 慢开启2
        /// </summary>
        [JsonIgnore]
        public int SlowOpen2Three { get; set; } = 0;

        /// <summary>
        /// 慢开启3
        /// </summary>
        [JsonIgnore]
        public byte SlowOpen3One { get; set; } = 0;
        /// <summary>
        /// 慢开启3
        /// </summary>
        [JsonIgnore]
        public byte SlowOpen3Two { get; set; } = 0;
        /// <summary>
        /// 慢开启3
        /// </summary>
        [JsonIgnore]
        public byte SlowOpen3Three { get; set; } = 0;

        /// <summary>
        /// 低灰钳位开关
        /// </summary>
        [JsonIgnore]
        public byte LowAshClampSwitchR { get; set; } = 0;
        /// <summary>
        /// 低灰钳位开关
        /// </summary>
        [JsonIgnore]
        public byte LowAshClampSwitchG { get; set; } = 0;
        /// <summary>
        /// 低灰钳位开关
        /// </summary>
        [JsonIgnore]
        public byte LowAshClampSwitchB { get; set; } = 0;

        /// <summary>
        ///  低灰钳位开启位置
        /// </summary>
        [JsonIgnore]
        public byte LowAshClampOpenPositionR { get; set; } = 0;
        /// <summary>
        ///  低灰钳位开启位置
        /// </summary>
        [JsonIgnore]
        public byte LowAshClampOpenPositionG { get; set; } = 0;
        /// <summary>
        ///  低灰钳位开启位置
        /// </summary>
        [JsonIgnore]
        public byte LowAshClampOpenPositionB { get; set; } = 0;

        /// <summary>
        /// 低灰钳位关闭位置
        /// </summary>
        [JsonIgnore]
        public byte LowAshClampClosePositionR { get; set; } = 0;
        /// <summary>
        /// 低灰钳位关闭位置
        /// </summary>
        [JsonIgnore]
        public byte LowAshClampClosePositionG { get; set; } = 0;
        /// <summary>
        /// 低灰钳位关闭位置
        /// </summary>
        [JsonIgnore]
        public byte LowAshClampClosePositionB { get; set; } = 0;

        /// <summary>
        /// M_MREF, SV_DET, V_DET1_OPEN, V_DET2_OPEN and GearCurrent each come as an R, G, B triple
        /// of bytes, so every value is limited to 0..255. A larger number must be checked before it
        /// is assigned, because a plain cast to byte keeps only the low eight bits; for example,
        /// (byte)300 is 44.
        /// </summary>
        [JsonIgnore]
        public byte M_MREFR { get; set; } = 0;
        [JsonIgnore]
        public byte M_MREFG { get; set; } = 0;
        [JsonIgnore]
        public byte M_MREFB { get; set; } = 0;

        /// <summary>
        /// This group uses the same per-color byte layout as M_MREF. All three start at 0, and none
        /// of them is saved in JSON.
        /// </summary>
        [JsonIgnore]
        public byte SV_DETR { get; set; } = 0;
        [JsonIgnore]
        public byte SV_DETG { get; set; } = 0;
        [JsonIgnore]
        public byte SV_DETB { get; set; } = 0;

        /// <summary>
        /// This is the first of two numbered groups with the same R, G, B byte layout. The 1 and 2
        /// in the names tell the groups apart, while the R/G/B suffix picks the color within a
        /// group.
        /// </summary>
        [JsonIgnore]
        public byte V_DET1_OPEN_R { get; set; } = 0;
        [JsonIgnore]
        public byte V_DET1_OPEN_G { get; set; } = 0;
        [JsonIgnore]
        public byte V_DET1_OPEN_B { get; set; } = 0;

        /// <summary>
        /// This is the second numbered group. It is kept separate from V_DET1_OPEN, so setting one
        /// group never changes the other.
        /// </summary>
        [JsonIgnore]
        public byte V_DET2_OPEN_R { get; set; } = 0;
        [JsonIgnore]
        public byte V_DET2_OPEN_G { get; set; } = 0;
        [JsonIgnore]
        public byte V_DET2_OPEN_B { get; set; } = 0;

        /// <summary>
        /// These are per-color bytes like the groups above. Per-color int settings such as
        /// RedResistance default to 1000, a value that would not fit in this type, so the two kinds
        /// of setting are not interchangeable.
        /// </summary>
        [JsonIgnore]
        public byte GearCurrentR { get; set; } = 0;
        [JsonIgnore]
        public byte GearCurrentG { get; set; } = 0;
        [JsonIgnore]
        public byte GearCurrentB { get; set; } = 0;

        /// <summary>
        /// Low-gray compensation is an unsigned byte (0..255), while the mid-gray and high-gray
        /// groups below use sbyte (-128..127). Only those two can hold a negative offset. A
        /// low-gray value above 127 moved into them wraps; for example, (sbyte)200 is -56.
        /// </summary>
        [JsonIgnore]
        public byte LowGrayColorCompensationOne { get; set; } = 0;
        [JsonIgnore]
        public byte LowGrayColorCompensationTwo { get; set; } = 0;
        [JsonIgnore]
        public byte LowGrayColorCompensationThree { get; set; } = 0;

        /// <summary>
        /// This is a plain flag that defaults to false. Like the other JsonIgnore members, it is
        /// not restored from saved JSON.
        /// </summary>
        [JsonIgnore]
        public bool CorrectionState { get; set; } = false;

        /// <summary>
        /// These are stored as float, whereas the RedJump/GreenJump/BlueJump start points and
        /// CompensateValue are double. Assigning a double here needs an explicit cast and keeps
        /// only about seven significant digits.
        /// </summary>
        [JsonIgnore]
        public float JumpGrayCompensationOne { get; set; } = 0;
        [JsonIgnore]
        public float JumpGrayCompensationTwo { get; set; } = 0;
        [JsonIgnore]
        public float JumpGrayCompensationThree { get; set; } = 0;

        /// <summary>
        /// The enable flag and the value are separate properties. Nothing in this class clears
        /// GainStepVal when GainStepEn is false, so a consumer has to test the flag before it
        /// relies on the value.
        /// </summary>
        [JsonIgnore]
        public bool GainStepEn { get; set; } = false;
        [JsonIgnore]
        public int GainStepVal { get; set; } = 0;

        /// <summary>
        /// This is the same flag-plus-value pairing as GainStepEn/GainStepVal. The value survives
        /// turning the flag off and back on.
        /// </summary>
        [JsonIgnore]
        public bool GainEditEn { get; set; } = false;
        [JsonIgnore]
        public int GainEditVal { get; set; } = 0;

        /// <summary>
        /// These are signed bytes in the range -128..127, with 0 as the default for all three. This
        /// is the only per-color compensation group in the class that accepts negative values,
        /// apart from the high-gray group below.
        /// </summary>
        [JsonIgnore]
        public sbyte MidGrayColorCompensationOne { get; set; } = 0;
        [JsonIgnore]
        public sbyte MidGrayColorCompensationTwo { get; set; } = 0;
        [JsonIgnore]
        public sbyte MidGrayColorCompensationThree { get; set; } = 0;

        /// <summary>
        /// This uses the same sbyte range as the mid-gray group, -128..127. Values copied in from
        /// the byte-typed low-gray group must stay at 127 or below to keep their sign.
        /// </summary>
        [JsonIgnore]
        public sbyte HighGraySacleCompensationOne { get; set; } = 0;
        [JsonIgnore]
        public sbyte HighGraySacleCompensationTwo { get; set; } = 0;
        [JsonIgnore]
        public sbyte HighGraySacleCompensationThree { get; set; } = 0;

        /// <summary>
        /// The switch is stored as a byte rather than bool, unlike VoltageClampEn, so any value
        /// from 0 to 255 is accepted. The shown code gives no meaning to values other than 0.
        /// </summary>
        [JsonIgnore]
        public byte ColumnClampSwitchOne { get; set; } = 0;
        [JsonIgnore]
        public byte ColumnClampSwitchTwo { get; set; } = 0;
        [JsonIgnore]
        public byte ColumnClampSwitchThree { get; set; } = 0;

        /// <summary>
        /// This is a three-entry group in One/Two/Three order, matching the other numbered
        /// per-channel settings such as RowEliminateModeOne. Code that loops over channels should
        /// keep that order.
        /// </summary>
        [JsonIgnore]
        public byte ColumnBlankingModeOne { get; set; } = 0;
        [JsonIgnore]
        public byte ColumnBlankingModeTwo { get; set; } = 0;
        [JsonIgnore]
        public byte ColumnBlankingModeThree { get; set; } = 0;
        /// <summary>
        /// This group has only two entries, numbered Zero and One, unlike the three-entry groups
        /// around it. Code that treats every group here as a triple would reach past this pair.
        /// </summary>
        [JsonIgnore]
        public byte LineBlankingPotentialZero { get; set; } = 0;
        [JsonIgnore]
        public byte LineBlankingPotentialOne { get; set; } = 0;

        /// <summary>
        /// This member has no JsonIgnore, so Newtonsoft.Json writes and reads it with the saved
        /// settings. In this file, only it and PmData are public members without the attribute, and
        /// PmData is written as a base64 string of its 4096 bytes. The private path fields are not
        /// written at all. Renaming this property changes its JSON key, so previously saved files
        /// would no longer fill it and it would stay 0.
        /// </summary>
        public int NoSkipPointsSwitch { get; set; } = 0;
        #endregion
    }
}
