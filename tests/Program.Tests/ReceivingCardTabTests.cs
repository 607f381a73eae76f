using System.Collections.Generic;
using ProtocalLibComomon;
using ScanBoardAccessor;
using SI.ControllerMode;
using SI.ControllerMode.Equipment;
using ThirdGenProtocolLib;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The V3 receiving-card route as the program joins it (the main window connected to the
    /// device-service stand-in) and the screen configuration's receiving-card tab on it.
    /// </summary>
    [Collection("Device service")]
    public class ReceivingCardTabTests
    {
        [Fact]
        public void MainWindowConnected_SetCommandBuildsTheMarsRoute()
        {
            MainWindowDeviceTests.WithMainWindow(form =>
            {
                Assert.Equal(EquipmentConnectionMode.Mars, SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode);
                SendScanBoardParameters.Instance.SetCommand(null);
                Assert.IsType<DataAccessor>(SendScanBoardParameters.Instance.Accessor);
                SelectedEquipmentManager.Instance.SelectedEquipmentList = new List<AbstractEquipment> { new MxControllerEquipment { IpAddress = "COM3", OutputId = 0, Index = 0, ConnectionMode = EquipmentConnectionMode.Mars } };
                try
                {
                    Assert.Equal(PackageResult.Success, SendScanBoardParameters.Instance.ParamRead.ReadFunctionList().Item1);
                }
                finally
                {
                    SelectedEquipmentManager.Instance.SelectedEquipmentList = new List<AbstractEquipment>();
                }
            });
        }
    }
}
