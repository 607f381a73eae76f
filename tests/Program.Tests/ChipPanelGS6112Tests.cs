/*
 * Checks GS6112 chip support: the auto-set factory's step sequence, the scan board values each
 * step fills in, and the WinForms capability and extend panels. Param builds the auto-set input,
 * and Card builds a scan board property with its timing already filled in. Show places a panel in
 * a real form, sets its clock and properties, and pumps messages so its displays refresh. Field
 * reads a panel's private controls by reflection, so renaming a control breaks these tests. The
 * class belongs to the "Device service" collection, so xUnit does not run it in parallel with
 * other tests in that collection.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SyveTra.GigabitSystem.ChipDataClass;
using SyveTra.GigabitSystem.ChipDataClass.ChipCommonData;
using SyveTra.GigabitSystem.ChipDataClass.ExtendProperties;
using SyveTra.GigabitSystem.ChipMaker;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI;
using SyveTra.GigabitSystem.UI.NewChip;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// GS6112 (029, 032): the smart setting found by its chip and filling the card's parameters
    /// step by step, and the two capability panels showing their figures for a card of the chip.
    /// </summary>
    [Collection("Device service")]
    public class ChipPanelGS6112Tests
    {
        /// <summary>
        /// The chip type used for the factory and UI lookups and as the driver chip in Card.
        /// </summary>
        private static readonly ChipType GS6112 = new ChipType(ChipType.GS6112, false);

        /// <summary>
        /// Shared input for every auto-set step; only the drive, scan and decode types change
        /// between tests.
        /// </summary>
        private static AutoSetParam Param(ScreenDriveType driveType, ScanType scanType, DecodeType decodeType)
        {
            // 4 x 2 modules of 64 x 32 pixels, 16 data groups, cascaded vertically.
            return new AutoSetParam
            {
                ChipInfo = new ChipGS6112Info(), ScrDriveType = driveType, ScanType = scanType, DecodeType = decodeType,
                PixColsInMod = 64, PixRowsInMod = 32, DataGroup = 16, ScannerLoadColumn = 4, ScannerLoadRow = 2,
                ModCascadeType = ModuleCascadeDiretion.Vertical, EnterRepeatTimes = 1, FieldRate = 60f,
            };
        }

        [Fact]
        public void SmartSettingIsFoundAndFillsTheCardStepByStep()
        {
            // The lookup must return the GS6112 factory type itself.
            ChipAutoSetFactoryBase factory = Assert.IsType<ChipGS6112AutoSetProperty>(ChipDataMaker.GetChipAutoSetFactory(GS6112));
            AutoSetStepType step = AutoSetStepType.StepBeginSetSystem;
            int steps = 0;
            // Walks GetNextStep from the begin step until it returns false or reaches the end
            // step. Seven transitions are expected.
            while (step != AutoSetStepType.StepEndlastStep && factory.GetNextStep(step, out step))
            {
                steps++;
            }
            Assert.Equal(7, steps);

            AutoSetParam param = Param(ScreenDriveType.COMMON_ANODE, (ScanType)16, DecodeType.Render9739);
            ScanBoardProperty prop = new ScanBoardProperty();
            // Each step takes prop by ref and builds on what the earlier steps set, so the asserts
            // after each step depend on the calls before it.
            Assert.True(factory.FillScanBdPropDefaultContent(param, ref prop));
            // Common anode: 32-scan and 320 shift units; decode type 9: blanking voltage 2, start rows 15 and 31.
            Assert.Equal((ScanType)32, prop.StandardLedModuleProp.ScanType);
            Assert.Equal(320, prop.ShiftUnitNum);
            Assert.Equal(new byte[] { 2, 15, 31 }, new[] { prop.LineBlankVoltage, prop.StartScan1, prop.StartScan2 });
            // Code conversions: rows 0..15 from 0xFEDCBA9876543210, groups 0..7 from 0x76543210, colours from 0xE4 and 0x06.
            Assert.Equal(Enumerable.Range(0, 16).Select(i => (byte)i), prop.StandardLedModuleProp.ScanABCDCode.Take(16));
            Assert.Equal(Enumerable.Range(0, 8).Select(i => (byte)i), prop.StandardLedModuleProp.DataGroupSequence.Take(8));
            Assert.Equal(new byte[] { 0, 1, 2, 3 }, prop.StandardLedModuleProp.RGBCode);
            Assert.Equal(new byte[] { 2, 1, 0, 0 }, prop.StandardLedModuleProp.SerialRGBCode);
            Assert.Equal((ushort)0x75b, prop.BlueNoCorrectionAttenuation);
            Assert.IsType<ChipGS6112RGBVExtendProperty>(prop.ChipPropey);

            // Scan-type step, 1/16 scan: 256 x 64; 16 groups x 2 rows = 32; points 64*32 / (16*16) = 8, shift 8 x 4 columns.
            Assert.True(factory.FileAutoStepScanTypeScanBoardPropContent(param, ref prop));
            Assert.Equal(new[] { 256, 64, 32, 8, 32, 8, 32 }, new[] { prop.Width, prop.Height, prop.PhysicalDataGroupNum,
                prop.StandardLedModuleProp.TotalPointInTable, prop.ShiftUnitNum, prop.LogicalShiftUnitNum, prop.LogicalDataGroupNum });

            // Point step: the capability's sub-field, (64/32 * 8) + 16/6 = 18 units, is below the 32 shift units,
            // so one refresh a frame.
            Assert.True(factory.SetAutoStepPointDistributeScanBoardDefaultParam(param, ref prop));
            Assert.Equal(18, prop.TotalUnitNum);
            Assert.Equal(1, prop.RefNumPerVs);
        }

        [Fact]
        public void SerialDecoderBlankTimeIsRaisedTo25OnlyByTheFirstStep()
        {
            // Other drive type with the HC595 serial decoder, the case where the blank time is
            // raised.
            ChipAutoSetFactoryBase factory = new ChipGS6112AutoSetProperty();
            AutoSetParam param = Param(ScreenDriveType.Other, (ScanType)16, DecodeType.DecodeHC595FWBarely8x4);
            ScanBoardProperty prop = new ScanBoardProperty();
            // 16 rows shifted in once: 16 units, raised to 25 by the defaults, kept by the end of the scan-type step.
            Assert.True(factory.FillScanBdPropDefaultContent(param, ref prop));
            Assert.Equal(25, prop.BlankUnitNumPerScan);
            Assert.True(factory.FileEndAutoStepScanTypeScanBoardPropContent(param, ref prop));
            Assert.Equal(16, prop.BlankUnitNumPerScan);
        }

        /// <summary>
        /// A card with its timing already filled in: DCLK cycle 10, GCLK rate 5, blank 10 and 16
        /// refreshes per frame. It is 256 x 64 with 64 x 32 modules, a GS6112 driver and the 9739
        /// decoder. The panel tests derive their expected figures from these values.
        /// </summary>
        private static ScanBoardProperty Card(ScanType scanType)
        {
            ScanBoardProperty prop = new ScanBoardProperty { DclkUnitCycle = 10, DclkPhase = 2, DclkHighRatio = 50, GCLKRate = 5,
                BlankUnitNumPerScan = 10, CtrlEndPoint = 7, RowChangePoint = 3, SubFields = 1, LineBlankVoltage = 3, Width = 256, Height = 64 };
            prop.RefNumPerVs = 16;
            prop.StandardLedModuleProp.ModulePixelCols = 64;
            prop.StandardLedModuleProp.ModulePixelRows = 32;
            prop.StandardLedModuleProp.DriverChipType = GS6112;
            prop.StandardLedModuleProp.ScanType = scanType;
            prop.StandardLedModuleProp.DecType = DecodeType.Render9739;
            return prop;
        }

        /// <summary>
        /// Reads a private instance field by name. If no field has that name, GetField returns null
        /// and GetValue throws a NullReferenceException.
        /// </summary>
        private static T Field<T>(object panel, string name)
        {
            return (T)panel.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);
        }

        /// <summary>Shows the panel in form for the card at 60 Hz, DCLK base 125 MHz.</summary>
        private static void Show(Form form, UserControl panel, ScanBoardProperty prop)
        {
            form.Controls.Add(panel);
            form.Show();
            // Set by reflection, so any panel with a public ClkAndPhase property can be used. The
            // 125 clock is the base that the refresh figures divide.
            panel.GetType().GetProperty("ClkAndPhase").SetValue(panel, new ClockAndPhaseValue { Clock = 125 });
            ((ICapabilityUserControl)panel).ScanBdProperty = prop;
            ((ICapabilityUserControl)panel).SenderProperty = new SenderProperty { FieldRate = 60f };
            // Lets the form handle pending messages so the panel's displays are up to date before
            // the asserts read them.
            Application.DoEvents();
        }

        [Fact]
        public void CapabilityPanelsShowTheirFiguresForACardOfTheChip()
        {
            // The capability control the UI maker returns for the chip must report that same chip.
            Assert.Equal(GS6112, ChipUIMaker.GetCapabilityControl(GS6112).ChipType);
            using (Form form = new Form())
            using (UC_Capability_ChipGS6112 panel = new UC_Capability_ChipGS6112())
            {
                ScanBoardProperty prop = Card((ScanType)16);
                Show(form, panel, prop);
                // DCLK 125 / 10 = 12.5 MHz: 12.5 * 512 / 65536 * 10^6 = 97656.
                Assert.Equal("97656", Field<Control>(panel, "numTextBox_RefreshRate").Text);
                // The 9739 decoder's settings are shown and edited.
                Assert.Equal(3m, Field<NumericUpDown>(panel, "numericUpDown_LineBlankVoltage").Value);
                // Editing the box must write straight through to the property object the panel was
                // given.
                Field<NumericUpDown>(panel, "numericUpDown_StartScan2").Value = 31;
                Assert.Equal(31, prop.StartScan2);
            }
        }

        [Fact]
        public void DriverCapabilityPanelChecksTheTimingAndFixesItForFullColour()
        {
            using (Form form = new Form())
            using (UC_Capability_DriverChipGS6112 panel = new UC_Capability_DriverChipGS6112())
            {
                ScanBoardProperty prop = Card((ScanType)16);
                Show(form, panel, prop);
                // 16 refreshes at 60 Hz; blanking 5 * 10 * 8 / 1000 us; phase 2 of 10 cycles, duty 50, blank 10 are valid.
                Assert.Equal("960", Field<Control>(panel, "numTextBox_RefreshRate").Text);
                // 5 * 10 * 8 / 1000 = 0.4, shown with two decimals.
                Assert.Equal("(=0.40us)", Field<Control>(panel, "label_blankTimeUnit").Text);
                Assert.True(panel.IsParametersValidate);

                // Full-colour mode: fixed blank 5, end point 4, row change 3.
                ScanBoardProperty full = Card(ScanType.COMMON);
                // Assigning a common-scan card makes the panel overwrite its blank, end point and
                // row-change values with fixed ones.
                panel.ScanBdProperty = full;
                Assert.Equal(new[] { 5, 4, 3 }, new[] { full.BlankUnitNumPerScan, full.CtrlEndPoint, full.RowChangePoint });
            }
        }

        [Fact]
        public void DriverCapabilityPanelStoresTheGclkPickedWithNoDclkSelected()
        {
            using (Form form = new Form())
            using (UC_Capability_DriverChipGS6112 panel = new UC_Capability_DriverChipGS6112())
            {
                ScanBoardProperty prop = Card((ScanType)16);
                Show(form, panel, prop);
                // Clearing the shift clock means there is no DCLK selected. The GCLK pick must
                // still be stored, and index 0 stores rate 32.
                Field<ComboBox>(panel, "comboBox_ShiftClock").SelectedIndex = -1;
                // The first GCLK item is 125 / 32 MHz.
                Field<ComboBox>(panel, "comboBox_gclkFreq").SelectedIndex = 0;
                Assert.Equal(32, prop.GCLKRate);
            }
        }

        [Fact]
        public void ExtendPanelKeepsTheStoredVoltageForAnAdvancedBoxThatIsNotHex()
        {
            ChipGS6112RGBVExtendProperty chip = new ChipGS6112RGBVExtendProperty();
            chip.RedProperty.IsAdvanceModel = true;
            // Only red is in advanced mode; green and blue keep their plain voltages.
            chip.RedProperty.TurningPointVoltage = 5;
            chip.GreenProperty.TurningPointVoltage = 6;
            chip.BlueProperty.TurningPointVoltage = 7;
            using (UC_GS6112ExtendNew panel = new UC_GS6112ExtendNew())
            {
                panel.ScanBdProp = new ScanBoardProperty { ChipPropey = chip };
                // Loads the chip's stored voltages into the boxes before two of them are edited.
                panel.UpdateDataParam();
                // Green's box left empty keeps 6; blue's low byte 3A gives 10.
                Field<TextBox>(panel, "textBox_GLow").Text = "";
                Field<TextBox>(panel, "textBox_BLow").Text = "3A";
                // Parses the boxes back into the chip. An empty box keeps the stored value.
                panel.SaveDataParam();
                chip = panel.Chip6112RGBVExtendPropey;
                Assert.Equal(new[] { 5, 6, 10 }, new[] { chip.RedProperty.TurningPointVoltage, chip.GreenProperty.TurningPointVoltage, chip.BlueProperty.TurningPointVoltage });
            }
        }
    }
}
