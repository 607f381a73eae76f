/*
 * Each public method only fixes the device byte (sending card 0, receiving card 1) and passes on
 * to Receive or Send. Those build a read or write package from the position, split the 32-bit
 * address into its high and low 16-bit halves, and submit it through the proxy. The calling thread
 * then blocks on an event that the package's completion callback sets. A result counts only when
 * IsCompleteOK accepts the package; otherwise, or on a timeout, the caller gets null or false.
 */
using System.Threading;
using LCT.Utils.Models;
using Nova.IO.Port;
using Nova.Message.Common;
using SyveTra.Message.Client;

namespace LCT.DataManager.TGDataManager
{
    /// <summary>
    /// Blocking register reads and writes through the device-service proxy, addressed by a card
    /// position: the sending card itself (…BySender) or a receiving card behind it (…ByScanner).
    /// A read returns the bytes, or null when the request failed or did not complete in time.
    /// </summary>
    public static class MarsDataSend
    {
        /// <summary>
        /// Source byte given to every request package this class builds.
        /// </summary>
        private const byte SOURCE_ADDRESS = 0xFE;
        private const byte DEVICE_SENDER = 0;
        private const byte DEVICE_SCANNER = 1;
        /// <summary>
        /// Serves both as the default request timeout and as the extra margin each wait adds on
        /// top, so a default read waits 1000 × 1 + 1000 = 2000 ms.
        /// </summary>
        private const int DEFAULT_TIMEOUT = 1000;

        public static byte[] ReceiveCommandBySender(ILCTServerBaseProxy serverProxy, ScanBoardPositionNew position, uint address, string tag, int length, int timeout = DEFAULT_TIMEOUT, int timeoutMultiple = 1)
        {
            return Receive(serverProxy, position, DEVICE_SENDER, address, tag, length, timeout, timeoutMultiple);
        }

        public static byte[] ReceiveCommandByScanner(ILCTServerBaseProxy serverProxy, ScanBoardPositionNew position, uint address, string tag, int length, int timeout = DEFAULT_TIMEOUT, int timeoutMultiple = 1)
        {
            return Receive(serverProxy, position, DEVICE_SCANNER, address, tag, length, timeout, timeoutMultiple);
        }

        public static bool SendCommandBySender(ILCTServerBaseProxy serverProxy, ScanBoardPositionNew position, uint address, string tag, byte[] data, int timeout = DEFAULT_TIMEOUT)
        {
            return Send(serverProxy, position, DEVICE_SENDER, address, tag, data, timeout);
        }

        public static bool SendCommandByScanner(ILCTServerBaseProxy serverProxy, ScanBoardPositionNew position, uint address, string tag, byte[] data, int timeout = DEFAULT_TIMEOUT)
        {
            return Send(serverProxy, position, DEVICE_SCANNER, address, tag, data, timeout);
        }

        private static bool IsCompleteOK(PackageBase pack)
        {
            // All three must hold: package without error, communication OK and a zero acknowledge
            // code; anything else counts as a failure.
            return pack.PackResult == PackageResults.PackWithoutErr && pack.CommResult == CommResults.CommunicationOK && pack.AckCode == 0;
        }

        /// <summary>
        /// The request carries timeout; this thread waits timeout × timeoutMultiple (callers
        /// raise the multiple for blocks that take long on the line).
        /// </summary>
        private static byte[] Receive(ILCTServerBaseProxy serverProxy, ScanBoardPositionNew position, byte deviceType, uint address, string tag, int length, int timeout, int timeoutMultiple)
        {
            // A zero or negative length returns null without sending anything.
            if (serverProxy == null || position == null || length <= 0)
            {
                return null;
            }
            byte[] result = null;
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                // The address goes out in two halves: for 0x02000220 the high half is 0x0200 and
                // the low half 0x0220.
                PackageRequestReadData request = new PackageRequestReadData(position.SelectedPortName, SOURCE_ADDRESS, (byte)position.SenderIndex, deviceType,
                    (byte)position.PortIndex, (ushort)position.ScanBdIndex, (ushort)(address >> 16), (ushort)address, 0, timeout, tag, length, null,
                    (sender, e) =>
                    {
                        PackageRequestReadData read = (PackageRequestReadData)e.Request;
                        if (IsCompleteOK(read))
                        {
                            // result stays null when the package failed, so a completed but failed
                            // read looks to the caller the same as a timeout.
                            result = read.Data;
                        }
                        // Set whether or not the read succeeded, so the waiting thread wakes as
                        // soon as the package completes.
                        done.Set();
                    });
                if (!serverProxy.SendRequestReadData(request))
                {
                    // The proxy did not take the request, so no callback is waited for.
                    return null;
                }
                // Example: timeout 1000 and multiple 3 wait 1000 × 3 + 1000 = 4000 ms; a multiple
                // below 1 counts as 1.
                if (!done.WaitOne(timeout * System.Math.Max(1, timeoutMultiple) + DEFAULT_TIMEOUT))
                {
                    return null;
                }
            }
            return result;
        }

        private static bool Send(ILCTServerBaseProxy serverProxy, ScanBoardPositionNew position, byte deviceType, uint address, string tag, byte[] data, int timeout)
        {
            if (serverProxy == null || position == null || data == null)
            {
                return false;
            }
            bool ok = false;
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                PackageRequestWriteData request = new PackageRequestWriteData(position.SelectedPortName, SOURCE_ADDRESS, (byte)position.SenderIndex, deviceType,
                    (byte)position.PortIndex, (ushort)position.ScanBdIndex, (ushort)(address >> 16), (ushort)address, 0, timeout, tag, false, data, data.Length, null,
                    (sender, e) =>
                    {
                        // ok is true only when the write package passes IsCompleteOK.
                        ok = IsCompleteOK(e.Request);
                        done.Set();
                    });
                if (!serverProxy.SendRequestWriteData(request))
                {
                    return false;
                }
                // Writes wait the request timeout plus the 1000 ms margin, with no multiple.
                if (!done.WaitOne(timeout + DEFAULT_TIMEOUT))
                {
                    return false;
                }
            }
            return ok;
        }
    }
}
