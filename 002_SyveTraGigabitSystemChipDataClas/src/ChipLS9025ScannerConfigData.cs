/*
 * Supplies the LS9025 scan board configuration. It reports the chip type and an SDK library
 * version of 0, and sets the driver function on the board property to 7, the same value
 * ChipLS9025Info reports as DriverFunction.
 */
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// LS9025的扫描板配置数据
    /// </summary>
    public class ChipLS9025ScannerConfigData : ChipLSScannerConfigData
    {
        /// <summary>
        /// 芯片类型
        /// </summary>
        private readonly ChipType _chipType;

        /// <summary>
        /// LS9025的扫描板配置数据
        /// </summary> 
        public ChipLS9025ScannerConfigData()
        {
            _chipType = ChipType.ChipLS9025;
        }

        /// <summary>
        /// 芯片类型
        /// </summary>
        public override ChipType ChipType
        {
            get { return _chipType; }
        }

        /// <summary>
        /// SDK相关
        /// </summary>
        public override byte ChipLibVersion
        {
            get { return 0; }
        }

        /// <summary>
        /// 配置硬件参数
        /// </summary>
        /// <param name="scanProperty">扫描板能力集</param>
        public override void ScanBoardPropertyConfigEx(ref ScanBoardProperty scanProperty)
        {
            // Only the driver function is changed here; other fields of the passed property keep
            // their values.
            scanProperty.DriverFucntion = 7;
        }
    }
}
