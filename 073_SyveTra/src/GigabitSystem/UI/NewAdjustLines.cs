using System;
using System.Diagnostics;
using System.IO;
using SyveTra.GigabitSystem.Log;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// The new bright/dark line adjustment: an external tool (NewAdjustLines\NewAdjustLines.exe
    /// beside the program). While it runs the monitoring data stops (OnStopMonitorDataSend) and
    /// resumes when it exits (OnResumeMonitorDataSend), as for the image-quality engine.
    /// </summary>
    public class NewAdjustLines
    {
        public const string Tag = "NewAdjustLines";
        private Process _process;

        public event Action<string> OnStopMonitorDataSend;

        public event Action<string> OnResumeMonitorDataSend;

        public string ToolPath { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NewAdjustLines", "NewAdjustLines.exe");

        public bool IsRunning
        {
            get
            {
                try { return _process != null && !_process.HasExited; }
                catch (InvalidOperationException) { return false; }
            }
        }

        /// <summary>Starts the tool (once); false when it is missing or does not start.</summary>
        public bool RunNewAdjust()
        {
            if (IsRunning)
            {
                return true;
            }
            if (!File.Exists(ToolPath))
            {
                SystemLogCtrl.Error("NewAdjustLines: tool not found: " + ToolPath);
                return false;
            }
            try
            {
                Process p = new Process { StartInfo = new ProcessStartInfo(ToolPath) { UseShellExecute = false, WorkingDirectory = Path.GetDirectoryName(ToolPath) }, EnableRaisingEvents = true };
                p.Exited += (s, e) => OnResumeMonitorDataSend?.Invoke(Tag);
                OnStopMonitorDataSend?.Invoke(Tag);
                if (!p.Start())
                {
                    OnResumeMonitorDataSend?.Invoke(Tag);
                    return false;
                }
                _process = p;
                return true;
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("NewAdjustLines: " + ex.Message);
                OnResumeMonitorDataSend?.Invoke(Tag);
                return false;
            }
        }

        /// <summary>Ends the tool this object started (the main window closes).</summary>
        public void StopNewAdjust()
        {
            if (IsRunning)
            {
                try { _process.Kill(); }
                catch (Exception ex) { SystemLogCtrl.Error("NewAdjustLines stop: " + ex.Message); }
            }
            _process = null;
        }
    }
}
