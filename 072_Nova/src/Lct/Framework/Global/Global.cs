using System;
using System.Diagnostics;
using System.IO;
using Nova.Lct.Framework.Common;

namespace Nova.Lct.Framework.Global
{
    /// <summary>
    /// Program-wide state shared by the main window and the windows it opens.
    /// </summary>
    public static class Global
    {
        /// <summary>Working mode of the program (copied from the main window's mode).</summary>
        public static SystemType G_SystemType { get; set; } = SystemType.Control;

        /// <summary>Process ID of the running image-quality editor, 0 when none runs.</summary>
        public static int ImagequalityEditPID { get; set; }

        /// <summary>"Demo" when the image-quality editor is started in demo mode, else " ".</summary>
        public static string ImagequityIsDemo { get; set; } = " ";

        /// <summary>Number of asynchronous device logins made in this run.</summary>
        public static int AnsyLoginCount { get; set; }

        /// <summary>Language file of the progress window.</summary>
        public static string Form_ProcessingEx_LangFileName { get; set; }

        /// <summary>Set when the program runs in demo mode.</summary>
        public static bool IsDemoMode { get; set; }

        /// <summary>
        /// Internal test environment: switched on by an "InnerTest" marker file beside the
        /// program; external programs are then started in their debug mode.
        /// </summary>
        public static bool IsInnerTest()
        {
            return File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InnerTest"));
        }

        /// <summary>Starts an external program; false when it is missing or cannot start.</summary>
        public static bool StartProcess(string fileName, string arguments, bool waitForExit = false)
        {
            try
            {
                if (!File.Exists(fileName))
                {
                    return false;
                }
                ProcessStartInfo info = new ProcessStartInfo(fileName, arguments ?? string.Empty)
                {
                    WorkingDirectory = Path.GetDirectoryName(fileName),
                    UseShellExecute = false,
                };
                using (Process p = Process.Start(info))
                {
                    if (waitForExit && p != null)
                    {
                        p.WaitForExit();
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>The language (culture folder name under Lang, such as "zh-CN") the user chose in the main window.</summary>
        public static string CurrentLanguage { get; set; }
    }
}
