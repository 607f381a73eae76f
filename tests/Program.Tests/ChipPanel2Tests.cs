/*
 * Tests for three RZ single-wire chips (codes 573, 449, 577), three LS chips and the GS6112. Each
 * test either looks up a chip's info class through ChipDataMaker and checks its capability figures
 * at 60 and 120 Hz, or drives one of the WinForms capability, wizard or extend panels, often
 * reaching private members by reflection. SendAndRead shows an extend panel on a form, invokes its
 * send handler, then reads the device service through MarsDataSend until the bytes at an address
 * equal the chip part's register group. The xUnit collection attribute keeps these tests from
 * running in parallel with others in the "Device service" collection, which share that service and
 * the RZV2ConfigFile folder.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LCT.DataManager.TGDataManager;
using LCT.Utils.Models;
using SyveTra.GigabitSystem.ChipDataClass;
using SyveTra.GigabitSystem.ChipDataClass.ExtendProperties;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.ChipMaker;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI;
using SyveTra.GigabitSystem.UI.NewChip;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The family S slices of the RZ single-wire chips (007, 016, 065): their chip facts and
    /// capability, their wizard pages and their extend panels writing to the device-service stand-in.
    /// </summary>
    [Collection("Device service")]
    public class ChipPanel2Tests
    {
        /// <summary>
        /// The panel is told to send to this port, and the read-back in SendAndRead addresses the
        /// same port, so the two must match.
        /// </summary>
        private const string Port = "COM3";

        /// <summary>
        /// Each row pairs a chip code with the info class ChipDataMaker must return for it.
        /// </summary>
        [Theory]
        [InlineData(573, typeof(ChipTA8028GInfo))]
        [InlineData(449, typeof(ChipMW1882Info))]
        [InlineData(577, typeof(ChipKXRSL9838BInfo))]
        public void RZChipInfoIsFoundAndItsCapabilityTakesTheCalculatorsGrayClocks(int chipCode, Type infoType)
        {
            ChipType chipType = new ChipType(chipCode, false);
            ChipInfoBase info = ChipDataMaker.GetChipInfo(chipType);
            Assert.IsType(infoType, info);
            ScanBoardProperty prop = new ScanBoardProperty();
            // The card's chip part is taken from the same chip type, so UpdateParameters and the
            // calculator see that chip's settings.
            prop.ChipPropey = ScanBoardProperty.GetChipPropeyByChipType(chipType);
            // No formula of the rate in the slices: the calculator's 257 clocks a scan, 256 valid
            // and lit, at 60 Hz as at 120 Hz; lit share 256 / 257.
            foreach (float rate in new[] { 60f, 120f })
            {
                // The same prop is reused for both rates; UpdateParameters must report success on
                // each call, and the clock figures must not change with the rate.
                Assert.True(info.ScanBdCap.UpdateParameters(prop, rate));
                Assert.Equal(256, info.ScanBdCap.GclkNumPerRef);
                Assert.Equal(257, info.ScanBdCap.TotalGclkUnitNumPerScan);
                // 256 / 257 is about 0.99611, compared to 5 decimal places.
                Assert.Equal(256f / 257f, info.ScanBdCap.BrightEfficiency, 5);
            }
            // Gray depth of 256 clocks: 10 bits; of 5000: 13.
            Assert.Equal(10, info.CommonCaculator.GetGrayScaleByGclkNumPerRef(prop, 256));
            Assert.Equal(13, info.CommonCaculator.GetGrayScaleByGclkNumPerRef(prop, 5000));
        }

        [Fact]
        public void TA8028GCapabilityPanelShowsTheRZTiming()
        {
            // 78 clock cycles a bit: 1600 Kbps.
            ScanBoardProperty prop = new ScanBoardProperty { DclkUnitCycle = 78 };
            prop.ChipPropey = ScanBoardProperty.GetChipPropeyByChipType(new ChipType(573, false));
            using (UC_Capability_ChipTA8028G panel = new UC_Capability_ChipTA8028G())
            {
                // Counts CapValueChanged raises; assigning the card and then the 60 Hz field rate
                // must raise it at least once.
                int changed = 0;
                panel.CapValueChanged += (s, e) => changed++;
                panel.ScanBdProperty = prop;
                panel.SenderProperty = new SenderProperty { FieldRate = 60f };
                Assert.True(changed > 0);
                Assert.Equal(256, panel.ScanBdCapability.GclkNumPerRef);
            }
        }

        [Fact]
        public void TA8028GCapabilityPanelKeepsAOneCodeHighTimeAbove255()
        {
            // 400 Kbps: 312 cycles a bit, stored as 57 with the prescaler on.
            ScanBoardProperty prop = new ScanBoardProperty { DclkUnitCycle = 57, GCLKRate = 128 };
            prop.ChipPropey = ScanBoardProperty.GetChipPropeyByChipType(new ChipType(573, false));
            using (UC_Capability_ChipTA8028G panel = new UC_Capability_ChipTA8028G())
            {
                panel.ScanBdProperty = prop;
                // Once the panel has its card and field rate, the private numUD_T1H spin box is
                // set to 300 by reflection, and RZ_T1H must come out as 300, not cut down to a
                // byte.
                panel.SenderProperty = new SenderProperty { FieldRate = 60f };
                ((NumericUpDown)typeof(UC_Capability_ChipTA8028G).GetField("numUD_T1H", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel)).Value = 300;
                Assert.Equal(300, ((ChipTA8028GRGBVExtendProperty)prop.ChipPropey).RZ_T1H);
            }
        }

        /// <summary>
        /// Each row gives a wizard page, the chip code it is bound to, and the T1H and T0L it must
        /// write: 52 and 52 for TA8028G, 67 and 37 for KXRSL9838B.
        /// </summary>
        [Theory]
        [InlineData(typeof(UC_TA8028GAutoSetStepHome), 573, 52, 52)]
        [InlineData(typeof(UC_KXRSL9838BAutoSetStepHome), 577, 67, 37)]
        public void RZWizardPagesPutTheirTimingIntoTheChipPart(Type pageType, int chipCode, int t1h, int t0l)
        {
            using (UC_AutoSetStepHomeBase page = (UC_AutoSetStepHomeBase)Activator.CreateInstance(pageType))
            {
                Assert.Equal(chipCode, page.SelectChipType.ChipCode);
                Assert.True(page.IsPWMChip);
                ScanBoardProperty prop = new ScanBoardProperty();
                // The page is initialised for an empty card, then ExtendParam writes its values
                // into the card's chip part; RZ_T1H and RZ_T0L are read by reflection because the
                // part's type differs per chip.
                page.ExtendUIInitToHG2248(false, prop);
                page.ExtendParam(prop);
                Type chipPart = prop.ChipPropey.GetType();
                Assert.Equal((ushort)t1h, chipPart.GetProperty("RZ_T1H").GetValue(prop.ChipPropey));
                Assert.Equal((ushort)t0l, chipPart.GetProperty("RZ_T0L").GetValue(prop.ChipPropey));
            }
        }

        /// <summary>
        /// The third column is the private click handler's name as the panel spells it, so the
        /// MW1882 row must keep its spelling.
        /// </summary>
        [Theory]
        [InlineData(typeof(UC_TA8028GExtend), 573, "crystalButton_SendData_Click")]
        [InlineData(typeof(UC_MW1882Extend), 449, "crystalButton_SewndData_Click")]
        [InlineData(typeof(UC_KXRSL9838BExtend), 577, "crystalButton_SendData_Click")]
        public void RZExtendPanelSendWritesTheSecondGroupToTheCards(Type panelType, int chipCode, string sendHandler)
        {
            ChipBaseExtendPropey chip = ScanBoardProperty.GetChipPropeyByChipType(new ChipType(chipCode, false));
            // SendAndRead requires the group to hold at least one nonzero byte, which the chip's
            // defaults supply here.
            chip.SetChipRegisterDefaultValue();
            // The second group is expected back at address 0x020000EA.
            SendAndRead(panelType, chip, sendHandler, 0x020000EA, sent => ((ISecondGroupRegistor)sent).GetSecondGroupBytes());
        }

        [Theory]
        [InlineData(typeof(UC_TA8028GExtend), 573)]
        [InlineData(typeof(UC_KXRSL9838BExtend), 577)]
        public void RZExtendPanelExportsItsTxtConfigurationAndImportsItBack(Type panelType, int chipCode)
        {
            ScanBoardProperty prop = new ScanBoardProperty();
            prop.ChipPropey = ScanBoardProperty.GetChipPropeyByChipType(new ChipType(chipCode, false));
            // One temp file carries the exported configuration and then the hand-written imports
            // below.
            string file = System.IO.Path.GetTempFileName();
            using (Form form = new Form())
            using (UC_ChipExtendBase panel = (UC_ChipExtendBase)Activator.CreateInstance(panelType))
            {
                panel.ScanBdProp = prop;
                form.Controls.Add(panel);
                form.Show();
                Application.DoEvents();
                BindingFlags own = BindingFlags.NonPublic | BindingFlags.Instance;
                // Trace: export with 3 serial dots per colour, change the card to 1, import, and 3
                // must be back.
                prop.StandardLedModuleProp.SerialDotsNumPerColor = 3;
                panelType.GetMethod("SaveConfigToFile", own).Invoke(panel, new object[] { file });
                prop.StandardLedModuleProp.SerialDotsNumPerColor = 1;
                // LoadConfigFromFile is found with default binding flags, so it is public, unlike
                // SaveConfigToFile; it returns whether the import succeeded.
                MethodInfo load = panelType.GetMethod("LoadConfigFromFile");
                Assert.True((bool)load.Invoke(panel, new object[] { file }));
                Assert.Equal(3, prop.StandardLedModuleProp.SerialDotsNumPerColor);
                // An imported timing is what the card is then saved with.
                System.IO.File.WriteAllText(file, "T1H: 40");
                // A file holding only "T1H: 40" is accepted, and the value is checked on the chip
                // part after SaveDataParam.
                Assert.True((bool)load.Invoke(panel, new object[] { file }));
                panel.SaveDataParam();
                Assert.Equal((ushort)40, prop.ChipPropey.GetType().GetProperty("RZ_T1H").GetValue(prop.ChipPropey));
                // A value that does not parse stops the import.
                System.IO.File.WriteAllText(file, "T1H: x");
                // "x" does not parse as a number, so the import reports false.
                Assert.False((bool)load.Invoke(panel, new object[] { file }));
            }
            System.IO.File.Delete(file);
        }

        [Theory]
        [InlineData(573)]
        [InlineData(577)]
        public void RZChipDefaultsOnALaterDayReadTheLatestEarlierDaysFile(int chipCode)
        {
            ChipBaseExtendPropey chip = ScanBoardProperty.GetChipPropeyByChipType(new ChipType(chipCode, false));
            // Chip defaults are read from files named <ChipType>_<yyyyMMdd>.txt in this folder.
            string dir = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RZV2ConfigFile");
            string yesterday = System.IO.Path.Combine(dir, $"{chip.ChipType}_{DateTime.Now.AddDays(-1):yyyyMMdd}.txt");
            System.IO.Directory.CreateDirectory(dir);
            // Today's file is removed so that yesterday's, written next, is the latest file on or
            // before today.
            System.IO.File.Delete(System.IO.Path.Combine(dir, $"{chip.ChipType}_{DateTime.Now:yyyyMMdd}.txt"));
            System.IO.File.WriteAllText(yesterday, "T1H: 40");
            try
            {
                // With "T1H: 40" in yesterday's file, the defaults must give RZ_T1H 40.
                chip.SetChipRegisterDefaultValue();
                Assert.Equal((ushort)40, chip.GetType().GetProperty("RZ_T1H").GetValue(chip));
            }
            finally
            {
                System.IO.File.Delete(yesterday);
            }
        }

        [Fact]
        public void GS6112ExtendPanelSendWritesTheVoltagesToTheCards()
        {
            // Nonzero voltages give the first group nonzero bytes, which SendAndRead requires.
            ChipGS6112RGBVExtendProperty chip = new ChipGS6112RGBVExtendProperty();
            chip.RedProperty.TurningPointVoltage = 9;
            chip.GreenProperty.TurningPointVoltage = 5;
            chip.BlueProperty.TurningPointVoltage = 3;
            // After the configuration register, the first group (the voltage word four times) at 0x0200008D.
            SendAndRead(typeof(UC_GS6112ExtendNew), chip, "crystalButton_Send_Click", 0x0200008D, sent => ((ChipGS6112RGBVExtendProperty)sent).GetFirstGroupBytes());
        }

        [Theory]
        [InlineData((int)ChipType.ChipLS9025, typeof(ChipLS9025Info))]
        [InlineData((int)ChipType.CHIP_LS6850, typeof(ChipLS6850Info))]
        [InlineData(508, typeof(ChipLS9001BInfo))]
        public void LSCapabilityFollowsTheFrameRate(int chipCode, Type infoType)
        {
            ChipInfoBase info = ChipDataMaker.GetChipInfo(new ChipType(chipCode, false));
            Assert.IsType(infoType, info);
            // 1/16 scan, DCLK cycle 10, 2 refreshes of 2 parts of 4 sub-fields, blank 5; irregular card.
            ScanBoardProperty prop = new ScanBoardProperty { DclkUnitCycle = 10, IsIrRegular = true, SubFields = 2, BlankUnitNumPerScan = 5 };
            prop.RefNumPerVs = 2;
            prop.SubFieldPart[0] = 4;
            prop.StandardLedModuleProp.ScanType = (ScanType)16;
            // Sub-field: ((1000/f - 0.3) * 125000 / 10 - 2*2*5*16) / ((2*4*16 + 1) * 2); min OE: (sub-field - 13) * 10 / 32.
            // 60 Hz: (204583.3 - 320) / 258 = 791.72 → 791; (778.72 * 10 / 32) = 243.35 → 243.
            Assert.True(info.ScanBdCap.UpdateParameters(prop, 60f));
            Assert.Equal(791, info.ScanBdCap.TotalUnitNumPerSubField);
            // MinimumOE is read by reflection from the capability object's own type.
            Assert.Equal(243, (int)info.ScanBdCap.GetType().GetProperty("MinimumOE").GetValue(info.ScanBdCap));
            // 120 Hz: (100416.7 - 320) / 258 = 387.97 → 387; (374.97 * 10 / 32) = 117.18 → 117.
            Assert.True(info.ScanBdCap.UpdateParameters(prop, 120f));
            Assert.Equal(387, info.ScanBdCap.TotalUnitNumPerSubField);
            Assert.Equal(117, (int)info.ScanBdCap.GetType().GetProperty("MinimumOE").GetValue(info.ScanBdCap));
        }

        /// <summary>Shows the panel for a card with chip, clicks its send and reads the group back from the stand-in.</summary>
        internal static void SendAndRead(Type panelType, ChipBaseExtendPropey chip, string sendHandler, uint address, Func<ChipBaseExtendPropey, byte[]> group)
        {
            // Everything runs inside ChipPanelTests.WithService, whose proxy both the panel's send
            // and the read-back use.
            ChipPanelTests.WithService(proxy =>
            {
                ScanBoardProperty prop = new ScanBoardProperty();
                prop.ChipPropey = chip;
                using (Form form = new Form())
                using (UC_ChipExtendBase panel = (UC_ChipExtendBase)Activator.CreateInstance(panelType))
                using (Timer closer = new Timer { Interval = 100 })
                {
                    // The panels tell the result in a modal box: close it.
                    closer.Tick += (s, e) =>
                    {
                        // ToList copies the matching forms first, since closing a form changes
                        // Application.OpenForms, and changing it while enumerating would throw.
                        foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f is Nova.Windows.Forms.CustomMessageBox).ToList())
                        {
                            open.Close();
                        }
                    };
                    // A WinForms timer ticks only while messages are pumped, which the DoEvents
                    // calls below do.
                    closer.Start();
                    panel.ServerProxy = proxy;
                    panel.SelectedPortName = Port;
                    panel.ScanBdProp = prop;
                    form.Controls.Add(panel);
                    form.Show();
                    Application.DoEvents();
                    MethodInfo send = panelType.GetMethod(sendHandler, BindingFlags.NonPublic | BindingFlags.Instance);
                    // Send handlers take either no parameters or (sender, EventArgs); the
                    // arguments follow the parameter count.
                    send.Invoke(panel, send.GetParameters().Length == 0 ? null : new object[] { panel, EventArgs.Empty });
                    // The expected bytes come from the chip part as the panel holds it after the
                    // send.
                    byte[] expected = group(panel.ScanBdProp.ChipPropey);
                    // An all-zero group could match a block that was never written, so at least
                    // one nonzero byte is required.
                    Assert.Contains(expected, b => b != 0);
                    // The panels tell each result on the UI thread (Invoke): read from another
                    // thread and keep this one pumping.
                    byte[] read = null;
                    Stopwatch watch = Stopwatch.StartNew();
                    // Polls until the read matches or 8000 ms pass; the final assertion then
                    // reports the last read against the expected bytes.
                    while (watch.ElapsedMilliseconds < 8000 && (read == null || !read.SequenceEqual(expected)))
                    {
                        // The read runs on a thread-pool task while this thread keeps pumping
                        // every 10 ms, so the panel's Invoke calls can finish.
                        System.Threading.Tasks.Task<byte[]> reading = System.Threading.Tasks.Task.Run(() =>
                            MarsDataSend.ReceiveCommandByScanner(proxy, new ScanBoardPositionNew { SelectedPortName = Port, PortIndex = 0, ScanBdIndex = 0 }, address, "read", expected.Length));
                        while (!reading.IsCompleted)
                        {
                            Application.DoEvents();
                            System.Threading.Thread.Sleep(10);
                        }
                        // A faulted read throws here as an AggregateException and fails the test.
                        read = reading.Result;
                    }
                    Assert.Equal(expected, read);
                }
            });
        }

        [Fact]
        public void GS6112CapabilityFollowsTheFrameRate()
        {
            // Chip code 566 is the GS6112.
            ChipType gs6112 = new ChipType(566, false);
            ChipInfoBase info = Assert.IsType<ChipGS6112Info>(ChipDataMaker.GetChipInfo(gs6112));
            // An irregular card keeps its 128 shift units; DCLK cycle 8.
            ScanBoardProperty prop = new ScanBoardProperty { DclkUnitCycle = 8, ShiftUnitNum = 128, IsIrRegular = true };
            ChipGS6112RGBVExtendProperty chip = new ChipGS6112RGBVExtendProperty();
            // The chip part is attached to the card so UpdateParameters can store the shift units
            // in it.
            prop.ChipPropey = chip;
            ChipGS6112ScannerCapability cap = Assert.IsType<ChipGS6112ScannerCapability>(info.ScanBdCap);
            // Pixels: (int)((125 * (1000/f - 0.1) * 1000 / 8 - 512) / 56) * 3.
            // 60 Hz: (258854.2 - 512) / 56 = 4613.25 → 4613 * 3 = 13839.
            Assert.True(cap.UpdateParameters(prop, 60f));
            Assert.Equal(13839, cap.MaxLoadedPixels);
            // 120 Hz: (128645.8 - 512) / 56 = 2288.10 → 2288 * 3 = 6864.
            Assert.True(cap.UpdateParameters(prop, 120f));
            Assert.Equal(6864, cap.MaxLoadedPixels);
            // Units of a sub-field: shift + shift / 2 / 3 = 128 + 21, kept in the chip part.
            Assert.Equal(149, cap.TotalUnitNumPerSubField);
            // 128 / 2 = 64 and 64 / 3 = 21 in integer division, so 149 units; the same value lands
            // in ShifNum because prop.ChipPropey is this chip object.
            Assert.Equal(149, chip.ShifNum);
        }

        [Fact]
        public void GS6112VoltagesGoToTheCardsBlockAndBack()
        {
            ScanBoardProperty prop = new ScanBoardProperty();
            ChipGS6112RGBVExtendProperty chip = new ChipGS6112RGBVExtendProperty { ShifNum = 0x0123 };
            chip.RedProperty.TurningPointVoltage = 9;
            chip.GreenProperty.TurningPointVoltage = 5;
            chip.BlueProperty.TurningPointVoltage = 3;
            // The block has the full parameter-table length; ToArray fills it through the ref
            // parameter and returns success.
            byte[] block = new byte[MaxValueInfo.MAX_PARAMETER_TABLE_LEN];
            Assert.True(chip.ToArray(prop, ref block));
            // Red, green, blue nibbles: word 0x0953, four times at 0x8D; shift units at 50.
            Assert.Equal(new byte[] { 0x53, 0x09, 0x53, 0x09, 0x53, 0x09, 0x53, 0x09 }, block.Skip(0x8D).Take(8).ToArray());
            // Red 9, green 5 and blue 3 pack as 0x953 (9 << 8 | 5 << 4 | 3), and words are stored
            // low byte first: 0x0953 as 0x53, 0x09 and 0x0123 as 0x23, 0x01.
            Assert.Equal(new byte[] { 0x23, 0x01 }, block.Skip(50).Take(2).ToArray());
            ChipGS6112RGBVExtendProperty read = new ChipGS6112RGBVExtendProperty();
            // FromArray also sets prop.ChipPropey to the object that read the block, which
            // Assert.Same checks.
            Assert.True(read.FromArray(block, ref prop));
            Assert.Same(read, prop.ChipPropey);
            Assert.Equal(9, read.RedProperty.TurningPointVoltage);
            Assert.Equal(5, read.GreenProperty.TurningPointVoltage);
            Assert.Equal(3, read.BlueProperty.TurningPointVoltage);
            Assert.Equal(0x0123, read.ShifNum);
        }
    }
}
