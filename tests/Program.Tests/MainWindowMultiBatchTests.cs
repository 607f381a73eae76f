using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Nova.GigabitController;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.CommonInfoAccessor;
using SyveTra.GigabitSystem.UI.FourColorMultiBatch.Models;
using Xunit;

namespace Program.Tests
{
    /// <summary>The main window's multi-batch item (FormMain.SettingMenus.cs) against the device-service stand-in it starts.</summary>
    [Collection("Device service")]
    public class MainWindowMultiBatchTests
    {
        [Fact]
        public void MultiBatchMenu_FromTheMainWindow_RoutesAsTheScanDecides()
        {
            FormMain form = new FormMain();
            System.Diagnostics.Process service = null;
            List<string> seen = new List<string>();
            // Modal boxes (the start's error box, the mode dialog, a warning) are noted and answered Cancel/OK.
            System.Threading.Timer answer = MainWindowTests.AnswerBoxes(form, DialogResult.Cancel, name => { lock (seen) { seen.Add(name); } });
            try
            {
                form.Show();
                DateTime end = DateTime.Now.AddSeconds(8);
                while (DateTime.Now < end)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
                BindingFlags own = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
                if (typeof(FormMain).GetField("_proxy", own).GetValue(form) == null)
                {
                    // The start looks for the device service beside Application.StartupPath, which here is
                    // the test host's folder: nothing is found, so no proxy is made. The stand-in is started
                    // from out/ and the window connects as its start does (FormMain.AsyncLoad.cs).
                    service = MainWindowDeviceTests.StartService(DeviceTests.ServicePath());
                    typeof(FormMain).GetMethod("createProxy", own).Invoke(form, new object[] { Nova.Lct.Framework.Common.SystemType.GIGABIT_CTRLSEND });
                    typeof(FormMain).GetMethod("initalizeProxy", own).Invoke(form, new object[] { Nova.Lct.Framework.Common.SystemType.GIGABIT_CTRLSEND });
                    if ((bool)typeof(FormMain).GetMethod("RegisterToServer", own).Invoke(form, new object[] { Nova.Lct.Framework.Common.SystemType.GIGABIT_CTRLSEND }))
                    {
                        typeof(FormMain).GetMethod("OnEquipmentChangeEvent", own).Invoke(form, new object[] { null, null });
                    }
                    end = DateTime.Now.AddSeconds(3);
                    while (DateTime.Now < end)
                    {
                        Application.DoEvents();
                        Thread.Sleep(50);
                    }
                }
                lock (seen) { seen.Clear(); }
                // The stand-in's sending card holds no saved screen info, so the window starts with no
                // displays. Its screen-config window, after writing a configuration, raises
                // ScreenInfoChangedEvent; FormMain's handler (FormMain.Language.cs) fills AllCommPortLedDisplayDic
                // for that port. That handler is called here as the config window does, with two screens:
                // output 0 (the stand-in's four-colour card) and output 1 (a three-colour card).
                var proxy = (SyveTra.Message.Client.ILCTServerBaseProxy)typeof(FormMain)
                    .GetField("_proxy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                for (end = DateTime.Now.AddSeconds(30); DateTime.Now < end && proxy.EquipmentTable.Count == 0; Thread.Sleep(50))
                {
                    Application.DoEvents();
                }
                string port = proxy.EquipmentTable.Keys.Cast<object>().Select(k => k.ToString()).First();
                var screens = new List<ILEDDisplayInfo>();
                foreach (byte output in new byte[] { 0, 1 })
                {
                    SimpleLEDDisplayInfo display = new SimpleLEDDisplayInfo { ScanBdRows = 1, ScanBdCols = 1 };
                    display.ScanBoardRegionInfoList.Add(new ScanBoardRegionInfo { SenderIndex = 0, PortIndex = output, ConnectIndex = 0, Width = 128, Height = 128 });
                    screens.Add(display);
                }
                typeof(FormMain).GetMethod("OnScreenInfoChangedEvent", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { null, new ScreenInfoChangedEventArgs { IsSuccessful = true, CommPortName = port, LEDDisplayInfoList = screens } });
                var dic = (Dictionary<string, List<ILEDDisplayInfo>>)typeof(FormMain)
                    .GetField("_allCommPortLedDisplayDic", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Console.WriteLine("multi-batch: port " + port + ", ports " + dic.Count + ", displays " + dic.Values.Sum(l => l == null ? 0 : l.Count));
                var phy = (System.Collections.IList)typeof(FormMain).GetField("_phyDisplayInfoList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                var r = new SyveTra.GigabitSystem.UI.FourColorMultiBatch.Business.MultiBatchEntryService().ScanAllScreens(proxy, dic, (IList<PhysicalDisplayInfo>)phy);
                Console.WriteLine("multi-batch: phy " + (phy == null ? -1 : phy.Count) + " route " + (r == null ? "null" : r.RouteKind + " " + string.Join(",", r.Screens.Select(x => x.PortName + "/" + x.ScreenIndex + "/" + x.SupportsFourColor))));
                // As the menu does.
                typeof(FormMain).GetMethod("MultiBatch_ToolStripMenuItem_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { null, EventArgs.Empty });
                Application.DoEvents();
                string[] open = Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name).ToArray();
                Console.WriteLine("multi-batch: dialogs " + string.Join(",", seen) + "; open " + string.Join(",", open));
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                {
                    f.Close();
                }
                // One four-colour screen and one three-colour screen: the scan says Select, so the window
                // asks for the mode; the dialog was cancelled, so neither multi-batch window opened.
                Assert.Equal(EntryRouteKind.Select, r.RouteKind);
                Assert.Contains("Frm_MultiBatchModeSelect", seen);
                Assert.DoesNotContain("Frm_FourColorMultiBatch", open);
                Assert.DoesNotContain("Frm_MultiBatchControl", open);
            }
            finally
            {
                FormClosingEventHandler closing = (FormClosingEventHandler)Delegate.CreateDelegate(typeof(FormClosingEventHandler), form, "FormMain_FormClosing");
                form.FormClosing -= closing;
                form.Hide();
                typeof(FormMain).GetMethod("TerminateServerProxy", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
                form.Dispose();
                if (service != null)
                {
                    service.Kill();
                    service.WaitForExit(5000);
                }
                MainWindowTests.StopAnswering(answer);
            }
        }
    }
}
