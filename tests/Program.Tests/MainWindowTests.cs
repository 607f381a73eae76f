using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Nova.GigabitController;
using SyveTra.GigabitSystem.Common;
using Xunit;

namespace Program.Tests
{
    /// <summary>The start of the program (Program.Main): its config reading, single instance and main window.</summary>
    [Collection("Device service")]
    public class MainWindowTests
    {
        private static readonly Type ProgramType = typeof(FormMain).Assembly.GetType("Nova.GigabitController.Program");

        private static object CallProgram(string name, params object[] args)
        {
            return ProgramType.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
        }

        private static ProgramConfig ReadConfig()
        {
            CallProgram("ReadConfigFile");
            return (ProgramConfig)ProgramType.GetField("_programConfig", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        [Fact]
        public void ReadConfigFile_NoOrBadConfigGivesTheDefaults()
        {
            string file = ConstValue.APPLICATION_CONFIG_FILE;
            string saved = file + ".test-saved";
            bool had = File.Exists(file);
            if (had)
            {
                File.Copy(file, saved, true);
            }
            try
            {
                foreach (string content in new[] { null, "<ProgramConfig><not closed" })
                {
                    if (content == null)
                    {
                        File.Delete(file);
                    }
                    else
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(file.Replace('\\', Path.DirectorySeparatorChar)));
                        File.WriteAllText(file, content);
                    }
                    ProgramConfig config = ReadConfig();
                    Assert.Equal(string.Empty, config.LastLangExtern);
                    Assert.Equal(10, config.DviResolutionInfoList.Count);
                    Assert.EndsWith("FormMain.zh-CN.resources", Nova.Windows.Forms.CustomMessageBox.LangFileName);
                }
            }
            finally
            {
                File.Delete(file);
                if (had)
                {
                    File.Move(saved, file);
                }
            }
        }

        [Fact]
        public void LogExport_CopiesTheSystemLogLines()
        {
            string marker = "log export " + Guid.NewGuid().ToString("N");
            SyveTra.GigabitSystem.Log.SystemLogCtrl.Info(marker);
            string target = Path.Combine(Path.GetTempPath(), "logexport" + Guid.NewGuid().ToString("N"));
            // The folder toolStripMenuItem_logExport_Click copies, and its copy step.
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SyveTra 2012\\Config\\LogInfo");
            object form = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(FormMain));
            typeof(FormMain).GetMethod("CopyDirectoryIfExists", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { folder, target });
            Assert.Contains(Directory.GetFiles(target), f => File.ReadAllText(f).Contains(marker));
            Directory.Delete(target, true);
        }

        [Fact]
        public void SingleInstance_TheFirstCopyTakesTheMutexAndHoldsIt()
        {
            Assert.True((bool)CallProgram("EnsureSingleInstanceForAdmin", System.Diagnostics.Process.GetCurrentProcess()));
            string name = (string)ProgramType.GetField("SingleInstanceMutexName", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            bool takenElsewhere = true;
            Thread other = new Thread(() =>
            {
                using (Mutex mutex = Mutex.OpenExisting(name))
                {
                    takenElsewhere = mutex.WaitOne(0);
                }
            });
            other.Start();
            other.Join();
            Assert.False(takenElsewhere);
        }

        [Fact]
        public void LanguageMenu_HasOneItemPerLangSubFolder()
        {
            using (FormMain form = new FormMain())
            {
                typeof(FormMain).GetMethod("AddLaguaageItem", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
                ToolStripMenuItem language = (ToolStripMenuItem)typeof(FormMain).GetField("ToolStripMenuItem_language", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                string[] tags = language.DropDownItems.Cast<ToolStripItem>().Select(i => (string)i.Tag).OrderBy(t => t).ToArray();
                Assert.Equal(new[] { "en-US", "zh-CN" }, tags);
            }
        }

        [Fact]
        public void MainWindow_OpensAndLoadsAsProgramMainStartsIt()
        {
            // As Program.Main: config, firewall (no COM objects here: it fails into its catch), the window.
            CallProgram("ReadConfigFile");
            CallProgram("NetFwAddApps", "SyveTra", typeof(FormMain).Assembly.Location);
            FormMain form = new FormMain();
            // The test host is not the program's folder (Application.StartupPath): the start reads no
            // config\HardwareInfo.xml there and says so in a message box, which is answered OK.
            // The message box comes from a start task on another thread, while this thread waits in Load.
            System.Threading.Timer answer = AnswerBoxes(form, DialogResult.OK, null);
            try
            {
                form.Show();
                DateTime end = DateTime.Now.AddSeconds(3);
                while (DateTime.Now < end)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
                Assert.True(form.Visible);
                MenuStrip menu = form.MainMenuStrip ?? form.Controls.OfType<MenuStrip>().First();
                Assert.True(menu.Items.Count >= 7);
                foreach (string item in new[] { "ToolStripMenuItem_language", "ToolStripMenuItem_screenConfig", "ToolStripMenuItem_userDocument" })
                {
                    Assert.NotNull(typeof(FormMain).GetField(item, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                }
            }
            finally
            {
                // Closing the main window ends the process (Environment.Exit): the test host must live on.
                FormClosingEventHandler closing = (FormClosingEventHandler)Delegate.CreateDelegate(typeof(FormClosingEventHandler), form, "FormMain_FormClosing");
                form.FormClosing -= closing;
                form.Hide();
                form.Dispose();
                StopAnswering(answer);
            }
        }

        /// <summary>
        /// Answers every modal box open beside the main window (the start's error box from a start task,
        /// a dialog) with the result, each half second, telling its type to <paramref name="seen"/>.
        /// </summary>
        internal static System.Threading.Timer AnswerBoxes(Form form, DialogResult result, Action<string> seen)
        {
            return new System.Threading.Timer(_ =>
            {
                try
                {
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().ToList().Where(f => f != form && f.Modal))
                    {
                        seen?.Invoke(dialog.GetType().Name);
                        dialog.BeginInvoke(new Action(() => dialog.DialogResult = result));
                    }
                }
                catch (InvalidOperationException)
                {
                    // The list of open forms changed meanwhile, or a box closed: the next tick looks again.
                }
            }, null, 500, 500);
        }

        /// <summary>
        /// Stops answering once the window is gone, after a second of pumping: a box a start task asks
        /// the window to show while it closes still gets its answer.
        /// </summary>
        internal static void StopAnswering(System.Threading.Timer answer)
        {
            for (DateTime end = DateTime.Now.AddSeconds(1); DateTime.Now < end; Thread.Sleep(50))
            {
                Application.DoEvents();
            }
            answer.Dispose();
        }
    }
}
