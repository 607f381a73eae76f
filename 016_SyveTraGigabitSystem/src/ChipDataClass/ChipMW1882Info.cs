/*
 * Describes the MW1882 chip to the rest of the system as a PWM chip that is not a common chip,
 * with type code 449 and name "MW1882". The constructor builds one scanner-capability object and
 * one calculator object, and the two getters return those same instances on every read. ChipType
 * and HighOrLowEffective build a new object on each read. Both scan-type queries return false
 * whatever scan type they are given.
 */
using SyveTra.GigabitSystem.Common.ChipCommon.Reflection;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.ChipDataClass.ChipCommonData;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    public class ChipMW1882Info : ChipInfoBase
    {
        /// <summary>
        /// 扫描板能力接口对象
        /// </summary>
        public override IScanBoardNewCapability ScanBdCap 
        {
            // Returns the ChipMW1882ScannerCapability built in the constructor, so every caller
            // shares that one instance.
            get { return _scanBdCap; }
        }

        /// <summary>
        /// 公式接口
        /// </summary>
        public override ICommonCaculator CommonCaculator
        { 
            get { return _commonCaculator; }
        }

        /// <summary>
        /// 芯片的类型,暂时用这重新生成一个的再重新返回.
        /// </summary>
        public override ChipType ChipType
        {
            // Each read builds a new ChipType(449, false), the same code the extend property's
            // constructor assigns, so callers get a fresh object rather than a shared one.
            get { return new ChipType(449, false); }
        }

        /// <summary>
        /// 芯片的名称
        /// </summary>
        public override string ChipName
        {
            get { return "MW1882"; }
        }

        /// <summary>
        /// 第11寄存器的EIO，第0,13位是#OE和EN，成组反转生效的规则
        /// </summary>
        public override ChipHighOrLowEffectiveInfo HighOrLowEffective
        {
            get
            {
                // A new settings object is built on every read, so a caller that edits the
                // returned object does not change what later reads return.
                return new ChipHighOrLowEffectiveInfo()
                {
                    EffectiveType = ChipEffectiveType.RegMightContinueNonzero,
                    IsGrayBitEnable = true,
                    GrayBit = 0
                };
            }
        }

        /// <summary>
        /// 扫描板能力接口对象
        /// </summary>
        private readonly IScanBoardNewCapability _scanBdCap = null;

        /// <summary>
        /// 常用公式接口对象
        /// </summary>
        private readonly ICommonCaculator _commonCaculator = null;

        /// <summary>
        /// 构造函数初始化相关接口对象
        /// </summary>
        public ChipMW1882Info()
        {
            // 初始化扫描板能力接口对象
            _scanBdCap = new ChipMW1882ScannerCapability();

            // 初始化常用公式接口对象
            _commonCaculator = new ChipMW1882Caculator();
        }

        /// <summary>
        /// 芯片的描述
        /// </summary>
        public override string Discription { get; set; }

        /// <summary>
        /// 是否为常规芯片
        /// </summary>
        public override bool IsCommonChip
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 是否为PWM芯片
        /// </summary>
        public override bool IsPWMChip
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 该芯片每个通道多少个点
        /// </summary>
        public override byte ChannelNumPerChip
        {
            // Auto-property with no initializer, so it reads 0 until something assigns it.
            get;
            set;

        }

        /// <summary>
        /// 是否支持驱动器点处理
        /// </summary>
        public override bool IsSupportDriverInterDeghostEnable
        { get; set; }

        /// <summary>
        /// 芯片功能配置:代表没有 20, 21, 22位
        /// </summary>
        public override byte DriverFunction
        {
            get
            {
                // Fixed at 0x0f, the same value ChipMW1882RGBVExtendProperty.ToArray writes into
                // byte 0x23 of the scanner buffer.
                return 0xf;
            }
        }

        /// <summary>
        /// PWM接口.需要导入芯片库和驱动库的
        /// </summary>
        public override bool IsPWMAndHavePartNum { get { return true; } }

        /// <summary>
        /// 驱动芯片是否支持5042的灰度增强染色
        /// </summary>
        public override bool IsSupport5042GrayEnhanced { get { return false; } }
        /// <summary>
        /// 是否没有电流增益功能,但是XML中还有相关参数的配置
        /// </summary>
        public override bool IsNoCurrentGainButConfig
        {
            get { return false; }
        }

        /// <summary>
        /// 判断芯片是否支持扫描类型
        /// </summary>
        /// <param name="scanType"></param>
        /// <returns></returns>
        public override bool IsSupportScanType(ScanType scanType)
        {
            // Returns false for every ScanType value; CanManualAdjustRefreshRate below does the
            // same.
            return false;
        }

        /// <summary>
        /// 是否可以手动调整刷新率
        /// </summary>
        /// <param name="scanType"></param>
        /// <returns></returns>
        public override bool CanManualAdjustRefreshRate(ScanType scanType)
        {
            return false;
        }
    }
}
