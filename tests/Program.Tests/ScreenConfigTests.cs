/*
 * Exercises the screen block on the sending card end to end. The main window, opened through
 * MainWindowDeviceTests.WithMainWindow, connects to COM3 and selects it. The screen configuration
 * dialog lays out a screen and sends it, and a simulated device change then makes the main window
 * read the screen back. Other tests write hand-built headers to check how ScreenInfoAccessorNew
 * reads bad blocks, save a receiving-card file through FormMain and load it in the quick
 * configuration window, and combine two screens through the combine manager. Several private
 * members are reached by reflection, so renaming them breaks these tests only at run time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LCT.DataManager.TGDataManager;
using LCT.Utils.Models;
using Nova.GigabitController;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.CommonInfoAccessor;
using SyveTra.GigabitSystem.HWConfigAccessor.Accessors.CommonInfoAccessor;
using SyveTra.GigabitSystem.UI;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The screens: the screen block the program keeps in the sending card, read by the
    /// main window at connection and written by the screen configuration, against the device-service stand-in.
    /// </summary>
    [Collection("Device service")]
    public class ScreenConfigTests
    {
        [Fact]
        public void BlankCard_ReadsAsNoScreensAndTheMainWindowSelectsItsPortAndCardType()
        {
            MainWindowDeviceTests.WithMainWindow(form =>
            {
                // Pump is given the same condition the following assert checks, so the port
                // selection made at connection has time to happen before it is asserted.
                MainWindowDeviceTests.Pump(() => form.SelectedPortName == "COM3", 30);
                Assert.Equal("COM3", form.SelectedPortName);
                // The expected card type is whatever model id 2 maps to; StartPathTests checks
                // that this is ControlSystem.
                Assert.Equal(CustomTransform.ModelIdToNSCarType(2), form.HWCardType);
                Assert.NotEqual(NSCardType.UnInit, form.HWCardType);
                // A blank card still gets a COM3 entry, holding an empty list; if the port had no
                // entry, the indexer would throw KeyNotFoundException instead.
                Assert.Empty(form.AllCommPortLedDisplayDic["COM3"]);
            });
        }

        /// <summary>
        /// Find with searchAllChildren set to true also searches nested containers such as tab
        /// pages. Single throws if the name is missing or appears twice, and the cast throws if the
        /// control has a different type.
        /// </summary>
        private static T Control<T>(Form form, string name) where T : System.Windows.Forms.Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        [Fact]
        public void ScreenLaidOutInTheScreenConfiguration_IsSentToTheCardAndReadBackByTheMainWindow()
        {
            MainWindowDeviceTests.WithMainWindow(form =>
            {
                MainWindowDeviceTests.Pump(() => form.SelectedPortName == "COM3", 30);
                // The screen configuration as FormMain creates it after FrmSysConfigMode.
                typeof(FormMain).GetMethod("CreateScreenConfigDialog", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { new List<ILEDDisplayInfo>(), "COM3", new List<SenderRedundancyInfo>(), false });
                // CreateScreenConfigDialog was given an empty screen list, port COM3, an empty
                // redundancy list and false, and it stores the dialog in this field.
                Form_LEDScreenConfig config = form._ledScreenConfig;
                // Show is non-modal, so the test keeps running and can drive the controls;
                // ShowDialog would block here.
                config.Show();
                Control<TabControl>(config, "tabControl_config").SelectedTab = Control<TabPage>(config, "tabPage_screen");
                // Two columns of receiving cards at x = 16. The read-back below expects
                // ScannerCount 2, position (16, 0) and size 256 × 128, so each card takes a 128 ×
                // 128 region: 2 × 128 = 256 wide.
                Control<NumericUpDown>(config, "numericUpDown_cols").Value = 2;
                Control<NumericUpDown>(config, "numericUpDown_x").Value = 16;
                Control<Button>(config, "button_addScreen").PerformClick();
                // Sending writes the screen to the card; the status label turning to "Screens
                // sent" is how the test knows the send finished.
                Control<Button>(config, "button_sendScreen").PerformClick();
                Label status = Control<Label>(config, "label_status");
                MainWindowDeviceTests.Pump(() => status.Text == "Screens sent", 10);
                Assert.Equal("Screens sent", status.Text);
                // Besides writing to the card, the send marks screen info as saved in FormMain's
                // private _saveDataToHWInfo record.
                Assert.True(MainWindowDeviceTests.Field<SaveDataToHWInfo>(form, "_saveDataToHWInfo").IsSaveScreenInfo);

                // The main window reads the screens again as at connection (a device change).
                var before = form.AllCommPortLedDisplayDic;
                // OnEquipmentChangeEvent is public, so GetMethod finds it without binding flags.
                // It is called with a null sender and empty args, as a device change would call
                // it.
                typeof(FormMain).GetMethod("OnEquipmentChangeEvent").Invoke(form, new object[] { null, EventArgs.Empty });
                // The wait ends only when AllCommPortLedDisplayDic is a different instance from
                // the captured one, so the read must assign a new dictionary; changing the old one
                // in place would make this wait run out.
                MainWindowDeviceTests.Pump(() => !ReferenceEquals(before, form.AllCommPortLedDisplayDic), 30);
                // Single also checks that exactly one screen was read back for COM3.
                ILEDDisplayInfo screen = form.AllCommPortLedDisplayDic["COM3"].Single();
                Assert.Equal(LEDDisplyType.Simple, screen.Type);
                Assert.Equal(2, screen.ScannerCount);
                Assert.Equal(new System.Drawing.Point(16, 0), screen.GetScreenPosition());
                Assert.Equal(new System.Drawing.Size(256, 128), screen.GetScreenSize());
                // The second card of the screen has ConnectIndex 1.
                Assert.Equal(1, screen[1].ConnectIndex);
                Assert.NotNull(screen.UUID);
                config.SetCloseWindow(true);
                config.Close();
            });
        }

        [Fact]
        public void ShortOrCorruptScreenBlock_ReadsAsNoData()
        {
            // The device service is used without the main window, so ConnectController has to
            // succeed before anything is sent.
            DeviceTests.WithService(proxy =>
            {
                Assert.True(proxy.ConnectController());
                // Only the port name is set, which is enough to address the sender on COM3.
                ScanBoardPositionNew sender = new ScanBoardPositionNew { SelectedPortName = "COM3" };
                // Version 1 with one screen, but a body of 10 bytes: shorter than a screen's head.
                byte[] header = new byte[SoftWareSpaceAnalyser.HeaderLength];
                // The header is HeaderLength bytes, all zero except the bytes set here. Only the
                // header is written, so the accessor finds less body than the header claims.
                header[0] = 1;
                header[2] = 10;
                header[12] = 1;
                Assert.True(MarsDataSend.SendCommandBySender(proxy, sender, SoftWareSpaceAnalyser.ScreenInfoAddr, "test", header));
                // A block that is too short gives NoData rather than an error or a partial screen.
                Assert.Equal(ReplyPackageResult.NoData, new ScreenInfoAccessorNew(proxy, 0, "COM3").LoadDviScreenInfoFromHW().ReplyPackageResult);
                // A layout version the program does not write.
                header[0] = 7;
                // The same buffer is reused with only the version byte changed, so the body length
                // and the screen count stay as before.
                Assert.True(MarsDataSend.SendCommandBySender(proxy, sender, SoftWareSpaceAnalyser.ScreenInfoAddr, "test", header));
                Assert.Equal(ReplyPackageResult.NoData, new ScreenInfoAccessorNew(proxy, 0, "COM3").LoadDviScreenInfoFromHW().ReplyPackageResult);
            });
        }

        [Fact]
        public void CopyRight_ShippedFileHoldsEveryColumnLoadProductInfoReads()
        {
            // FormMain.LoadProductInfo reads columns 0-4 of CopyRightInfo (name, version, company, copyright, address).
            System.Data.DataSet ds = new System.Data.DataSet();
            ds.ReadXml(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.IO.Path.GetDirectoryName(DeviceTests.ServicePath())), "Resource", "CopyRight.xml"));
            object[] row = ds.Tables["CopyRightInfo"].Rows[0].ItemArray;
            // Exactly five columns; a sixth or a missing column fails here.
            Assert.Equal(5, row.Length);
            // The cast to string throws if a column value is not a string, and that also fails the
            // test.
            Assert.All(row, value => Assert.False(string.IsNullOrEmpty((string)value)));
        }

        [Fact]
        public void QuickConfig_LoadsAReceivingCardFileTheProgramSavedWithAChip()
        {
            // A "N"-format Guid is 32 hex digits without hyphens, which gives each run its own
            // temp file name.
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "s3_scan_" + Guid.NewGuid().ToString("N") + ".xml");
            ScanBoardProperty saved = new ScanBoardProperty();
            // An all-zero 512-byte block except for the chip code at byte 12. FromArray must
            // accept it and build a Chip2200ExtendProperty, or the cast on the next statement
            // throws.
            byte[] block = new byte[512];
            block[12] = (byte)ChipType.Chip_ICND2200.ChipCode;
            Assert.True(saved.FromArray(block));
            ((Chip2200ExtendProperty)saved.ChipPropey).RegisterList[5] = 0x42;
            // The main window's own save of a receiving-card file.
            FormMain main = (FormMain)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(FormMain));
            // GetUninitializedObject makes a FormMain without running its constructor, so
            // SaveScanProFile has to work on an instance with no constructed fields or window.
            Assert.True((bool)typeof(FormMain).GetMethod("SaveScanProFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { file, saved }));
            // Every collaborator is null; only the card type ControlSystem, the port COM3 and
            // false are given.
            using (Frm_SmartConfigScreen quick = new Frm_SmartConfigScreen(null, null, null, null, null, NSCardType.ControlSystem, "COM3", null, false))
            {
                Assert.True(quick.LoadConfigFile(file));
                // Register 5 keeping 0x42 through the save and the load shows that the chip's
                // extended registers travel with the file.
                Assert.Equal(0x42, ((Chip2200ExtendProperty)quick.ScanBoardProp.ChipPropey).RegisterList[5]);
            }
            System.IO.File.Delete(file);
        }

        [Fact]
        public void CombinedDisplay_BuiltInTheWindowIsWrittenAndTheMainWindowShowsIt()
        {
            // The constant uses backslashes, and replacing them with the platform separator lets
            // File.Delete in the finally block find the file on any OS.
            string file = ConfigFile.SUPPERDISPLAY_CONFIGSNFILE.Replace('\\', System.IO.Path.DirectorySeparatorChar);
            MainWindowDeviceTests.WithMainWindow(form =>
            {
                // The window's own first read of the screens ends before the test's screens are set.
                MainWindowDeviceTests.Pump(() => form.SelectedPortName == "COM3", 30);
                try
                {
                    // Two single-card screens of 128 × 128 each. The right one is on port 1 at X =
                    // 128, so together they span 256 pixels.
                    SimpleLEDDisplayInfo left = new SimpleLEDDisplayInfo { ScanBdRows = 1, ScanBdCols = 1 };
                    left.ScanBoardRegionInfoList.Add(new ScanBoardRegionInfo { Width = 128, Height = 128 });
                    SimpleLEDDisplayInfo right = new SimpleLEDDisplayInfo { ScanBdRows = 1, ScanBdCols = 1 };
                    right.ScanBoardRegionInfoList.Add(new ScanBoardRegionInfo { PortIndex = 1, X = 128, Width = 128, Height = 128 });
                    // The dictionary is replaced only after the window's own read, so that read
                    // cannot overwrite these two screens.
                    form.AllCommPortLedDisplayDic = new Dictionary<string, List<ILEDDisplayInfo>> { { "COM3", new List<ILEDDisplayInfo> { left, right } } };
                    // The private menu handler opens the combine manager the same way a menu click
                    // would.
                    typeof(FormMain).GetMethod("ToolStripMenuItem_combineManager_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(form, new object[] { null, EventArgs.Empty });
                    Form combine = MainWindowDeviceTests.Field<Form>(form, "_frmCombineManager");
                    // The combine list fills from AllCommPortLedDisplayDic; selecting only after
                    // both rows appear makes sure the combine takes both screens.
                    MainWindowDeviceTests.Pump(() => Control<ListView>(combine, "listView_screens").Items.Count == 2, 10);
                    foreach (ListViewItem item in Control<ListView>(combine, "listView_screens").Items)
                    {
                        item.Selected = true;
                    }
                    Control<Button>(combine, "button_combine").PerformClick();

                    List<SupperDisplayInfo> written;
                    // LoadAllSupperDisplayInfo reads back what the combine button wrote to the
                    // file. Single requires one combined display, and index 1 is the right screen:
                    // COM3, screen index 1, X 128, width 128.
                    Assert.True(SupperDisplayConfigFile.LoadAllSupperDisplayInfo(ConfigFile.SUPPERDISPLAY_CONFIGSNFILE, out written));
                    OneScreenInfoOfSupperDisplay second = written.Single().LedScreenInfoList[1];
                    Assert.Equal(("COM3", 1, 128, 128), (second.CommPortName, second.ScreenIndex, second.ScreenX, second.ScreenWidth));
                    // The main window's file watcher builds the physical display of both screens.
                    MainWindowDeviceTests.Pump(() => form.PhyDisplayInfoList != null && form.PhyDisplayInfoList.Any(p => p.ScreenCombineInfo != null), 10);
                    // The physical display built from the file counts both screens.
                    Assert.Equal(2, form.PhyDisplayInfoList.Single(p => p.ScreenCombineInfo != null).ScreenCombineInfo.ScreenCount);
                    combine.Close();
                }
                finally
                {
                    // The file is deleted even when an assert fails, so a combined display is not
                    // left on disk for later tests.
                    System.IO.File.Delete(file);
                }
            });
        }
    }
}
