/*
 * Describes the chip to the rest of the system. Each instance builds one scan-board capability and
 * one calculator in its constructor and hands out those same objects. It also reports fixed facts
 * such as 16 channels per chip, PWM type and required register configuration. ChipType and
 * HighOrLowEffective build a new object on every read, so callers never share one.
 */
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.ChipDataClass;
using SyveTra.GigabitSystem.ChipDataClass.ChipCommonData;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using System.ComponentModel.Composition;
using System.IO.Ports;
using System.Windows.Forms;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    public class ChipHX8065Info : ChipInfoBase
    {
        public override IScanBoardNewCapability ScanBdCap => _scanBdCap;
        public override ICommonCaculator CommonCaculator => _commonCaculator;
        /// <summary>
        /// Matches the ChipType value set in ChipHX8065ExtendProperty.
        /// </summary>
        public override ChipType ChipType => new ChipType(473, false);
        public override ChipHighOrLowEffectiveInfo HighOrLowEffective
        {
            get
            {
                // Low-effective output with the gray bit enabled and GrayBit set to 0.
                return new ChipHighOrLowEffectiveInfo()
                {
                    EffectiveType = ChipEffectiveType.Low,
                    IsGrayBitEnable = true,
                    GrayBit = 0
                };
            }
        }
        /// <summary>
        /// Both fields are readonly, so these two objects stay in place for the whole life of the
        /// instance.
        /// </summary>
        public ChipHX8065Info()
        {
            _scanBdCap = new ChipHX8065AScannerCapability();
            _commonCaculator = new ChipHX8065Caculator();
        }

        public override string Discription { get; set; }
        public override bool IsCommonChip => false;
        public override bool IsPWMChip { get => true; }
        public override byte ChannelNumPerChip { get => 16; }
        public override bool IsSupportDriverInterDeghostEnable { get; set; }
        public override string ChipName => "HX8065";
        public override byte DriverFunction => 0x23;

        public override bool IsPWMAndHavePartNum { get => false; }
        public override bool IsSupport5042GrayEnhanced { get => false; }
        public override bool IsNoCurrentGainButConfig { get => false; }
        public override bool IsNeedConfigureRegister { get => true; }
        readonly IScanBoardNewCapability _scanBdCap = null;
        readonly ICommonCaculator _commonCaculator = null;

        /// <summary>
        /// Answers false for every ScanType, and so does CanManualAdjustRefreshRate below.
        /// </summary>
        public override bool IsSupportScanType(ScanType scanType) => false;

        public override bool CanManualAdjustRefreshRate(ScanType scanType) => false;
    }

}
