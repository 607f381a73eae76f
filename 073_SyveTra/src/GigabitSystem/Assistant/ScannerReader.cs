using System.Collections.Generic;
using System.Threading;
using Nova.Message.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.Assistant
{
    /// <summary>
    /// Reads one register block from several receiving cards through the device-service proxy,
    /// as TGProtocolParser builds its receiving-card reads (requester 0xFE, layer 1).
    /// </summary>
    public static class ScannerReader
    {
        private const byte SOURCE_ADDRESS = 0xFE;
        private const byte DEVICE_SCANNER = 1;

        /// <summary>Extra time beyond the requests' own timeouts before the batch is given up.</summary>
        private const int GRACE_TIME = 1000;

        /// <summary>
        /// Sends readData to every card of scanners at once; Then gets the completed requests in
        /// the order of scanners. A request the proxy refused, or that got no reply in time, is
        /// in the list with its results unchanged (PackResult NotExecuted) and no Data, so the
        /// caller's acknowledgement test fails for it. No proxy, no cards or no read: an empty list.
        /// </summary>
        public static ScannerRequestResult<List<PackageRequestReadData>> ReadAllScannerData(ILCTServerBaseProxy proxy, List<ScannerAddr> scanners, ReadDataStruct readData)
        {
            ScannerRequestResult<List<PackageRequestReadData>> result = new ScannerRequestResult<List<PackageRequestReadData>>();
            if (proxy == null || scanners == null || scanners.Count == 0 || readData == null)
            {
                result.Complete(new List<PackageRequestReadData>());
                return result;
            }

            PackageRequestReadData[] requests = new PackageRequestReadData[scanners.Count];
            int pending = scanners.Count;
            ManualResetEvent allDone = new ManualResetEvent(false);
            for (int i = 0; i < scanners.Count; i++)
            {
                int index = i;
                ScannerAddr scanner = scanners[i];
                requests[i] = new PackageRequestReadData(scanner.PortName, SOURCE_ADDRESS, scanner.SenderIndex, DEVICE_SCANNER, scanner.PortIndex, scanner.ScannerIndex,
                    (ushort)(readData.Address >> 16), (ushort)readData.Address, 0, readData.Timeout, readData.Tag, readData.Length, null,
                    (sender, e) =>
                    {
                        if (e != null && e.Request is PackageRequestReadData completed)
                        {
                            requests[index] = completed;
                        }
                        if (Interlocked.Decrement(ref pending) == 0)
                        {
                            allDone.Set();
                        }
                    });
            }
            for (int i = 0; i < requests.Length; i++)
            {
                if (!proxy.SendRequestReadData(requests[i]) && Interlocked.Decrement(ref pending) == 0)
                {
                    allDone.Set();
                }
            }
            result.CompleteWhenDone(allDone, readData.Timeout * requests.Length + GRACE_TIME, () => new List<PackageRequestReadData>(requests));
            return result;
        }
    }
}
