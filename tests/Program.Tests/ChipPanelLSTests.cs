/*
 * Drives the LS6850 and LS6853 panels through their private fields and handlers by reflection. The
 * capability tests host a panel on a shown form, then check the line-shadow limits and how a
 * decode type shows or hides the second row-eliminate combo box. The extend tests check that a
 * send carries the GCLK bytes to 0x01000020, and that entering an empty gain box leaves the gain
 * bar alone. Field is the shared lookup: the names passed to it must match the panels' field
 * names.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using SyveTra.GigabitSystem.ChipDataClass;
using SyveTra.GigabitSystem.Common;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The LS6850 (057) and LS6853 (053) panels: the capability panels (the native library is not here,
    /// so no card's parameters are read into them), the extend panels' send reaching the stand-in.
    /// </summary>
    [Collection("Device service")]
    public class ChipPanelLSTests
    {
        [Theory]
        [InlineData(typeof(UC_Capability_ChipLS6850), DecodeType.DecType_2738m1, DecodeType.DecType_2738)]
        [InlineData(typeof(UC_Capability_ChipLS6853), DecodeType.DecodeType_MBI5026, DecodeType.DecodeType_MBI5053)]
        public void LSCapabilityPanelTakesTheSdkLimitsAndShowsTheModesOfTheDecodeType(Type panelType, DecodeType threeModes, DecodeType oneMode)
        {
            using (Form form = new Form())
            using (UserControl panel = (UserControl)Activator.CreateInstance(panelType))
            {
                form.Controls.Add(panel);
                // The form must be shown because a WinForms control reports Visible as false while
                // its parent is hidden, and the asserts below read Visible.
                form.Show();
                Application.DoEvents();
                // Row shadow limits of the SDK's table (9~65535).
                NumericUpDown lineShadow = (NumericUpDown)Field(panel, "numericUpDown_LineShadow");
                Assert.Equal(9m, lineShadow.Minimum);
                Assert.Equal(65535m, lineShadow.Maximum);
                // Three row-eliminate modes for some decoders, one for their siblings.
                MethodInfo byDecodeType = panelType.GetMethod("UpdateUIShowByDecodeType");
                ComboBox modeTwo = (ComboBox)Field(panel, "comboBox_RowEliminateModeTwo");
                // The three-mode decoder goes first, so the check sees Visible switch on and then
                // off again.
                byDecodeType.Invoke(panel, new object[] { threeModes });
                Assert.True(modeTwo.Visible);
                byDecodeType.Invoke(panel, new object[] { oneMode });
                Assert.False(modeTwo.Visible);
            }
        }

        [Theory]
        [InlineData(typeof(UC_LS6850Extend), typeof(ChipLS6850ExtendProperty))]
        [InlineData(typeof(UC_LS6853Extend), typeof(ChipLS6853ExtendProperty))]
        public void LSExtendPanelSendWritesTheGclkToTheCards(Type panelType, Type chipType)
        {
            // The send after the library's recalculation (the library is not here): GCLK phase, then high, at 0x01000020.
            ChipLSExtendProperty chip = (ChipLSExtendProperty)Activator.CreateInstance(chipType);
            // Distinct values make the order of the two bytes checkable: phase first, then high.
            chip.PositiveScan = 7;
            chip.NegetiveScan = 3;
            // The lambda builds the expected bytes from the property that was sent, as
            // PositiveScan followed by NegetiveScan.
            ChipPanel2Tests.SendAndRead(panelType, chip, "SendData", 0x01000020,
                sent => new[] { (byte)((ChipLSExtendProperty)sent).PositiveScan, (byte)((ChipLSExtendProperty)sent).NegetiveScan });
        }

        [Theory]
        [InlineData(typeof(UC_LS6850Extend))]
        [InlineData(typeof(UC_LS6853Extend))]
        public void LSExtendPanelClearedGainBoxKeepsTheBarOnEnter(Type panelType)
        {
            // The panel is not put on a form; the handler only works on the panel's own fields.
            using (UserControl panel = (UserControl)Activator.CreateInstance(panelType))
            {
                HScrollBar bar = (HScrollBar)Field(panel, "hScrollBar_RCurrentGain");
                // A non-default bar value makes it visible if the handler resets or changes it.
                bar.Value = 100;
                ((Control)Field(panel, "floatNumberTextbox_RCurrentGain")).Text = "";
                // The private handler is called with a null sender and null event args.
                panelType.GetMethod("floatNumberTextbox_RCurrentGain_EnterKeyDownEvent", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(panel, new object[] { null, null });
                Assert.Equal(100, bar.Value);
            }
        }

        private static object Field(object panel, string name)
        {
            // Both access flags are passed so fields are found whatever their access. A misspelt
            // name makes GetField return null, and the GetValue call then throws a
            // NullReferenceException.
            return panel.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(panel);
        }
    }
}
