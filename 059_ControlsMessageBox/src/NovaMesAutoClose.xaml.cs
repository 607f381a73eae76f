/*
 * Shows a modal message with a success or failure icon that closes itself after a set time. Show
 * configures a new window, records the start time and duration, starts a 50 ms timer, then blocks
 * in ShowDialog. Each tick compares elapsed wall-clock time with the duration and closes the
 * window with DialogResult true once it is reached.
 */
using LangStrResource;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Threading;
using System.Windows.Interop;

namespace Controls.MessageBox
{
    public partial class NovaMesAutoClose : Window
    {
        private DispatcherTimer _closeTimer;
        private DateTime _startTime;
        /// <summary>
        /// Default of 3000 ms; Show always overwrites it with its millisecond argument.
        /// </summary>
        private double _totalDuration = 3000;

        public NovaMesAutoClose()
        {
            InitializeComponent();
            InitializeTimer(); 
        }

        private void InitializeTimer()
        {
            _closeTimer = new DispatcherTimer();
            _closeTimer.Interval = TimeSpan.FromMilliseconds(50); // 50ms更新一次，流畅且不占资源
            _closeTimer.Tick += Time_Tick;
        }

        private void Time_Tick(object sender, EventArgs e)
        {
            // Elapsed time comes from the clock, not from counting ticks, so delayed ticks do not
            // stretch the total time.
            TimeSpan span = DateTime.Now - _startTime;
            double elapsedMs = span.TotalMilliseconds;

            // 计算进度百分比 (0 ~ 100)
            double percent = (elapsedMs / _totalDuration) * 100;

            // With 3000 ms, a tick at 3010 ms gives about 100.3 and closes; a duration of 0 or
            // less closes on the first tick.
            if (percent >= 100)
            {
                _closeTimer?.Stop();
                DialogResult = true;
                this.Close();
            }
        }

        /// <summary>
        /// Stops the timer on every close, including a close by the user, so no tick runs after the
        /// window is gone.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            _closeTimer?.Stop();
            base.OnClosing(e);
        }
        public static bool Show(int millisecond = 3000)
        {
            return Show(ModeBase.GetLangStrEx("导入成功", "Folder_ImportSuccess"), true, millisecond);
        }

        public static bool Show(string message, bool succeeded, int millisecond = 3000)
        {
            var dialog = new NovaMesAutoClose();
            dialog.Configure(message, succeeded);
            
            dialog._startTime = DateTime.Now;
            dialog._totalDuration = millisecond; // 记录总时长
            dialog._closeTimer.Start(); // 开始计时

            // True only when the timer closed the window; any other close leaves DialogResult
            // unset, so this returns false.
            return dialog.ShowDialog() == true;
        }

        private void Configure(string message, bool succeeded)
        {
            messageText.Text = message ?? string.Empty;

            string iconResourceKey = succeeded
                ? "importSuccDrawingImage"
                : "importFailDrawingImage";

            // If the resource is not found, the icon set in markup stays.
            if (Application.Current?.TryFindResource(iconResourceKey) is ImageSource icon)
            {
                iconImage.Source = icon;
            }
        }
    }
}
