namespace Common.Log
{
    /// <summary>
    /// 错误级别
    /// </summary>
    public enum ErrLevel
    {
        /// <summary>
        /// 错误
        /// </summary>
        Error = 0,

        /// <summary>
        /// 警告
        /// </summary>
        Warn = 1,

        /// <summary>
        /// Debug
        /// </summary>
        Debug = 2,

        /// <summary>
        /// 提示
        /// </summary>
        Info = 3,
        //状态
        Status = 4,
        //函数测试
        Test = 5,
    }
}
