/*
 * Starts the external image quality program, or brings an already running copy to the front. The
 * click handler first looks for a live process. If none is found, it claims _imageQualityTaskState
 * with a compare-and-swap from 0 to 1, disables the button and moves the launch to a pool thread.
 * That thread pauses monitor data sending and the proxy's auto-connect, starts the program,
 * records its ID in Global.ImagequalityEditPID and blocks until the program exits. Its finally
 * block undoes those steps, sets the state back to 0 and re-enables the button on the UI thread.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Nova.Lct.Framework.Common;
using Nova.Lct.Framework.Global;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.MonitorClientManager;
using SyveTra.GigabitSystem.Log;
using SyveTra.GigabitSystem.MonitorClientManager;

namespace Nova.GigabitController
{
    public partial class FormMain
    {
        /// <summary>
        /// 启动画质引擎
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton_ImagequalityEngine_Click(object sender, EventArgs e)
        {
            // A running instance is reused instead of launching another one. The returned Process
            // belongs to this method and is disposed after activation.
            Process existingProcess = TryGetAliveImageQualityProcess();
            if (existingProcess != null)
            {
                try
                {
                    ActivateImageQualityWindow(existingProcess);
                }
                finally
                {
                    existingProcess.Dispose();
                }
                return;
            }

            // Only the caller that moves the state from 0 to 1 continues. A click while a launch
            // task is pending or the program is running returns here. LaunchImageQualityEngine
            // sets the state back to 0 in its finally block.
            if (Interlocked.CompareExchange(ref _imageQualityTaskState, 1, 0) != 0)
            {
                return;
            }

            toolStripButton_ImagequalityEngine.Enabled = false;
            // The launch blocks until the program exits, so it runs off the UI thread.
            Task.Factory.StartNew(LaunchImageQualityEngine);
        }

        /// <summary>
        /// 启动画质引擎（在后台线程执行）
        /// </summary>
        private void LaunchImageQualityEngine()
        {
            Process p = null;
            bool monitorSendStopped = false;

            try
            {
                // Checked again on the worker thread, since a process may have appeared between
                // the click and the task starting. Returning here still passes through the finally
                // block, which releases the state and re-enables the button.
                Process existingProcess = TryGetAliveImageQualityProcess();
                if (existingProcess != null)
                {
                    try
                    {
                        ActivateImageQualityWindow(existingProcess);
                    }
                    finally
                    {
                        existingProcess.Dispose();
                    }
                    return;
                }

                string exePath = Path.Combine(Application.StartupPath, "LCTQuality\\NewQualityAdjust\\ImageQualityWindow.exe");
                // A missing executable throws before anything is paused, so the catch only logs it
                // and the finally block skips the resume branch.
                if (!File.Exists(exePath))
                {
                    throw new FileNotFoundException("画质引擎程序不存在。", exePath);
                }

                // 暂停监控数据发送，避免与画质引擎抢占串口资源
                MonitorClient.Instance().StopMonitorDataSend("ImagequalityEdit");
                // Set right after the stop call, so the finally block resumes sending and
                // auto-connect only when they were actually paused.
                monitorSendStopped = true;

                // 暂停LCT自身的设备连接（接收卡同一时刻仅允许一个USB连接）
                _proxy.SetAutoConnectSwitch(false);

                // 构造启动参数
                string args = string.Format("LCT {0} {1} {2}",
                    ConstValue.GetImageQualityEngineLang(),
                    string.IsNullOrEmpty(_selectedPortName) ? "Unknown" : _selectedPortName,
                    _curSystemType == SystemType.DEMO ? "Demo" : "");

                // The logged arguments are "LCT", the engine language, the selected port (or
                // "Unknown" when empty) and "Demo" for a demo system or an empty string otherwise.
                SystemLogCtrl.Info(args);

                // 启动进程
                p = new Process()
                {
                    StartInfo = new ProcessStartInfo
                    {
                        WorkingDirectory = new FileInfo(exePath).Directory.FullName,
                        FileName = exePath,
                        Arguments = args
                    }
                };
                p.Start();

                // Holds the program's process ID while it runs; the finally block resets it to 0.
                Global.ImagequalityEditPID = p.Id;

                // 等待进程窗口初始化完成后激活
                ActivateImageQualityWindow(p);

                // Blocks this worker thread for the whole session, so the pauses stay in force
                // until the program closes.
                p.WaitForExit(); // 等待退出，确保finally块执行恢复操作
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("画质引擎启动异常：" + ex.Message + " : " + ex.StackTrace);
            }
            finally
            {
                // 恢复已暂停的操作
                if (monitorSendStopped)
                {
                    // 恢复监控数据发送
                    MonitorClient.Instance().ResumeMonitorDataSend("ImagequalityEdit");

                    // 恢复LCT自身的设备连接
                    _proxy.SetAutoConnectSwitch(true);

                    // 清空进程ID（避免无效ID）
                    Global.ImagequalityEditPID = 0;
                }

                if (p != null)
                {
                    p.Dispose();
                }

                // The state is released before the button is re-enabled, so a click on the
                // re-enabled button can start a new launch.
                Interlocked.Exchange(ref _imageQualityTaskState, 0);
                // The finally block runs on the worker thread. The button update is therefore
                // marshalled to the UI thread, and it is skipped if the form is already disposed.
                SafeInvokeImageQualityAction(delegate
                {
                    toolStripButton_ImagequalityEngine.Enabled = true;
                });
            }
        }

        /// <summary>
        /// 避免窗体刚启动时直接打开闪烁
        /// </summary>
        /// <param name="process">待激活的进程</param>
        private void ActivateImageQualityWindow(Process process)
        {
            try
            {
                process.Refresh();
                IntPtr mainWindowHandle = process.MainWindowHandle;
                int attemptCount = 0;
                // Polls up to 10 times at 200 ms, about 2 seconds at most, until the process has a
                // main window or exits.
                while (attemptCount < 10 && mainWindowHandle == IntPtr.Zero && IsImageQualityProcessAlive(process))
                {
                    Thread.Sleep(200);
                    process.Refresh();
                    mainWindowHandle = process.MainWindowHandle;
                    attemptCount++;
                }

                // If no window appeared in time, nothing is activated and the process is left
                // running.
                if (mainWindowHandle != IntPtr.Zero)
                {
                    ShowWindow(mainWindowHandle, (int)WindowShowStyle.Restore);
                    SetForegroundWindow(mainWindowHandle);
                }
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("激活画质引擎窗口异常：" + ex.Message);
            }
        }

        /// <summary>
        /// 查找仍在运行的画质引擎进程。
        /// </summary>
        /// <returns>找到时返回该进程，否则返回 null</returns>
        private Process TryGetAliveImageQualityProcess()
        {
            // The first live match is returned undisposed for the caller to dispose. Each examined
            // process that is not returned is disposed before moving on.
            Process[] processes = Process.GetProcessesByName(ImageQualityProcessName);
            foreach (Process process in processes)
            {
                try
                {
                    if (IsImageQualityProcessAlive(process))
                    {
                        return process;
                    }
                }
                catch (Exception ex)
                {
                    SystemLogCtrl.Error("检测画质引擎进程异常：" + ex.Message);
                }

                process.Dispose();
            }

            return null;
        }

        /// <summary>
        /// 安全检查指定进程是否仍在运行。
        /// </summary>
        /// <param name="process">待检查的进程</param>
        /// <returns>进程仍在运行时返回 true</returns>
        private static bool IsImageQualityProcessAlive(Process process)
        {
            try
            {
                process.Refresh();
                // Refresh discards cached process data so HasExited reflects the current state. An
                // InvalidOperationException, which HasExited raises when no process is associated,
                // counts as not running.
                return !process.HasExited;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        /// <summary>
        /// 安全执行 UI 回调，避免在控件销毁后继续访问导致未处理异常。
        /// </summary>
        /// <param name="action">待执行的回调</param>
        private void SafeInvokeImageQualityAction(Action action)
        {
            // A disposed form can no longer be invoked, so the callback is dropped.
            if (this.IsDisposed)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                this.Invoke(action);
                return;
            }

            action();
        }

        /// <summary>
        /// 清空画质引擎引用。
        /// </summary>
        public void CloseImagequality()
        {
            Imagequality = null;
        }
    }
}
