/*
 * Supplies LS6850-specific scan-board configuration on top of ChipLSScannerConfigData. It reports
 * chip type CHIP_LS6850 and library version 0, and clears the driver function field. In non-smart
 * mode it copies per-driver point counts into the shift unit fields before letting the chip's
 * extended property recompute its parameters.
 */
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// LS6850芯片特有属性-LS接口
    /// </summary>
    public class ChipLS6850ScannerConfigData : ChipLSScannerConfigData
    {
        /// <summary>
        /// 芯片类型
        /// </summary>
        private readonly ChipType _chipType;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ChipLS6850ScannerConfigData()
        {
            _chipType = ChipType.CHIP_LS6850;
        }

        /// <summary>
        /// 芯片类型
        /// </summary>
        public override ChipType ChipType
        {
            get { return _chipType; }
        }

        /// <summary>
        /// 芯片库版本
        /// </summary>
        public override byte ChipLibVersion
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// 将扫描板的特有属性填充到扫描板数据结构当中
        /// </summary>
        /// <param name="scanProperty">扫描板数据</param>
        public override void ScanBoardPropertyConfigEx(ref ScanBoardProperty scanProperty)
        {
            scanProperty.DriverFucntion = 0;
        }

        /// <summary>
        /// 更新扫描板配置中的参数
        /// </summary>
        /// <param name="isSmartMode">是否是智能模式</param>
        /// <param name="scanProperty">需要更新的扫描板配置</param>
        public override void UpdateScanBoardPropertyConfig(bool isSmartMode, ref ScanBoardProperty scanProperty)
        {
            // A null board or null chip property ends the update with nothing changed.
            if (scanProperty == null || scanProperty.ChipPropey == null)
            {
                return;
            }
            // In smart mode this method leaves the board untouched.
            if (!isSmartMode)
            {
                scanProperty.ShiftUnitNum = scanProperty.PointNumberPerDriver;
                scanProperty.LogicalShiftUnitNum = scanProperty.PointNumberPerDriver;

                // The chip property must be a ChipLS6850ExtendProperty; any other type stops here,
                // after the shift unit counts have already been written.
                var property = scanProperty.ChipPropey as ChipLS6850ExtendProperty;
                if (property == null)
                {
                    return;
                }
                // The extended property recomputes its own parameters first, then gamma maximum
                // and gray depth are set, and finally the subfield parameters are synced back onto
                // the board, in that order.
                property.UpdateParamaters(true);
                property.SetGammaMaxAndGrayDepth(scanProperty);
                property.SyncScanBoardSubFieldParams(scanProperty);
            }
        }
    }
}
