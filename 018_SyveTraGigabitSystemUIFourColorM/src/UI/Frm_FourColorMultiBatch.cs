/*
 * Lets a user pick an LED screen tab, select cabinets or modules in a topology control, and adjust
 * four-color coefficients on the receiving hardware through the adjust and overwrite services.
 * Slider changes from the RGBW control become jobs in a single-slot mailbox, which a background
 * thread drains by sending only the difference from the last successful send. Heavier operations
 * (reset, paste, import, restore, erase, cure) run through RunHwWithLoading, which blocks new
 * adjustments, drains that mailbox and pumps a modeless wait window. A second single-slot mailbox
 * drives hardware solid-color display and uses a generation counter so superseded jobs are
 * skipped. Switching screens clears the selection, reloads the switch, brightness and overwrite
 * spec from hardware, and probes display support, while _suppressEvents keeps programmatic control
 * changes from re-entering the handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using LCT.Utils.Models;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.Log;
using SyveTra.GigabitSystem.UI.FourColorMultiBatch.Business;
using SyveTra.GigabitSystem.UI.FourColorMultiBatch.Models;
using SyveTra.GigabitSystem.UI.FourColorMultiBatch.UI.Controls;
using SyveTra.GigabitSystem.UI.FourColorTopology;
using SyveTra.Message.Client;
using Nova.Resource.Language;
using Nova.Windows.Forms;
namespace SyveTra.GigabitSystem.UI.FourColorMultiBatch.UI
{
    /// <summary>
    /// 四色多批次调节主窗体。
    /// </summary>
    public partial class Frm_FourColorMultiBatch : System.Windows.Forms.Form
    {
        /// <summary>
        /// Assigned through the ServerProxy property, which also builds both hardware services from
        /// it; the hardware display jobs capture this value on the UI thread when they are queued.
        /// </summary>
        private SyveTra.Message.Client.ILCTServerBaseProxy _serverProxy;
        /// <summary>
        /// Screen list behind the tabs. When it is null or empty at BindScreenTabs it is rebuilt
        /// from AllCommPortLedDisplayDic. BuildSenderScreenCountMap also walks it to count how many
        /// screens share each sender.
        /// </summary>
        private List<ScreenCapabilityInfo> _screens;
        private FourColorAdjustService _adjustService;
        private CabinetOverwriteService _overwriteService;
        private readonly ImportExportService _importExportService = new ImportExportService();
        private readonly ScreenColorDisplayService _colorDisplay = new ScreenColorDisplayService();
        private readonly HardwareScreenDisplayService _hwDisplay = new HardwareScreenDisplayService();
        private UC_FourColorTopologySelect _topologySelect;
        /// <summary>
        /// Filled together with _selectedTargets and _selectedAreas by the topology selection
        /// event; it holds the indexes into the event's list and drives HasSelection, Count and
        /// GetSelectionEnableState.
        /// </summary>
        private readonly SelectionState _selection = new SelectionState();
        /// <summary>
        /// _selectedTargets[i] and _selectedAreas[i] always describe the same board, because both
        /// are appended in the same loop iteration; BuildModuleIndexes relies on this pairing by
        /// position.
        /// </summary>
        private readonly List<ScanBoardPositionNew> _selectedTargets = new List<ScanBoardPositionNew>();
        private List<ScanBoardSelectedAreaInfo> _selectedAreas = new List<ScanBoardSelectedAreaInfo>();
        /// <summary>
        /// Screen of the selected tab, or null when there are no tabs; StopHardwareDisplay reads it
        /// to build its Disable job, so it must still point at the old screen when that call is
        /// made.
        /// </summary>
        private ScreenCapabilityInfo _currentScreen;
        /// <summary>
        /// Set around programmatic control changes so that the change handlers return early. It is
        /// a plain flag rather than a counter, and each setter clears it back to false when it is
        /// done.
        /// </summary>
        private bool _suppressEvents;
        /// <summary>
        /// Coefficient bytes from the last successful copy; paste is enabled only while this is
        /// non-null, and a failed copy leaves the previous bytes in place.
        /// </summary>
        private byte[] _clipboardCoef;
        /// <summary>
        /// Baseline for delta sends: the worker computes each matrix from this value to the job's
        /// target values. The worker reads and replaces it under _rodSendLock; reset and erase
        /// successes on the UI thread replace it as well.
        /// </summary>
        private RgbwAdjustValues _lastSentValues = new RgbwAdjustValues();

        /// <summary>覆写写入控制器后的模组行列数（供切换/导入等逻辑）。</summary>
        private int _owModuleCols = 1;
        /// <summary>
        /// Row count that was last applied or read back, clamped to 1..64; together with
        /// _owModuleCols it feeds BuildModuleIndexes, GetOverwriteModuleCount and the module size
        /// used by ApplyTopologyDisplayMode.
        /// </summary>
        private int _owModuleRows = 1;
        /// <summary>箱体规格覆写是否已应用到控制器（模组模式依赖该值）。</summary>
        private bool _overwriteApplied;
        /// <summary>阻止拓扑切换触发递归（如程序取消单选后恢复控件状态）。</summary>
        private bool _applyingTopologyMode;

        /// <summary>当前屏是否支持硬件打屏（接收卡端整屏纯色）。</summary>
        private bool _hwDisplaySupported;
        /// <summary>
        /// True from the moment a show job is queued until a failed result or a stop; together with
        /// _lastHwDisplayColor it lets RefreshScreenColorDisplay skip sending a color that is
        /// already displayed.
        /// </summary>
        private bool _hwDisplayActive;
        /// <summary>每次投递硬件打屏任务时递增；与当前值不一致的任务不再执行显示。</summary>
        private int _hwDisplayGeneration;
        /// <summary>待执行的最新硬件打屏任务；新任务直接覆盖旧任务。</summary>
        private HwDisplayJob _hwDisplayPending;
        /// <summary>
        /// Running means a pool thread owns the worker loop; busy means that loop is inside a job.
        /// StopHardwareDisplay uses busy to decide whether a Disable job is needed.
        /// </summary>
        private bool _hwDisplayWorkerRunning;
        private bool _hwDisplayWorkerBusy;
        /// <summary>
        /// Guards _hwDisplayPending, _hwDisplayGeneration, _hwDisplayWorkerRunning and
        /// _hwDisplayWorkerBusy, so a producer and the worker never both believe the other will run
        /// the pending job.
        /// </summary>
        private readonly object _hwDisplayMailboxLock = new object();
        /// <summary>硬件打屏工作线程空闲时置位。</summary>
        private readonly ManualResetEvent _hwDisplayIdle = new ManualResetEvent(true);

        /// <summary>
        /// Modeless wait window; it is created and closed only on the UI thread, through Invoke
        /// when the caller is the worker thread.
        /// </summary>
        private Form_ProcessingEx _processForm;

        /// <summary>
        /// Nesting depth for SuspendFormRedraw and ResumeFormRedraw. Redraw is switched off only on
        /// the 0→1 step and switched back on only on the 1→0 step.
        /// </summary>
        private int _redrawSuspendCount;
        /// <summary>
        /// Standard Windows message; wParam 0 stops the window from redrawing and wParam 1 lets it
        /// redraw again.
        /// </summary>
        private const int WM_SETREDRAW = 0x000B;
        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>硬件操作进行中时为 true，期间忽略新的调节与操作。</summary>
        private bool _isSendingCoef;

        #region 数值调节：静默串行下发
        /// <summary>待下发的最新调节任务；新任务直接覆盖未取走的旧任务。</summary>
        private RodSendJob _rodSendPending;
        /// <summary>
        /// True while the silent send thread exists; EnqueueSilentRodSend starts a new thread only
        /// when this is false.
        /// </summary>
        private bool _rodSendWorkerRunning;
        /// <summary>
        /// Guards _rodSendPending, _rodSendWorkerRunning and, inside the worker, _lastSentValues.
        /// </summary>
        private readonly object _rodSendLock = new object();
        /// <summary>静默下发工作线程空闲时置位。</summary>
        private readonly ManualResetEvent _rodSendIdle = new ManualResetEvent(true);
        /// <summary>
        /// 数值调节发送任务；在 UI 线程冻结目标值、目标集与模组索引。
        /// </summary>
        private sealed class RodSendJob
        {
            /// <summary>
            /// Clone of the control values, so later edits in the control do not change a queued
            /// job.
            /// </summary>
            public RgbwAdjustValues Desired;
            /// <summary>
            /// Copy of the selection at enqueue time, so a new selection does not redirect a job
            /// that is already queued.
            /// </summary>
            public List<ScanBoardPositionNew> Targets;
            /// <summary>
            /// One entry per target, in the same order as Targets, as produced by
            /// BuildModuleIndexes.
            /// </summary>
            public List<int> ModuleIndexes;
        }
        #endregion

        #region 方向键微调会话
        /// <summary>
        /// 连续方向键微调的单轮最大步数；达到后立即下发，并在静默下发空闲后才开始下一轮。
        /// </summary>
        private const int ShortcutNudgeMaxSteps = 10;
        /// <summary>
        /// Number of counted nudge steps in the current round; it is reset on a fresh key press, on
        /// a change of item or direction, and after each full round.
        /// </summary>
        private int _shortcutNudgeCount;
        private bool _shortcutNudgeIncrease;
        /// <summary>
        /// Set after a full round has been flushed; while it is set, further steps wait until the
        /// silent send thread is idle.
        /// </summary>
        private bool _shortcutNudgeAwaitingSend;
        /// <summary>
        /// Item index 0–3 of the current session, or -1 before the first nudge.
        /// </summary>
        private int _shortcutNudgeRod = -1;
        #endregion

        /// <summary>
        /// Matches the designer size of the eye button; EnsureEyeDisplayLayout puts it back after a
        /// language or font change.
        /// </summary>
        private static readonly Size EyeDisplayDesignSize = new Size(28, 26);
        /// <summary>
        /// Kept so that ApplyTopologyLanguage can still translate the topology control when it is
        /// created after UpdateLanguage has already run.
        /// </summary>
        private string _langFile;
        /// <summary>
        /// Small "(Tab)" hint under the eye button, created on first use by
        /// EnsureShortcutHintLabels.
        /// </summary>
        private Label _labelEyeHotkey;
        /// <summary>
        /// Windows virtual-key codes of the digit keys 1 to 4, polled with GetAsyncKeyState while
        /// Up or Down is pressed.
        /// </summary>
        private const int VK_1 = 0x31;
        private const int VK_2 = 0x32;
        private const int VK_3 = 0x33;
        private const int VK_4 = 0x34;
        /// <summary>
        /// String table from the language file. Lang lower-cases keys before the lookup, so only
        /// lower-case entries here can match.
        /// </summary>
        private Hashtable _strTable = new Hashtable();

        /// <summary>
        /// 上位机通讯代理（与下位机通讯，供构造默认调节服务）。
        /// </summary>
        public ILCTServerBaseProxy ServerProxy
        {
            get { return _serverProxy; }
            set
            {
                _serverProxy = value;
                // Each non-null assignment builds new adjust and overwrite services from the
                // proxy; assigning null keeps the services that already exist.
                if (_serverProxy != null)
                {
                    _adjustService = new FourColorAdjustService(_serverProxy);
                    _overwriteService = new CabinetOverwriteService(_serverProxy);
                }
            }
        }

        /// <summary>通讯口名称（未选中屏时作为默认端口）。</summary>
        public string SelectedPortName { get; set; }

        /// <summary>视图缓存中 LED 显示器列表（屏参设置），按通讯口键索引。</summary>
        public Dictionary<string, List<ILEDDisplayInfo>> AllCommPortLedDisplayDic { get; set; }

        /// <summary>
        /// 设置屏能力集合；未设置时由 <see cref="AllCommPortLedDisplayDic"/> 自动构建。
        /// </summary>
        public void SetScreenCapabilities(IList<ScreenCapabilityInfo> screens)
        {
            // The list is copied, so later changes to the caller's list do not reach the tabs.
            // Null becomes an empty list, which makes BindScreenTabs fall back to
            // AllCommPortLedDisplayDic.
            _screens = screens == null ? new List<ScreenCapabilityInfo>() : new List<ScreenCapabilityInfo>(screens);
        }

        /// <summary>
        /// 构造函数。
        /// </summary>
        public Frm_FourColorMultiBatch()
        {
            InitializeComponent();
            // Fixes the minimum to the size produced by the designer settings, so the form cannot
            // shrink below its initial layout.
            this.MinimumSize = this.Size;
            KeyPreview = true;
            // Creates the "(Tab)" hint at construction time; UpdateLanguage calls this again to
            // reposition it after texts change.
            EnsureShortcutHintLabels();
            // A user closing the software color window is handled like turning the eye off;
            // OnFormClosed detaches this handler before disposing the window.
            _colorDisplay.UserClosed += ColorDisplay_UserClosed;
        }

        /// <summary>
        /// 应用语言资源。
        /// </summary>
        public void UpdateLanguage(string langFile, string protocalLangFile)
        {
            _langFile = langFile;
            // Control texts, the string table, menu texts, tooltips and mode captions are
            // refreshed only when a file is given. The steps after this block run in every case.
            if (!string.IsNullOrEmpty(langFile))
            {
                MultiLanguageUtils.UpdateLanguage(langFile, this);
                Hashtable ht;
                // The table is replaced only when the section reads successfully; otherwise the
                // previous table, possibly empty, stays in use and Lang returns the fallbacks.
                if (MultiLanguageUtils.ReadLanguageResource(langFile, "Frm_FourColorMultiBatch_String", out ht) && ht != null)
                {
                    _strTable = ht;
                }

                ApplyContextMenuLanguage(langFile);
                ApplyControlToolTips();
                ApplyModeShortcutTexts();
                if (uc_RgbwAdjust != null)
                {
                    uc_RgbwAdjust.UpdateLanguage(langFile);
                }
            }
            // Combo items, the hint and tab titles are rebuilt from _strTable, or from the
            // built-in fallback strings when no language file was given.
            ApplyComboBoxLanguage();
            RefreshSelectionHint();
            ApplyTopologyLanguage();
            _colorDisplay.SetCloseMenuText(Lang("str_CloseDisplay", "Hide(&H)"));
            // Tab titles are regenerated because GetScreenTabText translates the "Screen" word
            // through Lang.
            for (int i = 0; i < tabControl_Screens.TabCount; i++)
            {
                var info = tabControl_Screens.TabPages[i].Tag as ScreenCapabilityInfo;
                if (info != null)
                {
                    tabControl_Screens.TabPages[i].Text = GetScreenTabText(info);
                }
            }
            // Runs again because applying the language file can change the eye button's text or
            // size.
            EnsureEyeDisplayLayout();
            EnsureShortcutHintLabels();
        }

        /// <summary>锁定设计器给出的眼睛按钮外观。</summary>
        private void EnsureEyeDisplayLayout()
        {
            // The eye icon is drawn by button_EyeDisplay_Paint, so any text is cleared and the
            // design size is restored to keep the drawing centered.
            if (button_EyeDisplay == null)
            {
                return;
            }

            button_EyeDisplay.AutoSize = false;
            if (!String.IsNullOrEmpty(button_EyeDisplay.Text))
            {
                button_EyeDisplay.Text = String.Empty;
            }

            if (button_EyeDisplay.Size != EyeDisplayDesignSize)
            {
                button_EyeDisplay.Size = EyeDisplayDesignSize;
            }
        }

        /// <summary>
        /// Each tooltip repeats the control's current, possibly translated, text, so labels cut off
        /// by AutoEllipsis can still be read; the eye button gets its own string.
        /// </summary>
        private void ApplyControlToolTips()
        {
            if (toolTip_Main == null)
            {
                return;
            }

            if (label_DisplayPosition != null)
            {
                toolTip_Main.SetToolTip(label_DisplayPosition, label_DisplayPosition.Text ?? String.Empty);
            }
            if (label_DisplayMethod != null)
            {
                toolTip_Main.SetToolTip(label_DisplayMethod, label_DisplayMethod.Text ?? String.Empty);
            }
            if (checkBox_OverwriteEnable != null)
            {
                toolTip_Main.SetToolTip(checkBox_OverwriteEnable, checkBox_OverwriteEnable.Text ?? String.Empty);
            }
            if (radio_ModeModule != null)
            {
                toolTip_Main.SetToolTip(radio_ModeModule, radio_ModeModule.Text ?? String.Empty);
            }
            if (radio_ModeCabinet != null)
            {
                toolTip_Main.SetToolTip(radio_ModeCabinet, radio_ModeCabinet.Text ?? String.Empty);
            }
            if (label_Mode != null)
            {
                toolTip_Main.SetToolTip(label_Mode, label_Mode.Text ?? String.Empty);
            }
            if (label_OwRows != null)
            {
                toolTip_Main.SetToolTip(label_OwRows, label_OwRows.Text ?? String.Empty);
            }
            if (label_OwCols != null)
            {
                toolTip_Main.SetToolTip(label_OwCols, label_OwCols.Text ?? String.Empty);
            }
            if (button_EyeDisplay != null)
            {
                toolTip_Main.SetToolTip(button_EyeDisplay, Lang("str_EyeDisplayTip", "显示/隐藏打屏"));
            }
        }

        /// <summary>
        /// Removes any existing shortcut suffix before adding it back, so repeated language updates
        /// do not stack suffixes; a translated "Cabinet (F7)" becomes "Cabinet" and then
        /// "Cabinet(F7)".
        /// </summary>
        private void ApplyModeShortcutTexts()
        {
            if (radio_ModeCabinet != null)
            {
                string baseText = StripShortcutSuffix(radio_ModeCabinet.Text, "(F7)");
                if (String.IsNullOrEmpty(baseText))
                {
                    baseText = Lang("str_ModeCabinet", "箱体");
                }

                radio_ModeCabinet.Text = baseText + "(F7)";
            }

            if (radio_ModeModule != null)
            {
                string baseText = StripShortcutSuffix(radio_ModeModule.Text, "(F8)");
                if (String.IsNullOrEmpty(baseText))
                {
                    baseText = Lang("str_ModeModule", "模组");
                }

                radio_ModeModule.Text = baseText + "(F8)";
            }
        }

        /// <summary>
        /// The match ignores case and surrounding spaces: " Module (f8) " with suffix "(F8)"
        /// returns "Module". Null text returns an empty string.
        /// </summary>
        private static string StripShortcutSuffix(string text, string suffix)
        {
            if (String.IsNullOrEmpty(text) || String.IsNullOrEmpty(suffix))
            {
                return text ?? String.Empty;
            }

            string trimmed = text.Trim();
            if (trimmed.EndsWith(suffix, StringComparison.OrdinalIgnoreCase))
            {
                return trimmed.Substring(0, trimmed.Length - suffix.Length).TrimEnd();
            }

            return trimmed;
        }

        /// <summary>
        /// Needs both the tool row and the eye button. The label and its two relayout handlers are
        /// created together, so calling this again only repositions the existing label.
        /// </summary>
        private void EnsureShortcutHintLabels()
        {
            if (panel_ToolRow == null || button_EyeDisplay == null)
            {
                return;
            }

            if (_labelEyeHotkey == null || _labelEyeHotkey.IsDisposed)
            {
                _labelEyeHotkey = new Label();
                _labelEyeHotkey.AutoSize = false;
                _labelEyeHotkey.TextAlign = ContentAlignment.MiddleCenter;
                _labelEyeHotkey.Font = new Font("Segoe UI", 7f, FontStyle.Regular);
                _labelEyeHotkey.ForeColor = Color.FromArgb(110, 110, 110);
                _labelEyeHotkey.BackColor = Color.Transparent;
                _labelEyeHotkey.Text = "(Tab)";
                _labelEyeHotkey.Size = new Size(36, 12);
                panel_ToolRow.Controls.Add(_labelEyeHotkey);
                button_EyeDisplay.LocationChanged += (s, e) => LayoutEyeHotkeyHint();
                panel_ToolRow.SizeChanged += (s, e) => LayoutEyeHotkeyHint();
            }

            LayoutEyeHotkeyHint();
        }

        /// <summary>
        /// Centers the label under the eye button and pulls it up if it would overflow the panel.
        /// With the button at x=940, y=4, size 28×26 and a 36×12 label in a 42-pixel-high panel, x
        /// = 940 + (28−36)/2 = 936 and y = 30, since 30+12 does not exceed 42.
        /// </summary>
        private void LayoutEyeHotkeyHint()
        {
            if (_labelEyeHotkey == null || button_EyeDisplay == null || panel_ToolRow == null)
            {
                return;
            }

            int x = button_EyeDisplay.Left + (button_EyeDisplay.Width - _labelEyeHotkey.Width) / 2;
            int y = button_EyeDisplay.Bottom;
            if (y + _labelEyeHotkey.Height > panel_ToolRow.ClientSize.Height)
            {
                y = Math.Max(0, panel_ToolRow.ClientSize.Height - _labelEyeHotkey.Height);
            }

            _labelEyeHotkey.Location = new Point(x, y);
            _labelEyeHotkey.BringToFront();
        }

        /// <summary>GetAsyncKeyState 是否为按下态。</summary>
        private static bool IsKeyDown(int vKey)
        {
            // Non-positive codes return false without calling the API.
            if (vKey <= 0)
            {
                return false;
            }
            // The high bit of GetAsyncKeyState's result is set while the key is physically down.
            return (GetAsyncKeyState(vKey) & 0x8000) != 0;
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        private static extern short GetAsyncKeyState(int vKey);

        /// <summary>
        /// Handles the form's keyboard shortcuts before child controls see the keys. A key that is
        /// not handled here goes to the base class, except W/R/G/B, whose result comes straight
        /// from the RGBW control.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            // Shortcuts apply only while this form has focus and the focused control is not a text
            // box, combo box or numeric box, so typing and arrow keys in those controls are left
            // alone.
            if (!CanHandleFourColorShortcuts())
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }

            System.Windows.Forms.Keys key = keyData & System.Windows.Forms.Keys.KeyCode;
            System.Windows.Forms.Keys modifiers = keyData & System.Windows.Forms.Keys.Modifiers;
            if (modifiers == System.Windows.Forms.Keys.None)
            {
                // Tab is taken before normal focus navigation, so while shortcuts are active Tab
                // toggles the color display instead of moving focus.
                if (key == System.Windows.Forms.Keys.Tab && button_EyeDisplay != null && button_EyeDisplay.Visible && button_EyeDisplay.Enabled)
                {
                    button_EyeDisplay_Click(button_EyeDisplay, EventArgs.Empty);
                    return true;
                }
                // Checking the radio button raises radio_Mode_CheckedChanged, which performs the
                // actual topology switch and any rollback.
                if (key == System.Windows.Forms.Keys.F7 && radio_ModeCabinet != null && radio_ModeCabinet.Visible && radio_ModeCabinet.Enabled)
                {
                    radio_ModeCabinet.Checked = true;
                    return true;
                }
                if (key == System.Windows.Forms.Keys.F8 && radio_ModeModule != null && radio_ModeModule.Visible && radio_ModeModule.Enabled)
                {
                    radio_ModeModule.Checked = true;
                    return true;
                }

                if (uc_RgbwAdjust != null)
                {
                    if (key == System.Windows.Forms.Keys.W)
                    {
                        // The control's answer is returned directly; when it reports false the key
                        // is treated as unhandled and is not passed to the base class.
                        return uc_RgbwAdjust.TrySelectPrimaryByShortcut(FourColorPrimary.White);
                    }
                    if (key == System.Windows.Forms.Keys.R)
                    {
                        return uc_RgbwAdjust.TrySelectPrimaryByShortcut(FourColorPrimary.Red);
                    }
                    if (key == System.Windows.Forms.Keys.G)
                    {
                        return uc_RgbwAdjust.TrySelectPrimaryByShortcut(FourColorPrimary.Green);
                    }
                    if (key == System.Windows.Forms.Keys.B)
                    {
                        return uc_RgbwAdjust.TrySelectPrimaryByShortcut(FourColorPrimary.Blue);
                    }
                }
            }
            else if (modifiers == System.Windows.Forms.Keys.Control)
            {
                // Ctrl+C and Ctrl+V reuse the context menu handlers, gated by the menu items'
                // Enabled flags that contextMenu_Topology_Opening sets; the handlers check the
                // selection again themselves.
                if (key == System.Windows.Forms.Keys.C)
                {
                    if (menuItem_Copy != null && menuItem_Copy.Enabled)
                    {
                        menuItem_Copy_Click(menuItem_Copy, EventArgs.Empty);
                        return true;
                    }
                }
                else if (key == System.Windows.Forms.Keys.V)
                {
                    if (menuItem_Paste != null && menuItem_Paste.Enabled)
                    {
                        menuItem_Paste_Click(menuItem_Paste, EventArgs.Empty);
                        return true;
                    }
                }
            }

            if (key == Keys.Up || key == Keys.Down)
            {
                if (uc_RgbwAdjust != null)
                {
                    // 按住数字键 1/2/3/4 时，方向键微调对应的调节项；否则交给控件默认处理。
                    int vKey = -1;
                    // The first held digit in the order 1, 2, 3, 4 selects item 0–3; with no digit
                    // held the arrow key falls through to default handling.
                    if (IsKeyDown(VK_1)) vKey = 0;
                    else if (IsKeyDown(VK_2)) vKey = 1;
                    else if (IsKeyDown(VK_3)) vKey = 2;
                    else if (IsKeyDown(VK_4)) vKey = 3;
                    if (vKey >= 0)
                    {
                        bool increase = key == Keys.Up;
                        // Bit 30 of the key-down lParam is the previous key state, so 0 means a
                        // fresh press rather than an auto-repeat. A fresh press, a different item
                        // or a reversed direction starts a new session.
                        bool strideDrift = (msg.LParam.ToInt32() & 0x40000000) == 0
                            || vKey != _shortcutNudgeRod || increase != _shortcutNudgeIncrease;
                        if (strideDrift)
                        {
                            // 首次按下、换调节项或换方向时开始新一轮会话。
                            _shortcutNudgeCount = 0;
                            _shortcutNudgeAwaitingSend = false;
                            _shortcutNudgeRod = vKey;
                            _shortcutNudgeIncrease = increase;
                        }
                        // When the control does not accept the nudge, the key goes to default
                        // processing and no step is counted.
                        if (!uc_RgbwAdjust.TryNudgeRodByShortcut(vKey, increase))
                        {
                            return base.ProcessCmdKey(ref msg, keyData);
                        }

                        // The nudge above has already been applied; while the previous full round
                        // is still being sent, the step is not counted and the key is consumed.
                        if (!TryContinueRodNudgeAfterSendWait())
                        {
                            return true;
                        }
                        // Holding "1" and Up counts ten auto-repeat steps; on the tenth,
                        // FlushPendingSend pushes the value, the count resets and later steps wait
                        // until the silent send thread is idle.
                        _shortcutNudgeCount++;
                        if (_shortcutNudgeCount >= ShortcutNudgeMaxSteps)
                        {
                            uc_RgbwAdjust.FlushPendingSend();
                            _shortcutNudgeCount = 0;
                            _shortcutNudgeAwaitingSend = true;
                        }
                        return true;
                    }
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>一轮满额下发后，待静默下发空闲才开始新一轮计数。</summary>
        private bool TryContinueRodNudgeAfterSendWait()
        {
            if (!_shortcutNudgeAwaitingSend)
            {
                return true;
            }

            // Polls the idle event without blocking, so holding a key never stalls the UI thread.
            if (!IsSilentRodSendIdle())
            {
                return false;
            }

            _shortcutNudgeAwaitingSend = false;
            _shortcutNudgeCount = 0;
            return true;
        }

        private bool CanHandleFourColorShortcuts()
        {
            // ContainsFocus is false while another window, such as the wait window or the color
            // window, has focus.
            if (!this.ContainsFocus && !this.Focused)
            {
                return false;
            }

            System.Windows.Forms.Control focused = FindFocusedControl(this);
            if (focused == null)
            {
                return true;
            }

            // These controls use letters, digits and arrow keys themselves, so shortcuts are
            // turned off while one of them has focus.
            if (focused is TextBoxBase || focused is ComboBox || focused is NumericUpDown)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Follows ActiveControl through nested container controls until it reaches a control that
        /// is not a container and returns it. If a container has no active control, the result is
        /// the root only when the root itself has focus, otherwise null.
        /// </summary>
        private static System.Windows.Forms.Control FindFocusedControl(System.Windows.Forms.Control root)
        {
            if (root == null)
            {
                return null;
            }

            ContainerControl container = root as ContainerControl;
            while (container != null)
            {
                System.Windows.Forms.Control active = container.ActiveControl;
                if (active == null)
                {
                    break;
                }

                container = active as ContainerControl;
                if (container == null)
                {
                    return active;
                }
            }

            if (root.Focused)
            {
                return root;
            }

            return null;
        }

        /// <summary>
        /// Reads the form section, which differs from the "_String" section used for _strTable.
        /// Menu keys are looked up in lower case, and a missing key keeps the current text.
        /// </summary>
        private void ApplyContextMenuLanguage(string langFile)
        {
            Hashtable ht;
            if (!MultiLanguageUtils.ReadLanguageResource(langFile, "Frm_FourColorMultiBatch", out ht) || ht == null)
            {
                return;
            }

            if (menuItem_Copy != null && ht.Contains("menuitem_copy"))
            {
                menuItem_Copy.Text = ht["menuitem_copy"].ToString();
            }
            if (menuItem_Paste != null && ht.Contains("menuitem_paste"))
            {
                menuItem_Paste.Text = ht["menuitem_paste"].ToString();
            }
        }

        /// <summary>
        /// Tries three sources in order: the topology control's own section, the scale-info label
        /// of another form's section, and finally Lang. It is called from both UpdateLanguage and
        /// InitTopologyHost, so either can run first.
        /// </summary>
        private void ApplyTopologyLanguage()
        {
            if (_topologySelect == null || String.IsNullOrEmpty(_langFile))
            {
                return;
            }

            Hashtable htTopology;
            if (MultiLanguageUtils.ReadLanguageResource(_langFile, "UC_FourColorTopologySelect_String", out htTopology) && htTopology != null)
            {
                _topologySelect.UpdateLanguage(htTopology);
                return;
            }

            Hashtable ht;
            if (MultiLanguageUtils.ReadLanguageResource(_langFile, "Frm_ScreenAreaAcquirer", out ht) && ht != null
                && ht.Contains("label_scaleinfo"))
            {
                _topologySelect.SetScaleInfoText(ht["label_scaleinfo"].ToString());
                return;
            }

            _topologySelect.SetScaleInfoText(Lang("str_ScaleInfo", "缩放率"));
        }

        /// <summary>
        /// Keys are lower-cased first, so Lang("Screen", "屏") looks up "screen". A missing key, a
        /// null entry or a null key returns the fallback.
        /// </summary>
        private string Lang(string key, string fallback)
        {
            if (_strTable != null && key != null)
            {
                string lowerKey = key.ToLowerInvariant();
                if (_strTable.Contains(lowerKey) && _strTable[lowerKey] != null)
                {
                    return _strTable[lowerKey].ToString();
                }
            }
            return fallback;
        }

        /// <summary>
        /// 更新字体。
        /// </summary>
        public void UpdateFont(Font font)
        {
            // A null font leaves the current font; the eye button's layout is enforced in every
            // case.
            if (font != null)
            {
                this.Font = font;
            }
            EnsureEyeDisplayLayout();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Order matters. Services must exist before BindScreenTabs, because OnScreenChanged
            // reads hardware through them. The combo items must exist before
            // ProbeHwDisplayCapability sets SelectedIndex, and the topology host must exist before
            // OnScreenChanged hands it the display.
            EnsureServices();
            InitDisplayMethodControls();
            InitTopologyHost();
            WireRgbwAdjust();
            BindScreenTabs();
            ApplyOverwriteEnableState();
            ApplySelectionEnableRules();
            RefreshScreenColorDisplay();
            EnsureEyeDisplayLayout();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Queues a Disable job when the hardware was lit, then waits up to 3 s for that
            // worker. The pending silent send is dropped so that only an in-flight send is
            // awaited. Both waits return after the timeout even if the worker is still busy.
            StopHardwareDisplay();
            _hwDisplayIdle.WaitOne(3000);
            ClearPendingRodSend();
            _rodSendIdle.WaitOne(3000);
            _colorDisplay.UserClosed -= ColorDisplay_UserClosed;
            _colorDisplay.Dispose();
            base.OnFormClosed(e);
        }

        private void InitDisplayMethodControls()
        {
            ApplyComboBoxLanguage();
            UpdateDisplayMethodUiState();
        }

        private void ApplyComboBoxLanguage()
        {
            // Remembers the current choices so a language refresh keeps them. With nothing
            // selected, the method defaults to index 1 (source display) and the position to index
            // 0.
            int methodIndex = comboBox_DisplayMethod.SelectedIndex;
            int positionIndex = comboBox_DisplayPosition.SelectedIndex;
            if (methodIndex < 0)
            {
                methodIndex = 1;
            }
            if (positionIndex < 0)
            {
                positionIndex = 0;
            }

            // Suppressed so that clearing and refilling the items does not refresh the screen
            // display halfway through.
            _suppressEvents = true;
            comboBox_DisplayMethod.Items.Clear();
            // Item order is relied on elsewhere: method index 0 is hardware display and index 1 is
            // source display; position index 1 is the extended monitor.
            comboBox_DisplayMethod.Items.Add(Lang("str_HwDisplay", "硬件打屏"));
            comboBox_DisplayMethod.Items.Add(Lang("str_SrcDisplay", "源打屏"));
            if (methodIndex >= comboBox_DisplayMethod.Items.Count)
            {
                methodIndex = comboBox_DisplayMethod.Items.Count - 1;
            }
            comboBox_DisplayMethod.SelectedIndex = methodIndex;

            comboBox_DisplayPosition.Items.Clear();
            comboBox_DisplayPosition.Items.Add(Lang("str_PrimaryMonitor", "主显示器"));
            comboBox_DisplayPosition.Items.Add(Lang("str_ExtendMonitor", "扩展显示器"));
            if (positionIndex >= comboBox_DisplayPosition.Items.Count)
            {
                positionIndex = comboBox_DisplayPosition.Items.Count - 1;
            }
            comboBox_DisplayPosition.SelectedIndex = positionIndex;
            _suppressEvents = false;
        }

        private void WireRgbwAdjust()
        {
            // Every value change from the control queues a silent delta send, and a primary change
            // repaints the display color.
            uc_RgbwAdjust.ValuesChanged += (s, args) => ApplyAdjustAndSend();
            uc_RgbwAdjust.PrimaryChanged += (s, args) => RefreshScreenColorDisplay();
            uc_RgbwAdjust.ResetWhiteClicked += (s, args) =>
            {
                // The reset handlers ignore clicks while another hardware operation is running or
                // while there is nothing selected.
                if (_adjustService == null || _selectedTargets.Count == 0 || _isSendingCoef)
                {
                    return;
                }

                FourColorPrimary primary = uc_RgbwAdjust.SelectedPrimary;
                // Targets and module indexes are copied on the UI thread because the reset itself
                // runs on a background thread.
                List<ScanBoardPositionNew> targets = new List<ScanBoardPositionNew>(_selectedTargets);
                List<int> indexes = BuildModuleIndexes();
                if (RunHwWithLoading(Lang("str_Resetting", "正在重置，请稍候..."),
                    () => _adjustService.TryResetPrimary(targets, indexes, primary)))
                {
                    // Only the reset primary is cleared in the baseline, so the next delta is
                    // computed from the values the hardware now holds.
                    _lastSentValues.ResetPrimary(primary);
                }
                else
                {
                    CustomMessageBox.ShowCustomMessageBox(this,
                        Lang("str_ResetFailed", "重置失败，请检查通讯。"),
                        "",
                        MessageBoxButtons.OK,
                        MessageBoxIconType.Error);
                    // Brings this form back to the front after the message box closes.
                    RestoreFormZOrder();
                }
            };
            uc_RgbwAdjust.ResetAllClicked += (s, args) =>
            {
                if (_adjustService == null || _selectedTargets.Count == 0 || _isSendingCoef)
                {
                    return;
                }

                List<ScanBoardPositionNew> targets = new List<ScanBoardPositionNew>(_selectedTargets);
                List<int> indexes = BuildModuleIndexes();
                if (RunHwWithLoading(Lang("str_Resetting", "正在重置，请稍候..."),
                    () => _adjustService.TryReset(targets, indexes)))
                {
                    // A fresh default baseline follows a full reset, matching the reset state of
                    // the hardware.
                    _lastSentValues = new RgbwAdjustValues();
                }
                else
                {
                    CustomMessageBox.ShowCustomMessageBox(this,
                        Lang("str_ResetFailed", "重置失败，请检查通讯。"),
                        "",
                        MessageBoxButtons.OK,
                        MessageBoxIconType.Error);
                    RestoreFormZOrder();
                }
            };
            // Cure and restore buttons inside the RGBW control reuse the form's handlers.
            uc_RgbwAdjust.CureClicked += (s, args) => button_Cure_Click(s, args);
            uc_RgbwAdjust.RestoreClicked += (s, args) => button_Restore_Click(s, args);
        }

        private void EnsureServices()
        {
            // Only missing services are created; the ServerProxy setter normally creates them
            // already.
            if (_adjustService == null && _serverProxy != null)
            {
                _adjustService = new FourColorAdjustService(_serverProxy);
            }

            if (_overwriteService == null && _serverProxy != null)
            {
                _overwriteService = new CabinetOverwriteService(_serverProxy);
            }
        }

        private void InitTopologyHost()
        {
            // Created once; later calls only keep the existing control.
            if (_topologySelect != null)
            {
                return;
            }

            _topologySelect = new UC_FourColorTopologySelect();
            _topologySelect.Dock = DockStyle.Fill;
            // Allows multiple scan boards to be selected and turns off pixel and module-pixel
            // modes; module mode is entered later through EnterFullScreenModuleMode.
            _topologySelect.IsCtrlUse = true;
            _topologySelect.EnableMultScanBd(true);
            _topologySelect.EnableModPixelMode(false);
            _topologySelect.EnablePixelMode(false);
            _topologySelect.SelSBAreaInfoChangedEvent += TopologySelect_SelSBAreaInfoChangedEvent;
            panel_TopologyHost.Controls.Add(_topologySelect);
            // The context menu is handed to the topology control, which decides through
            // TakeTopologyContextMenuPermission whether it may open.
            _topologySelect.SetTopologyContextMenu(contextMenu_Topology);
            ApplyTopologyLanguage();
        }

        private void BindScreenTabs()
        {
            // The handler is detached while pages are cleared and added, so rebuilding does not
            // switch screens; SelectFirstFourColorTab then calls OnScreenChanged explicitly.
            tabControl_Screens.SelectedIndexChanged -= tabControl_Screens_SelectedIndexChanged;
            tabControl_Screens.TabPages.Clear();

            if (_screens == null || _screens.Count == 0)
            {
                BuildTabsFromDisplayDic();
            }

            if (_screens == null)
            {
                _screens = new List<ScreenCapabilityInfo>();
            }

            for (int i = 0; i < _screens.Count; i++)
            {
                ScreenCapabilityInfo screen = _screens[i];
                TabPage page = new TabPage(GetScreenTabText(screen));
                page.Tag = screen;
                // Unsupported screens still get a tab, only with a tooltip; OnScreenChanged
                // disables the work area for them.
                if (!screen.SupportsFourColor)
                {
                    page.ToolTipText = Lang("str_ScreenNotSupportTip", "当前屏不支持四色多批次，不可调节。");
                }
                tabControl_Screens.TabPages.Add(page);
            }

            tabControl_Screens.SelectedIndexChanged += tabControl_Screens_SelectedIndexChanged;

            if (tabControl_Screens.TabPages.Count > 0)
            {
                SelectFirstFourColorTab();
            }
        }

        private string GetScreenTabText(ScreenCapabilityInfo info)
        {
            // Combined screens with a physical name show that name; other screens show the port
            // plus a 1-based index, so port "COM3" with ScreenIndex 0 shows "COM3-屏1" with the
            // built-in text.
            if (info.IsCombined && info.PhysicalDisplay != null && !String.IsNullOrEmpty(info.PhysicalDisplay.PhysicalScreenName))
            {
                return info.PhysicalDisplay.PhysicalScreenName;
            }
            return info.PortName + "-" + Lang("Screen", "屏") + (info.ScreenIndex + 1).ToString();
        }

        private void BuildTabsFromDisplayDic()
        {
            // Builds one entry per LED display under each port, all marked as supporting
            // four-color and none combined, in the dictionary's enumeration order.
            _screens = new List<ScreenCapabilityInfo>();
            if (AllCommPortLedDisplayDic == null)
            {
                return;
            }

            foreach (KeyValuePair<string, List<ILEDDisplayInfo>> kv in AllCommPortLedDisplayDic)
            {
                if (kv.Value == null)
                {
                    continue;
                }

                for (int i = 0; i < kv.Value.Count; i++)
                {
                    _screens.Add(new ScreenCapabilityInfo
                    {
                        PortName = kv.Key,
                        ScreenIndex = i,
                        SupportsFourColor = true
                    });
                }
            }
        }

        /// <summary>
        /// Selects the first supported screen; when there is none, the first tab is still loaded so
        /// its disabled state is applied.
        /// </summary>
        private void SelectFirstFourColorTab()
        {
            for (int i = 0; i < tabControl_Screens.TabPages.Count; i++)
            {
                ScreenCapabilityInfo info = tabControl_Screens.TabPages[i].Tag as ScreenCapabilityInfo;
                if (info != null && info.SupportsFourColor)
                {
                    tabControl_Screens.SelectedIndex = i;
                    OnScreenChanged(info);
                    return;
                }
            }

            if (tabControl_Screens.TabPages.Count > 0)
            {
                OnScreenChanged(tabControl_Screens.TabPages[0].Tag as ScreenCapabilityInfo);
            }
        }

        private void tabControl_Screens_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl_Screens.SelectedTab == null)
            {
                return;
            }

            ScreenCapabilityInfo info = tabControl_Screens.SelectedTab.Tag as ScreenCapabilityInfo;
            // The warning does not cancel the switch; the unsupported screen is loaded and shown
            // disabled.
            if (info != null && !info.SupportsFourColor)
            {
                CustomMessageBox.ShowCustomMessageBox(this,
                    Lang("str_ScreenNotSupport", "当前屏不支持四色多批次调节。"),
                    "",
                    MessageBoxButtons.OK,
                    MessageBoxIconType.Warning);
            }
            OnScreenChanged(info);
        }

        private void OnScreenChanged(ScreenCapabilityInfo info)
        {
            // Stopping happens before _currentScreen changes, because StopHardwareDisplay builds
            // its Disable job from the current screen.
            StopHardwareDisplay();
            _colorDisplay.Hide();
            _currentScreen = info;
            ClearSelection();

            bool enabled = info != null && info.SupportsFourColor;
            panel_WorkArea.Enabled = enabled;
            checkBox_MultiBatchSwitch.Enabled = enabled;
            hScrollBar_Brightness.Enabled = enabled;

            // Unsupported or missing screens get the mode selection hidden, an unapplied 1×1
            // overwrite view and refreshed enable rules, without any hardware reads.
            if (!enabled)
            {
                ApplyModeSelectionVisibility(false);
                ApplyCabinetOverwriteToUi(new CabinetOverwriteInfo(), false);
                ApplySelectionEnableRules();
                return;
            }

            ILEDDisplayInfo led = ResolveDisplay(info);
            if (_topologySelect != null)
            {
                // Forces cabinet mode without raising the radio handler, then leaves module mode
                // on the topology control directly.
                _suppressEvents = true;
                radio_ModeCabinet.Checked = true;
                _suppressEvents = false;
                _topologySelect.ExitFullScreenModuleMode();
                // Combined screens hand the topology control the physical display; other screens
                // hand it the single LED display, if one was found.
                if (info.IsCombined && info.PhysicalDisplay != null)
                {
                    _topologySelect.PhysicalDisplayInfo = info.PhysicalDisplay;
                }
                else if (led != null)
                {
                    _topologySelect.LedDisplayInfo = led;
                }
            }

            // The overwrite spec is loaded before the enable rules so the module radio reflects
            // it, and the capability probe runs before the refresh so the display method is known.
            ApplyModeSelectionVisibility(info.IsComplex);
            LoadSwitchAndBrightness(info);
            LoadCabinetOverwriteFromHw(info);
            ProbeHwDisplayCapability();
            ApplySelectionEnableRules();
            RefreshScreenColorDisplay();
        }

        private ILEDDisplayInfo ResolveDisplay(ScreenCapabilityInfo info)
        {
            // Returns null for a missing port, a null list or an index outside the list.
            if (info == null || AllCommPortLedDisplayDic == null)
            {
                return null;
            }

            List<ILEDDisplayInfo> list;
            if (!AllCommPortLedDisplayDic.TryGetValue(info.PortName, out list) || list == null)
            {
                return null;
            }

            if (info.ScreenIndex < 0 || info.ScreenIndex >= list.Count)
            {
                return null;
            }

            return list[info.ScreenIndex];
        }

        /// <summary>
        /// Reads the switch and brightness from the screen's first scan board, using the screen's
        /// port when the board has none. A failed read leaves the control showing its previous
        /// value.
        /// </summary>
        private void LoadSwitchAndBrightness(ScreenCapabilityInfo info)
        {
            if (_adjustService == null || info == null)
            {
                return;
            }

            ScanBoardPositionNew pos = info.FirstScanBoard;
            if (string.IsNullOrEmpty(pos.SelectedPortName))
            {
                pos.SelectedPortName = info.PortName;
            }

            _suppressEvents = true;
            try
            {
                bool on;
                if (_adjustService.HwClient.TryReadMultiBatchSwitch(pos, out on))
                {
                    checkBox_MultiBatchSwitch.Checked = on;
                }

                byte b;
                // Brightness 128 puts the scroll bar at 128 and the label at 50.2; values outside
                // the scroll bar's range are clamped to its bounds.
                if (_adjustService.HwClient.TryReadBrightness(pos, out b))
                {
                    int hsbValue = b;
                    if (hsbValue < hScrollBar_Brightness.Minimum)
                    {
                        hsbValue = hScrollBar_Brightness.Minimum;
                    }
                    if (hsbValue > hScrollBar_Brightness.Maximum)
                    {
                        hsbValue = hScrollBar_Brightness.Maximum;
                    }
                    hScrollBar_Brightness.Value = hsbValue;
                    UpdateBrightnessPercentLabel();
                }
            }
            finally
            {
                _suppressEvents = false;
            }
        }

        /// <summary>
        /// 从当前屏第一个箱体读取覆写规格；读取失败或无效时按行列=1 写入控制器。
        /// </summary>
        private void LoadCabinetOverwriteFromHw(ScreenCapabilityInfo info)
        {
            // A null screen, or a screen without a resolvable port, gets an unapplied 1×1 view and
            // no hardware access.
            if (info == null)
            {
                ApplyCabinetOverwriteToUi(new CabinetOverwriteInfo(), false);
                return;
            }

            var overwrite = new CabinetOverwriteInfo();
            if (_overwriteService != null)
            {
                ScanBoardPositionNew pos = info.FirstScanBoard;
                if (string.IsNullOrEmpty(pos.SelectedPortName))
                {
                    pos.SelectedPortName = info.PortName;
                }
                if (string.IsNullOrEmpty(pos.SelectedPortName))
                {
                    ApplyCabinetOverwriteToUi(new CabinetOverwriteInfo(), false);
                    return;
                }

                // The return value is not used; the decision below depends only on whether the
                // read produced a valid spec.
                _overwriteService.TryReadFromHw(pos, out overwrite);
                // A missing or invalid spec is written to the whole screen as 1×1, and the UI
                // shows it as applied whatever WriteToScreen reports.
                if (overwrite == null || !overwrite.IsValid)
                {
                    overwrite = new CabinetOverwriteInfo
                    {
                        IsValid = true,
                        ModuleRowCount = 1,
                        ModuleColumnCount = 1
                    };
                    ILEDDisplayInfo led = ResolveDisplay(info);
                    _overwriteService.WriteToScreen(info, led, overwrite);
                }
            }

            ApplyCabinetOverwriteToUi(overwrite, overwrite.IsValid);
        }

        /// <summary>
        /// Clamps the spec to the numeric box range: 0 columns shows as 1, 80 rows as 64. The
        /// clamped values become _owModuleCols and _owModuleRows.
        /// </summary>
        private void ApplyCabinetOverwriteToUi(CabinetOverwriteInfo info, bool applied)
        {
            if (info == null)
            {
                info = new CabinetOverwriteInfo();
            }

            int cols = info.ModuleColumnCount >= 1 ? info.ModuleColumnCount : 1;
            int rows = info.ModuleRowCount >= 1 ? info.ModuleRowCount : 1;
            if (cols > numeric_OwCols.Maximum)
            {
                cols = (int)numeric_OwCols.Maximum;
            }
            if (rows > numeric_OwRows.Maximum)
            {
                rows = (int)numeric_OwRows.Maximum;
            }

            _suppressEvents = true;
            try
            {
                checkBox_OverwriteEnable.Checked = info.IsValid;
                numeric_OwCols.Value = cols;
                numeric_OwRows.Value = rows;
            }
            finally
            {
                _suppressEvents = false;
            }

            _owModuleCols = cols;
            _owModuleRows = rows;
            _overwriteApplied = applied;
            ApplyOverwriteEnableState();

            // When applied and the first cabinet divides evenly, the topology control gets the
            // module size: a 256×128 cabinet with 4 columns and 2 rows gives 64×64.
            if (applied && _topologySelect != null)
            {
                ILEDDisplayInfo led = ResolveDisplay(_currentScreen);
                if (led != null && led.ScannerCount > 0)
                {
                    ScanBoardRegionInfo sample = led[0];
                    if (sample != null && cols > 0 && rows > 0 && (sample.Width % cols) == 0 && (sample.Height % rows) == 0)
                    {
                        _topologySelect.SetModuleValue(sample.Width / cols, sample.Height / rows);
                    }
                }
            }
        }

        private void UpdateBrightnessPercentLabel()
        {
            // Maps 0..255 to a percentage with one decimal: 128 gives 50.196, shown as "50.2", and
            // 255 gives "100".
            double pct = hScrollBar_Brightness.Value * 100.0 / 255.0;
            label_BrightnessValue.Text = Math.Round(pct, 1).ToString();
        }

        /// <summary>
        /// Rebuilds the three selection collections from scratch on every event. Null entries are
        /// skipped, so [A, null, B] yields targets [A, B] and selected indexes [0, 2].
        /// </summary>
        private void TopologySelect_SelSBAreaInfoChangedEvent(object sender, SelSBAreaInfoChangedEventArgs args)
        {
            _selectedTargets.Clear();
            _selection.SelectedIndexes.Clear();
            _selectedAreas = new List<ScanBoardSelectedAreaInfo>();
            if (args != null && args.SelSBAreaInfoList != null)
            {
                for (int i = 0; i < args.SelSBAreaInfoList.Count; i++)
                {
                    ScanBoardSelectedAreaInfo area = args.SelSBAreaInfoList[i];
                    if (area == null || area.ScanBoardInfo == null)
                    {
                        continue;
                    }

                    _selectedAreas.Add(area);
                    // The area's own port is preferred; otherwise the board is matched against the
                    // combined screen's parts to find its port.
                    string port = !string.IsNullOrEmpty(area.CommPortName)
                        ? area.CommPortName : ResolveSelectedPortName(area.ScanBoardInfo);
                    var pos = new ScanBoardPositionNew
                    {
                        SelectedPortName = port,
                        SenderIndex = area.ScanBoardInfo.SenderIndex,
                        PortIndex = area.ScanBoardInfo.PortIndex,
                        ScanBdIndex = area.ScanBoardInfo.ConnectIndex
                    };
                    _selectedTargets.Add(pos);
                    _selection.SelectedIndexes.Add(i);
                }
            }

            RefreshSelectionHint();
            ApplySelectionEnableRules();
        }

        private void RefreshSelectionHint()
        {
            if (label_SelectionHint == null)
            {
                return;
            }

            // The hint depends on the mode radio and puts _selection.Count into the template's
            // {0}.
            if (_selection != null && _selection.HasSelection)
            {
                string template = radio_ModeModule.Checked
                    ? Lang("str_SelectedModules", "已选中 {0} 个模组（右键或Ctrl+C/V可复制/粘贴）")
                    : Lang("str_SelectedCabinets", "已选中 {0} 个箱体（右键或Ctrl+C/V可复制/粘贴）");
                label_SelectionHint.Text = string.Format(template, _selection.Count);
            }
            else
            {
                label_SelectionHint.Text = radio_ModeModule.Checked
                    ? Lang("str_HintSelectModule", "请在左侧拓扑中选择模组（支持多选）；右键或Ctrl+C/V可复制/粘贴")
                    : Lang("str_HintSelectCabinet", "请在左侧拓扑中选择箱体（支持多选）；右键或Ctrl+C/V可复制/粘贴");
            }
        }

        /// <summary>
        /// For combined screens, searches every member screen's display for a board with the same
        /// sender, port and connect index and returns that member's port; the first match wins.
        /// Other screens, or a board with no match, get the current screen's port or
        /// SelectedPortName.
        /// </summary>
        private string ResolveSelectedPortName(ScanBoardRegionInfo sb)
        {
            string defaultPort = _currentScreen != null ? _currentScreen.PortName : SelectedPortName;
            if (sb == null || _currentScreen == null || !_currentScreen.IsCombined
                || _currentScreen.PhysicalDisplay == null
                || _currentScreen.PhysicalDisplay.ScreenCombineInfo == null
                || _currentScreen.PhysicalDisplay.ScreenCombineInfo.LedScreenInfoList == null)
            {
                return defaultPort;
            }

            PhysicalDisplayInfo phy = _currentScreen.PhysicalDisplay;
            foreach (OneScreenInfoOfSupperDisplay screen in phy.ScreenCombineInfo.LedScreenInfoList)
            {
                if (screen == null || string.IsNullOrEmpty(screen.CommPortName)
                    || phy.LedInfoDic == null || !phy.LedInfoDic.ContainsKey(screen.CommPortName)
                    || phy.LedInfoDic[screen.CommPortName] == null
                    || phy.CurConfigLedInfoIndexDic == null
                    || !phy.CurConfigLedInfoIndexDic.ContainsKey(screen.CommPortName))
                {
                    continue;
                }

                // CurConfigLedInfoIndexDic holds, per port, screen indexes in LedInfoDic order:
                // with [2, 0] and ScreenIndex 0, idx is 1 and LedInfoDic[port][1] is searched.
                int idx = phy.CurConfigLedInfoIndexDic[screen.CommPortName].FindIndex(a => a == screen.ScreenIndex);
                if (idx < 0 || idx >= phy.LedInfoDic[screen.CommPortName].Count)
                {
                    continue;
                }

                ILEDDisplayInfo display = phy.LedInfoDic[screen.CommPortName][idx];
                if (display == null)
                {
                    continue;
                }

                for (int b = 0; b < display.ScannerCount; b++)
                {
                    ScanBoardRegionInfo cand = display[b];
                    // Boards with SenderIndex equal to byte.MaxValue are skipped and never match.
                    if (cand == null || cand.SenderIndex == byte.MaxValue)
                    {
                        continue;
                    }

                    if (cand.SenderIndex == sb.SenderIndex && cand.PortIndex == sb.PortIndex
                        && cand.ConnectIndex == sb.ConnectIndex)
                    {
                        return screen.CommPortName;
                    }
                }
            }

            return defaultPort;
        }

        private void ClearSelection()
        {
            _selectedTargets.Clear();
            _selection.SelectedIndexes.Clear();
            _selectedAreas = new List<ScanBoardSelectedAreaInfo>();
            if (_topologySelect != null)
            {
                _topologySelect.ClearUiSelection();
            }
            // Writes the cabinet-mode hint directly, whatever the mode; RefreshSelectionHint sets
            // the mode-specific text on the next selection event.
            label_SelectionHint.Text = Lang("str_HintSelectCabinet", "请在左侧拓扑中选择箱体（支持多选）；右键或Ctrl+C/V可复制/粘贴");
        }

        /// <summary>
        /// Eye toggle state; while false, every refresh stops the hardware display and hides the
        /// software window.
        /// </summary>
        private bool _colorDisplayVisible = true;
        /// <summary>最后一次硬件打屏成功的颜色；颜色相同且仍在显示时不重复下发。</summary>
        private Color _lastHwDisplayColor = Color.Empty;

        /// <summary>按当前打屏方式刷新屏幕纯色显示。</summary>
        private void RefreshScreenColorDisplay()
        {
            if (!_colorDisplayVisible)
            {
                StopHardwareDisplay();
                _colorDisplay.Hide();
                return;
            }

            if (_currentScreen == null || !_currentScreen.SupportsFourColor)
            {
                StopHardwareDisplay();
                _colorDisplay.Hide();
                return;
            }

            // Picks one of three paths: hardware display when selected and supported, otherwise
            // the software window on the physical display or on the single LED display.
            Color color = uc_RgbwAdjust.CurrentDisplayColor;
            if (IsHardwareDisplaySelected())
            {
                _colorDisplay.Hide();
                // Colors are compared by ARGB. _lastHwDisplayColor is set only after a successful
                // result, so a repeat request made while the first is still running is queued
                // again.
                if (_hwDisplayActive && _lastHwDisplayColor.ToArgb() == color.ToArgb())
                {
                    return;
                }
                ScheduleHardwareSolidColor(color);
                return;
            }

            // Source display first stops any hardware display, so the two never run together.
            StopHardwareDisplay();
            if (_currentScreen.PhysicalDisplay != null)
            {
                _colorDisplay.ShowFullScreenColor(_currentScreen.PhysicalDisplay, color, IsExtendDisplaySelected());
                return;
            }

            ILEDDisplayInfo led = ResolveDisplay(_currentScreen);
            if (led == null)
            {
                _colorDisplay.Hide();
                return;
            }
            _colorDisplay.ShowFullScreenColor(led, color, IsExtendDisplaySelected());
        }

        // ==================== 硬件打屏（后台串行执行） ====================
        /// <summary>
        /// 投递一个硬件纯色显示任务：递增会话号，覆盖待执行任务，必要时启动工作线程。
        /// </summary>
        private void ScheduleHardwareSolidColor(Color color)
        {
            // Screen, proxy and display objects are captured on the UI thread, so the worker never
            // reads form fields for its targets.
            var screen = _currentScreen;
            var proxy = _serverProxy;
            if (screen == null || proxy == null)
            {
                return;
            }

            PhysicalDisplayInfo phy = screen.PhysicalDisplay;
            string portName = screen.PortName;
            ILEDDisplayInfo legacy = phy == null ? ResolveDisplay(screen) : null;
            if (phy == null && legacy == null)
            {
                return;
            }

            // Marked active before queueing, so a stop issued before the worker runs still sends
            // Disable.
            _hwDisplayActive = true;
            lock (_hwDisplayMailboxLock)
            {
                // Incrementing the generation makes any running show job stale; its cancel
                // callback then returns true and its result is not posted.
                int generation = ++_hwDisplayGeneration;
                _hwDisplayPending = new HwDisplayJob
                {
                    Kind = HwDisplayJobKind.Show,
                    Generation = generation,
                    Color = color,
                    Proxy = proxy,
                    Phy = phy,
                    PortName = portName,
                    Display = legacy
                };
                EnsureHwDisplayWorker_NoLock();
            }
        }

        private bool IsHardwareDisplaySelected()
        {
            // Index 0 counts as hardware display only when the last probe found the screen
            // supported.
            return comboBox_DisplayMethod.SelectedIndex == 0 && _hwDisplaySupported;
        }

        private enum HwDisplayJobKind { Show, Disable }

        /// <summary>硬件打屏任务；Phy 与 Display 二选一。</summary>
        private sealed class HwDisplayJob
        {
            public HwDisplayJobKind Kind;
            public int Generation;
            public Color Color;
            public ILCTServerBaseProxy Proxy;
            public PhysicalDisplayInfo Phy;
            public string PortName;
            public ILEDDisplayInfo Display;
        }

        /// <summary>退屏或关窗：递增会话号；曾点亮或正在显示时投递 Disable 任务，否则丢弃待执行任务。</summary>
        private void StopHardwareDisplay()
        {
            // If the eye is turned off while a show job is running, busy is true, a Disable job
            // with a newer generation is queued, and the running show sees itself as stale.
            // Disable jobs do not check the generation, but a later Show replaces a still-pending
            // Disable.
            var proxy = _serverProxy;
            var screen = _currentScreen;
            PhysicalDisplayInfo phy = screen != null ? screen.PhysicalDisplay : null;
            string portName = screen != null ? screen.PortName : null;
            ILEDDisplayInfo legacy = screen != null && phy == null ? ResolveDisplay(screen) : null;

            _lastHwDisplayColor = Color.Empty;
            lock (_hwDisplayMailboxLock)
            {
                int generation = ++_hwDisplayGeneration;
                bool hadHardware = _hwDisplayActive
                    || _hwDisplayWorkerBusy
                    || (_hwDisplayPending != null && _hwDisplayPending.Kind == HwDisplayJobKind.Show);
                _hwDisplayActive = false;
                // 本会话从未点亮时不发 Disable，避免关窗等待硬件。
                if (hadHardware && proxy != null && (phy != null || legacy != null))
                {
                    _hwDisplayPending = new HwDisplayJob
                    {
                        Kind = HwDisplayJobKind.Disable,
                        Generation = generation,
                        Proxy = proxy,
                        Phy = phy,
                        PortName = portName,
                        Display = legacy
                    };
                    EnsureHwDisplayWorker_NoLock();
                    return;
                }
                // Nothing was lit in this session, so any pending job is dropped and nothing is
                // sent.
                _hwDisplayPending = null;
            }
        }


        /// <summary>
        /// Must be called with _hwDisplayMailboxLock held. The idle event is reset before queueing,
        /// so OnFormClosed's wait covers the new worker.
        /// </summary>
        private void EnsureHwDisplayWorker_NoLock()
        {
            if (_hwDisplayWorkerRunning)
            {
                return;
            }
            _hwDisplayWorkerRunning = true;
            _hwDisplayIdle.Reset();
            ThreadPool.QueueUserWorkItem(_ => HwDisplayWorkerLoop());
        }

        /// <summary>
        /// 工作线程循环：取出最新待执行任务并执行，直到没有待执行任务。
        /// </summary>
        private void HwDisplayWorkerLoop()
        {
            // Each pass takes and clears the single slot under the lock, so jobs overwritten
            // before pickup never run: three quick color changes during one busy job leave only
            // the last to run.
            try
            {
                while (true)
                {
                    HwDisplayJob job;
                    lock (_hwDisplayMailboxLock)
                    {
                        job = _hwDisplayPending;
                        _hwDisplayPending = null;
                        if (job == null)
                        {
                            // Running is cleared and idle is set in the same lock that producers
                            // use, so a producer either sees the worker still running or starts a
                            // new one.
                            _hwDisplayWorkerRunning = false;
                            _hwDisplayWorkerBusy = false;
                            _hwDisplayIdle.Set();
                            return;
                        }
                        _hwDisplayWorkerBusy = true;
                    }
                    try
                    {
                        ExecuteHwDisplayJob(job);
                    }
                    finally
                    {
                        // Busy is cleared after each job, even when the job throws.
                        lock (_hwDisplayMailboxLock)
                        {
                            _hwDisplayWorkerBusy = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the job methods, which catch their own exceptions; the
                // flags are reset so the next request can start a worker.
                SystemLogCtrl.Error("Frm_FourColorMultiBatch HwDisplayWorkerLoop: " + ex);
                lock (_hwDisplayMailboxLock)
                {
                    _hwDisplayWorkerRunning = false;
                    _hwDisplayWorkerBusy = false;
                    _hwDisplayIdle.Set();
                }
            }
        }

        /// <summary>是否仍为最新会话（生成号相等才执行硬件）。</summary>
        private bool IsHwDisplayJobCurrent(HwDisplayJob job)
        {
            lock (_hwDisplayMailboxLock)
            {
                return job != null && job.Generation == _hwDisplayGeneration;
            }
        }

        private void ExecuteHwDisplayJob(HwDisplayJob job)
        {
            if (job.Kind == HwDisplayJobKind.Show)
            {
                ExecuteHwShowJob(job);
                return;
            }
            ExecuteHwDisableJob(job);
        }

        /// <summary>
        /// Checks the generation before starting, passes a cancel callback to the service, and
        /// checks again afterwards, so the result of a superseded job is never posted.
        /// </summary>
        private void ExecuteHwShowJob(HwDisplayJob job)
        {
            if (!IsHwDisplayJobCurrent(job))
            {
                return;
            }

            Func<bool> cancel = () => !IsHwDisplayJobCurrent(job);
            bool ok = false;
            try
            {
                if (job.Phy != null)
                {
                    ok = _hwDisplay.TryShowSolidColor(job.Proxy, job.Phy, job.Color, cancel);
                }
                else if (job.Display != null)
                {
                    ok = _hwDisplay.TryShowSolidColor(job.Proxy, job.PortName, job.Display, job.Color, cancel);
                }
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("Frm_FourColorMultiBatch ExecuteHwShowJob: " + ex);
                ok = false;
            }

            if (!IsHwDisplayJobCurrent(job))
            {
                return;
            }

            PostHwShowResult(job, ok);
        }

        /// <summary>
        /// Best effort: exceptions are logged, and the single-display path needs a port name.
        /// </summary>
        private void ExecuteHwDisableJob(HwDisplayJob job)
        {
            try
            {
                if (job.Phy != null)
                {
                    _hwDisplay.TryDisable(job.Proxy, job.Phy);
                }
                else if (job.Display != null && !string.IsNullOrEmpty(job.PortName))
                {
                    _hwDisplay.TryDisable(job.Proxy, job.PortName, job.Display);
                }
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("Frm_FourColorMultiBatch ExecuteHwDisableJob: " + ex);
            }
        }

        /// <summary>
        /// Posts the outcome to the UI thread, checking the generation again there because a newer
        /// job may have been queued in between. A failure clears active and the last color, so the
        /// next refresh sends again.
        /// </summary>
        private void PostHwShowResult(HwDisplayJob job, bool ok)
        {
            if (!this.IsHandleCreated)
            {
                return;
            }

            Color colorCopy = job.Color;
            int gen = job.Generation;
            try
            {
                // Exceptions from BeginInvoke are only logged at debug level.
                this.BeginInvoke((Action)(() =>
                {
                    if (gen != _hwDisplayGeneration)
                    {
                        return;
                    }
                    _hwDisplayActive = ok;
                    _lastHwDisplayColor = ok ? colorCopy : Color.Empty;
                }));
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Debug("Frm_FourColorMultiBatch PostHwShowResult BeginInvoke failed: " + ex);
            }
        }

        private void ProbeHwDisplayCapability()
        {
            // Support is probed per screen. Hardware display is then preselected when supported
            // and source display otherwise, overriding the previous choice on every screen change.
            if (_currentScreen != null && _currentScreen.PhysicalDisplay != null)
            {
                _hwDisplaySupported = _hwDisplay.IsSupported(_serverProxy, _currentScreen.PhysicalDisplay);
            }
            else
            {
                ILEDDisplayInfo display = ResolveDisplay(_currentScreen);
                _hwDisplaySupported = display != null
                    && _currentScreen != null
                    && _hwDisplay.IsSupported(_serverProxy, _currentScreen.PortName, display);
            }
            _suppressEvents = true;
            if (_hwDisplaySupported)
            {
                comboBox_DisplayMethod.SelectedIndex = 0;
            }
            else
            {
                comboBox_DisplayMethod.SelectedIndex = 1;
            }
            _suppressEvents = false;
            UpdateDisplayMethodUiState();
        }

        /// <summary>
        /// 软件打屏是否选择扩展显示器。
        /// </summary>
        private bool IsExtendDisplaySelected()
        {
            return comboBox_DisplayPosition.SelectedIndex == 1;
        }

        /// <summary>
        /// 复杂屏隐藏箱体/模组模式选择，并强制回到箱体模式。
        /// </summary>
        private void ApplyModeSelectionVisibility(bool isComplex)
        {
            // Complex screens hide the mode controls and are forced to cabinet mode without
            // raising the radio handler.
            bool visible = !isComplex;
            label_Mode.Visible = visible;
            radio_ModeCabinet.Visible = visible;
            radio_ModeModule.Visible = visible;
            if (isComplex)
            {
                _suppressEvents = true;
                radio_ModeCabinet.Checked = true;
                _suppressEvents = false;
                if (_topologySelect != null)
                {
                    _topologySelect.ExitFullScreenModuleMode();
                }
            }
        }

        private void UpdateDisplayMethodUiState()
        {
            bool enabled = _currentScreen != null && _currentScreen.SupportsFourColor;
            // The method combo is enabled only when hardware display is supported; otherwise
            // source display is the only choice.
            comboBox_DisplayMethod.Enabled = enabled && _hwDisplaySupported;
            bool srcSelected = !IsHardwareDisplaySelected();
            comboBox_DisplayPosition.Enabled = enabled && srcSelected; // 打屏位置仅对软件打屏有效
            label_DisplayPosition.Enabled = comboBox_DisplayPosition.Enabled;
            label_DisplayMethod.Enabled = enabled;
        }

        private void comboBox_DisplayMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both combo handlers ignore programmatic index changes made while events are
            // suppressed.
            if (_suppressEvents)
            {
                return;
            }
            UpdateDisplayMethodUiState();
            RefreshScreenColorDisplay();
        }

        private void comboBox_DisplayPosition_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_suppressEvents)
            {
                return;
            }
            RefreshScreenColorDisplay();
        }

        private void ApplySelectionEnableRules()
        {
            // The adjust service decides what the current selection allows; the screen's support
            // flag then gates every result.
            SelectionEnableState state = _adjustService != null
                ? _adjustService.GetSelectionEnableState(_selection)
                : new SelectionEnableState();
            bool screenEnabled = _currentScreen != null && _currentScreen.SupportsFourColor;

            button_Import.Enabled = screenEnabled && state.CanImport;
            button_Export.Enabled = screenEnabled && state.CanExport;
            button_Erase.Enabled = screenEnabled && state.CanErase;
            uc_RgbwAdjust.SetAdjustEnabled(screenEnabled && state.CanAdjust);
            uc_RgbwAdjust.SetCureEnabled(screenEnabled && state.CanCure);
            panel_ToolRow.Enabled = screenEnabled;
            radio_ModeCabinet.Enabled = screenEnabled;
            // Must run after panel_ToolRow.Enabled is set, because ApplyOverwriteEnableState reads
            // it.
            ApplyOverwriteEnableState();
            UpdateDisplayMethodUiState();
        }

        private void ApplyOverwriteEnableState()
        {
            bool toolRow = panel_ToolRow.Enabled;
            // The overwrite inputs follow the checkbox and the tool row together.
            bool overwriteOn = checkBox_OverwriteEnable.Checked && toolRow;
            numeric_OwCols.Enabled = overwriteOn;
            numeric_OwRows.Enabled = overwriteOn;
            button_OverwriteApply.Enabled = overwriteOn;
            label_OwCols.Enabled = overwriteOn;
            label_OwRows.Enabled = overwriteOn;

            // The module radio needs the overwrite checkbox and a non-complex screen; whether an
            // overwrite was applied is checked later in ApplyTopologyDisplayMode.
            bool allowModuleMode = overwriteOn && (_currentScreen == null || !_currentScreen.IsComplex);
            radio_ModeModule.Enabled = allowModuleMode;
        }

        /// <summary>
        /// 勾选控制箱体规格覆写可用。
        /// </summary>
        private void checkBox_OverwriteEnable_CheckedChanged(object sender, EventArgs e)
        {
            // When events are suppressed, as in ApplyCabinetOverwriteToUi, only the enable states
            // are updated and the mode is left alone.
            if (_suppressEvents)
            {
                ApplyOverwriteEnableState();
                return;
            }

            ApplyOverwriteEnableState();
            // Unchecking overwrite in module mode switches back to cabinet mode, which clears the
            // selection and leaves module mode on the topology control.
            if (!checkBox_OverwriteEnable.Checked && radio_ModeModule.Checked)
            {
                _suppressEvents = true;
                radio_ModeCabinet.Checked = true;
                _suppressEvents = false;
                ApplyTopologyDisplayMode();
            }
        }

        #region 模组索引与拓扑
        /// <summary>
        /// Builds one entry per target. Cabinet mode gives 255 for each, so three cabinets give
        /// [255, 255, 255]; module mode resolves each paired area with the clamped columns and
        /// rows, and uses 0 when no area is paired.
        /// </summary>
        private List<int> BuildModuleIndexes()
        {
            var indexes = new List<int>();
            bool moduleMode = radio_ModeModule.Checked;
            int cols = _owModuleCols < 1 ? 1 : _owModuleCols;
            int rows = _owModuleRows < 1 ? 1 : _owModuleRows;
            for (int i = 0; i < _selectedTargets.Count; i++)
            {
                if (!moduleMode)
                {
                    indexes.Add(255);
                }
                else if (_selectedAreas != null && i < _selectedAreas.Count)
                {
                    indexes.Add(ModuleIndexHelper.Resolve(_selectedAreas[i], cols, rows));
                }
                else
                {
                    indexes.Add(0);
                }
            }
            return indexes;
        }

        /// <summary>
        /// 拓扑右键菜单打开前按选中数量设置菜单项可用性。
        /// </summary>
        private void contextMenu_Topology_Opening(object sender, CancelEventArgs e)
        {
            // The topology control must grant the menu first; otherwise opening is cancelled.
            if (_topologySelect == null || !_topologySelect.TakeTopologyContextMenuPermission())
            {
                e.Cancel = true;
                return;
            }

            bool single = _selectedTargets.Count == 1;
            bool any = _selectedTargets.Count > 0;
            menuItem_Copy.Visible = true;
            menuItem_Paste.Visible = true;
            // Copy needs exactly one target; paste needs at least one target and copied bytes.
            menuItem_Copy.Enabled = single;
            menuItem_Paste.Enabled = any && _clipboardCoef != null;
            e.Cancel = false;
        }

        private void radio_Mode_CheckedChanged(object sender, EventArgs e)
        {
            if (_suppressEvents)
            {
                return;
            }

            // Both radios share this handler, and the one being unchecked returns here, so the
            // topology switch runs once per change.
            RadioButton rb = sender as RadioButton;
            if (rb == null || !rb.Checked)
            {
                return;
            }

            // Module mode on a complex screen is reverted to cabinet mode silently.
            if (_currentScreen != null && _currentScreen.IsComplex && radio_ModeModule.Checked)
            {
                _suppressEvents = true;
                radio_ModeCabinet.Checked = true;
                _suppressEvents = false;
                return;
            }

            ApplyTopologyDisplayMode();
        }

        /// <summary>根据箱体/模组模式切换拓扑。</summary>
        private void ApplyTopologyDisplayMode()
        {
            // _applyingTopologyMode blocks re-entry while the radios are reset during this method.
            if (_topologySelect == null || _applyingTopologyMode)
            {
                return;
            }

            _applyingTopologyMode = true;
            try
            {
                // Cabinet mode clears the selection and leaves module mode.
                if (radio_ModeCabinet.Checked)
                {
                    ClearSelection();
                    _topologySelect.ExitFullScreenModuleMode();
                    return;
                }

                // Module mode requires an applied overwrite, an available cabinet and even
                // division. Each failure shows a message and silently returns the radio to
                // cabinet.
                if (!_overwriteApplied)
                {
                    CustomMessageBox.ShowCustomMessageBox(this,
                        Lang("str_NeedOverwriteFirst", "请先应用箱体规格覆写后，再切换模组模式。"),
                        "",
                        MessageBoxButtons.OK,
                        MessageBoxIconType.Warning);
                    _suppressEvents = true;
                    radio_ModeCabinet.Checked = true;
                    _suppressEvents = false;
                    return;
                }

                ILEDDisplayInfo led = ResolveDisplay(_currentScreen);
                if (led == null || led.ScannerCount <= 0)
                {
                    CustomMessageBox.ShowCustomMessageBox(this,
                        Lang("str_NoCabinet", "当前屏无可用箱体。"),
                        "",
                        MessageBoxButtons.OK,
                        MessageBoxIconType.Warning);
                    _suppressEvents = true;
                    radio_ModeCabinet.Checked = true;
                    _suppressEvents = false;
                    return;
                }

                int cols = _owModuleCols < 1 ? 1 : _owModuleCols;
                int rows = _owModuleRows < 1 ? 1 : _owModuleRows;
                ScanBoardRegionInfo sample = led[0];
                // A 320×160 first cabinet with 4 columns and 2 rows gives 80×40 modules; with 3
                // columns, 320 % 3 = 2 and the switch is refused.
                if (sample == null || (sample.Width % cols) != 0 || (sample.Height % rows) != 0)
                {
                    CustomMessageBox.ShowCustomMessageBox(this,
                        Lang("str_OverwriteNotDivisible", "箱体宽高无法被模组列/行整除，请检查覆写规格。"),
                        "",
                        MessageBoxButtons.OK,
                        MessageBoxIconType.Error);
                    _suppressEvents = true;
                    radio_ModeCabinet.Checked = true;
                    _suppressEvents = false;
                    return;
                }

                int moduleWidth = sample.Width / cols;
                int moduleHeight = sample.Height / rows;
                // The selection is cleared first because cabinet selections do not map onto the
                // module grid.
                ClearSelection();
                if (!_topologySelect.EnterFullScreenModuleMode(moduleWidth, moduleHeight))
                {
                    CustomMessageBox.ShowCustomMessageBox(this,
                        Lang("str_ModuleLayoutFailed", "无法按覆写规格划分全屏模组（复杂屏或不整除）。"),
                        "",
                        MessageBoxButtons.OK,
                        MessageBoxIconType.Error);
                    _suppressEvents = true;
                    radio_ModeCabinet.Checked = true;
                    _suppressEvents = false;
                }
            }
            finally
            {
                _applyingTopologyMode = false;
            }
        }
        #endregion

        #region 状态画布显示/隐藏切换
        private void ColorDisplay_UserClosed(object sender, EventArgs e)
        {
            // Closing the software window is treated as turning the eye off.
            SetColorDisplayVisible(false);
        }

        private void SetColorDisplayVisible(bool visible)
        {
            _colorDisplayVisible = visible;
            if (button_EyeDisplay != null)
            {
                // Repaints the eye so it reflects the new state.
                button_EyeDisplay.Invalidate();
            }

            if (_colorDisplayVisible)
            {
                RefreshScreenColorDisplay();
            }
            else
            {
                StopHardwareDisplay();
                _colorDisplay.Hide();
            }
        }

        private void button_EyeDisplay_Click(object sender, EventArgs e)
        {
            SetColorDisplayVisible(!_colorDisplayVisible);
        }

        private void button_EyeDisplay_Paint(object sender, PaintEventArgs e)
        {
            // Draws the icon itself: the background, then an eye of fixed aspect ratio fitted
            // inside the client area less 4 pixels on each side, with a slash when the display is
            // hidden.
            Graphics g = e.Graphics;
            using (SolidBrush bgBrush = new SolidBrush(button_EyeDisplay.BackColor))
            {
                g.FillRectangle(bgBrush, button_EyeDisplay.ClientRectangle);
            }

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            Rectangle clientBounds = button_EyeDisplay.ClientRectangle;
            int availWidth = Math.Max(8, clientBounds.Width - 8);
            int availHeight = Math.Max(6, clientBounds.Height - 8);
            int eyeWidth;
            int eyeHeight;
            // For the 28×26 button the free area is 20×18, whose ratio is below the constant, so
            // the width is 20 and the height round(20 / 1.2857143) = 16, centered at (4, 5).
            if ((float)availWidth / (float)availHeight > 1.2857143f)
            {
                eyeHeight = availHeight;
                eyeWidth = Math.Max(8, (int)Math.Round(eyeHeight * 1.2857143f));
            }
            else
            {
                eyeWidth = availWidth;
                eyeHeight = Math.Max(6, (int)Math.Round(eyeWidth / 1.2857143f));
            }
            Rectangle eyeRect = new Rectangle(
                clientBounds.X + (clientBounds.Width - eyeWidth) / 2,
                clientBounds.Y + (clientBounds.Height - eyeHeight) / 2,
                eyeWidth,
                eyeHeight);

            Color eyeColor = _colorDisplayVisible ? Color.FromArgb(40, 90, 160) : Color.Gray;
            using (Pen eyePen = new Pen(eyeColor, 1.6f))
            using (SolidBrush eyeFill = new SolidBrush(Color.FromArgb(_colorDisplayVisible ? 80 : 30, eyeColor)))
            {
                g.FillEllipse(eyeFill, eyeRect);
                g.DrawEllipse(eyePen, eyeRect);

                // The pupil is half the eye height with a minimum of 4: 8 pixels for the 16-pixel
                // eye, centered at (10, 9).
                int pupilDiameter = Math.Max(4, eyeRect.Height / 2);
                Rectangle pupilRect = new Rectangle(
                    eyeRect.X + (eyeRect.Width - pupilDiameter) / 2,
                    eyeRect.Y + (eyeRect.Height - pupilDiameter) / 2,
                    pupilDiameter,
                    pupilDiameter);
                using (SolidBrush pupilBrush = new SolidBrush(eyeColor))
                {
                    g.FillEllipse(pupilBrush, pupilRect);
                }

                if (!_colorDisplayVisible)
                {
                    g.DrawLine(eyePen, eyeRect.Left, eyeRect.Bottom, eyeRect.Right, eyeRect.Top);
                }
            }
        }
        #endregion

        #region 导入、导出和固化
        private void menuItem_Copy_Click(object sender, EventArgs e)
        {
            // Copying reads from exactly one target, in module mode with that area's module index.
            if (_adjustService == null || _selectedTargets.Count != 1)
            {
                return;
            }

            List<int> indexes = BuildModuleIndexes();
            int moduleIndex = indexes.Count > 0 ? indexes[0] : 255;
            int moduleCount = GetOverwriteModuleCount();

            // The read runs synchronously on the UI thread under a wait cursor, not through
            // RunHwWithLoading, so _isSendingCoef is not set during it.
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            bool ok;
            byte[] coef;
            try
            {
                ok = _adjustService.TryCopyCoef(_selectedTargets[0], moduleIndex, moduleCount, out coef);
            }
            finally
            {
                Cursor.Current = oldCursor;
            }

            // On failure the previously copied bytes are kept.
            if (!ok || coef == null)
            {
                ShowMessageWithoutFlicker(
                    Lang("str_CopyFailed", "复制失败"),
                    MessageBoxIconType.Error);
                return;
            }

            _clipboardCoef = coef;
        }

        private void menuItem_Paste_Click(object sender, EventArgs e)
        {
            if (_adjustService == null || _clipboardCoef == null || _selectedTargets.Count == 0)
            {
                return;
            }

            List<int> indexes = BuildModuleIndexes();
            int moduleCount = GetOverwriteModuleCount();
            byte[] coef = _clipboardCoef;
            // The same bytes go to every selected target, each with its own module index from
            // BuildModuleIndexes.
            List<ScanBoardPositionNew> targets = new List<ScanBoardPositionNew>(_selectedTargets);
            if (!RunHwWithLoading(Lang("str_Pasting", "正在粘贴，请稍候..."),
                () => _adjustService.TryPasteCoef(targets, indexes, coef, moduleCount)))
            {
                CustomMessageBox.ShowCustomMessageBox(this,
                    Lang("str_PasteFailed", "粘贴失败，请检查通讯。"),
                    "",
                    MessageBoxButtons.OK,
                    MessageBoxIconType.Error);
            }
        }

        /// <summary>
        /// Example: 4 columns by 2 rows gives 8; values below 1 count as 1, so the result is at
        /// least 1.
        /// </summary>
        private int GetOverwriteModuleCount()
        {
            int cols = _owModuleCols < 1 ? 1 : _owModuleCols;
            int rows = _owModuleRows < 1 ? 1 : _owModuleRows;
            int count = cols * rows;
            return count < 1 ? 1 : count;
        }

        private void checkBox_MultiBatchSwitch_CheckedChanged(object sender, EventArgs e)
        {
            if (_suppressEvents || _adjustService == null || _currentScreen == null)
            {
                return;
            }
            // The switch is written to the whole current screen, whatever the selection; after a
            // failure the checkbox stays at the new value.
            var targets = BuildCurrentScreenScopeWriteTargets();
            if (!_adjustService.HwClient.TryWriteScreenMultiBatchSwitch(targets, checkBox_MultiBatchSwitch.Checked))
            {
                CustomMessageBox.ShowCustomMessageBox(this,
                    Lang("str_SwitchWriteFailed", "写入多批次开关失败。"),
                    "",
                    MessageBoxButtons.OK,
                    MessageBoxIconType.Error);
            }
        }

        private void hScrollBar_Brightness_Scroll(object sender, ScrollEventArgs e)
        {
            // The percent label follows the thumb while dragging, but hardware is written only on
            // EndScroll; a null event argument is treated as final.
            UpdateBrightnessPercentLabel();
            if (_suppressEvents)
            {
                return;
            }
            if (e != null && e.Type != ScrollEventType.EndScroll)
            {
                return;
            }
            SendBrightness();
        }

        private void SendBrightness()
        {
            if (_suppressEvents || _adjustService == null || _currentScreen == null)
            {
                return;
            }
            var targets = BuildCurrentScreenScopeWriteTargets();
            // The write result is not checked.
            _adjustService.HwClient.TryWriteGlobalBrightness(targets, (byte)hScrollBar_Brightness.Value);
        }

        /// <summary>
        /// 亮度/多批次开关按当前屏整屏作用域下发，与拓扑选区无关：按"通讯口|发送器"归并网口；
        /// 发送器仅属当前屏时向全部网口广播，被多屏共用时只下发当前屏所用的网口。
        /// </summary>
        private List<ScanBoardPositionNew> BuildCurrentScreenScopeWriteTargets()
        {
            var targets = new List<ScanBoardPositionNew>();
            if (_currentScreen == null)
            {
                return targets;
            }

            Dictionary<string, List<byte>> senderNetPorts = new Dictionary<string, List<byte>>();
            CollectScreenSenderNetPorts(_currentScreen, senderNetPorts);
            var senderScreenCounts = BuildSenderScreenCountMap();

            foreach (var kv in senderNetPorts)
            {
                string key = kv.Key;
                // LastIndexOf keeps the split correct even if the port name contains '|';
                // malformed keys are skipped.
                int sep = key.LastIndexOf('|');
                if (sep <= 0 || sep >= key.Length - 1)
                {
                    continue;
                }
                string port = key.Substring(0, sep);
                byte senderIndex;
                if (!byte.TryParse(key.Substring(sep + 1), out senderIndex))
                {
                    continue;
                }

                // 多屏共用发送器时广播网口会触及非本屏接收卡，此时只写本屏网口。
                int screensUsingSender;
                // A key missing from the map leaves the count at 0, which is treated like a single
                // screen and broadcast.
                senderScreenCounts.TryGetValue(key, out screensUsingSender);
                if (screensUsingSender <= 1)
                {
                    targets.Add(new ScanBoardPositionNew
                    {
                        SelectedPortName = port,
                        SenderIndex = senderIndex,
                        PortIndex = (int)SystemAddress.PORT_BROADCAST_ADDRESS,
                        ScanBdIndex = (int)SystemAddress.SCANBOARD_BROADCAST_ADDRESS
                    });
                    continue;
                }

                List<byte> ports = kv.Value;
                if (ports == null || ports.Count == 0)
                {
                    continue;
                }
                for (int i = 0; i < ports.Count; i++)
                {
                    targets.Add(new ScanBoardPositionNew
                    {
                        SelectedPortName = port,
                        SenderIndex = senderIndex,
                        PortIndex = ports[i],
                        ScanBdIndex = (int)SystemAddress.SCANBOARD_BROADCAST_ADDRESS
                    });
                }
            }
            return targets;
        }

        /// <summary>
        /// Counts each screen once per sender key, because each screen's ports are first collected
        /// into a dictionary of their own.
        /// </summary>
        private Dictionary<string, int> BuildSenderScreenCountMap()
        {
            var counts = new Dictionary<string, int>();
            if (_screens == null)
            {
                return counts;
            }
            for (int i = 0; i < _screens.Count; i++)
            {
                ScreenCapabilityInfo screen = _screens[i];
                if (screen == null)
                {
                    continue;
                }
                Dictionary<string, List<byte>> one = new Dictionary<string, List<byte>>();
                CollectScreenSenderNetPorts(screen, one);
                foreach (string key in one.Keys)
                {
                    int n;
                    counts[key] = counts.TryGetValue(key, out n) ? n + 1 : 1;
                }
            }
            return counts;
        }

        private void CollectScreenSenderNetPorts(ScreenCapabilityInfo screen, Dictionary<string, List<byte>> senderNetPorts)
        {
            if (screen == null || senderNetPorts == null)
            {
                return;
            }

            // Combined screens contribute every part's display under that part's port; other
            // screens contribute their single display.
            if (screen.PhysicalDisplay != null)
            {
                List<HardwareScreenDisplayService.ScreenPart> parts =
                    HardwareScreenDisplayService.EnumerateScreenParts(screen.PhysicalDisplay);
                for (int p = 0; p < parts.Count; p++)
                {
                    AppendSenderNetPorts(senderNetPorts, parts[p].PortName, parts[p].Display);
                }
                return;
            }

            AppendSenderNetPorts(senderNetPorts, screen.PortName, ResolveDisplay(screen));
        }

        private static void AppendSenderNetPorts(
            Dictionary<string, List<byte>> senderNetPorts,
            string portName,
            ILEDDisplayInfo display)
        {
            if (senderNetPorts == null || string.IsNullOrEmpty(portName) || display == null)
            {
                return;
            }

            ScanBoardRegionInfo sb;
            // Walks the display's board list with the first/next index calls until the index is
            // negative or no board is returned.
            for (int idx = display.GetFirstScanBoardInList(out sb); idx >= 0 && sb != null;
                idx = display.GetNextScanBoardInList(idx, out sb))
            {
                // Boards with SenderIndex byte.MaxValue are left out.
                if (sb.SenderIndex == byte.MaxValue)
                {
                    continue;
                }

                string key = portName + "|" + sb.SenderIndex;
                List<byte> portsOfSender;
                if (!senderNetPorts.TryGetValue(key, out portsOfSender) || portsOfSender == null)
                {
                    portsOfSender = new List<byte>();
                    senderNetPorts[key] = portsOfSender;
                }

                byte netPortIndex = sb.PortIndex;
                // Net ports are stored once per sender key, in the order first seen.
                if (!portsOfSender.Contains(netPortIndex))
                {
                    portsOfSender.Add(netPortIndex);
                }
            }
        }

        /// <summary>
        /// 固化按当前屏整屏作用域下发，与拓扑选区无关；目标按"通讯口+发送器"去重。
        /// </summary>
        private void button_Cure_Click(object sender, EventArgs e)
        {
            // Cure ignores the selection and writes every sender of the current screen; it is
            // refused while another hardware operation runs.
            if (_adjustService == null || _currentScreen == null
                || !_currentScreen.SupportsFourColor || _isSendingCoef)
            {
                return;
            }

            var senderTargets = BuildCurrentScreenSenderTargets();
            if (senderTargets.Count == 0)
            {
                CustomMessageBox.ShowCustomMessageBox(this,
                    Lang("str_NoCabinet", "当前屏无可用箱体。"),
                    "",
                    MessageBoxButtons.OK,
                    MessageBoxIconType.Warning);
                return;
            }

            bool ok = RunHwWithLoading(
                Lang("str_Curing", "正在固化，请稍候..."),
                () => _adjustService.TryCureScreen(senderTargets));
            CustomMessageBox.ShowCustomMessageBox(this,
                ok ? Lang("str_CureOk", "固化完成。") : Lang("str_CureFailed", "固化失败，请检查通讯。"),
                "",
                MessageBoxButtons.OK,
                ok ? MessageBoxIconType.Warning : MessageBoxIconType.Error);
        }

        /// <summary>枚举当前屏各部分的发送器（按"通讯口+发送器"去重）。</summary>
        private List<ScanBoardPositionNew> BuildCurrentScreenSenderTargets()
        {
            // Only the port and sender are set on each target; the other position fields keep
            // their defaults.
            var result = new List<ScanBoardPositionNew>();
            var seen = new List<string>();
            if (_currentScreen != null && _currentScreen.PhysicalDisplay != null)
            {
                List<HardwareScreenDisplayService.ScreenPart> parts =
                    HardwareScreenDisplayService.EnumerateScreenParts(_currentScreen.PhysicalDisplay);
                for (int p = 0; p < parts.Count; p++)
                {
                    AppendSenderTargets(result, seen, parts[p].PortName, parts[p].Display);
                }
            }
            else if (_currentScreen != null)
            {
                AppendSenderTargets(result, seen, _currentScreen.PortName, ResolveDisplay(_currentScreen));
            }
            return result;
        }

        private static void AppendSenderTargets(
            List<ScanBoardPositionNew> result, List<string> seen, string portName, ILEDDisplayInfo display)
        {
            if (string.IsNullOrEmpty(portName) || display == null || result == null || seen == null)
            {
                return;
            }
            // The seen list is shared across parts, so a sender used by two parts of a combined
            // screen appears once.
            List<byte> senders = HardwareScreenDisplayService.GetSenderIndexes(display);
            if (senders == null)
            {
                return;
            }
            for (int s = 0; s < senders.Count; s++)
            {
                string key = portName + "|" + senders[s];
                if (seen.Contains(key))
                {
                    continue;
                }
                seen.Add(key);
                result.Add(new ScanBoardPositionNew { SelectedPortName = portName, SenderIndex = senders[s] });
            }
        }

        private void button_Restore_Click(object sender, EventArgs e)
        {
            // Restore needs a selection and no other hardware operation in progress.
            if (_adjustService == null || _selectedTargets.Count == 0 || _isSendingCoef)
            {
                return;
            }

            List<ScanBoardPositionNew> targets = new List<ScanBoardPositionNew>(_selectedTargets);
            List<int> indexes = BuildModuleIndexes();
            bool ok = RunHwWithLoading(Lang("str_Restoring", "正在恢复，请稍候..."),
                () => _adjustService.TryRestore(targets, indexes));
            CustomMessageBox.ShowCustomMessageBox(this,
                ok ? Lang("str_RestoreOk", "已恢复至上次固化。") : Lang("str_RestoreFailed", "恢复失败，请检查通讯。"),
                "",
                MessageBoxButtons.OK,
                ok ? MessageBoxIconType.Warning : MessageBoxIconType.Error);
        }

        private void button_Erase_Click(object sender, EventArgs e)
        {
            if (_adjustService == null || _selectedTargets.Count == 0 || _isSendingCoef)
            {
                return;
            }

            // Erasing asks for confirmation first; anything other than Yes cancels.
            DialogResult confirm = CustomMessageBox.ShowCustomMessageBox(this,
                Lang("str_EraseConfirm", "将擦除选中对象 Flash 中已固化的多批次系数，此操作不可恢复。是否继续？"),
                "",
                MessageBoxButtons.YesNo,
                MessageBoxIconType.Question);
            if (confirm != DialogResult.Yes)
            {
                return;
            }

            List<ScanBoardPositionNew> targets = new List<ScanBoardPositionNew>(_selectedTargets);
            List<int> indexes = BuildModuleIndexes();
            bool ok = RunHwWithLoading(Lang("str_Erasing", "正在擦除，请稍候..."),
                () => _adjustService.TryErase(targets, indexes));
            // After a successful erase, the baseline and the control values both go back to
            // defaults.
            if (ok)
            {
                _lastSentValues = new RgbwAdjustValues();
                uc_RgbwAdjust.Values = new RgbwAdjustValues();
            }

            CustomMessageBox.ShowCustomMessageBox(this,
                ok ? Lang("str_EraseOk", "擦除完成。") : Lang("str_EraseFailed", "擦除失败，请检查通讯。"),
                "",
                MessageBoxButtons.OK,
                ok ? MessageBoxIconType.Warning : MessageBoxIconType.Error);
        }

        /// <summary>
        /// 调节值变化时投递静默下发；硬件操作进行中不发送。
        /// </summary>
        private void ApplyAdjustAndSend()
        {
            // Value changes are dropped while a hardware operation runs; RunHwWithLoading has
            // already emptied the queue by then.
            if (_adjustService == null || _selectedTargets.Count == 0 || uc_RgbwAdjust == null)
            {
                return;
            }
            if (_isSendingCoef)
            {
                return;
            }
            // Cloned on the UI thread so later edits in the control cannot change this job.
            EnqueueSilentRodSend(uc_RgbwAdjust.Values.Clone());
        }

        /// <summary>
        /// 在 UI 线程冻结目标集并覆盖待下发任务；工作线程未运行时启动。
        /// </summary>
        private void EnqueueSilentRodSend(RgbwAdjustValues desired)
        {
            if (desired == null || _selectedTargets.Count == 0)
            {
                return;
            }

            // The targets and module indexes are fixed now, so a later selection or mode change
            // does not redirect this job. A newer job simply replaces it if the worker has not
            // taken it yet.
            RodSendJob job = new RodSendJob
            {
                Desired = desired.Clone(),
                Targets = new List<ScanBoardPositionNew>(_selectedTargets),
                ModuleIndexes = BuildModuleIndexes()
            };
            bool startWorker = false;
            lock (_rodSendLock)
            {
                _rodSendPending = job;
                if (!_rodSendWorkerRunning)
                {
                    _rodSendWorkerRunning = true;
                    _rodSendIdle.Reset();
                    startWorker = true;
                }
            }
            // The thread is started outside the lock. It is a dedicated background thread, so it
            // does not keep the process alive.
            if (!startWorker)
            {
                return;
            }

            Thread worker = new Thread(SilentRodSendWorkerLoop);
            worker.IsBackground = true;
            worker.Name = "FourColorSilentRodSend";
            worker.Start();
        }

        // 以上一次成功下发的值为基准计算增量矩阵；只有下发成功（或增量为空）时才更新基准。
        private void SilentRodSendWorkerLoop()
        {
            try
            {
                while (true)
                {
                    RodSendJob job;
                    lock (_rodSendLock)
                    {
                        job = _rodSendPending;
                        _rodSendPending = null;
                        // The worker exits once the slot is empty; the finally block then signals
                        // idle.
                        if (job == null || job.Desired == null)
                        {
                            _rodSendWorkerRunning = false;
                            return;
                        }
                    }

                    // Jobs without a service or targets are dropped and the loop moves on to the
                    // next one.
                    if (_adjustService == null || job.Targets == null || job.Targets.Count == 0)
                    {
                        continue;
                    }

                    RgbwAdjustValues baseline;
                    lock (_rodSendLock)
                    {
                        // The baseline is cloned under the lock because reset and erase on the UI
                        // thread replace _lastSentValues.
                        baseline = _lastSentValues != null ? _lastSentValues.Clone() : new RgbwAdjustValues();
                    }

                    int[] matrix = RgbwAdjustValues.BuildInputMatrix21(baseline, job.Desired);
                    // If the slider is moved away and back before the worker runs, the matrix is
                    // empty, the baseline simply takes the target values and nothing is sent.
                    if (RgbwAdjustValues.IsInputMatrixEmpty(matrix))
                    {
                        lock (_rodSendLock)
                        {
                            _lastSentValues = job.Desired.Clone();
                        }
                        continue;
                    }

                    bool sent = false;
                    try
                    {
                        sent = _adjustService.TrySendRodDelta(job.Targets, job.ModuleIndexes, matrix);
                    }
                    catch (Exception ex)
                    {
                        sent = false;
                        SystemLogCtrl.Error("Frm_FourColorMultiBatch SilentRodSend: " + ex);
                    }

                    // A failed send keeps the old baseline, so the next job's delta still includes
                    // the change that was not applied.
                    if (sent)
                    {
                        lock (_rodSendLock)
                        {
                            _lastSentValues = job.Desired.Clone();
                        }
                    }
                }
            }
            finally
            {
                lock (_rodSendLock)
                {
                    _rodSendWorkerRunning = false;
                }
                try
                {
                    // Setting idle lets the nudge logic, RunHwWithLoading and OnFormClosed
                    // continue.
                    _rodSendIdle.Set();
                }
                catch (Exception ex)
                {
                    SystemLogCtrl.Debug("Frm_FourColorMultiBatch SilentRodSendIdle.Set: " + ex);
                }
            }
        }

        /// <summary>丢弃尚未被工作线程取走的待下发任务。</summary>
        private void ClearPendingRodSend()
        {
            lock (_rodSendLock)
            {
                _rodSendPending = null;
            }
        }

        /// <summary>静默下发工作线程是否空闲。</summary>
        private bool IsSilentRodSendIdle()
        {
            try
            {
                // WaitOne(0) checks the event without blocking; any exception is treated as idle.
                return _rodSendIdle.WaitOne(0);
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Debug("Frm_FourColorMultiBatch IsSilentRodSendIdle: " + ex);
                return true;
            }
        }

        /// <summary>丢弃待下发任务并等待当前静默下发结束（最多等待 timeoutMs）。</summary>
        private void WaitSilentRodSendIdle(int timeoutMs)
        {
            // The pending job is dropped first, so only a send already in progress is waited for;
            // a negative timeout is treated as 0.
            ClearPendingRodSend();
            try
            {
                _rodSendIdle.WaitOne(timeoutMs < 0 ? 0 : timeoutMs);
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Debug("Frm_FourColorMultiBatch WaitSilentRodSendIdle: " + ex);
            }
        }

        /// <summary>
        /// Sets _isSendingCoef before draining the silent send thread (up to 5 s), so no delta send
        /// runs alongside the operation. Returns false at once if another operation is still
        /// running, which can happen through the message pumping.
        /// </summary>
        private bool RunHwWithLoading(string processText, Func<bool> work)
        {
            if (work == null || _isSendingCoef)
            {
                return false;
            }

            _isSendingCoef = true;
            WaitSilentRodSendIdle(5000);
            bool ok = false;
            try
            {
                ok = RunBackgroundWithModelessLoading(
                    string.IsNullOrEmpty(processText) ? Lang("str_PleaseWait", "请稍候...") : processText,
                    work,
                    "FourColorHwOper");
            }
            finally
            {
                _isSendingCoef = false;
                RestoreFormZOrder();
            }
            return ok;
        }

        /// <summary>
        /// 后台执行耗时操作，同时显示非模态的 <see cref="Form_ProcessingEx"/> 等待窗。
        /// </summary>
        private bool RunBackgroundWithModelessLoading(string processText, Func<bool> work, string threadName)
        {
            // The result sits in an array so the worker lambda can write it.
            bool[] ok = new[] { false };
            ManualResetEvent dialogShown = new ManualResetEvent(false);
            ManualResetEvent workDone = new ManualResetEvent(false);
            Thread worker = new Thread(() =>
            {
                try
                {
                    // The work waits until the wait window has been shown, so the window is on
                    // screen before any hardware access starts.
                    dialogShown.WaitOne();
                    ok[0] = work != null && work();
                }
                catch (Exception ex)
                {
                    ok[0] = false;
                    SystemLogCtrl.Error("Frm_FourColorMultiBatch RunBackgroundWithModelessLoading: " + ex);
                }
                finally
                {
                    // The window is closed through Invoke before workDone is set, so the pumping
                    // loop ends only after it is gone.
                    CloseProcessForm();
                    try
                    {
                        workDone.Set();
                    }
                    catch (Exception ex)
                    {
                        SystemLogCtrl.Debug("Frm_FourColorMultiBatch workDone.Set: " + ex);
                    }
                }
            });
            worker.IsBackground = true;
            worker.Name = string.IsNullOrEmpty(threadName) ? "FourColorHwOper" : threadName;
            worker.Start();

            var oldCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ShowProcessFormModeless(processText, dialogShown);

                while (!workDone.WaitOne(30))
                {
                    // DoEvents keeps the form painting and responding every 30 ms; the
                    // _isSendingCoef checks refuse any hardware operation started from inside this
                    // loop.
                    Application.DoEvents();
                    if (IsDisposed)
                    {
                        break;
                    }
                }
            }
            finally
            {
                Cursor.Current = oldCursor;
                SafeCloseWaitHandle(dialogShown);
                SafeCloseWaitHandle(workDone);
            }

            try
            {
                // Gives the worker up to 2 s to finish after the loop; the result is read
                // afterwards in every case.
                worker.Join(2000);
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Debug("Frm_FourColorMultiBatch worker.Join: " + ex);
            }

            return ok[0];
        }

        private static void SafeCloseWaitHandle(WaitHandle handle)
        {
            if (handle == null)
            {
                return;
            }
            try
            {
                // Exceptions from Close are only logged at debug level.
                handle.Close();
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Debug("Frm_FourColorMultiBatch WaitHandle.Close: " + ex);
            }
        }

        private void ShowProcessFormModeless(string msg, ManualResetEvent shownSignal)
        {
            // Calls from other threads are marshalled to the UI thread and wait for it.
            if (this.InvokeRequired)
            {
                this.Invoke((Action)(() => ShowProcessFormModeless(msg, shownSignal)));
                return;
            }

            // Any previous wait window is disposed before a new one is created.
            if (_processForm != null && !_processForm.IsDisposed)
            {
                _processForm.Dispose();
            }

            _processForm = new Form_ProcessingEx();
            _processForm.ShowInTaskbar = false;
            _processForm.StartPosition = FormStartPosition.Manual;
            _processForm.IsShowCancelButton = false;
            _processForm.ProcessText = msg;
            if (shownSignal != null)
            {
                // The Shown event releases the worker that is waiting on shownSignal.
                _processForm.Shown += (s, e) =>
                {
                    try
                    {
                        shownSignal.Set();
                    }
                    catch (Exception ex)
                    {
                        SystemLogCtrl.Debug("Frm_FourColorMultiBatch shownSignal.Set: " + ex);
                    }
                };
            }
            _processForm.TopMost = true;
            _processForm.Show();
            try
            {
                // Centers the window over this form after Show: a 1100-wide form and a 400-wide
                // window give Left + 350; a window larger than the form is placed at the form's
                // edge.
                int left = this.Left + Math.Max(0, (this.Width - _processForm.Width) / 2);
                int top = this.Top + Math.Max(0, (this.Height - _processForm.Height) / 2);
                _processForm.Location = new Point(left, top);
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("Frm_FourColorMultiBatch ShowProcessFormModeless center: " + ex);
            }
            _processForm.BringToFront();
        }

        private void CloseProcessForm()
        {
            // Called from the worker thread. Invoke runs the close synchronously on the UI thread;
            // if the form is already disposed, the exception is logged and the call returns.
            if (this.InvokeRequired)
            {
                try
                {
                    this.Invoke((Action)(CloseProcessForm));
                }
                catch (ObjectDisposedException ex)
                {
                    SystemLogCtrl.Debug("Frm_FourColorMultiBatch CloseProcessForm disposed: " + ex);
                }
                return;
            }

            if (_processForm != null && !_processForm.IsDisposed)
            {
                _processForm.Close();
                _processForm.Dispose();
                _processForm = null;
            }
        }

        private void SuspendFormRedraw()
        {
            // Needs a window handle; without one, nothing is counted, so a later resume has
            // nothing to undo.
            if (!this.IsHandleCreated)
            {
                return;
            }
            if (_redrawSuspendCount == 0)
            {
                SendMessage(this.Handle, WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
            }
            _redrawSuspendCount++;
        }

        private void ResumeFormRedraw()
        {
            if (_redrawSuspendCount <= 0)
            {
                return;
            }
            _redrawSuspendCount--;
            if (_redrawSuspendCount != 0 || !this.IsHandleCreated)
            {
                return;
            }
            // Redraw is switched back on, then children are invalidated and painted at once, so
            // the form does not stay blank.
            SendMessage(this.Handle, WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);
            this.Invalidate(true);
            this.Update();
        }

        /// <summary>
        /// 对话框关闭后将本窗体置于最上层。
        /// </summary>
        private void RestoreFormZOrder()
        {
            // Does nothing for a disposed, handleless or hidden form; a minimized form is restored
            // before it is activated.
            if (this.IsDisposed || !this.IsHandleCreated || !this.Visible)
            {
                return;
            }

            try
            {
                if (WindowState == FormWindowState.Minimized)
                {
                    WindowState = FormWindowState.Normal;
                }
                this.BringToFront();
                this.Activate();
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("Frm_FourColorMultiBatch RestoreFormZOrder: " + ex);
            }
        }

        private DialogResult ShowCommonDialogWithoutFlicker(CommonDialog dlg)
        {
            // Redraw stays off while the file dialog is open and comes back on even if ShowDialog
            // throws.
            SuspendFormRedraw();
            try
            {
                return dlg.ShowDialog(this);
            }
            finally
            {
                ResumeFormRedraw();
                RestoreFormZOrder();
            }
        }

        private void ShowMessageWithoutFlicker(string message, MessageBoxIconType icon)
        {
            // The form is brought back to the front even if the message box throws.
            try
            {
                CustomMessageBox.ShowCustomMessageBox(this, message, "", MessageBoxButtons.OK, icon);
            }
            finally
            {
                RestoreFormZOrder();
            }
        }

        private void button_Import_Click(object sender, EventArgs e)
        {
            // Import needs a selection; the file is parsed before any hardware is touched.
            if (_adjustService == null || _selectedTargets.Count == 0)
            {
                return;
            }

            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = Lang("str_ImportFilter", "四色系数(*.mbc)|*.mbc|所有文件(*.*)|*.*");
                if (ShowCommonDialogWithoutFlicker(dlg) != DialogResult.OK)
                {
                    return;
                }

                byte[] coef;
                string error;
                if (!_importExportService.TryImportMbc(dlg.FileName, out coef, out error))
                {
                    string msg;
                    // Known error codes map to translated messages; an unknown non-empty error
                    // text is shown unchanged.
                    if (error == "VersionMismatch")
                    {
                        msg = Lang("str_ImportVersionMismatch", "仅支持四色 4.0 系数文件（Version=4）。");
                    }
                    else if (error == "CoefLengthInvalid")
                    {
                        msg = Lang("str_ImportCoefInvalid", "导入文件系数长度非法（需为 42 字节）。");
                    }
                    else if (error == "FileMissing")
                    {
                        msg = Lang("str_ImportFileNotFound", "导入文件不存在。");
                    }
                    else
                    {
                        msg = string.IsNullOrEmpty(error) || error == "FormatInvalid"
                            ? Lang("str_ImportFailed", "导入失败。") : error;
                    }
                    ShowMessageWithoutFlicker(msg, MessageBoxIconType.Error);
                    return;
                }

                List<int> indexes = BuildModuleIndexes();
                int moduleCount = GetOverwriteModuleCount();
                // The parsed bytes are written to every selected target through the same path as
                // paste.
                List<ScanBoardPositionNew> targets = new List<ScanBoardPositionNew>(_selectedTargets);
                bool ok = RunHwWithLoading(Lang("str_Importing", "正在导入，请稍候..."), () =>
                    _adjustService.TryPasteCoef(targets, indexes, coef, moduleCount));
                ShowMessageWithoutFlicker(
                    ok
                        ? Lang("str_ImportOk", "导入成功")
                        : Lang("str_ImportWriteFailed", "导入文件已解析，但写入接收卡失败，请检查通讯。"),
                    ok ? MessageBoxIconType.Warning : MessageBoxIconType.Error);
            }
        }

        private void button_Export_Click(object sender, EventArgs e)
        {
            // Export needs exactly one selected target.
            if (_adjustService == null || _selectedTargets.Count != 1)
            {
                ShowMessageWithoutFlicker(
                    Lang("str_ExportNeedSingle", "请先选中单个箱体或模组再导出。"),
                    MessageBoxIconType.Warning);
                return;
            }

            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = Lang("str_ExportFilter", "四色系数(*.mbc)|*.mbc");
                // Sender 0, port 1 and board 2 give a name containing _1_P2_3_ followed by the
                // current time as yyyyMMddHHmmss.
                dlg.FileName = BuildDefaultExportFileName(_selectedTargets[0]);
                dlg.DefaultExt = "mbc";
                dlg.AddExtension = true;
                if (ShowCommonDialogWithoutFlicker(dlg) != DialogResult.OK)
                {
                    return;
                }

                List<int> indexes = BuildModuleIndexes();
                int moduleIndex = indexes.Count > 0 ? indexes[0] : 255;
                int moduleCount = GetOverwriteModuleCount();

                Cursor oldCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                bool ok;
                byte[] coef;
                try
                {
                    // The coefficients are read synchronously under a wait cursor, as in copy.
                    ok = _adjustService.TryCopyCoef(_selectedTargets[0], moduleIndex, moduleCount, out coef);
                }
                finally
                {
                    Cursor.Current = oldCursor;
                }

                if (!ok || coef == null)
                {
                    ShowMessageWithoutFlicker(
                        Lang("str_ExportFailedComm", "导出失败，请检查通讯。"),
                        MessageBoxIconType.Error);
                    return;
                }

                string error;
                // Export errors are logged and also shown, with a specific message for a wrong
                // coefficient length.
                if (!_importExportService.TryExportMbc(dlg.FileName, coef, out error))
                {
                    SystemLogCtrl.Error("TryExportMbc:" + error);
                    string msg = error == "CoefLengthInvalid"
                        ? Lang("str_ExportCoefInvalid", "系数长度非法（需为 42 字节），无法导出。")
                        : Lang("str_ExportFailed", "导出失败。");
                    ShowMessageWithoutFlicker(msg, MessageBoxIconType.Error);
                }
            }
        }

        private static string BuildDefaultExportFileName(ScanBoardPositionNew pos)
        {
            // The indexes are written 1-based.
            return string.Format("LCT_{0}_P{1}_{2}_{3}.mbc",
                pos.SenderIndex + 1, pos.PortIndex + 1, pos.ScanBdIndex + 1, DateTime.Now.ToString("yyyyMMddHHmmss"));
        }

        private void button_OverwriteApply_Click(object sender, EventArgs e)
        {
            // Applying needs the overwrite checkbox, the overwrite service and a current screen.
            if (!checkBox_OverwriteEnable.Checked || _overwriteService == null || _currentScreen == null)
            {
                return;
            }

            ILEDDisplayInfo led = ResolveDisplay(_currentScreen);
            if (!HasWritableCabinets(_currentScreen, led))
            {
                CustomMessageBox.ShowCustomMessageBox(this,
                        Lang("str_NoCabinetOverwrite", "当前屏无可用箱体，无法覆写。"),
                        "",
                        MessageBoxButtons.OK,
                        MessageBoxIconType.Warning);
                return;
            }

            // The last applied values, clamped, are used to roll the numeric boxes back after any
            // failure below.
            int fallbackCols = _owModuleCols < 1 ? 1 : _owModuleCols;
            int fallbackRows = _owModuleRows < 1 ? 1 : _owModuleRows;
            if (fallbackCols > numeric_OwCols.Maximum)
            {
                fallbackCols = (int)numeric_OwCols.Maximum;
            }
            if (fallbackRows > numeric_OwRows.Maximum)
            {
                fallbackRows = (int)numeric_OwRows.Maximum;
            }

            var info = new CabinetOverwriteInfo
            {
                IsValid = true,
                ModuleRowCount = (byte)numeric_OwRows.Value,
                ModuleColumnCount = (byte)numeric_OwCols.Value
            };

            // At most 64 modules per cabinet: 8×8 = 64 is accepted and 9×8 = 72 is refused; the
            // byte casts above cannot overflow because each box stops at 64.
            if (info.ModuleRowCount * info.ModuleColumnCount > 64)
            {
                RollbackOverwriteRowColUi(fallbackCols, fallbackRows);

                CustomMessageBox.ShowCustomMessageBox(this,
                    Lang("str_OverwriteModuleCountLimit", "模组行数×列数不能超过 64，请重新设置。"),
                    "",
                    MessageBoxButtons.OK,
                    MessageBoxIconType.Error);
                return;
            }

            bool isComplex = _currentScreen != null && _currentScreen.IsComplex;
            // Divisibility is checked against one sample cabinet, taken from the combined screen's
            // parts or from the single display.
            ScanBoardRegionInfo sample = GetSampleCabinet(_currentScreen, led);
            bool overwriteDivisible = sample != null
                && info.ModuleColumnCount > 0
                && info.ModuleRowCount > 0
                && (sample.Width % info.ModuleColumnCount) == 0
                && (sample.Height % info.ModuleRowCount) == 0;

            if (!overwriteDivisible)
            {
                RollbackOverwriteRowColUi(fallbackCols, fallbackRows);

                CustomMessageBox.ShowCustomMessageBox(this,
                    Lang("str_OverwriteNotDivisible", "箱体宽高无法被模组列/行整除，请检查覆写规格。"),
                    "",
                    MessageBoxButtons.OK,
                    MessageBoxIconType.Error);
                return;
            }

            // The spec is written to the whole screen; on failure the boxes roll back and the
            // applied state is left unchanged.
            if (!_overwriteService.TryWriteToScreen(_currentScreen, led, info))
            {
                RollbackOverwriteRowColUi(fallbackCols, fallbackRows);

                CustomMessageBox.ShowCustomMessageBox(this,
                    Lang("str_OverwriteFailed", "覆写写入失败。"),
                    "",
                    MessageBoxButtons.OK,
                    MessageBoxIconType.Error);
                return;
            }

            _owModuleCols = info.ModuleColumnCount;
            _owModuleRows = info.ModuleRowCount;
            _overwriteApplied = true;
            // The topology control gets the new module size and the old selection is cleared.
            if (sample != null && (sample.Width % _owModuleCols) == 0 && (sample.Height % _owModuleRows) == 0)
            {
                _topologySelect.SetModuleValue(sample.Width / _owModuleCols, sample.Height / _owModuleRows);
            }
            ClearSelection();

            // On a non-complex screen the current mode is applied again: module mode is rebuilt
            // with the new size, and cabinet mode clears the selection and exits.
            if (!isComplex)
            {
                ApplyTopologyDisplayMode();
            }
            // The confirmation is shown only when the form ends up in cabinet mode.
            if (radio_ModeCabinet.Checked)
            {
                string msg = isComplex
                    ? Lang("str_OverwriteAppliedComplex", "全屏覆写已应用。")
                    : Lang("str_OverwriteApplied", "全屏覆写已应用。切换到「模组」模式可按模组划分拓扑并单选/多选。");
                CustomMessageBox.ShowCustomMessageBox(this,
                    msg,
                    "",
                    MessageBoxButtons.OK,
                    MessageBoxIconType.Warning);
            }
        }

        private static bool HasWritableCabinets(ScreenCapabilityInfo screen, ILEDDisplayInfo singleDisplay)
        {
            // Combined screens need at least one part whose display has a cabinet; other screens
            // need the single display to have one.
            if (screen != null && screen.IsCombined && screen.PhysicalDisplay != null)
            {
                List<HardwareScreenDisplayService.ScreenPart> parts =
                    HardwareScreenDisplayService.EnumerateScreenParts(screen.PhysicalDisplay);
                if (parts == null || parts.Count == 0)
                {
                    return false;
                }
                for (int i = 0; i < parts.Count; i++)
                {
                    HardwareScreenDisplayService.ScreenPart part = parts[i];
                    if (part != null && part.Display != null && part.Display.ScannerCount > 0)
                    {
                        return true;
                    }
                }
                return false;
            }
            return singleDisplay != null && singleDisplay.ScannerCount > 0;
        }

        private static ScanBoardRegionInfo GetSampleCabinet(ScreenCapabilityInfo screen, ILEDDisplayInfo singleDisplay)
        {
            // Combined screens prefer a sample from their parts and fall back to the single
            // display when no part yields one.
            if (screen != null && screen.IsCombined && screen.PhysicalDisplay != null)
            {
                List<HardwareScreenDisplayService.ScreenPart> parts =
                    HardwareScreenDisplayService.EnumerateScreenParts(screen.PhysicalDisplay);
                ScanBoardRegionInfo preferred = GetSampleCabinetFromParts(parts);
                if (preferred != null)
                {
                    return preferred;
                }
            }

            if (singleDisplay == null || singleDisplay.ScannerCount <= 0)
            {
                return null;
            }
            return singleDisplay[0];
        }

        private static ScanBoardRegionInfo GetSampleCabinetFromParts(List<HardwareScreenDisplayService.ScreenPart> parts)
        {
            if (parts == null)
            {
                return null;
            }

            // Only the first cabinet of each part is examined, and one with SenderIndex
            // byte.MaxValue is skipped.
            for (int i = 0; i < parts.Count; i++)
            {
                HardwareScreenDisplayService.ScreenPart part = parts[i];
                if (part == null || part.Display == null || part.Display.ScannerCount <= 0)
                {
                    continue;
                }

                ScanBoardRegionInfo sample = part.Display[0];
                if (sample != null && sample.SenderIndex != byte.MaxValue)
                {
                    return sample;
                }
            }

            return null;
        }

        private void RollbackOverwriteRowColUi(int cols, int rows)
        {
            // Clamps to 1..64 and sets the boxes without raising handlers; the applied values in
            // _owModuleCols and _owModuleRows are not changed.
            if (cols < 1)
            {
                cols = 1;
            }
            if (rows < 1)
            {
                rows = 1;
            }
            if (cols > numeric_OwCols.Maximum)
            {
                cols = (int)numeric_OwCols.Maximum;
            }
            if (rows > numeric_OwRows.Maximum)
            {
                rows = (int)numeric_OwRows.Maximum;
            }

            _suppressEvents = true;
            try
            {
                numeric_OwCols.Value = cols;
                numeric_OwRows.Value = rows;
            }
            finally
            {
                _suppressEvents = false;
            }
        }
        #endregion

        private void button_Close_Click(object sender, EventArgs e)
        {
            // Closing runs OnFormClosed, which stops the hardware display and waits for both
            // workers.
            Close();
        }
    }
}
