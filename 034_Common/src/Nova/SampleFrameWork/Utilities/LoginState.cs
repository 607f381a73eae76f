using Common.Log;

namespace Nova.SampleFrameWork.Utilities
{
    /// <summary>
    /// Invalid is set to 0 so that an unset state is never read as Success. The other states follow
    /// in order as 1 to 4.
    /// </summary>
    public enum LoginState
    {
        /// <summary>
        /// 无效状态
        /// </summary>
        Invalid = 0,

        /// <summary>
        /// 登录成功
        /// </summary>
        Success,

        /// <summary>
        /// 时间到期
        /// </summary>
        Expired,

        /// <summary>
        /// 找不到加密锁
        /// </summary>
        DeviceNotFound,

        /// <summary>
        /// 内存获取错误
        /// </summary>
        MemoryError,
    }
}
