namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// The data service that the LEDFAE tool shares with the main window ("LEDFAE软件相关配置"):
    /// started once the main window has loaded, stopped when it is disposed. No caller here reads
    /// data through it, so it holds only its running state; starting twice or stopping a stopped
    /// service does nothing.
    /// </summary>
    public static class DataEngine
    {
        private static readonly object _lock = new object();

        public static bool IsRunning { get; private set; }

        public static void StartService()
        {
            lock (_lock)
            {
                if (IsRunning)
                {
                    return;
                }
                IsRunning = true;
            }
            SyveTra.GigabitSystem.Log.SystemLogCtrl.Info("DataEngine started");
        }

        public static void StopService()
        {
            lock (_lock)
            {
                if (!IsRunning)
                {
                    return;
                }
                IsRunning = false;
            }
            SyveTra.GigabitSystem.Log.SystemLogCtrl.Info("DataEngine stopped");
        }
    }
}
