using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Nova.GigabitController;
using SyveTra.Message.Client;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The main window's connection jobs against the device-service stand-in, which FormMain_Load
    /// starts: the connection panel's counts and the pop-ups fed by the main window's proxy.
    /// </summary>
    [Collection("Device service")]
    public class MainWindowDeviceTests
    {
        internal static T Field<T>(FormMain form, string name)
        {
            return (T)typeof(FormMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        internal static void Pump(Func<bool> until, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end && !until())
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        private static DataGridView Grid(Form form)
        {
            return form.Controls.OfType<DataGridView>().Single();
        }

        /// <summary>
        /// The stand-in where FormMain_Load looks for the service (Application.StartupPath\MarsServerProvider):
        /// the test host's folder is not out/, so the built stand-in is copied there for the test.
        /// </summary>
        private static string PlaceService(string[] data)
        {
            string source = Path.GetDirectoryName(DeviceTests.ServicePath());
            string target = Path.Combine(Application.StartupPath, "MarsServerProvider");
            Directory.CreateDirectory(target);
            foreach (string file in Directory.GetFiles(source))
            {
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
            }
            if (data != null)
            {
                File.WriteAllLines(Path.Combine(target, "MarsServerProvider.data"), data);
            }
            File.Delete(Path.Combine(target, "MarsServerProvider.flash"));
            return Path.Combine(target, "MarsServerProvider.exe");
        }

        /// <summary>Stops the service the window started (its close path, which would, ends the process and is skipped).</summary>
        private static void StopService(string path)
        {
            foreach (string dir in Directory.GetDirectories("/proc"))
            {
                int pid;
                if (!int.TryParse(Path.GetFileName(dir), out pid))
                {
                    continue;
                }
                try
                {
                    // FormMain starts it by a backslash path (MONO_IOMAP), so both separators are compared as one.
                    if (File.ReadAllText(Path.Combine(dir, "cmdline")).Replace('\\', '/').Contains(path.Replace('\\', '/')))
                    {
                        // The next window's service takes the same port: this one has to be gone first, else that
                        // window joins it and then sees it end (the service-exit countdown).
                        Process process = Process.GetProcessById(pid);
                        process.Kill();
                        process.WaitForExit(5000);
                    }
                }
                catch (Exception)
                {
                    // The process ended meanwhile or is not ours.
                }
            }
        }

        /// <summary>
        /// Starts the service and waits until it answers. The window starts it itself and registers 1.5 s later; a Mono
        /// start on a busy machine can take longer, and the window then counts down to closing its windows and registers
        /// again only 7 s later. The copy the window starts then finds it answering and ends.
        /// </summary>
        internal static Process StartService(string path)
        {
            // A copy an earlier test started may still answer while it ends: the new copy would find it and end at
            // once, and the window would join one that goes. So the port is free first and the copy that answers is ours.
            Stopwatch watch = Stopwatch.StartNew();
            while (Answers() && watch.ElapsedMilliseconds < 20000)
            {
                Thread.Sleep(100);
            }
            Process service = Process.Start(path);
            while (!(Answers() && !service.HasExited) && watch.ElapsedMilliseconds < 40000)
            {
                Thread.Sleep(100);
            }
            // Listening is not yet answering: on a busy machine Mono's first reply can outlast the window's
            // 2 s hello, so one registration goes through before the window comes.
            LCTServerMessageProxy proxy = new LCTServerMessageProxy();
            proxy.Initalize();
            string version;
            while (!proxy.Register("LCT", out version) && watch.ElapsedMilliseconds < 60000)
            {
                Thread.Sleep(300);
            }
            proxy.Terminate();
            return service;
        }

        private static bool Answers()
        {
            try
            {
                new System.Net.Sockets.TcpClient("127.0.0.1", 9966).Close();
                return true;
            }
            catch (System.Net.Sockets.SocketException)
            {
                return false;
            }
        }

        /// <summary>
        /// Opens and loads the main window as MainWindowTests does (the service holding what data
        /// gives, else its own data file), runs the check, then closes it without Environment.Exit.
        /// </summary>
        internal static void WithMainWindow(Action<FormMain> check, string[] data = null)
        {
            string service = PlaceService(data);
            StartService(service).Dispose();
            FormMain form = new FormMain();
            System.Threading.Timer answer = MainWindowTests.AnswerBoxes(form, DialogResult.OK, null);
            try
            {
                form.Show();
                Label count = Field<Label>(form, "label_ControlSystemCount");
                // Under Mono a registration that ends during Load runs on the start task's thread: the count shows
                // before the window hands its proxy on to the receiving-card route, which is waited for too.
                Pump(() => count.Text == "1" && (object)SI.MarsProxy.Mars.LCTMarsServerProxy.Instance.Proxy == Field<object>(form, "_proxy"), 60);
                check(form);
            }
            finally
            {
                FormClosingEventHandler closing = (FormClosingEventHandler)Delegate.CreateDelegate(typeof(FormClosingEventHandler), form, "FormMain_FormClosing");
                form.FormClosing -= closing;
                // The close path would also stop the window's re-registering and its proxy: both stop
                // here, so that this window does not re-join a later window's route to its service.
                Field<System.Threading.Timer>(form, "_reRegisterTimer")?.Change(-1, -1);
                typeof(FormMain).GetMethod("TerminateServerProxy", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
                form.Hide();
                form.Dispose();
                StopService(service);
                // The copy sits in the test host's (shared) folder: it goes again.
                Thread.Sleep(500);
                try
                {
                    Directory.Delete(Path.GetDirectoryName(service), true);
                }
                catch (IOException)
                {
                }
                MainWindowTests.StopAnswering(answer);
            }
        }

        [Fact]
        public void ModuleClick_SwallowedByTheDisplayAdjustmentFlag_FreesTheLockForTheNextClick()
        {
            WithMainWindow(form =>
            {
                typeof(FormMain).GetField("_isColseDisplayAdjustment", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, false);
                typeof(FormMain).GetMethod("ToolStripMenuItem_screenEffectAdjust_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { null, EventArgs.Empty });
                Assert.True(Field<bool>(form, "_isColseDisplayAdjustment"));
                Assert.Equal(0, Field<int>(form, "_stripBtLockState"));
            });
        }

        private static void ClickDetails(FormMain form, MouseButtons button)
        {
            typeof(FormMain).GetMethod("linkLabel_DetailInfo_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { null, new LinkLabelLinkClickedEventArgs(null, button) });
        }

        [Fact]
        public void Panel_CountsTheSendingCardAsAControlSystemAndDetailsShowIt()
        {
            WithMainWindow(form =>
            {
                Assert.Equal("1", Field<Label>(form, "label_ControlSystemCount").Text);
                Assert.NotEqual("1", Field<Label>(form, "label_OtherDeviceCount").Text);

                ClickDetails(form, MouseButtons.Left);
                DataGridView grid = Grid(Field<Form>(form, "_frmConnectInfo"));
                DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single();
                Assert.Equal("COM3", row.Cells[0].Value);
                Assert.Equal("MCTRL660", row.Cells[1].Value);
                Assert.Equal("0x0002", row.Cells[2].Value);
                Assert.Equal("SN0000000001", row.Cells[3].Value);
            });
        }

        [Fact]
        public void DetailsRightClick_ListsTheReceivingCardsCountedPerPort()
        {
            WithMainWindow(form =>
            {
                ClickDetails(form, MouseButtons.Right);
                Form list = Field<Form>(form, "_frm_ComplexScanBoardList");
                DataGridView grid = Grid(list);
                Pump(() => grid.Rows.Count > 0, 60);
                Field<System.Windows.Forms.Timer>(form, "timerRefrshScanCard").Stop();
                // Port 1 holds two receiving cards and port 2 one, as the stand-in's data seeds them.
                string[] rows = grid.Rows.Cast<DataGridViewRow>()
                    .Select(r => string.Format("{0}/{1}/{2}", r.Cells[0].Value, r.Cells[1].Value, r.Cells[2].Value)).ToArray();
                Assert.Equal(new[] { "1/1/2", "1/2/1" }, rows);
                list.Close();
            });
        }

        [Fact]
        public void Reconnect_ConnectsAgainAndThePanelCountsTheSendingCardAgain()
        {
            WithMainWindow(form =>
            {
                Label count = Field<Label>(form, "label_ControlSystemCount");
                System.Collections.Generic.List<string> shown = new System.Collections.Generic.List<string>();
                count.TextChanged += (s, e) => shown.Add(count.Text);
                typeof(FormMain).GetMethod("toolStripMenuItem_Reconnect_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { null, EventArgs.Empty });
                Pump(() => count.Text == "1", 60);
                // Reconnect first shows the count as unknown, then the service's equipment table counts the card again.
                Assert.NotEqual("1", shown.First());
                Assert.Equal("1", count.Text);
                Assert.True(Field<object>(form, "_proxy") != null);
            });
        }

        [Fact]
        public void CommunicationMessages_OpenedFromTheMenuListTheConnectionToTheSendingCard()
        {
            WithMainWindow(form =>
            {
                typeof(FormMain).GetMethod("toolStripMenuItem_CommuMessageList_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { null, EventArgs.Empty });
                Form messages = Field<Form>(form, "_commuMessageForm");
                string[] lines = messages.Controls.OfType<ListBox>().Single().Items.Cast<string>().Select(l => l.Substring(10)).ToArray();
                Assert.True(messages.Visible);
                Assert.Contains("Controller connected: COM3", lines);
                Assert.Contains("Connection finished, controllers: 1", lines);
            });
        }
    }
}
