using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Newtonsoft.Json;
using SyveTra.GigabitSystem.Log;

namespace SyveTra.GigabitSystem.MonitorClientManager
{
    /// <summary>
    /// Client of the external monitor program (MonitorDaemon.exe beside the main program): starts
    /// it, hands it commands (a command code and its text, one line "code|text" a command on the
    /// program's standard input) and raises what it reports on its standard output
    /// ("error|text", "reregister", "hwconfig|JSON", "acquisition|JSON"). Monitor data sending is paused while any caller holds a stop
    /// tag, and resumed when the last tag is released.
    /// </summary>
    public class MonitorClient : IDisposable
    {
        /// <summary>Process name of the monitor program (the main window kills it by that name).</summary>
        public const string MONITOR_PROCESS_NAME = "MonitorDaemon";

        /// <summary>Commands of the data flow, sent with the tag as text.</summary>
        private const int CMD_STOP_DATA_SEND = 60;
        private const int CMD_RESUME_DATA_SEND = 61;
        private const int CMD_STOP_XCENTER_DATA = 62;

        private static readonly object _instanceLock = new object();
        private static MonitorClient _instance;

        private readonly object _lock = new object();
        private readonly HashSet<string> _stopTags = new HashSet<string>();
        private Process _monitor;

        /// <summary>Called when a command or an open request has completed: its code, whether it succeeded and why not.</summary>
        public delegate void OpenMonitorHandler(int code, bool result, string msg);

        private MonitorClient()
        {
            ApplicationPath = AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>Folder of the main program, where the monitor program lies.</summary>
        public string ApplicationPath { get; set; }

        public string MonitorProgramPath
        {
            get { return Path.Combine(ApplicationPath ?? string.Empty, MONITOR_PROCESS_NAME + ".exe"); }
        }

        /// <summary>The monitor asks the main program to register with it again.</summary>
        public event EventHandler ReRegisterMonitorEvent;

        /// <summary>An error text the monitor reports for the main program to show.</summary>
        public event Action<string> GetErrorMonitorDataEvent;

        /// <summary>The monitor asks for hardware monitoring settings to be sent to a device.</summary>
        public event EventHandler<SendHWConfigEventArgs> OnSendHWConfig;

        /// <summary>The monitor asks for data collection settings to be sent to the devices.</summary>
        public event EventHandler<SendAcquisitionConfigEventArgs> OnSendAcquisitionConfig;

        public static MonitorClient Instance()
        {
            lock (_instanceLock)
            {
                if (_instance == null)
                {
                    _instance = new MonitorClient();
                }
                return _instance;
            }
        }

        /// <summary>A monitor process runs, started here or elsewhere.</summary>
        public bool IsExistMonitor()
        {
            lock (_lock)
            {
                if (IsRunning(_monitor))
                {
                    return true;
                }
            }
            Process[] found = Process.GetProcessesByName(MONITOR_PROCESS_NAME);
            foreach (Process p in found)
            {
                p.Dispose();
            }
            return found.Length > 0;
        }

        /// <summary>
        /// Starts the monitor program unless it runs (isDisplay: with its window shown). Returns
        /// false when it is missing or cannot be started.
        /// </summary>
        public bool OpenMonitor(bool isDisplay)
        {
            string error;
            return Start(isDisplay, out error);
        }

        /// <summary>
        /// On a worker thread: starts the monitor (waiting up to interval ms for it to stay up),
        /// then sends it the command code with commandText (the function to open); callback gets
        /// the code, the result and, on failure, the reason.
        /// </summary>
        public void OpenMonitorFunc(bool isDisplay, int code, string commandText, OpenMonitorHandler callback, int interval)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                string error;
                bool ok = Start(isDisplay, out error);
                if (ok)
                {
                    ok = WaitRunning(Math.Min(Math.Max(interval, 0), 500)) && Send(code, commandText, out error);
                    if (!ok && error == null)
                    {
                        error = "The monitor program ended at its start.";
                    }
                }
                callback?.Invoke(code, ok, ok ? string.Empty : error);
            });
        }

        /// <summary>Sends a command to the running monitor; false (and callback told so) when none runs.</summary>
        public bool SendCommand(int code, string text, OpenMonitorHandler callback = null)
        {
            string error;
            bool ok = Send(code, text, out error);
            callback?.Invoke(code, ok, ok ? string.Empty : error);
            return ok;
        }

        /// <summary>Pauses the monitor's data sending for tag (the first tag sends the stop).</summary>
        public void StopMonitorDataSend(string tag)
        {
            bool first;
            lock (_lock)
            {
                first = _stopTags.Count == 0;
                _stopTags.Add(tag ?? string.Empty);
            }
            if (first)
            {
                SendCommand(CMD_STOP_DATA_SEND, tag);
            }
        }

        /// <summary>Releases tag; the data sending resumes when no tag holds it any more.</summary>
        public void ResumeMonitorDataSend(string tag)
        {
            bool last;
            lock (_lock)
            {
                last = _stopTags.Remove(tag ?? string.Empty) && _stopTags.Count == 0;
            }
            if (last)
            {
                SendCommand(CMD_RESUME_DATA_SEND, tag);
            }
        }

        /// <summary>Data sending is paused by at least one tag.</summary>
        public bool IsMonitorDataSendStopped
        {
            get
            {
                lock (_lock)
                {
                    return _stopTags.Count > 0;
                }
            }
        }

        public void StopMonitorXcenterData(string tag)
        {
            SendCommand(CMD_STOP_XCENTER_DATA, tag);
        }

        /// <summary>Lets go of the monitor process started here (it keeps running on its own).</summary>
        public void Dispose()
        {
            lock (_lock)
            {
                if (_monitor != null)
                {
                    _monitor.Dispose();
                    _monitor = null;
                }
                _stopTags.Clear();
            }
        }

        private bool Start(bool isDisplay, out string error)
        {
            error = null;
            lock (_lock)
            {
                if (IsRunning(_monitor))
                {
                    return true;
                }
                string path = MonitorProgramPath;
                if (!File.Exists(path))
                {
                    error = "The monitor program is missing: " + path;
                    SystemLogCtrl.Error(error);
                    return false;
                }
                try
                {
                    ProcessStartInfo info = new ProcessStartInfo(path, isDisplay ? "show" : "hide")
                    {
                        UseShellExecute = false,
                        RedirectStandardInput = true,
                        RedirectStandardOutput = true,
                        CreateNoWindow = !isDisplay,
                        WorkingDirectory = Path.GetDirectoryName(path)
                    };
                    Process monitor = new Process { StartInfo = info, EnableRaisingEvents = true };
                    monitor.OutputDataReceived += (s, e) => OnMonitorOutput(e.Data);
                    monitor.Start();
                    monitor.BeginOutputReadLine();
                    _monitor = monitor;
                    return true;
                }
                catch (Exception ex)
                {
                    error = "The monitor program could not be started: " + ex.Message;
                    SystemLogCtrl.Error(error);
                    return false;
                }
            }
        }

        private bool WaitRunning(int milliseconds)
        {
            Process monitor;
            lock (_lock)
            {
                monitor = _monitor;
            }
            return monitor != null && !monitor.WaitForExit(milliseconds);
        }

        private bool Send(int code, string text, out string error)
        {
            error = null;
            lock (_lock)
            {
                if (!IsRunning(_monitor))
                {
                    error = "The monitor program is not running.";
                    return false;
                }
                try
                {
                    _monitor.StandardInput.WriteLine(code + "|" + (text ?? string.Empty).Replace('\n', ' '));
                    _monitor.StandardInput.Flush();
                    return true;
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                    return false;
                }
            }
        }

        private void OnMonitorOutput(string line)
        {
            if (string.IsNullOrEmpty(line))
            {
                return;
            }
            if (line == "reregister")
            {
                ReRegisterMonitorEvent?.Invoke(this, EventArgs.Empty);
            }
            else if (line.StartsWith("error|"))
            {
                GetErrorMonitorDataEvent?.Invoke(line.Substring(6));
            }
            else if (line.StartsWith("hwconfig|"))
            {
                HWConfigInfo info = Parse<HWConfigInfo>(line.Substring(9));
                if (info != null)
                {
                    OnSendHWConfig?.Invoke(this, new SendHWConfigEventArgs(info));
                }
            }
            else if (line.StartsWith("acquisition|"))
            {
                AcquisitionConfigInfo info = Parse<AcquisitionConfigInfo>(line.Substring(12));
                if (info != null)
                {
                    OnSendAcquisitionConfig?.Invoke(this, new SendAcquisitionConfigEventArgs(info));
                }
            }
        }

        /// <summary>A line that is not valid JSON of the type is logged and dropped.</summary>
        private static T Parse<T>(string json) where T : class
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (JsonException ex)
            {
                SystemLogCtrl.Error("Monitor sent an unreadable setting: " + ex.Message);
                return null;
            }
        }

        private static bool IsRunning(Process process)
        {
            try
            {
                return process != null && !process.HasExited;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }
    }
}
