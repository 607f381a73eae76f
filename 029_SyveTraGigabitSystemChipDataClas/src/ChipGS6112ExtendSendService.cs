/*
 * Sends GS6112R/GS6112V extended settings as two chained broadcast writes. The first write sends
 * config register bytes built from the chip ID low byte. Only if that request completes
 * successfully are the first-group bytes written to a fixed register address. The caller's
 * callback runs after the first request completes, on success or failure. The second write's
 * outcome is never reported back, and the return value only says whether the first request was
 * submitted.
 */
using Nova.Equipment.Protocol.TGProtocol;
using Nova.IO.Port;
using SyveTra.GigabitSystem.ChipDataClass.ExtendProperties;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;
using Nova.Message.Common;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// GS6112 系列扩展配置发送服务。
    /// </summary>
    public class ChipGS6112ExtendSendService
    {
        /// <summary>
        /// SendRegisterData splits this into a high half 0x0200 and a low half 0x008D.
        /// </summary>
        private const uint FirstGroupRegisterAddr = 0x0200008du;

        private const string ConfigRegisterTag = "SetConfigRegister";

        private const string FirstGroupRegisterTag = "SetConfigRegisterFirstGroup";

        /// <summary>
        /// The constructor does not check for null; SendExtendConfig checks instead and refuses to
        /// send.
        /// </summary>
        private readonly ILCTServerBaseProxy _serverProxy;

        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="serverProxy">LCT 通信代理。</param>
        public ChipGS6112ExtendSendService(ILCTServerBaseProxy serverProxy)
        {
            _serverProxy = serverProxy;
        }

        /// <summary>
        /// 发送 GS6112R / GS6112V 扩展配置。
        /// </summary>
        /// <param name="portName">串口名，如 COM1。</param>
        /// <param name="extendProperty">扩展配置属性。</param>
        /// <param name="chipIdLow">芯片 ID 低字节。</param>
        /// <param name="completionCallback">配置请求完成后的回调。</param>
        /// <returns>是否成功提交第一个配置请求。</returns>
        public bool SendExtendConfig(
            string portName,
            ChipGS6112RGBVExtendProperty extendProperty,
            byte chipIdLow,
            CompletePackageRequestEventHandler completionCallback)
        {
            // On any of these inputs nothing is sent and completionCallback is never invoked.
            if (_serverProxy == null || string.IsNullOrEmpty(portName) || extendProperty == null)
            {
                return false;
            }

            byte[] configRegisterBytes = extendProperty.BuildConfigRegisterBytes(chipIdLow);
            // The lambda captures portName and extendProperty, so the first-group bytes are read
            // when the first request completes, not when this method is called.
            CompletePackageRequestEventHandler configCompleteHandler = (sender, e) =>
            {
                // A failed or unacknowledged config write stops the chain here, so the first group
                // is never written.
                if (IsRequestSuccessful(e))
                {
                    byte[] firstGroupBytes = extendProperty.GetFirstGroupBytes();
                    SendRegisterData(
                        portName,
                        FirstGroupRegisterAddr,
                        firstGroupBytes,
                        FirstGroupRegisterTag);
                }

                // This runs on both outcomes, right after the second write is submitted, not after
                // it completes.
                if (completionCallback != null)
                {
                    completionCallback(sender, e);
                }
            };

            PackageRequestWriteData request =
                TGProtocolParser.SetConfigRegister(
                    portName,
                    SystemAddress.SENDER_BROADCAST_ADDRESS,
                    SystemAddress.PORT_BROADCAST_ADDRESS,
                    SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                    CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                    ConfigRegisterTag,
                    false,
                    configRegisterBytes,
                    null,
                    configCompleteHandler);

            return _serverProxy.SendRequestWriteData(request);
        }

        private void SendRegisterData(
            string portName,
            uint dataAddr,
            byte[] data,
            string tag)
        {
            // An empty or null first group means nothing is sent and no error is raised.
            if (data == null || data.Length == 0)
            {
                return;
            }

            // Worked example: 0x0200008D >> 16 gives 0x0200, and the ushort cast below keeps only
            // the low 16 bits, 0x008D.
            ushort addrH = (ushort)(dataAddr >> 16);
            ushort addrL = (ushort)dataAddr;

            PackageRequestWriteData request =
                new PackageRequestWriteData(
                    portName,
                    (byte)254,
                    (byte)255,
                    (byte)1,
                    (byte)255,
                    (ushort)65535,
                    addrH,
                    addrL,
                    (byte)0,
                    CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                    tag,
                    false,
                    data,
                    data.Length,
                    null,
                    null);

            // The submission result is discarded, and with no completion handler a failure here
            // goes unnoticed.
            _serverProxy.SendRequestWriteData(request);
        }

        /// <summary>
        /// A null event or request counts as failure. All three checks must pass: a zero ack code
        /// and SUCCESS for both the communication and the package result.
        /// </summary>
        private static bool IsRequestSuccessful(CompletePackageRequestEventArgs e)
        {
            return e != null &&
                   e.Request != null &&
                   e.Request.AckCode == 0 &&
                   e.Request.CommResult == CommResults.SUCCESS &&
                   e.Request.PackResult == PackageResults.SUCCESS;
        }
    }
}
