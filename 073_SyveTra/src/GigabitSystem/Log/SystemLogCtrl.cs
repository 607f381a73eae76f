using System;
using System.IO;

namespace SyveTra.GigabitSystem.Log
{
    /// <summary>
    /// The program's system log: a file a day in %APPDATA%\SyveTra 2012\Config\LogInfo, the folder
    /// System → Log (FormMain.toolStripMenuItem_logExport_Click) copies.
    /// </summary>
    public static class SystemLogCtrl
    {
        private static string LogFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SyveTra 2012\\Config\\LogInfo");

        private static readonly object SyncRoot = new object();

        public static void Error(string message)
        {
            Write("ERROR", message);
        }

        public static void Info(string message)
        {
            Write("INFO", message);
        }

        public static void Debug(string message)
        {
            Write("DEBUG", message);
        }

        private static void Write(string level, string message)
        {
            DateTime now = DateTime.Now;
            try
            {
                lock (SyncRoot)
                {
                    string folder = Directory.CreateDirectory(LogFolder).FullName;
                    File.AppendAllText(Path.Combine(folder, now.ToString("yyyyMMdd") + ".log"),
                        "[" + level + "] " + now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " => " + message + Environment.NewLine);
                }
            }
            catch (IOException)
            {
                // A log line that cannot be written (disk full, file held by another copy) is dropped.
            }
        }
    }
}
