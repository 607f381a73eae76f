/*
 * Checks three paths for the LS chips: ScanBoardProperty turning a chip code into its
 * extend-property class, the LS6850 property writing its channel count and shift into a
 * parameter-table block and reading them back, and the LS capability panels working out sub-field
 * unit counts from a ScanBoardProperty. Each test builds its own objects. The panel test hosts the
 * panel on a shown form and pumps messages before it reads the capability.
 */
using System;
using System.Windows.Forms;
using SyveTra.GigabitSystem.ChipDataClass;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.Common;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The LS chip slices over SyveTra's ChipLSExtendProperty (002, 053, 057, 070): their property
    /// classes found by chip code, LS6850's chip part in the card's block, the capability panels.
    /// </summary>
    [Collection("Device service")]
    public class ChipPanel3Tests
    {
        [Theory]
        [InlineData((int)ChipType.ChipLS9025, typeof(ChipLS9025ExtendProperty))]
        [InlineData((int)ChipType.CHIP_LS6850, typeof(ChipLS6850ExtendProperty))]
        [InlineData((int)ChipType.ChipLS6853, typeof(ChipLS6853ExtendProperty))]
        [InlineData(508, typeof(ChipLS9001BExtendProperty))]
        public void LSPropertyClassIsFoundByItsChip(int chipCode, Type propertyType)
        {
            // Code 508 is passed as a raw number rather than through a ChipType member; the
            // returned object's runtime type is what is checked.
            ChipBaseExtendPropey chip = ScanBoardProperty.GetChipPropeyByChipType(new ChipType(chipCode, false));
            Assert.IsType(propertyType, chip);
        }

        [Fact]
        public void LS6850ChannelsAndShiftGoToTheCardsBlockAndBack()
        {
            ScanBoardProperty prop = new ScanBoardProperty();
            // A shift of 100 is not a multiple of 16, so the write has to round it up to 112.
            ChipLS6850ExtendProperty chip = new ChipLS6850ExtendProperty { ChannelNum = 16, ShiftLenth = 100 };
            byte[] block = new byte[MaxValueInfo.MAX_PARAMETER_TABLE_LEN];
            // Byte 34 is set by hand so that the read-back can be seen to carry it into prop,
            // which is checked as LogicalDataGroupNum 3 at the end.
            block[34] = 3;
            Assert.True(chip.ToArray(prop, ref block));
            // Channels - 1 = 15 at 234; shift 100 rounded up to whole 16-channel groups: 7 * 16 = 112 at 236.
            Assert.Equal(new byte[] { 15, 0, 112, 0 }, new[] { block[234], block[235], block[236], block[237] });
            // Starting at 8 channels means the 16 asserted below can only have come from the
            // block.
            ChipLS6850ExtendProperty read = new ChipLS6850ExtendProperty { ChannelNum = 8 };
            Assert.True(read.FromArray(block, ref prop));
            Assert.Equal(16, read.ChannelNum);
            // The rounded 112 comes back, not the 100 that was set.
            Assert.Equal(112, read.ShiftLenth);
            Assert.Equal(3, prop.LogicalDataGroupNum);
        }

        [Theory]
        [InlineData(typeof(UC_Capability_ChipLS9025))]
        [InlineData(typeof(UC_Capability_ChipLS9001B))]
        public void LSCapabilityPanelShowsItsChipsCapability(Type panelType)
        {
            using (Form form = new Form())
            using (UserControl panel = (UserControl)Activator.CreateInstance(panelType))
            {
                form.Controls.Add(panel);
                // Showing the form and running DoEvents lets the panel's load-time code run before
                // its capability object is read.
                form.Show();
                Application.DoEvents();
                // Read by reflection, because the panel types share no type the test can cast to
                // for this property.
                IScanBoardNewCapability cap = (IScanBoardNewCapability)panelType.GetProperty("ScanBdCapability").GetValue(panel);
                // 1/16 scan, DCLK cycle 10, 2 refreshes of 2 parts of 4 sub-fields, blank 5, irregular card:
                // sub-field ((1000/f - 0.3) * 125000 / 10 - 2*2*5*16) / ((2*4*16 + 1) * 2).
                ScanBoardProperty prop = new ScanBoardProperty { DclkUnitCycle = 10, IsIrRegular = true, SubFields = 2, BlankUnitNumPerScan = 5 };
                prop.RefNumPerVs = 2;
                prop.SubFieldPart[0] = 4;
                // Scan type 16 is the 1/16 scan in the formula above.
                prop.StandardLedModuleProp.ScanType = (ScanType)16;
                // 60 Hz: (204583.3 - 320) / 258 = 791.72 → 791; 120 Hz: (100416.7 - 320) / 258 = 387.97 → 387.
                Assert.True(cap.UpdateParameters(prop, 60f));
                // 791.72 is truncated, not rounded, to 791.
                Assert.Equal(791, cap.TotalUnitNumPerSubField);
                Assert.True(cap.UpdateParameters(prop, 120f));
                Assert.Equal(387, cap.TotalUnitNumPerSubField);
            }
        }
    }
}
