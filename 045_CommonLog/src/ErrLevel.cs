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

        // Names the callers use for the same levels.
        ERROR = Error, error = Error, ERR = Error, 错误 = Error, Fatal = Error, Exception = Error,
        NestedException = Error, Serious = Error, 严重 = Error, HIGH = Error, High = Error, 高 = Error,
        ErrLog = Error, ErrMgr = Error, Web = Error, Level1 = Error, Leve_0 = Error, MustOperated = Error,
        WARN = Warn, Warning = Warn, Warnning = Warn, 警告 = Warn, Level2 = Warn, MidLevelOperation = Warn,
        DEBUG = Debug, LocalLog = Debug, 扫描卡 = Debug, Low = Debug,
        INFO = Info, info = Info, Normal = Info, Nomal = Info, Tips = Info, Notify = Info, None = Info, Leve_3 = Info,
    }

    public static class ErrLevelExtensions
    {
        private static readonly string[] srNames = { "Error", "Warn", "Debug", "Info", "Status", "Test" };

        /// <summary>
        /// The level's own name, whichever of its synonyms was used: "Error" for ERROR or Fatal.
        /// </summary>
        public static string Name(this ErrLevel level)
        {
            return (int)level >= 0 && (int)level < srNames.Length ? srNames[(int)level] : level.ToString();
        }
    }
}
