/*
 * Acts as the startup entry point. It loads the saved config and the language table first, then
 * branches on whether the process runs as Administrator. An elevated process claims a named mutex
 * so that only one copy runs, adds a firewall rule for itself, and opens the main form. A
 * non-elevated process either brings an existing copy of the same executable to the front or
 * starts itself again with the "runas" verb and exits. The mutex, the language table and the
 * config are static state shared by these steps.
 */
#region using

using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using Nova.GigabitController;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.Log;
using Nova.Windows.Forms;
using Nova.Resource.Language;

#endregion


namespace Nova.GigabitController
{
    internal static class Program
    {
        #region 进程重复验证

        #region 参数定义

        /// <summary>
        /// User32 and kernel32 imports used by HandleRunningInstance to move input focus to the
        /// other instance's main window.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);
        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("User32.dll")]
        private static extern bool AttachThreadInput(uint idAttach, uint idAttachTo, bool fAttach);
        [DllImport("User32.dll", SetLastError = true)]
        private static extern uint GetWindowThreadProcessId(int hwnd, ref uint procID);
        [DllImport("kernel32.dll")]
        private static extern uint GetCurrentThreadId();

        private const int WS_SHOWNORMAL = 1;

        /// <summary>
        /// Holds the mutex for the whole process lifetime, so the named handle stays open while the
        /// main form runs and later launches see it as taken.
        /// </summary>
        private static Mutex _singleInstanceMutex;
        /// <summary>
        /// The "Local\" prefix puts the mutex in the per-session kernel namespace, so the check
        /// covers copies started in the same logon session.
        /// </summary>
        private const string SingleInstanceMutexName = "Local\\Nova.GigabitController.SyveTra2010.SingleInstance";

        #endregion

        [STAThread]
        private static void Main()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            Application.EnableVisualStyles();
            WindowsPrincipal principal = new WindowsPrincipal(identity);

            CustomMessageBox.IsShowTopMost = true;
           
            // Must run before any dialog is shown, because ShowProgramAlreadyStartedDialog reads
            // the language table that this call fills.
            ReadConfigFile();


            Process current = Process.GetCurrentProcess();
            // Only an elevated process claims the mutex and opens the form; a non-elevated one
            // never runs the UI itself.
            if (principal.IsInRole(WindowsBuiltInRole.Administrator))
            {
                // A false result means another instance was found and has already been shown the
                // "already started" message, so this process just returns.
                if (!EnsureSingleInstanceForAdmin(current))
                    return;

                Nova.Diagnostics.ExceptionHandle.InitializeUIThreadExceptionHandler();
                string processPath = current.MainModule?.FileName;
                NetFwAddApps("SyveTra", processPath);
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new FormMain());
            }
            else
            {
                // Without elevation the mutex is not consulted; the running copy is found by
                // process name plus executable path instead.
                Process instance = FindRunningInstance(current);
                if (instance != null)
                {
                    ShowProgramAlreadyStartedDialog();
                    //激活已经存在的进程窗口
                    HandleRunningInstance(instance, current);
                }
                else
                {
                    // The "runas" verb asks the shell to start a new copy with elevation; that
                    // copy goes back through Main and takes the Administrator branch.
                    ProcessStartInfo startInfo = new ProcessStartInfo {
                        FileName = Application.ExecutablePath,
                        Verb = "runas"
                    };

                    // Process.Start throws Win32Exception when elevation is refused, for example
                    // when the user cancels the prompt. The error is only logged.
                    try
                    {
                        Process.Start(startInfo);
                    }
                    catch (System.ComponentModel.Win32Exception ex)
                    {
                        SystemLogCtrl.Error("Main Process.Start runas >> " + ex.Message);
                    }

                    // The non-elevated process never starts a message loop, so returning here ends
                    // it whether or not the elevated copy started.
                    Application.Exit();
                    return;
                }
                
            }
        }

        /// <summary>
        /// 以管理员方式启动前确认唯一实例。
        /// </summary>
        /// <returns>继续执行返回 true；已存在实例时返回 false。</returns>
        private static bool EnsureSingleInstanceForAdmin(Process current)
        {
            // The initial owner is requested in the constructor, and createdNew reports whether
            // this call made the mutex or opened an existing one.
            Mutex singleInstanceMutex = null;
            bool createdNew = false;

            try
            {
                singleInstanceMutex = new Mutex(true, SingleInstanceMutexName, out createdNew);
            }
            catch (UnauthorizedAccessException)
            {
                // 已有其他实例（不同账户）创建了互斥体，视为程序已在运行
                createdNew = false;
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("EnsureSingleInstanceForAdmin Mutex 异常: " + ex.Message);
                createdNew = false;
            }

            // Only the creator keeps the mutex; every other outcome, including the two exception
            // paths, disposes it and is treated as a duplicate start.
            if (createdNew)
            {
                _singleInstanceMutex = singleInstanceMutex;
                return true;
            }

            singleInstanceMutex?.Dispose();

            // The message is shown even when no matching process is found, for example when the
            // mutex belongs to a copy at a different path.
            Process instance = FindRunningInstance(current);
            ShowProgramAlreadyStartedDialog();
            if (instance != null)
            {
                try
                {
                    HandleRunningInstance(instance, current);
                }
                catch (Exception ex)
                {
                    SystemLogCtrl.Error("EnsureSingleInstanceForAdmin HandleRunningInstance >> " + ex.Message);
                }
            }

            return false;
        }

        /// <summary>
        /// Looks up "ProgramHasStart" in the loaded language table and falls back to the built-in
        /// text when the key is missing. It then shows a modal OK box centred on screen.
        /// </summary>
        private static void ShowProgramAlreadyStartedDialog()
        {
            string strMessageBoxText = "";
            if (!CustomTransform.GetLanguageString("ProgramHasStart", _hsLangTable, out strMessageBoxText))
            {
                strMessageBoxText = "程序已经启动！";
            }
            using (CustomMessageBox cmb = new CustomMessageBox())
            {
                cmb.Font = new System.Drawing.Font("Arial", 8.5f);
                cmb.Message = strMessageBoxText;
                cmb.MessageType = Nova.Windows.Forms.MessageBoxIconType.Information;
                cmb.Buttons = MessageBoxButtons.OK;
                cmb.StartPosition = FormStartPosition.CenterScreen;
                cmb.ShowDialog();
            }
        }

        /// <summary>
        /// 从 <see cref="Process.MainModule"/> 取可执行路径；无权限或进程不可访问时返回 null（不抛异常）。
        /// </summary>
        private static string GetExecutablePath(Process process)
        {
            // Reading MainModule of another process can throw, for example for an elevated or
            // already exited process, so such processes are logged and skipped rather than
            // matched.
            try
            {
                return process.MainModule?.FileName;
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Info("GetExecutablePath 跳过 PID=" + process.Id + " : " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 判断两个进程是否为同一可执行文件路径。
        /// </summary>
        private static bool IsSameExecutable(Process a, Process b)
        {
            string pathA = GetExecutablePath(a);
            string pathB = GetExecutablePath(b);
            // An unreadable path on either side counts as "not the same", so an inaccessible
            // process is never treated as a duplicate.
            if (string.IsNullOrEmpty(pathA) || string.IsNullOrEmpty(pathB))
            {
                return false;
            }

            // GetFullPath normalises both paths before a case-insensitive compare. If it throws,
            // the fallback only unifies slashes, so "C:/App/x.exe" and "c:\app\X.EXE" still
            // compare equal.
            try
            {
                string fullA = Path.GetFullPath(pathA);
                string fullB = Path.GetFullPath(pathB);
                return string.Equals(fullA, fullB, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return string.Equals(
                    pathA.Replace("/", "\\"),
                    pathB.Replace("/", "\\"),
                    StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// 找另一个与当前进程<b>同一可执行文件路径</b>的实例。
        /// 新版因最外层目录不同有概率可重复运行，因此需要这里加上文件路径的验证。
        /// </summary>
        public static Process FindRunningInstance(Process current)
        {
            SystemLogCtrl.Info("LW---当前线程ID:" + current.Id);
            // Matching by name first keeps the candidate list small. The path check then rejects
            // same-named executables in other folders, and the first match wins.
            Process[] processes = Process.GetProcessesByName(current.ProcessName);
            foreach (var process in processes)
            {
                SystemLogCtrl.Info("LW---找到进程名相同的ID:" + process.Id);
                // The current process is excluded by Id, because it always appears in its own name
                // lookup.
                if (process.Id != current.Id && IsSameExecutable(process, current))
                {
                    SystemLogCtrl.Info("LW---找到同路径另一实例 PID:" + process.Id);
                    return process;
                }
            }

            SystemLogCtrl.Info("LW---未找到同路径的另一实例");
            return null;
        }

        public static void HandleRunningInstance(Process instance, Process curThread)
        {
            try
            {
                if (instance == null)
                {
                    return;
                }

                // Refresh discards cached process data so MainWindowHandle reflects the window as
                // it is now; a zero handle means no visible main window to activate.
                instance.Refresh();
                if (instance.MainWindowHandle == IntPtr.Zero)
                {
                    SystemLogCtrl.Info("LW---HandleRunningInstance 跳过: 无主窗口句柄 PID=" + instance.Id);
                    return;
                }

                SystemLogCtrl.Info("LW---将进行远程操作");
                uint curThreadID = GetCurrentThreadId();
                SystemLogCtrl.Info("LW---获取当前进程主线程ID" + curThreadID);
                uint remoteThreadID = 0;
                // The return value is the thread that owns the window, which is what
                // AttachThreadInput needs; the ref argument receives the owning process id and is
                // then overwritten by the assignment.
                remoteThreadID = GetWindowThreadProcessId((int)instance.MainWindowHandle, ref remoteThreadID);
                SystemLogCtrl.Info("LW---获取已经存在进程主线程ID" + remoteThreadID);
                // Attaching this thread's input to the window's thread lets SetForegroundWindow
                // take effect from a background process. The two threads are detached again once
                // the window is raised.
                bool result = AttachThreadInput(curThreadID, remoteThreadID, true);
                SystemLogCtrl.Info("LW---连接远程窗口线程输入，窗口Handle:" + instance.MainWindowHandle + ",res:" + result);

                // WS_SHOWNORMAL (1) restores a minimised or hidden window before it is brought
                // forward.
                ShowWindowAsync(instance.MainWindowHandle, WS_SHOWNORMAL);
                result = SetForegroundWindow(instance.MainWindowHandle);
                SystemLogCtrl.Info("LW---设置远程窗口，窗口Handle:" + instance.MainWindowHandle + ",res:" + result);
                result = AttachThreadInput(curThreadID, remoteThreadID, false);
                //闪烁实例窗口
                FlashWindow((int)instance.MainWindowHandle, true);
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("HandleRunningInstance >> " + ex.Message);

            }

        }

        /// <summary>
        /// Called with bInvert true, it toggles the caption highlight once to draw attention to the
        /// restored window.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern bool FlashWindow(int hwnd, bool bInvert);



        /// <summary>
        /// 读取配置文件
        /// </summary>
        public static void ReadConfigFile()
        {
            //先读取配置文件
            if (!File.Exists(ConstValue.APPLICATION_CONFIG_FILE))
            {
                // A missing or unreadable config file both fall back to a new config with the
                // default resolution, so _programConfig is never null after this method.
                _programConfig = new ProgramConfig();
                _programConfig.SetDefaultResolution();
            }
            else
            {
                bool success = ProgramConfig.LoadConfigFile(ConstValue.APPLICATION_CONFIG_FILE, out _programConfig);
                if (!success)
                {
                    _programConfig = new ProgramConfig();
                    _programConfig.SetDefaultResolution();
                }
            }

            // zh-CN is used unless the config names another language. For example, "en-US" gives
            // StartupPath\Lang\en-US\FormMain.en-US.resources.
            string strLangDir = STR_LANG_ZHCN;
            if (_programConfig.LastLangExtern != "")
            {
                strLangDir = _programConfig.LastLangExtern;
            }

            string strLangPathpre = APPLICATION_LANG_PATH + strLangDir + @"\";//应用程序 路径\语言\    
            //从语言文件夹读取语言
            string strLangPath = strLangPathpre + STR_FORMMAIN + "." + strLangDir + ".resources";//读到MessageBox的文本
            // Loads the "FormMain_String" section of the resource file into _hsLangTable, which
            // ShowProgramAlreadyStartedDialog uses for its message text.
            MultiLanguageUtils.ReadLanguageResource(strLangPath, STR_FORMMAIN + "_String", out _hsLangTable);
            CustomMessageBox.LangFileName = strLangPath;//修改MessageBox支持的语言
        }


        #region 防火墙添加及设置

        /// <summary>
        /// Creates the firewall manager and an authorised-application entry through COM ProgIDs.
        /// The entry is enabled for any remote scope and any IP version, then added to the current
        /// profile. Any COM or permission failure is logged, not thrown, so startup continues.
        /// </summary>
        public static void NetFwAddApps(string name, string executablePath)
        {
            try
            {
                NetFwTypeLib.INetFwMgr manager = (NetFwTypeLib.INetFwMgr)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwMgr"));
                NetFwTypeLib.INetFwAuthorizedApplication application = (NetFwTypeLib.INetFwAuthorizedApplication)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwAuthorizedApplication"));

                application.Name = name;
                application.ProcessImageFileName = executablePath;
                application.Enabled = true;
                application.Scope = NetFwTypeLib.NET_FW_SCOPE_.NET_FW_SCOPE_ALL;
                application.IpVersion = NetFwTypeLib.NET_FW_IP_VERSION_.NET_FW_IP_VERSION_ANY;
                manager.LocalPolicy.CurrentProfile.AuthorizedApplications.Add(application);

                bool isUnLock = false;
                foreach (NetFwTypeLib.INetFwAuthorizedApplication item in manager.LocalPolicy.CurrentProfile.AuthorizedApplications)
                {
                    if (application.ToString() == item.ToString())
                    {
                        //防火墙已添加该项目
                        isUnLock = true;
                        break;
                    }
                }
                if (!isUnLock)  //如果防火墙没有已经添加该程序
                {
                    manager.LocalPolicy.CurrentProfile.AuthorizedApplications.Add(application);
                }
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("NetFwAddApps >> 添加防火墙异常:" + ex.Message);
            }
        }

        #endregion


        #region 全局参数定义
        #region 参数实例
        //程序配置文件
        private static ProgramConfig _programConfig = null;

        #endregion
        #region 默认程序参数
        private static readonly string STR_LANG_ZHCN = "zh-CN";
        #endregion

        #region 控件参数
        /// <summary>
        /// Built from Application.StartupPath when the class initialises, so language files are
        /// looked up relative to the executable's folder, not the working directory.
        /// </summary>
        private static string APPLICATION_LANG_PATH = Application.StartupPath + @"\Lang\";
        private static string STR_FORMMAIN = "FormMain";
        /// <summary>
        /// Stays null until ReadConfigFile runs; later lookups depend on that call having been
        /// made.
        /// </summary>
        private static Hashtable _hsLangTable = null;//语言文本参数列表
        #endregion

        #endregion
        #endregion
    }
}
