using System.Collections.Generic;
using System.Reflection;
using Nova.GigabitController;
using SyveTra.GigabitSystem.Common;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The screens (issue 16): the screen block the program keeps in the sending card, read by the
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
                MainWindowDeviceTests.Pump(() => form.SelectedPortName == "COM3", 30);
                Assert.Equal("COM3", form.SelectedPortName);
                Assert.Equal(CustomTransform.ModelIdToNSCarType(2), form.HWCardType);
                Assert.NotEqual(NSCardType.UnInit, form.HWCardType);
                Assert.Empty(form.AllCommPortLedDisplayDic["COM3"]);
            });
        }
    }
}
