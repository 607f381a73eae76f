// Stand-in for an Ethernet LED controller's web API (the controller itself can't be had here).
// It serves HTTP on 127.0.0.1 and answers, like a controller, with JSON {code, msg, data}
// (code 0 = success): protocol version, hardware, lock, the cabinet list and display parameters, receiving-card register
// writes and reads (kept in CardMemory) and the receiving-card bin upload. It can announce itself
// by UDP the way controllers do, so the program's scan finds it at 127.0.0.1.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace XController
{
    public class ControllerServer : IDisposable
    {
        /// <summary>The UDP port the program's scan listens on for announcements.</summary>
        public const int AnnouncePort = 54623;

        /// <summary>Code of a request for a card the controller does not have.</summary>
        public const int NoSuchCardCode = 2;

        private readonly HttpListener _listener = new HttpListener();
        private Thread _thread;
        private string _lockIp;

        public ControllerServer(string host, int port)
        {
            Host = host;
            Port = port;
            _listener.Prefixes.Add(string.Format("http://{0}:{1}/", host, port));
        }

        public string Host { get; private set; }

        public int Port { get; private set; }

        /// <summary>Answer of /api/protocol/version ("V1.1" and later: multi-card protocol).</summary>
        public string ProtocolVersion { get; set; } = "V1.1";

        /// <summary>Hardware type of /api/v1/device/hw: "g3.5" is an MX controller, else CX.</summary>
        public string HardwareType { get; set; } = "g3.5";

        public int ModelId { get; set; } = 0x2001;

        /// <summary>The receiving cards the controller reports.</summary>
        public List<Cabinet> Cabinets { get; } = new List<Cabinet>();

        public CardMemory Memory { get; } = new CardMemory();

        /// <summary>When set, register reads answer with text that is not Base64 (a faulty controller).</summary>
        public bool AnswerBadBase64 { get; set; }

        /// <summary>The bin uploads received, in order (Base64 decoded).</summary>
        public List<byte[]> ReceivedBins { get; } = new List<byte[]>();

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true, Name = "XController" };
            _thread.Start();
        }

        public void Stop()
        {
            if (_listener.IsListening)
            {
                _listener.Stop();
            }
            _listener.Close();
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>
        /// Sends one announcement {"data":[{ApiPort, Https, ModelId}]} to the scan port of host.
        /// </summary>
        public void Announce(string host, int port = AnnouncePort)
        {
            string text = JsonConvert.SerializeObject(new { data = new[] { new { ApiPort = Port, Https = 0, ModelId = ModelId } } });
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            using (var udp = new UdpClient())
            {
                udp.Send(bytes, bytes.Length, host, port);
            }
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception ex)
                {
                    Reply(context, 500, ex.Message, null);
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath.TrimEnd('/');
            string method = context.Request.HttpMethod.ToUpperInvariant();
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            JObject json = string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body);

            switch (path)
            {
                case "/api/protocol/version":
                    Reply(context, 0, "", ProtocolVersion);
                    return;
                case "/api/v1/device/hw":
                    Reply(context, 0, "", new { Type = HardwareType, ModelID = ModelId });
                    return;
                case "/api/v1/device/hw/lock":
                    // GET reads the lock, PUT takes it and DELETE gives it up; any other method is refused.
                    if (method == "DELETE")
                    {
                        _lockIp = null;
                    }
                    else if (method == "PUT")
                    {
                        _lockIp = context.Request.RemoteEndPoint.Address.ToString();
                    }
                    else if (method != "GET")
                    {
                        Reply(context, 405, "method not allowed", null);
                        return;
                    }
                    Reply(context, 0, "", new { Locked = _lockIp == null ? 0 : 1, Ip = _lockIp ?? "" });
                    return;
                case "/api/v1/device/cabinet":
                    Reply(context, 0, "", Cabinets.Select(c => new { ID = c.Id, OutputId = c.Output, Index = c.Index, OutputCardID = c.SubCard, RvCardName = "rvcard" }).ToList());
                    return;
                case "/api/v1/device/cabinet/baseinfo":
                    Reply(context, 0, "", Cabinets.Select(c => new { Id = c.Id, MacAddr = "00:00:00:00:00:" + (c.Id & 0xFF).ToString("X2"), ModelId = ModelId, UserVer = "1.0" }).ToList());
                    return;
                case "/api/v1/device/cabinet/displayparams":
                    // One entry per cabinet; the program reads no field of it yet.
                    Reply(context, 0, "", Cabinets.Select(c => new { ID = c.Id }).ToList());
                    return;
                case "/api/v1/device/tool/write/rvcard/data":
                    WriteCards(context, json);
                    return;
                case "/api/v1/device/tool/read/rvcard/data":
                    ReadCard(context, json);
                    return;
                case "/api/v1/device/cabinet/rvcardbin":
                    WriteBin(context, json);
                    return;
            }
            Reply(context, 404, "unknown path " + path, null);
        }

        /// <summary>
        /// Cabinets a request names: by output, card index and (when non-zero) sub-card; every
        /// cabinet for a broadcast (IsBroadcast, or sub-card 255).
        /// </summary>
        private List<Cabinet> Targets(JObject json)
        {
            int output = (int?)json["OutputIndex"] ?? 0;
            int card = (int?)json["CardIndex"] ?? 0;
            int subCard = (int?)json["SubCardId"] ?? 0;
            bool broadcast = ((bool?)json["IsBroadcast"] ?? false) || subCard == 255;
            if (broadcast)
            {
                return Cabinets.ToList();
            }
            return Cabinets.Where(c => c.Output == output && c.Index == card && (subCard == 0 || c.SubCard == subCard)).ToList();
        }

        private static uint AddressOf(JObject json)
        {
            // A CX controller gets the address with the top bit set.
            uint address = (uint?)json["Address"] ?? 0;
            return (address & 0x7FFFFFFF) + (uint)((int?)json["Offset"] ?? 0);
        }

        private void WriteCards(HttpListenerContext context, JObject json)
        {
            List<Cabinet> targets = Targets(json);
            if (targets.Count == 0)
            {
                Reply(context, NoSuchCardCode, "no such card", null);
                return;
            }
            byte[] data = Convert.FromBase64String((string)json["Data"] ?? "");
            foreach (Cabinet cabinet in targets)
            {
                Memory.Write(cabinet.Id, AddressOf(json), data);
            }
            Reply(context, 0, "", null);
        }

        private void ReadCard(HttpListenerContext context, JObject json)
        {
            Cabinet cabinet = Targets(json).FirstOrDefault();
            if (cabinet == null)
            {
                Reply(context, NoSuchCardCode, "no such card", null);
                return;
            }
            int length = (int?)json["DataLen"] ?? 0;
            byte[] data = Memory.Read(cabinet.Id, AddressOf(json), length);
            Reply(context, 0, "", AnswerBadBase64 ? "not*base64!" : Convert.ToBase64String(data));
        }

        /// <summary>
        /// {idList, bin, notRefreshCard}: bin is Base64 of the program's bin package, records of
        /// address, length, sleep, timeout, after-timeout (4 bytes each, little endian) and data.
        /// Each record is written to every listed cabinet.
        /// </summary>
        private void WriteBin(HttpListenerContext context, JObject json)
        {
            List<ulong> ids = json["idList"]?.ToObject<List<ulong>>() ?? new List<ulong>();
            List<Cabinet> targets = Cabinets.Where(c => ids.Contains(c.Id)).ToList();
            if (targets.Count == 0 || targets.Count != ids.Count)
            {
                Reply(context, NoSuchCardCode, "no such card", null);
                return;
            }
            byte[] bin = Convert.FromBase64String((string)json["bin"] ?? "");
            lock (ReceivedBins)
            {
                ReceivedBins.Add(bin);
            }
            int offset = 0;
            while (offset + 20 <= bin.Length)
            {
                uint address = BitConverter.ToUInt32(bin, offset);
                int length = BitConverter.ToInt32(bin, offset + 4);
                if (length < 0 || offset + 20 + length > bin.Length)
                {
                    Reply(context, 3, "bad bin", null);
                    return;
                }
                byte[] data = new byte[length];
                Array.Copy(bin, offset + 20, data, 0, length);
                foreach (Cabinet cabinet in targets)
                {
                    Memory.Write(cabinet.Id, address, data);
                }
                offset += 20 + length;
            }
            Reply(context, 0, "", null);
        }

        private static void Reply(HttpListenerContext context, int code, string msg, object data)
        {
            string text = JsonConvert.SerializeObject(new { code = code, msg = msg, data = data });
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = code == 404 || code == 500 ? code : 200;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.OutputStream.Close();
        }
    }
}
