/*
 * Holds two capability flags, IsSupportLumUpSC and IsSupportAdjustCabinetCoef, on a shared
 * Instance; both start false. Each setter stores the value and raises PropertyChanged through
 * MvvmLight's ViewModelBase so bound views update.
 */
using GalaSoft.MvvmLight;

namespace Common.Params
{
    /// <summary>
    /// SC函数列表
    /// </summary>
    public class ConstSCFunctionList : ViewModelBase
    {
        private bool isSupportLumUpSC = false;
        private bool _isSupportAdjustCabinetCoef = false;

        /// <summary>
        /// SC函数列表实例
        /// </summary>
        public static ConstSCFunctionList Instance = new ConstSCFunctionList();
        /// <summary>
        /// SC是否支持提亮功能
        /// </summary>
        public bool IsSupportLumUpSC
        {
            get
            {
                return isSupportLumUpSC;
            }
            set
            {
                isSupportLumUpSC = value;
                // Raised on every set, even when the value is unchanged. The string must match the
                // property name for bindings to pick up the change.
                RaisePropertyChanged("IsSupportLumUpSC");
            }
        }

        /// <summary>
        /// SC是否支持柜体系数校正采集功能
        /// </summary>
        public bool IsSupportAdjustCabinetCoef
        {
            get
            {
                return _isSupportAdjustCabinetCoef;
            }
            set
            {
                _isSupportAdjustCabinetCoef = value;
                // Same pattern as IsSupportLumUpSC: the value is stored first, then the
                // notification is raised unconditionally.
                RaisePropertyChanged("IsSupportAdjustCabinetCoef");
            }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public ConstSCFunctionList()
        {

        }
    }
}
