/*
 * Describes the LS6850 driver chip to the rest of the system through ChipInfoBase overrides. Most
 * members are fixed answers about its type, polarity, gamma mode and channel count. The
 * constructor also creates a scanner-capability object once. Callers read ScanBdCap to reach the
 * ChipLS6850ScannerCapability that does the per-board timing calculations; the remaining members
 * are constants or plain settable properties.
 */
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.ChipDataClass.ChipCommonData;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// LS6850芯片数据
    /// </summary>
    public class ChipLS6850Info : ChipInfoBase
    {
        public ChipLS6850Info()
        {
            // The capability instance is created once per chip-info object and returned by every
            // read of ScanBdCap, so values it computes in UpdateParameters stay visible through
            // that property until the next update.
            _scanBdCap = new ChipLS6850ScannerCapability();
        }

        /// <summary>
        /// 芯片的名称
        /// </summary>
        public override string ChipName
        {
            get { return "LS6850"; }
        }

        private readonly ChipInterface.IScanBoardNewCapability _scanBdCap;
        /// <summary>
        /// 扫描板的计算能力（新）
        /// </summary>
        public override ChipInterface.IScanBoardNewCapability ScanBdCap
        {
            get { return _scanBdCap; }
        }

        /// <summary>
        /// 芯片的计算方法接口
        /// </summary>
        private readonly ChipInterface.ICommonCaculator _commonCaculator;

        /// <summary>
        /// 芯片的计算方法接口
        /// </summary>
        public override ChipInterface.ICommonCaculator CommonCaculator
        {
            get { return _commonCaculator; }
        }

        /// <summary>
        /// 芯片的类型
        /// </summary>
        public override Common.ChipType ChipType
        {
            get { return Common.ChipType.CHIP_LS6850; }
        }
        /// <summary>
        /// 灰度和行线极性，只支持屏逻辑低有效（此处有效指的是IC逻辑高有效）
        /// </summary>
        public override Common.ChipHighOrLowEffectiveInfo HighOrLowEffective
        {
            get
            {
                // A new ChipHighOrLowEffectiveInfo is built on each read, so changes a caller
                // makes to the returned object are not kept; the answer is always low-effective
                // with gray bit enabled and GrayBit 0.
                return new Common.ChipHighOrLowEffectiveInfo() { EffectiveType = Common.ChipEffectiveType.Low, IsGrayBitEnable = true, GrayBit = 0 };
            }
        }

        /// <summary>
        /// 芯片说明
        /// </summary>
        public override string Discription { get; set; }


        /// <summary>
        /// 是否是普通芯片
        /// </summary>
        public override bool IsCommonChip
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 是否为PWM芯片
        /// </summary>
        public override bool IsPWMChip
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 芯片每通道的点数
        /// </summary>
        public override byte ChannelNumPerChip
        {
            get
            {
                // Fixed at 16 regardless of any board setting.
                return 16;
            }
        }

        /// <summary>
        /// 是否支持驱动绑定
        /// </summary>
		public override bool IsSupportDriverInterDeghostEnable
        {
            get;
            set;
        }

        /// <summary>
        /// 芯片具有的功能
        /// </summary>
        public override byte DriverFunction
        {
            // No driver function bits are reported;
            // ChipLS6850ScannerConfigData.ScanBoardPropertyConfigEx likewise writes 0 to
            // DriverFucntion.
            get { return 0; }
        }

        /// <summary>
        /// PWM芯片中分PN
        /// </summary>
        public override bool IsPWMAndHavePartNum
        {
            get { return false; }
        }

        /// <summary>
        /// 是否支持5042灰度增强
        /// </summary>
        public override bool IsSupport5042GrayEnhanced
        {
            get { return false; }
        }

        /// <summary>
        /// 没得虚拟电流开关，但是有对应的虚拟电流值控制器件，比如1814
        /// </summary>
        public override bool IsNoCurrentGainButConfig
        {
            get { return false; }
        }

        /// <summary>
        /// 芯片使用的伽玛校正模式
        /// </summary>
        public override Common.GammaModel GammaAlgorithmModel
        {
            get
            {
                return Common.GammaModel.Normal;
            }
        }
        /// <summary>
        /// 是否是LS芯片
        /// </summary>
        public override bool IsLSChip
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 是否支持该扫描类型
        /// </summary>
        public override bool IsSupportScanType(Common.ScanType scanType)
        {
            // The enum is compared by its numeric value, so any ScanType from 1 through 64
            // inclusive is accepted, while 0, negatives and anything above 64 return false.
            int temp = (int)scanType;
            return temp >= 1 && temp <= 64;
        }


        /// <summary>
        /// 是否可以单独修改刷新率
        /// </summary>
        public override bool CanManualAdjustRefreshRate(Common.ScanType scanType)
        {
            // No scan type allows a separately adjusted refresh rate on this chip.
            return false;
        }
    }
}
