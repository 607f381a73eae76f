using System;
using System.Collections.Concurrent;
using System.Threading;
using Nova.IO.Port;
using Nova.Lct.Framework.Common;
using Nova.Message.Common;
using SyveTra.GigabitSystem.Log;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.HWConfigAccessor
{
    /// <summary>
    /// Blocking transport through the device-service proxy: special packs and writes that wait
    /// for their completion.
    /// </summary>
    public static class CommonMarsTransportOperate
    {
        /// <summary>
        /// How many times its timeout a caller waits for a request to complete (raised for
        /// operations the cards answer slowly). Shared by every caller.
        /// </summary>
        public static int _timeoutMultiple = 1;

        /// <summary>Seconds of the special packs started here, by id.</summary>
        private static readonly ConcurrentDictionary<byte, ushort> _specialPacks = new ConcurrentDictionary<byte, ushort>();

        /// <summary>Starts the special pack packId, whose requests may each take timeOut seconds.</summary>
        public static bool SendStartRequestSpecialPacke(ILCTServerBaseProxy serverProxy, byte packId, ushort timeOut, out int offset)
        {
            offset = 0;
            if (serverProxy == null || !serverProxy.SendStartRequestSpecialPacke(new SpecialPackageRequest(packId, timeOut), out offset))
            {
                return false;
            }
            _specialPacks[packId] = timeOut;
            return true;
        }

        /// <summary>
        /// Writes data and waits for the reply; true only for a clean, acknowledged success. A
        /// failed write is tried again up to retryCount more times. specialPackId ties the write
        /// to a started special pack (0: none).
        /// </summary>
        public static bool CommonSendCommandEx(DataType dataType, ILCTServerBaseProxy serverProxy, string portName, byte srcAddr, byte desAddr,
            byte deviceType, byte portAddr, ushort scanBoardAddr, ushort addrHigh, ushort addrLow, byte specialPackId, int timeout, string tag,
            bool isVerify, byte[] data, EventHandler beforeSendHandler, int retryCount)
        {
            if (serverProxy == null || data == null)
            {
                return false;
            }
            for (int attempt = 0; attempt <= Math.Max(0, retryCount); attempt++)
            {
                bool ok = false;
                bool completed;
                using (ManualResetEvent done = new ManualResetEvent(false))
                {
                    PackageRequestWriteData request = new PackageRequestWriteData(portName, srcAddr, desAddr, deviceType, portAddr, scanBoardAddr,
                        addrHigh, addrLow, 0, timeout, tag, isVerify, data, data.Length, beforeSendHandler,
                        (s, e) =>
                        {
                            ok = e.Request.PackResult == PackageResults.PackWithoutErr && e.Request.CommResult == CommResults.CommunicationOK && e.Request.AckCode == 0;
                            done.Set();
                        });
                    request.Reserved2 = specialPackId;
                    if (!serverProxy.SendRequestWriteData(request))
                    {
                        return false;
                    }
                    completed = done.WaitOne(WaitMilliseconds(timeout, specialPackId));
                }
                if (completed && ok)
                {
                    return true;
                }
                SystemLogCtrl.Error(string.Format("CommonSendCommandEx {0} {1} 0x{2:X4}{3:X4} failed (attempt {4}).", dataType, tag, addrHigh, addrLow, attempt + 1));
            }
            return false;
        }

        /// <summary>The request's timeout times _timeoutMultiple; a special pack's requests may take its own timeout on top.</summary>
        private static int WaitMilliseconds(int timeout, byte specialPackId)
        {
            long wait = (long)Math.Max(timeout, 1000) * Math.Max(1, _timeoutMultiple);
            ushort packSeconds;
            if (specialPackId != 0 && _specialPacks.TryGetValue(specialPackId, out packSeconds))
            {
                wait += packSeconds * 1000L;
            }
            return (int)Math.Min(int.MaxValue, wait);
        }
    }
}
