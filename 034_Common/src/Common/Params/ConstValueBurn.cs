namespace Common.Params
{
    /// <summary>
    /// 灯珠扫描卡参数
    /// </summary>
    public class ConstValueBurn
    {
        /// <summary>
        /// 最大扫描数量
        /// </summary>
        public const int BUS_MAX_COUNT = 32;

        /// <summary>
        /// 每个BUS包含最多的芯片数量
        /// </summary>
        public const int EVERYBUS_MAX_COUNT = 16;

        /// <summary>
        /// 多功能卡数据包长度
        /// </summary>
        public const int PACKAGE_DATA_MAX = 68;
    }
}
