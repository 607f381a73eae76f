using Common.Log;

namespace SyveTra.GigabitSystem.Log
{
    /// <summary>
    /// The program's system log: writes through the common log into its Log folder.
    /// </summary>
    public static class SystemLogCtrl
    {
        public static void Error(string message)
        {
            LogHelper.WriteLog("SystemLog", message, ErrLevel.Error, PathEnum.Log);
        }

        public static void Info(string message)
        {
            LogHelper.WriteLog("SystemLog", message, ErrLevel.Info, PathEnum.Log);
        }

        public static void Debug(string message)
        {
            LogHelper.WriteLog("SystemLog", message, ErrLevel.Debug, PathEnum.Log);
        }
    }
}
