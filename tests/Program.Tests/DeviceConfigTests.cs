/*
 * Runs the port-level readers of the screen configuration against the device service, on COM3 with
 * its sending card and on COM9 with none. DeviceConfigManager calls depend on order:
 * ReadSenderLink must succeed before GetSBPosition yields the position that the function-table and
 * config reads take. RestDeviceState clears the flag tables in the shared
 * ComPortData.Instance.ScanBoardInfo, and the reads fill them again. Because that object is
 * shared, a failed read on COM9 overwrites the flags COM3 set. SenderPropertyAccessor answers
 * through a callback, so the test waits on an event.
 */
using System.Threading;
using BaseDataManager;
using BaseDataManager.DataManager;
using BaseDataManager.Mode.ScanBorad;
using HardwareFunctionManager.Mode;
using LCT.Utils.Models;
using SyveTra.GigabitSystem.CommonInfoAccessor;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// What the screen configuration reads of a port before it opens (DeviceConfigManager,
    /// ScanBoardVersionManager) and the sending card's own maker and model
    /// (SenderPropertyAccessor), against the device-service stand-in.
    /// </summary>
    [Collection("Device service")]
    public class DeviceConfigTests
    {
        private const string Port = "COM3";

        [Fact]
        public void DeviceConfigManagerFindsTheFirstCardAndKeepsTheFunctionTables()
        {
            DeviceTests.WithService(proxy =>
            {
                // The controller must be connected before any manager reads the port.
                Assert.True(proxy.ConnectController());
                DeviceConfigManager manager = new DeviceConfigManager(Port, proxy);
                Assert.True(manager.ReadSenderLink());
                ScanBoardPositionNew position;
                Assert.True(manager.GetSBPosition(out position));
                Assert.Equal(Port, position.SelectedPortName);
                Assert.Equal(0, position.PortIndex);
                Assert.Equal(0, position.ScanBdIndex);

                // After the reset both the success flag and each function flag read false, so the
                // true values below come only from the read that follows.
                manager.RestDeviceState();
                ComPortScanBoardInfo info = ComPortData.Instance.ScanBoardInfo;
                Assert.False(info.ScanFuncSuccess);
                Assert.False(info.ScanFunctionDic[ScanFunction.NoSenderCardMode]);

                Assert.True(manager.ReadScandBoardFunction(position));
                Assert.True(info.ScanFuncSuccess);
                Assert.True(info.ScanFunctionDic[ScanFunction.NoSenderCardMode]);
                Assert.False(info.ScanFunctionDic[ScanFunction.ErrorBitDetect]);
                Assert.True(manager.ReadScanBoardConfig02(position));
                // Byte 12 of the second config block is expected to be 0xFF from the service's
                // data.
                Assert.Equal(0xFF, manager.ScanBoardConfig02[12]);

                Assert.True(manager.ReadSenderFunction(position));
                Assert.True(info.SenderInfo.SenderFunctionSuccess);
                Assert.True(info.SenderInfo.SenderFunctionDic[SendFunction.ABL]);
                Assert.False(info.SenderInfo.SenderFunctionDic[SendFunction.EDE]);

                // The versions come from the card at the position found above, card 0 of output 0.
                ScanBoardCardVer ver = new ScanBoardVersionManager().GetScanBoardCardVer(proxy, position);
                Assert.Equal("1.0.2.3", ver.FPGAVersion);
                Assert.Equal("RecvFPGA_V1.0.2.3", ver.FPGAName);
                Assert.Equal("1.0.0.5", ver.MCUVersion);

                // A port without a sending card: nothing is found and the tables read as failed.
                DeviceConfigManager none = new DeviceConfigManager("COM9", proxy);
                // Without a sending card on COM9 every step fails, and the failed sender read
                // resets the shared flags that the COM3 read had set true.
                Assert.False(none.ReadSenderLink());
                Assert.False(none.GetSBPosition(out position));
                Assert.False(none.ReadSenderFunction(position));
                Assert.False(info.SenderInfo.SenderFunctionSuccess);
                Assert.False(info.SenderInfo.SenderFunctionDic[SendFunction.ABL]);
            });
        }

        [Fact]
        public void SenderPropertyAccessorReadsTheModelOfTheSendingCard()
        {
            DeviceTests.WithService(proxy =>
            {
                Assert.True(proxy.ConnectController());
                SenderInherentCallBackInfo got = null;
                object token = null;
                ManualResetEvent done = new ManualResetEvent(false);
                // The final argument comes back as the callback's user token, checked below to
                // equal the port name.
                new SenderPropertyAccessor(proxy, Port).GetInherentSetting(0, (info, userToken) => { got = info; token = userToken; done.Set(); }, Port);
                // The callback runs asynchronously, so the test waits up to 10 s for it.
                Assert.True(done.WaitOne(10000));
                Assert.Equal(ReadConfigRes.Success, got.ReadRes);
                Assert.Equal(0x0002, got.ModelID);
                Assert.Equal(Port, token);

                // Reset so the second wait cannot pass on the Set left from the first call.
                done.Reset();
                new SenderPropertyAccessor(proxy, "COM9").GetInherentSetting(0, (info, userToken) => { got = info; done.Set(); }, "COM9");
                Assert.True(done.WaitOne(10000));
                // On COM9 the callback still runs, with ReadRes SendFailed instead of a model.
                Assert.Equal(ReadConfigRes.SendFailed, got.ReadRes);
            });
        }
    }
}
