using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass
{

    /// <summary>
    /// 芯片信息
    /// </summary>
    public class ChipSM16399Info : ChipInfoBase
    {
        private readonly ChipInterface.IScanBoardNewCapability _scanBdCap = null;
        private readonly ChipInterface.ICommonCaculator _commonCaculator = null;

        /// <summary>
        /// 构建函数
        /// </summary>
        public ChipSM16399Info()
        {
            // The scanner capability is created once here and shared by every read of ScanBdCap.
            _scanBdCap = new ChipSM16399ScannerCapability();
        }

        /// <summary>
        /// 获取扫描板的新能力
        /// </summary>
        public override ChipInterface.IScanBoardNewCapability ScanBdCap => _scanBdCap;

        /// <summary>
        /// 芯片参数的计算类
        /// </summary>
        public override ChipInterface.ICommonCaculator CommonCaculator => _commonCaculator;

        /// <summary>
        /// 获取芯片类型
        /// </summary>
        public override ChipType ChipType => new ChipType(407, false);

        /// <summary>
        /// 获取芯片名
        /// </summary>
        public override string ChipName => "SM16399";

        /// <summary>
        /// 获取芯片功能
        /// </summary>
        public override byte DriverFunction => 0x03;

        /// <summary>
        /// 16399是反相芯片
        /// </summary>
        public override ChipHighOrLowEffectiveInfo HighOrLowEffective
        {
            get
            {
                // A new instance is returned on each read, so changing it does not affect later
                // reads.
                return new ChipHighOrLowEffectiveInfo
                {
                    EffectiveType = ChipEffectiveType.EL,
                    IsGrayBitEnable = true,
                    GrayBit = 0,
                };
            }
        }

        /// <summary>
        /// 获取芯片通道数量
        /// </summary>
        public override byte ChannelNumPerChip => 16;

        /// <summary>
        /// 芯片是否是PWM芯片
        /// </summary>
        public override bool IsPWMChip => true;

        /// <summary>
        /// 判断指定的扫描方式是否被支持
        /// </summary>
        /// <param name="scanType">要被判断的扫描方式</param>
        /// <returns>
        /// true：支持
        /// false：不支持
        /// </returns>
        public override bool IsSupportScanType(ScanType scanType)
        {
            // Reports every scan type as unsupported.
            return false;
        }

        /// <summary>
        /// 是否能手动设置刷新率
        /// </summary>
        /// <param name="scanType">要被判断的扫描方式</param>
        /// <returns>
        /// true：支持
        /// false：不支持
        /// </returns>
        public override bool CanManualAdjustRefreshRate(ScanType scanType)
        {
            // Manual refresh adjustment is allowed for every scan type.
            return true;
        }
    }
}
