/*
 * Drives the main window's login and settings paths through reflection. Field reads its private
 * fields, Call invokes its private handlers, and Pump runs its message loop until a condition
 * holds or time runs out. Each test runs inside MainWindowDeviceTests.WithMainWindow, which places
 * and starts the device service with optional equipment lines, opens the window and answers its
 * dialogs. The tests can then act as the menus do and check the window's state, its proxy and the
 * files it writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Nova.GigabitController;
using Nova.Lct.Framework.Common;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.Common.HardwareInfo;
using SyveTra.GigabitSystem.UI;
using SyveTra.Message.Client;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Logins and settings the main window runs against the device-service stand-in: the
    /// asynchronous-device login, demo mode and the point-detection settings.
    /// </summary>
    [Collection("Device service")]
    public class LoginsTests
    {
        /// <summary>
        /// Private instance members only: a public or static member is not found, GetField or
        /// GetMethod returns null, and the next GetValue or Invoke throws.
        /// </summary>
        private const BindingFlags Own = BindingFlags.NonPublic | BindingFlags.Instance;

        private static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, Own).GetValue(owner);
        }

        private static void Call(FormMain form, string method)
        {
            // Handlers ending in _Click get (null, EventArgs.Empty). Any other name, such as
            // LoadPointDetectConfig, is invoked with no arguments, so it must take none.
            typeof(FormMain).GetMethod(method, Own).Invoke(form, method.EndsWith("_Click") ? new object[] { null, EventArgs.Empty } : null);
        }

        private static void Pump(Func<bool> until, int seconds)
        {
            // The condition is checked before each pass, so one that is already true returns at
            // once. Each pass handles pending messages and then sleeps 50 ms, so 10 seconds allow
            // about 200 passes. A timeout returns quietly and leaves the failure to the caller's
            // assert.
            for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end && !until(); Thread.Sleep(50))
            {
                Application.DoEvents();
            }
        }

        private static T Find<T>(Form form, string name) where T : System.Windows.Forms.Control
        {
            // Searches all descendants; Single throws if the name is missing or appears twice.
            return (T)form.Controls.Find(name, true).Single();
        }

        [Fact]
        public void AsyncDeviceList_ListsTheAsynchronousCardOnlyAndLogsInToIt()
        {
            // The hardware list sits two directory levels above the service executable, under
            // config/HardwareInfo.xml, and must load before the window opens.
            string hardwareFile = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(DeviceTests.ServicePath())), "config", "HardwareInfo.xml");
            Assert.True(HardwareInfoList.ReadFromFile(hardwareFile));
            MainWindowDeviceTests.WithMainWindow(form =>
            {
                ILCTServerMessageProxyAsyncDevice proxy = (ILCTServerMessageProxyAsyncDevice)Field(form, "_proxy");
                // As ToolStripMenuItem_LoginAsynDevice_Click builds it, shown without the modal loop.
                using (Frm_AsyncDeviceList list = new Frm_AsyncDeviceList { DeviceProxy = proxy, Proxy = proxy })
                {
                    // Show instead of ShowDialog keeps the test on this thread. The data below
                    // lists two senders, yet the grid holds one row, the second sender's.
                    list.Show();
                    DataGridView grid = list.Controls.OfType<DataGridView>().Single();
                    DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single();
                    Assert.Equal("SNASYNC00001", row.Cells[3].Value);
                    // Making the row current is what button_ok reads to fill SelectDeviceInfo and
                    // return OK.
                    grid.CurrentCell = row.Cells[0];
                    Find<Button>(list, "button_ok").PerformClick();
                    Assert.Equal(DialogResult.OK, list.DialogResult);
                    Assert.Equal("SNASYNC00001", list.SelectDeviceInfo.Sn);
                }
                // The choice has reached the shared proxy: its LoginDevice now carries the chosen
                // card's model ID.
                Assert.Equal(14, proxy.LoginDevice.ModelID);
                // FormMain_OnAsyncDeviceLoginStateChange, posted to the window's thread, takes the login.
                UserLoginInfo login = (UserLoginInfo)Field(form, "_userLoginInfo");
                // The state change arrives as a message posted to the window, so it appears only
                // while messages are pumped, for up to 10 seconds.
                Pump(() => login.UserLoginType == UserLoginType.AsyncDevice, 10);
                Assert.Equal(UserLoginType.AsyncDevice, login.UserLoginType);
            }, new[]
            {
                "version 1.0.0.0",
                "sender COM3 MCTRL660 0x0002 SN0000000001 65536",
                "card COM3 0 0",
                "sender COM5 TB60 0x000E SNASYNC00001 65536",
                "card COM5 0 0",
            });
        }

        [Fact]
        public void DemoLogin_RegistersTheDemoProxyAndLeavingReturnsToTheNormalOne()
        {
            MainWindowDeviceTests.WithMainWindow(form =>
            {
                // The demo login box is answered OK by the main-window helper.
                Call(form, "ToolStripMenuItem_Demo_Click");
                // The first click swaps _proxy for the test proxy type and registers it. The
                // system type becomes DEMO and the title gains "--".
                ILCTServerBaseProxy proxy = (ILCTServerBaseProxy)Field(form, "_proxy");
                Assert.IsType<SyveTra.GigabitSystem.Test.LCTServerProxyTest>(proxy);
                Assert.True(proxy.IsRegisted);
                Assert.Equal(SystemType.DEMO, (SystemType)Field(form, "_curSystemType"));
                Assert.Contains("--", form.Text);

                // A second click toggles back: a new async-device proxy is registered and the
                // marker leaves the title.
                Call(form, "ToolStripMenuItem_Demo_Click");
                proxy = (ILCTServerBaseProxy)Field(form, "_proxy");
                Assert.IsType<LCTServerMessageProxyAsyncDevice>(proxy);
                Assert.True(proxy.IsRegisted);
                Assert.DoesNotContain("--", form.Text);
                // Both logins closed the function-card window (started hidden at connection):
                // its five-second list refresh must not run on the closed window.
                Pump(() => false, 6);
            });
        }

        [Fact]
        public void AdvancedLoginThenLogout_OffersAdvancedLoginAgain()
        {
            MainWindowDeviceTests.WithMainWindow(form =>
            {
                ToolStripMenuItem login = (ToolStripMenuItem)Field(form, "ToolStripMenuItem_AdvanceLogin");
                ToolStripMenuItem logout = (ToolStripMenuItem)Field(form, "ToolStripMenuItem_AdvanceLogout");
                // The login box is answered OK by the main-window helper.
                Call(form, "ToolStripMenuItem_AdvanceLogin_Click");
                // Available shows or hides each item outright. Login and logout swap places, and
                // logging out also hides the LED toolbar button.
                Assert.False(login.Available);
                Assert.True(logout.Available);
                Call(form, "ToolStripMenuItem_AdvanceLogout_Click");
                Assert.True(login.Available);
                Assert.False(logout.Available);
                Assert.False(((ToolStripItem)Field(form, "toolStripButton_LED")).Available);
            });
        }

        [Fact]
        public void PointDetect_SettingsAreKeptAndTheScheduleIsReadByTheTimer()
        {
            // CONFIG_FOLDER is joined by plain concatenation, so it has to end with a path
            // separator.
            string schedule = ConstValue.CONFIG_FOLDER + "TimePointDetectInfo.xml";
            try
            {
                MainWindowDeviceTests.WithMainWindow(form =>
                {
                    // Seeds one port, COM3, with a single display, so the point-detect window
                    // lists exactly one screen to select.
                    typeof(FormMain).GetField("_allCommPortLedDisplayDic", Own).SetValue(form,
                        new Dictionary<string, List<ILEDDisplayInfo>> { { "COM3", new List<ILEDDisplayInfo> { new StandardLEDDisplayInfo() } } });
                    // The function-card window's refresh runs hidden from the connection on; it must
                    // not hold the first tool opened (HideOtherModules asks it before opening one).
                    Call(form, "toolStripButton_pointDetect_Click");
                    Form window = (Form)Field(form, "_frmPointDetect");
                    // The selected screen is the one the following settings apply to; their key
                    // later combines COM3, screen index 0 and the chip.
                    Find<ListView>(window, "listView_screens").Items[0].Selected = true;
                    Find<ComboBox>(window, "comboBox_chip").SelectedItem = ChipType.Chip_ICN2065;
                    Find<ComboBox>(window, "comboBox_detectType").SelectedItem = DetectPointType.Dark;
                    Find<NumericUpDown>(window, "numericUpDown_threshold").Value = 12;
                    Find<CheckBox>(window, "checkBox_useGain").Checked = true;
                    Find<NumericUpDown>(window, "numericUpDown_green").Value = 5;
                    Find<CheckBox>(window, "checkBox_timePointDetect").Checked = true;
                    // The index is the enum's value, so the combo's items must follow
                    // TimePointDetectModel's order.
                    Find<ComboBox>(window, "comboBox_model").SelectedIndex = (int)TimePointDetectModel.Model2;
                    Find<NumericUpDown>(window, "numericUpDown_hour").Value = 8;
                    Find<NumericUpDown>(window, "numericUpDown_minute").Value = 30;
                    Find<ComboBox>(window, "comboBox_week").SelectedItem = DayOfWeek.Friday;
                    Find<ComboBox>(window, "comboBox_mailType").SelectedItem = ErrPointSendMailType.Percentage;
                    // Set as a decimal for the control and read back below as 2.5f, which a float
                    // holds exactly.
                    Find<NumericUpDown>(window, "numericUpDown_errPercent").Value = 2.5m;
                    Find<TextBox>(window, "textBox_sendSource").Text = "Site A";
                    Find<DataGridView>(window, "dataGridView_receivers").Rows.Add("Ops", "ops@example.invalid");
                    // Save writes three things at once: the schedule file, the screen's settings
                    // in the program configuration, and the e-mail settings file.
                    Find<Button>(window, "button_save").PerformClick();

                    // Reloading the schedule from disk shows it was written, not just held in
                    // memory.
                    Call(form, "LoadPointDetectConfig");
                    TimePointDetectInfo info = (TimePointDetectInfo)Field(form, "_timePointDetectInfo");
                    Assert.True(info.OpenTimePointDetect);
                    Assert.Equal(TimePointDetectModel.Model2, info.TimePointDetectModelInfo);
                    Assert.Equal(DayOfWeek.Friday, info.WeekTimeTypeInfo);
                    Assert.Equal(8, info.PointDetectTime.Hour);
                    Assert.Equal(30, info.PointDetectTime.Minute);
                    Assert.Equal(ErrPointSendMailType.Percentage, info.ErrPointPersentType);
                    Assert.Equal(2.5f, info.ErrorPointPersent);
                    // The screen's settings sit in the program configuration the window saves at close.
                    PointDetectConfig config = ((ProgramConfig)Field(form, "_programConfig")).PointDetectConfigDict[PointDetectConfig.GetKey("COM3", 0, ChipType.Chip_ICN2065)];
                    Assert.Equal(DetectPointType.Dark, config.DetectType);
                    Assert.Equal(12, config.DetectThreshold);
                    Assert.True(config.IsUseGain);
                    Assert.Equal(5, config.DetectGreenGainStep);
                    // Read straight from its file, apart from the window.
                    EMailNotifyConfig mail = EmailNotifyConfigFile.LoadEMailSettingConfigFile(ConstValue.EMAIL_NOTIFY_CONFIG_FILE);
                    Assert.Equal("Site A", mail.EmailSendSource);
                    Assert.Equal("ops@example.invalid", mail.ReceiveInfoList.Single().EmailAddr);
                    window.Close();
                });
            }
            finally
            {
                // Runs even when an assert fails, so later runs start without a schedule or mail
                // settings; deleting a missing file is not an error.
                File.Delete(schedule);
                File.Delete(ConstValue.EMAIL_NOTIFY_CONFIG_FILE);
            }
        }
    }
}
