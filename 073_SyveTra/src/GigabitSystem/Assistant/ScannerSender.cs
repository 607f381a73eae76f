using System.Collections.Generic;
using System.Threading;
using Nova.IO.Port;
using Nova.Message.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.Assistant
{
    /// <summary>
    /// Writes one register block to several receiving cards (or ports, by broadcast) through the
    /// device-service proxy, as TGProtocolParser builds its receiving-card writes (requester 0xFE,
    /// layer 1, no read-back).
    /// </summary>
    public static class ScannerSender
    {
        private const byte SOURCE_ADDRESS = 0xFE;
        private const byte DEVICE_SCANNER = 1;

        /// <summary>Extra time beyond the requests' own timeouts before the batch is given up.</summary>
        private const int GRACE_TIME = 1000;

        /// <summary>
        /// Sends writeData to every entry of scanners at once; Then gets one flag per entry, in
        /// the order of scanners: true when the write was acknowledged (packed without error,
        /// communication OK, ack code 0), false when the proxy refused it, the card said no or no
        /// reply came in time. No proxy, no cards or no data: an empty list.
        /// </summary>
        public static ScannerRequestResult<List<bool>> SendAllScannerData(ILCTServerBaseProxy proxy, List<ScannerAddr> scanners, WriteDataStruct writeData)
        {
            ScannerRequestResult<List<bool>> result = new ScannerRequestResult<List<bool>>();
            if (proxy == null || scanners == null || scanners.Count == 0 || writeData == null || writeData.Data == null)
            {
                result.Complete(new List<bool>());
                return result;
            }

            bool[] acknowledged = new bool[scanners.Count];
            PackageRequestWriteData[] requests = new PackageRequestWriteData[scanners.Count];
            int pending = scanners.Count;
            ManualResetEvent allDone = new ManualResetEvent(false);
            for (int i = 0; i < scanners.Count; i++)
            {
                int index = i;
                ScannerAddr scanner = scanners[i];
                requests[i] = new PackageRequestWriteData(scanner.PortName, SOURCE_ADDRESS, scanner.SenderIndex, DEVICE_SCANNER, scanner.PortIndex, scanner.ScannerIndex,
                    (ushort)(writeData.Address >> 16), (ushort)writeData.Address, 0, writeData.Timeout, writeData.Tag, false, writeData.Data, writeData.Data.Length, null,
                    (sender, e) =>
                    {
                        PackageBase completed = e?.Request;
                        acknowledged[index] = completed != null && completed.PackResult == PackageResults.PackWithoutErr
                            && completed.CommResult == CommResults.CommunicationOK && completed.AckCode == 0;
                        if (Interlocked.Decrement(ref pending) == 0)
                        {
                            allDone.Set();
                        }
                    });
            }
            for (int i = 0; i < requests.Length; i++)
            {
                if (!proxy.SendRequestWriteData(requests[i]) && Interlocked.Decrement(ref pending) == 0)
                {
                    allDone.Set();
                }
            }
            // A late acknowledgement cannot turn a flag true once the batch is handed over: the list is a copy.
            result.CompleteWhenDone(allDone, writeData.Timeout * requests.Length + GRACE_TIME, () => new List<bool>(acknowledged));
            return result;
        }
    }
}
