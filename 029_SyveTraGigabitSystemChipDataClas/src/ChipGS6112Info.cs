/*
 * Describes the GS6112 driver chip to the rest of the system and is exported through MEF as a
 * ChipInfoBase, so it can be discovered alongside other chip descriptions. The constructor builds
 * one ChipGS6112Caculator and passes that same instance to a ChipGS6112ScannerCapability, so the
 * calculator and the scan-board capability are linked from the start. Most members return fixed
 * answers: it reports a PWM chip with part numbers, no manual refresh-rate adjustment and library
 * version 0.
 */
using System.ComponentModel.Composition;

using SyveTra.GigabitSystem.ChipDataClass.ChipCommonData;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    [Export(typeof(ChipInfoBase))]
    public class ChipGS6112Info : ChipInfoBase
    {
        #region public property

        public override IScanBoardNewCapability ScanBdCap { get; set; }
        public override ICommonCaculator CommonCaculator { get; set; } //普通计算

        #endregion

        #region public fun

        /// <summary>
        /// 6112芯片类型
        /// </summary>
        public override ChipType ChipType
        {
            // A new ChipType value is built on every read, so each caller gets its own instance.
            get { return new ChipType(SyveTra.GigabitSystem.Common.ChipType.GS6112, false); }
        }

        /// <summary>
        /// 芯片名称
        /// </summary>
        public override string ChipName
        {
            get { return "GS6112"; }
        }

        public override byte ChipLibVersion
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// 每个芯片包含的通道数
        /// </summary>
        public override byte ChannelNumPerChip {get { return _channelNumPerChip; }set {_channelNumPerChip = value;}}
        /// <summary>
        /// Defaults to 16 channels per chip, and the setter lets this be overridden at runtime.
        /// </summary>
        private byte _channelNumPerChip = 16;

        #endregion

        public ChipGS6112Info()
        {
            CommonCaculator = new ChipGS6112Caculator();
            // The calculator must be created first, because the capability receives it through
            // this cast.
            ScanBdCap = new ChipGS6112ScannerCapability(CommonCaculator as ChipGS6112Caculator);
        }

        public override string Discription { get; set; }

        public override bool IsCommonChip { get; set; }

        public override bool IsPWMChip
        {
            get
            {
                return true;
            }
        }

        public override bool IsSupportDriverInterDeghostEnable { get; set; }

        public override byte DriverFunction
        {
            get
            {
                return 0x0f;
            }
        }

        public override bool IsPWMAndHavePartNum { get { return true; } }
        public override bool IsSupport5042GrayEnhanced { get { return false; } }
        public override bool IsNoCurrentGainButConfig { get { return false; } }
        /// <summary>
        /// Returns false for every scan type, so refresh rate is never adjustable by hand for this
        /// chip.
        /// </summary>
        public override bool CanManualAdjustRefreshRate(ScanType scanType)
        {
            return false;
        }
    }
}
