/*
 * Keeps one TCP connection to the device service, shared by registration, handshakes, equipment
 * listing and request execution. Each of these holds _ioLock while using the connection, so one
 * caller's frames never interleave with another's. Register sends a hello, and ConnectController
 * then replaces EquipmentTable under EquimentObject and raises the connect events. The Send* calls
 * only queue a request; the background worker started by Initalize takes requests in order, runs
 * Execute and then calls the completion handler. Initalize must have run and registration must
 * have succeeded before any request is taken, and while auto-connect is on a timer repeats the
 * hello and refreshes the table.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Nova.IO.Port;
using Nova.Message.Common;

namespace SyveTra.Message.Client
{
    /// <summary>
    /// Proxy to the local device service (MarsServerProvider), which owns the sending cards'
    /// ports. It registers with the service, mirrors the equipment it holds into EquipmentTable
    /// and runs register requests one after the other on a worker thread, calling each request's
    /// completion handler with its results. The service is reached over TCP at ServerHost and
    /// ServerPort (app settings "MarsServerProviderHost", "MarsServerProviderPort").
    /// </summary>
    public class LCTServerMessageProxy : ILCTServerBaseProxy
    {
        /// <summary>
        /// Milliseconds, used both as the wait for the TCP connect and as the receive timeout for
        /// the hello and the equipment listing.
        /// </summary>
        private const int CONNECT_TIMEOUT = 2000;
        /// <summary>
        /// Receive timeout in milliseconds for a request whose own Timeout is zero or negative.
        /// </summary>
        private const int DEFAULT_REQUEST_TIMEOUT = 1500;

        /// <summary>
        /// Guards _client and _stream. A frame and its reply are exchanged under this lock, so the
        /// thread that sent a request is the one that reads its reply.
        /// </summary>
        private readonly object _ioLock = new object();
        /// <summary>
        /// Filled by Enqueue from any thread and drained by the worker thread.
        /// </summary>
        private BlockingCollection<PackageBase> _requests;
        private Thread _worker;
        private Timer _handshakeTimer;
        private TcpClient _client;
        private NetworkStream _stream;
        private string _clientName;
        /// <summary>
        /// The settings are read once, when the proxy is made. SetServerAddress can replace them,
        /// and the new address is used on the next connect.
        /// </summary>
        private string _host = ServerHost;
        private int _port = ServerPort;

        public LCTServerMessageProxy()
        {
            EquipmentTable = new Dictionary<string, EquipmentInfo>();
            HandshakeServerProviderInterval = 5000;
        }

        /// <summary>Host of the device service; loopback unless a setting says otherwise.</summary>
        public static string ServerHost
        {
            // With no "MarsServerProviderHost" setting, the service is looked for on loopback.
            get { return ConfigurationManager.AppSettings["MarsServerProviderHost"] ?? "127.0.0.1"; }
        }

        /// <summary>TCP port of the device service.</summary>
        public static int ServerPort
        {
            get
            {
                int port;
                // A missing or non-numeric setting falls back to 9966.
                return int.TryParse(ConfigurationManager.AppSettings["MarsServerProviderPort"], out port) ? port : 9966;
            }
        }

        public Dictionary<string, EquipmentInfo> EquipmentTable { get; private set; }

        public bool IsRegisted { get; private set; }

        public int HandshakeServerProviderInterval { get; set; }

        public event NotifyRegisterErrEventHandler NotifyRegisterErrEvent;

        public event EventHandler CompleteConnectAllController;

        public event ConnectEquipmentEventHandler CompleteConnectEquipment;

        public event EventHandler EquipmentChangeEvent;

        /// <summary>Raised when the service was lost and found again (a new service process).</summary>
        public event EventHandler ServerProcessChanged;

        /// <summary>Starts the worker that runs the requests.</summary>
        public void Initalize()
        {
            // A second call does nothing while a worker exists. After Terminate clears _worker, a
            // call creates a new collection and a new worker.
            if (_worker != null)
            {
                return;
            }
            _requests = new BlockingCollection<PackageBase>();
            _worker = new Thread(RunRequests) { IsBackground = true, Name = "LCTServerMessageProxy" };
            _worker.Start();
        }

        /// <summary>
        /// Registers with the service under clientName; on success the service's version comes
        /// back and the equipment it holds is read.
        /// </summary>
        public bool Register(string clientName, out string serverVersion)
        {
            serverVersion = string.Empty;
            _clientName = clientName;
            // The hello is sent under _ioLock so it cannot interleave with a request or handshake
            // on the same connection.
            lock (_ioLock)
            {
                try
                {
                    Hello(out serverVersion);
                    IsRegisted = true;
                }
                catch (Exception ex)
                {
                    // Any failure drops the connection, so the next attempt connects afresh. The
                    // error goes to NotifyRegisterErrEvent and the method returns false.
                    Disconnect();
                    IsRegisted = false;
                    NotifyRegisterErrEvent?.Invoke(this, new NotifyRegisterErrorEventArgs(ex.Message));
                    return false;
                }
            }
            // Called outside _ioLock because ConnectController takes the lock itself. Its result
            // is ignored: registration counts as successful once the hello succeeds.
            ConnectController();
            return true;
        }

        /// <summary>Points the proxy at the service on another host and port (the net version).</summary>
        protected void SetServerAddress(string host, int port)
        {
            _host = host;
            _port = port;
        }

        public void UnRegister()
        {
            // The handshake timer is stopped first, so a handshake cannot register the proxy again
            // after this call.
            SetAutoConnectSwitch(false);
            lock (_ioLock)
            {
                Disconnect();
                IsRegisted = false;
            }
        }

        /// <summary>Unregisters and stops the worker; requests still queued complete as not executed.</summary>
        public void Terminate()
        {
            UnRegister();
            if (_requests != null)
            {
                // Makes Enqueue refuse new requests and ends the worker's loop once the queue is
                // empty.
                _requests.CompleteAdding();
            }
            _worker = null;
        }

        /// <summary>Reads the equipment list from the service and reports every card on it.</summary>
        public bool ConnectController()
        {
            return ConnectController(null);
        }

        /// <summary>
        /// Reads the equipment list; with portName set, only that port is reported as connected.
        /// Returns false when the service cannot be reached or does not hold the port.
        /// </summary>
        public bool ConnectController(string portName)
        {
            if (!IsRegisted)
            {
                return false;
            }
            Dictionary<string, EquipmentInfo> table;
            lock (_ioLock)
            {
                try
                {
                    // The listing is read under _ioLock so its reply cannot be mixed up with a
                    // request's reply.
                    table = ReadEquipmentList();
                }
                catch (Exception ex)
                {
                    Disconnect();
                    NotifyRegisterErrEvent?.Invoke(this, new NotifyRegisterErrorEventArgs(ex.Message));
                    return false;
                }
            }
            bool changed;
            // The whole table is swapped under EquimentObject, so a reader holding that lock sees
            // either the old table or the new one. changed compares only port names, so a port
            // whose card details change raises no EquipmentChangeEvent.
            lock (EquimentObject)
            {
                changed = !SameKeys(table, EquipmentTable);
                EquipmentTable = table;
            }
            // Events are raised outside both locks. Example: with table {COM3, COM4} and portName
            // "COM4", only COM4 is reported and the method returns true; with "COM9", nothing is
            // reported and it returns false.
            foreach (string port in table.Keys)
            {
                if (portName == null || portName == port)
                {
                    CompleteConnectEquipment?.Invoke(this, new ConnectEquipmentEventArgs(port));
                }
            }
            if (changed)
            {
                EquipmentChangeEvent?.Invoke(this, EventArgs.Empty);
            }
            // Raised after every successful listing, even when portName is not in the table.
            CompleteConnectAllController?.Invoke(this, EventArgs.Empty);
            return portName == null || table.ContainsKey(portName);
        }

        /// <summary>
        /// With isOpen, handshakes with the service every HandshakeServerProviderInterval: a lost
        /// service is reported through NotifyRegisterErrEvent, a service found again through
        /// ServerProcessChanged, and the equipment list is refreshed.
        /// </summary>
        public bool SetAutoConnectSwitch(bool isOpen)
        {
            // Any existing timer is disposed first, so repeated calls never leave two timers
            // running.
            if (_handshakeTimer != null)
            {
                _handshakeTimer.Dispose();
                _handshakeTimer = null;
            }
            if (isOpen)
            {
                // The interval has a floor of 100 ms: 50 becomes 100, while 5000 stays 5000. The
                // callbacks run on thread-pool threads.
                int interval = Math.Max(100, HandshakeServerProviderInterval);
                _handshakeTimer = new Timer(state => Handshake(), null, interval, interval);
            }
            return true;
        }

        public bool SendRequestWriteData(PackageRequestWriteData request)
        {
            return Enqueue(request);
        }

        public bool SendRequestReadData(PackageRequestReadData request)
        {
            return Enqueue(request);
        }

        public bool SendRequestReadFile(PackageRequestReadFile request)
        {
            return Enqueue(request);
        }

        public bool SendRequestWriteFile(PackageRequestWriteFile request)
        {
            return Enqueue(request);
        }

        /// <summary>
        /// A request is taken only while registered; once taken, its completion handler is always
        /// called, whatever the outcome.
        /// </summary>
        private bool Enqueue(PackageBase request)
        {
            // Refuses a null request, and refuses while unregistered, before Initalize or after
            // Terminate.
            if (request == null || !IsRegisted || _requests == null || _requests.IsAddingCompleted)
            {
                return false;
            }
            try
            {
                _requests.Add(request);
                return true;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        private void RunRequests()
        {
            // The local copy keeps this worker on the collection it started with, even if a later
            // Initalize replaces _requests.
            BlockingCollection<PackageBase> requests = _requests;
            foreach (PackageBase request in requests.GetConsumingEnumerable())
            {
                try
                {
                    // An exception from BeforeSendHandler or Execute marks the request PackErr,
                    // and the completion handler below still runs.
                    request.BeforeSendHandler?.Invoke(this, EventArgs.Empty);
                    Execute(request);
                }
                catch (Exception)
                {
                    request.PackResult = PackageResults.PackErr;
                }
                try
                {
                    request.CompleteHandler?.Invoke(this, new CompletePackageRequestEventArgs(request));
                }
                catch (Exception)
                {
                    // A failing handler must not stop the requests queued after it.
                }
            }
        }

        /// <summary>Runs one request against the service and records its results on it.</summary>
        private void Execute(PackageBase request)
        {
            // A null PortName is looked up as the empty string, so it fails this check unless the
            // table has an empty key.
            if (!EquipmentTable.ContainsKey(request.PortName ?? string.Empty))
            {
                // The service holds no sending card on that port.
                request.PackResult = PackageResults.NotExecuted;
                request.CommResult = CommResults.PortNotOpen;
                return;
            }

            int length;
            byte[] data = null;
            if (request is PackageRequestWriteData)
            {
                PackageRequestWriteData write = (PackageRequestWriteData)request;
                // DataLength must fall within Data. Example: a 16-byte Data with DataLength 20
                // gives PackErr; with DataLength 8, only the first 8 bytes are sent.
                if (write.Data == null || write.DataLength < 0 || write.DataLength > write.Data.Length)
                {
                    request.PackResult = PackageResults.PackErr;
                    return;
                }
                data = new byte[write.DataLength];
                Array.Copy(write.Data, data, data.Length);
                length = data.Length;
            }
            else if (request is PackageRequestWriteFile)
            {
                string file = ((PackageRequestWriteFile)request).FileNameWithPath;
                if (string.IsNullOrEmpty(file) || !File.Exists(file))
                {
                    request.PackResult = PackageResults.PackErr;
                    return;
                }
                // The whole file is the payload. A read failure here throws outside the try below,
                // and RunRequests turns it into PackErr.
                data = File.ReadAllBytes(file);
                length = data.Length;
            }
            else if (request is PackageRequestReadData)
            {
                length = ((PackageRequestReadData)request).ReadLength;
            }
            else
            {
                // Any request that is not one of the first three types is cast to
                // PackageRequestReadFile. A failing cast throws, and RunRequests records it as
                // PackErr.
                length = ((PackageRequestReadFile)request).ReadLength;
            }
            // Rejects zero or negative lengths, including an empty file or empty write, before
            // anything is sent.
            if (length <= 0)
            {
                request.PackResult = PackageResults.PackErr;
                return;
            }

            byte status;
            byte ack;
            byte[] reply;
            lock (_ioLock)
            {
                try
                {
                    // Connects on demand. A connect that fails or times out throws
                    // SocketException, which is caught below.
                    EnsureConnected();
                    _client.ReceiveTimeout = RequestTimeout(request);
                    // The body is the operation byte, then the port and addressing fields, then
                    // the length, then the payload for writes. The presence of data selects
                    // OpWrite. The service has to read the fields in this order and in the types
                    // BinaryWriter writes.
                    MarsServiceFrame.Send(_stream, w =>
                    {
                        w.Write(data != null ? MarsServiceFrame.OpWrite : MarsServiceFrame.OpRead);
                        w.Write(request.PortName);
                        w.Write(request.DesAddr);
                        w.Write(request.DeviceType);
                        w.Write(request.PortAddr);
                        w.Write(request.ScanBoardAddr);
                        w.Write(request.Address);
                        w.Write(length);
                        if (data != null)
                        {
                            w.Write(data);
                        }
                    });
                    using (BinaryReader r = MarsServiceFrame.Receive(_stream))
                    {
                        status = r.ReadByte();
                        ack = r.ReadByte();
                        // Only a successful read carries data: an Int32 count followed by that
                        // many bytes. Write replies and failed reads hold just the status and ack
                        // bytes.
                        reply = data == null && status == MarsServiceFrame.StatusOk ? r.ReadBytes(r.ReadInt32()) : null;
                    }
                }
                catch (IOException)
                {
                    // No reply within the request's timeout: the reply still on its way would
                    // answer the next request, so the connection is dropped and made again.
                    Disconnect();
                    // A timeout, or a connection closed by the service, counts as packed without
                    // error but with a TimeOut result.
                    request.PackResult = PackageResults.PackWithoutErr;
                    request.CommResult = CommResults.TimeOut;
                    return;
                }
                catch (SocketException)
                {
                    // A refused or failed connect means the service cannot be reached, so the
                    // request is reported as not executed on an unopened port.
                    Disconnect();
                    request.PackResult = PackageResults.NotExecuted;
                    request.CommResult = CommResults.PortNotOpen;
                    return;
                }
            }

            // Mapping: StatusOk gives PackWithoutErr and CommunicationOK; StatusUnknownPort gives
            // PackWithoutErr and PortNotOpen; StatusBadRequest gives PackErr and NoResponse; any
            // other status gives PackWithoutErr and NoResponse.
            request.PackResult = status == MarsServiceFrame.StatusBadRequest ? PackageResults.PackErr : PackageResults.PackWithoutErr;
            request.CommResult = status == MarsServiceFrame.StatusOk ? CommResults.CommunicationOK
                : status == MarsServiceFrame.StatusUnknownPort ? CommResults.PortNotOpen
                : CommResults.NoResponse;
            request.AckCode = ack;
            if (reply == null)
            {
                return;
            }
            if (request is PackageRequestReadData)
            {
                ((PackageRequestReadData)request).Data = reply;
            }
            else
            {
                // For file reads, the reply bytes replace the file at FileNameWithPath.
                File.WriteAllBytes(((PackageRequestReadFile)request).FileNameWithPath, reply);
            }
        }

        private void Handshake()
        {
            // Captured before the hello, so a change between registered and unregistered can be
            // detected afterwards.
            bool wasRegistered = IsRegisted;
            string version;
            lock (_ioLock)
            {
                try
                {
                    Hello(out version);
                    IsRegisted = true;
                }
                catch (Exception ex)
                {
                    Disconnect();
                    IsRegisted = false;
                    // Only the first failure after being registered is reported; further failures
                    // while the service stays down raise nothing.
                    if (wasRegistered)
                    {
                        NotifyRegisterErrEvent?.Invoke(this, new NotifyRegisterErrorEventArgs(ex.Message));
                    }
                    return;
                }
            }
            if (!wasRegistered)
            {
                // Raised whenever a hello succeeds while unregistered, which includes the first
                // success after a failed Register.
                ServerProcessChanged?.Invoke(this, EventArgs.Empty);
            }
            // Every successful handshake reads the list again, so the connect events repeat at
            // each interval.
            ConnectController();
        }

        private void Hello(out string serverVersion)
        {
            EnsureConnected();
            _client.ReceiveTimeout = CONNECT_TIMEOUT;
            MarsServiceFrame.Send(_stream, w =>
            {
                w.Write(MarsServiceFrame.OpHello);
                w.Write(_clientName ?? string.Empty);
            });
            using (BinaryReader r = MarsServiceFrame.Receive(_stream))
            {
                // The status byte is skipped; any reply that contains a version string counts as
                // success.
                r.ReadByte();
                serverVersion = r.ReadString();
            }
        }

        private Dictionary<string, EquipmentInfo> ReadEquipmentList()
        {
            EnsureConnected();
            _client.ReceiveTimeout = CONNECT_TIMEOUT;
            MarsServiceFrame.Send(_stream, w => w.Write(MarsServiceFrame.OpListEquipment));
            Dictionary<string, EquipmentInfo> table = new Dictionary<string, EquipmentInfo>();
            using (BinaryReader r = MarsServiceFrame.Receive(_stream))
            {
                // Status skipped. The reply is an Int32 count, then for each card: port, name,
                // UInt16 model id, serial number and two Int32 values. If a port name repeats, the
                // last entry wins.
                r.ReadByte();
                int count = r.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    string port = r.ReadString();
                    table[port] = new EquipmentInfo
                    {
                        SenderName = r.ReadString(),
                        ModuleID = r.ReadUInt16(),
                        FirstSenderSN = r.ReadString(),
                        MaxCommuPackageSize = r.ReadInt32(),
                        EquipTypeCount = r.ReadInt32()
                    };
                }
            }
            return table;
        }

        private void EnsureConnected()
        {
            // TcpClient.Connected reflects the last socket operation, so a dropped connection may
            // only be noticed when a send or receive fails.
            if (_client != null && _client.Connected)
            {
                return;
            }
            Disconnect();
            TcpClient client = new TcpClient();
            // Waiting on the handle limits the connect to CONNECT_TIMEOUT. Both a timeout and a
            // refusal are thrown as a SocketException, so callers handle one kind of failure.
            IAsyncResult pending = client.BeginConnect(_host, _port, null, null);
            if (!pending.AsyncWaitHandle.WaitOne(CONNECT_TIMEOUT) || !client.Connected)
            {
                client.Close();
                throw new SocketException((int)SocketError.ConnectionRefused);
            }
            client.EndConnect(pending);
            // Turns off Nagle's algorithm so small frames go out at once instead of waiting to be
            // combined.
            client.NoDelay = true;
            _client = client;
            _stream = client.GetStream();
        }

        private void Disconnect()
        {
            if (_client != null)
            {
                _client.Close();
            }
            _client = null;
            _stream = null;
        }

        private static bool SameKeys(Dictionary<string, EquipmentInfo> a, Dictionary<string, EquipmentInfo> b)
        {
            // Equal counts are not enough: {COM3} and {COM4} both have one key, but the loop finds
            // COM3 missing and returns false.
            if (a.Count != b.Count)
            {
                return false;
            }
            foreach (string key in a.Keys)
            {
                if (!b.ContainsKey(key))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Maps a special pack id to its timeout in seconds; RequestTimeout multiplies it by 1000.
        /// </summary>
        private readonly ConcurrentDictionary<byte, ushort> _specialPacks = new ConcurrentDictionary<byte, ushort>();

        /// <summary>Taken only while registered; a pack started again replaces its timeout.</summary>
        public bool SendStartRequestSpecialPacke(SpecialPackageRequest specialPack, out int offset)
        {
            offset = 0;
            // PackID 0 is refused because a request whose Reserved2 is 0 belongs to no pack.
            if (specialPack == null || specialPack.PackID == 0 || !IsRegisted || _requests == null)
            {
                return false;
            }
            // The number of requests queued at this moment, counting only those the worker has not
            // yet taken.
            offset = _requests.Count;
            _specialPacks[specialPack.PackID] = specialPack.TimeOut;
            return true;
        }

        /// <summary>Milliseconds the reply may take: the request's, or its special pack's when longer.</summary>
        private int RequestTimeout(PackageBase request)
        {
            // Example: Timeout 0 gives 1500. With Reserved2 = 5 and pack 5 registered at 3
            // seconds, the result is max(1500, 3000) = 3000. A longer own Timeout wins over the
            // pack's value.
            int timeout = request.Timeout > 0 ? request.Timeout : DEFAULT_REQUEST_TIMEOUT;
            ushort packSeconds;
            if (request.Reserved2 != 0 && _specialPacks.TryGetValue(request.Reserved2, out packSeconds))
            {
                timeout = Math.Max(timeout, packSeconds * 1000);
            }
            return timeout;
        }

        /// <summary>Held while EquipmentTable is replaced; callers hold it to test and read the table as one step.</summary>
        public object EquimentObject { get; } = new object();
    }
}
