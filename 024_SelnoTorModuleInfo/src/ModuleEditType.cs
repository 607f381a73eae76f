using System.ComponentModel;

namespace SelnoTor.ModuleInfo
{
    /// <summary>
    /// 操作类型
    /// </summary>
    public enum ModuleEditType
    {
        /// <summary>
        /// 描点
        /// </summary>
        [Description(@"描点")]
        Draw,

        /// <summary>
        /// 裁剪
        /// </summary>
        [Description(@"裁剪")]
        Cut,

        /// <summary>
        /// 抽行
        /// </summary>
        [Description(@"抽行")]
        PumpRow,

        /// <summary>
        /// 抽列
        /// </summary>
        [Description(@"抽列")]
        PumpCol,
    }
}
