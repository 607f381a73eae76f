/*
 * Wraps the server proxy with typed reads and writes of four-color scanner-card registers: the
 * multi-batch switch, brightness, cabinet layout, flash topology, batch coefficients, and matrix
 * adjust and operation commands. Single-card methods pass a scan board position, register address,
 * command name and length or payload to TGDataManager.MarsDataSend, and treat a missing or short
 * reply as failure. Screen-scope methods rewrite each target's port or scan board index to a
 * broadcast address so one command reaches many cards. Static builders lay out the byte payloads,
 * and ModuleIndexToMask turns a module index into the 32-bit module mask used by operation
 * commands.
 */
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI.FourColorMultiBatch.Models;
using Nova.Equipment.Protocol.TGProtocol;
using TGDataManager = LCT.DataManager.TGDataManager;
using LCT.Utils.Models;
using SyveTra.Message.Client;
using Nova.Message.Common;

namespace SyveTra.GigabitSystem.UI.FourColorMultiBatch.Protocol
{
    public class FourColorHwClient
    {
        /// <summary>
        /// Shared by every call. Screen-scope methods return false up front when it is null, while
        /// single-card methods pass it through as is.
        /// </summary>
        private readonly ILCTServerBaseProxy _serverProxy;

        public FourColorHwClient(ILCTServerBaseProxy serverProxy)
        {
            _serverProxy = serverProxy;
        }

        public bool TryReadMultiBatchSwitch(ScanBoardPositionNew scanBd, out bool isOn)
        {
            isOn = false;
            var data = TGDataManager.MarsDataSend.ReceiveCommandByScanner(
                _serverProxy, scanBd,
                FourColorProtocolAddresses.MultiBatchSwitchAddr,
                "GetFourColorMultiBatchSwitch",
                FourColorProtocolAddresses.MultiBatchSwitchLength);
            // A reply shorter than the register length is treated as a failed read, and isOn stays
            // false.
            if (data == null || data.Length < FourColorProtocolAddresses.MultiBatchSwitchLength)
                return false;
            // Only the SwitchOnValue byte reads as on; any other value, not just SwitchOffValue,
            // reads as off.
            isOn = data[0] == FourColorProtocolAddresses.SwitchOnValue;
            return true;
        }

        public bool TryWriteMultiBatchSwitch(ScanBoardPositionNew scanBd, bool isOn)
        {
            var data = new[] { isOn ? FourColorProtocolAddresses.SwitchOnValue : FourColorProtocolAddresses.SwitchOffValue };
            return TGDataManager.MarsDataSend.SendCommandByScanner(
                _serverProxy, scanBd,
                FourColorProtocolAddresses.MultiBatchSwitchAddr,
                "SetFourColorMultiBatchSwitch",
                data);
        }

        /// <summary>
        /// Screen-scope: send multi-batch switch to every scanner behind each
        /// target sender/port, using the scanner broadcast address.
        /// </summary>
        public bool TryWriteScreenMultiBatchSwitch(System.Collections.Generic.IEnumerable<ScanBoardPositionNew> targets, bool isOn)
        {
            if (_serverProxy == null || targets == null) return false;
            var data = new[] { isOn ? FourColorProtocolAddresses.SwitchOnValue : FourColorProtocolAddresses.SwitchOffValue };
            bool anySent = false;
            foreach (var t in targets)
            {
                if (string.IsNullOrEmpty(t.SelectedPortName))
                    continue;
                // Sender and port come from the target, but the scan board index becomes the
                // broadcast address, so every scanner behind that port receives the switch.
                var pos = new ScanBoardPositionNew
                {
                    SelectedPortName = t.SelectedPortName,
                    SenderIndex = t.SenderIndex,
                    PortIndex = t.PortIndex,
                    ScanBdIndex = (int)SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                };
                if (TGDataManager.MarsDataSend.SendCommandByScanner(
                        _serverProxy, pos,
                        FourColorProtocolAddresses.MultiBatchSwitchAddr,
                        "SetFourColorMultiBatchSwitch",
                        data))
                    anySent = true;
            }
            // True if at least one target was sent, even when others failed; targets without a
            // port name are skipped.
            return anySent;
        }

        public bool TryReadBrightness(ScanBoardPositionNew scanBd, out byte brightness)
        {
            // brightness stays 0 when the read fails; only the first byte of the reply is used.
            brightness = 0;
            var data = TGDataManager.MarsDataSend.ReceiveCommandByScanner(
                _serverProxy, scanBd,
                FourColorProtocolAddresses.BrightnessAddr,
                "GetFourColorBrightness",
                FourColorProtocolAddresses.BrightnessLength);
            if (data == null || data.Length < FourColorProtocolAddresses.BrightnessLength)
                return false;
            brightness = data[0];
            return true;
        }

        public bool TryWriteBrightness(ScanBoardPositionNew scanBd, byte brightness)
        {
            return TGDataManager.MarsDataSend.SendCommandByScanner(
                _serverProxy, scanBd,
                FourColorProtocolAddresses.BrightnessAddr,
                "SetFourColorBrightness",
                new[] { brightness });
        }

        /// <summary>
        /// Screen-scope global brightness: send global brightness to every
        /// target sender/port, addressed to the scanner broadcast address.
        /// </summary>
        public bool TryWriteGlobalBrightness(System.Collections.Generic.IEnumerable<ScanBoardPositionNew> targets, byte brightness)
        {
            if (_serverProxy == null || targets == null) return false;
            bool anySent = false;
            foreach (var t in targets)
            {
                if (string.IsNullOrEmpty(t.SelectedPortName))
                    continue;
                // The global brightness request goes straight through the proxy instead of
                // MarsDataSend. Its result is not checked, so any target with a port name counts
                // as sent.
                PackageRequestWriteData req = TGProtocolParser.SetGlobalBrightness(
                    t.SelectedPortName,
                    (byte)t.SenderIndex,
                    (byte)t.PortIndex,
                    SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                    CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                    "SendGlobalBright",
                    false,
                    brightness,
                    null,
                    null);
                _serverProxy.SendRequestWriteData(req);
                anySent = true;
            }
            return anySent;
        }

        public bool TryReadCabinetOverwrite(ScanBoardPositionNew scanBd, out CabinetOverwriteInfo info)
        {
            // info is non-null even on failure; the reply is decoded by
            // CabinetOverwriteInfo.FromBytes.
            info = new CabinetOverwriteInfo();
            var data = TGDataManager.MarsDataSend.ReceiveCommandByScanner(
                _serverProxy, scanBd,
                FourColorProtocolAddresses.CabinetOverwriteAddr,
                "GetCabinetOverwrite",
                FourColorProtocolAddresses.CabinetOverwriteLength);
            if (data == null || data.Length < FourColorProtocolAddresses.CabinetOverwriteLength)
                return false;
            info = CabinetOverwriteInfo.FromBytes(data);
            return true;
        }

        public bool TryWriteCabinetOverwrite(ScanBoardPositionNew scanBd, CabinetOverwriteInfo info)
        {
            if (info == null)
                return false;
            return TGDataManager.MarsDataSend.SendCommandByScanner(
                _serverProxy, scanBd,
                FourColorProtocolAddresses.CabinetOverwriteAddr,
                "SetCabinetOverwrite",
                info.ToBytes());
        }

        public bool TryReadFlashTopology(ScanBoardPositionNew scanBd, out FlashTopology topology)
        {
            // topology stays null on any failed or short read.
            topology = null;
            var data = TGDataManager.MarsDataSend.ReceiveCommandByScanner(
                _serverProxy, scanBd,
                FourColorProtocolAddresses.FlashTopologyAddr,
                "ReadCFlashTopology",
                FourColorProtocolAddresses.FlashTopologyLength);
            if (data == null || data.Length < FourColorProtocolAddresses.FlashTopologyLength)
                return false;
            // Decoding is left to FlashTopology; a null result makes the read fail.
            topology = FlashTopology.LightPlankFlashTopologyByteChangeValue(data);
            return topology != null;
        }

        /// <summary>
        /// Read batch coefficients (42 bytes per module).
        /// </summary>
        public bool TryReadBatchCoef(ScanBoardPositionNew scanBd, int moduleIndex, out byte[] coefData, int moduleCount = 1)
        {
            coefData = null;

            int perModuleLen = FourColorProtocolAddresses.BatchCoefficientLength; // 42
            int addrModuleIndex = moduleIndex;
            int length = perModuleLen;

            // For "read all" (moduleIndex < 0 or 0xFF), read from module 0 and append all modules.
            if (addrModuleIndex < 0 || addrModuleIndex == 0xFF)
            {
                addrModuleIndex = 0;
                // moduleCount is clamped to 1..32, so a read-all request for 40 modules reads 32 ×
                // 42 = 1344 bytes starting at module 0.
                int count = moduleCount < 1 ? 1 : moduleCount;
                if (count > 32) count = 32;
                length = perModuleLen * count;
            }

            // Each module's block follows the previous one: module 3 starts at
            // BatchCoefficientAddr + 3 × 42 = BatchCoefficientAddr + 126.
            uint addr = FourColorProtocolAddresses.BatchCoefficientAddr
                      + (uint)(addrModuleIndex * perModuleLen);

            var data = TGDataManager.MarsDataSend.ReceiveCommandByScanner(
                _serverProxy, scanBd,
                addr,
                "GetFourColorBatchCoef",
                length);

            // Any short reply fails the whole read; bytes beyond length are dropped by the copy
            // below.
            if (data == null || data.Length < length)
                return false;

            // coefData is a fresh array of exactly length bytes, with module 0's block first when
            // reading all.
            coefData = new byte[length];
            System.Buffer.BlockCopy(data, 0, coefData, 0, length);
            return true;
        }

        public bool TryWriteBatchCoef(ScanBoardPositionNew scanBd, int moduleIndex, byte[] coefData)
        {
            // Only a minimum length is checked; the whole array is sent starting at the module's
            // address.
            if (coefData == null || coefData.Length < FourColorProtocolAddresses.BatchCoefficientLength)
                return false;

            // Both 0xFF and negative indexes write at module 0's address. Unlike TryReadBatchCoef,
            // there is no count clamp here.
            int moduleOffset = moduleIndex == 0xFF ? 0 : (moduleIndex < 0 ? 0 : moduleIndex);
            uint addr = FourColorProtocolAddresses.BatchCoefficientAddr
                      + (uint)(moduleOffset * FourColorProtocolAddresses.BatchCoefficientLength);
            return TGDataManager.MarsDataSend.SendCommandByScanner(
                _serverProxy, scanBd,
                addr,
                "SetFourColorBatchCoef",
                coefData);
        }

        public bool TrySendOperCommand(
            ScanBoardPositionNew scanBd,
            byte order,
            int moduleIndex)
        {
            return TrySendOperCommand(scanBd, order, moduleIndex, FourColorProtocolAddresses.OperColorMaskAll);
        }

        public bool TrySendOperCommand(
            ScanBoardPositionNew scanBd,
            byte order,
            int moduleIndex,
            byte colorMask)
        {
            // An index above 31, other than 0xFF, maps to an empty mask; see ModuleIndexToMask.
            uint moduleMask = ModuleIndexToMask(moduleIndex);
            return TrySendOperCommand(scanBd, order, moduleMask, colorMask);
        }

        public bool TrySendOperCommand(
            ScanBoardPositionNew scanBd,
            byte order,
            uint moduleMask,
            byte colorMask)
        {
            // This overload takes a ready-made mask, so several modules can be targeted at once by
            // OR-ing their bits.
            var data = BuildOperPayload(order, moduleMask, colorMask);
            return TGDataManager.MarsDataSend.SendCommandByScanner(
                _serverProxy, scanBd,
                FourColorProtocolAddresses.MultiMatrixOperCmdAddr,
                "FourColorMatrixOper",
                data);
        }

        /// <summary>
        /// Screen-scope: send a matrix operation (save/reset/erase/apply/undo) to every
        /// port and scanner of each target sender, one command per sender.
        /// </summary>
        public bool TrySendSenderBroadcastOper(
            System.Collections.Generic.IEnumerable<ScanBoardPositionNew> senderTargets,
            byte order,
            int moduleIndex,
            byte colorMask,
            out ScanBoardPositionNew lastSenderTarget,
            out bool hasLastSender)
        {
            // Both out values are set before the null checks so they are defined on every return
            // path.
            lastSenderTarget = default(ScanBoardPositionNew);
            hasLastSender = false;
            if (_serverProxy == null || senderTargets == null)
                return false;

            bool anySent = false;
            bool allSuccess = true;
            foreach (var t in senderTargets)
            {
                if (string.IsNullOrEmpty(t.SelectedPortName))
                    continue;

                // Port and scan board indexes both become broadcast addresses, so one command per
                // sender covers every port and card behind it.
                var pos = new ScanBoardPositionNew
                {
                    SelectedPortName = t.SelectedPortName,
                    SenderIndex = t.SenderIndex,
                    PortIndex = (int)SystemAddress.PORT_BROADCAST_ADDRESS,
                    ScanBdIndex = (int)SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                };

                // Each sender is still tried after an earlier failure.
                if (TrySendOperCommand(pos, order, moduleIndex, colorMask))
                {
                    anySent = true;
                    // lastSenderTarget holds the caller's original target, not the broadcast
                    // position, and is the last sender whose command succeeded.
                    lastSenderTarget = t;
                    hasLastSender = true;
                }
                else
                {
                    allSuccess = false;
                }
            }
            // Unlike the switch and brightness broadcasts, this returns true only when every
            // attempted sender succeeded.
            return anySent && allSuccess;
        }

        /// <summary>
        /// Send the RGBW adjust command with a prebuilt payload.
        /// </summary>
        public bool TrySendAdjustCommand(ScanBoardPositionNew scanBd, byte[] payload)
        {
            // Null and empty payloads are rejected before any send; payload content is not
            // checked.
            if (payload == null || payload.Length == 0)
                return false;

            return TGDataManager.MarsDataSend.SendCommandByScanner(
                _serverProxy, scanBd,
                FourColorProtocolAddresses.MultiMatrixAdjustCmdAddr,
                "FourColorMatrixAdjust",
                payload);
        }

        /// <summary>
        /// Build the 47-byte adjust payload from a 21-value incremental matrix.
        /// Module index 0xFF addresses all modules; values are written as
        /// little-endian int16 starting at byte 5.
        /// </summary>
        public static byte[] BuildIncrementalAdjustPayload(int[] matrix21, int moduleIndex)
        {
            // Returns null, not an empty buffer, for a missing or short matrix; entries past the
            // 21st are ignored.
            if (matrix21 == null || matrix21.Length < 21)
                return null;

            if (moduleIndex < 0) moduleIndex = 0;

            // Fixed 47-byte frame: byte 0 is 2, bytes 3 and 4 stay zero, and bytes 5 to 46 hold
            // the 21 values at two bytes each.
            var buf = new byte[47];
            buf[0] = 2;
            // Module index 255 sets both selector bytes to 255; any other index sets byte 1 to 1
            // and byte 2 to the index, with negatives already clamped to 0.
            buf[1] = (moduleIndex == 255) ? (byte)255 : (byte)1;
            buf[2] = (moduleIndex == 255) ? (byte)255 : (byte)moduleIndex;
            for (int i = 0; i < 21; i++)
            {
                // Each value is written low byte first and keeps only its low 16 bits: -3 becomes
                // FD FF, 300 becomes 2C 01, and 70000 wraps to 70 11.
                int val = matrix21[i];
                buf[5 + i * 2] = (byte)(val & 0xFF);
                buf[5 + i * 2 + 1] = (byte)((val >> 8) & 0xFF);
            }
            return buf;
        }

        /// <summary>
        /// These convenience overloads route through ModuleIndexToMask and default to the all-color
        /// mask.
        /// </summary>
        public static byte[] BuildOperPayload(byte order, int moduleIndex)
        {
            return BuildOperPayload(order, moduleIndex, FourColorProtocolAddresses.OperColorMaskAll);
        }

        public static byte[] BuildOperPayload(byte order, int moduleIndex, byte colorMask)
        {
            return BuildOperPayload(order, ModuleIndexToMask(moduleIndex), colorMask);
        }

        public static byte[] BuildOperPayload(byte order, uint moduleMask, byte colorMask)
        {
            // Six bytes: order, the module mask low byte first, then the color mask. Example:
            // OperOrderSave for module 2 with the default mask gives 01 04 00 00 00 FF.
            return new[]
            {
                order,
                (byte)(moduleMask & 0xFF),
                (byte)((moduleMask >> 8) & 0xFF),
                (byte)((moduleMask >> 16) & 0xFF),
                (byte)((moduleMask >> 24) & 0xFF),
                colorMask,
            };
        }

        public static uint ModuleIndexToMask(int moduleIndex)
        {
            // Negative indexes select module 0 and 0xFF selects all 32 bits. Indexes 32 to 254 and
            // above 255 give 0, which addresses no module. Example: index 5 gives 0x20.
            if (moduleIndex < 0)
                moduleIndex = 0;
            if (moduleIndex == 0xFF)
                return 0xFFFFFFFF;
            if (moduleIndex > 31)
                return 0;
            return (uint)(1u << moduleIndex);
        }
    }
}
