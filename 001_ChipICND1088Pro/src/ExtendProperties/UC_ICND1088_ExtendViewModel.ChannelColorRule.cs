using ChipCommon.Interfaces;
using Common.Log;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;

namespace Chip_ICND1088_Pro.ExtendProperties
{
    /// <summary>
    /// ICND1088扩展属性视图模型
    /// 实现 IUCPropertyNotify 接口，方便直接与UI互动控制，
    ///      IChipCurrentGain 接口，实现芯片的电流增益；
    ///      IChipPointDetect 接口，实现芯片坏点检测
    /// 命名规则：UC_ChipExtendViewModel +　芯片名称。
    /// 实现步骤： 
    /// 1.继承接口 IUCPropertyNotify 接口，把控件参数和控件的界面属性（显示，可用） 作为属性，添加截获机制（通知改变机制）；
    /// 2.提供读写绑定数据相关的方法。
    /// </summary>
    public partial class UC_ICND1088_ExtendViewModel : GalaSoft.MvvmLight.ViewModelBase, IUCPropertyNotify, IChipCurrentGain, IChipPointDetect
    {
        #region 辅助结构体
        /// <summary>
        /// 每种颜色的高低字节规则
        /// </summary>
        private struct ChannelColorHighByteRule
        {
            /// <summary>
            /// Nine bytes, one per colour for each of three groups; the fields stay in R, G, B
            /// order because struct fields are laid out in declaration order.
            /// </summary>
            public byte R1;
            public byte G1;
            public byte B1;
            public byte R2;
            public byte G2;
            public byte B2;
            public byte R3;
            public byte G3;
            public byte B3;
        }
        #endregion
    }
}
