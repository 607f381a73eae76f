// Stand-in for UServer, the local device service that lists the network controllers it knows and
// answers their "unico" web API (the service itself can't be had here). It serves HTTP on
// 127.0.0.1 and answers with JSON {code, msg, data} (code 0 = success): the device list, login
// (a token for whatever login it receives, sent back raw in later Authorization headers), node
// detail and sub-cards, the cabinet list and receiving-card data reads and writes. The controllers
// it lists are XController stand-ins it is told about; each is listed at its own address with this
// server's port, and a request is answered for the controller whose address it was sent to.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using XController;

namespace UServer
{
    public class UServerServer : IDisposable
    {
        /// <summary>Code of a login refused, or of a request without a token from a login.</summary>
        public const int NotLoggedInCode = 401;

        /// <summary>Code of a request for a cabinet the controller does not have.</summary>
        public const int NoSuchCardCode = 2;

        private readonly HttpListener _listener = new HttpListener();
        private readonly HashSet<string> _tokens = new HashSet<string>();
        private Thread _thread;
        private int _logins;

        public UServerServer(string host, int port)
        {
            Host = host;
            Port = port;
            _listener.Prefixes.Add(string.Format("http://{0}:{1}/", host, port));
        }

        public string Host { get; private set; }

        public int Port { get; private set; }

        /// <summary>The controllers the device list holds.</summary>
        public List<ControllerServer> Controllers { get; } = new List<ControllerServer>();

        /// <summary>When set, every login is refused with NotLoggedInCode.</summary>
        public bool RefuseLogin { get; set; }

        /// <summary>The tokens issued, in order.</summary>
        public List<string> IssuedTokens { get; } = new List<string>();

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true, Name = "UServer" };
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
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            JObject json = string.IsNullOrWhiteSpace(body) || !body.TrimStart().StartsWith("{") ? new JObject() : JObject.Parse(body);

            switch (path)
            {
                case "/unico/v1/ucenter/device-list":
                    Reply(context, 0, "", new { devices = Controllers.Select(c => new { ip = c.Host, modelName = "XController", protocols = new[] { new { linkType = "http", port = Port } } }).ToList() });
                    return;
                case "/unico/v1/system/auth/login":
                    Login(context, json);
                    return;
            }

            string token = context.Request.Headers["Authorization"];
            bool loggedIn;
            lock (_tokens)
            {
                loggedIn = token != null && _tokens.Contains(token);
            }
            ControllerServer controller = Controllers.FirstOrDefault(c => c.Host == context.Request.Url.Host);
            if (!loggedIn || controller == null)
            {
                Reply(context, NotLoggedInCode, "not logged in", null);
                return;
            }

            switch (path)
            {
                case "/unico/v1/node/detail":
                    Reply(context, 0, "", new { general = new { name = "XController " + controller.Port }, modelId = controller.ModelId, sn = "SN" + controller.Port, version = "1.0.0", deviceType = 2 });
                    return;
                case "/unico/v1/node/subcards":
                    Reply(context, 0, "", new { subcards = controller.Cabinets.Select(c => c.SubCard).Distinct().Select(slot => new { modelId = controller.ModelId, slotId = slot }).ToList() });
                    return;
                case "/unico/v1/cabinet/info-v2":
                    Reply(context, 0, "", controller.Cabinets.Select(c => new
                    {
                        cabinetID = c.Id.ToString(),
                        cabinetIndex = c.Index,
                        cabinetIdObj = new { slotId = c.SubCard, connectorId = c.Output },
                        cabinetBaseInfo = new { macAddr = "00:00:00:00:00:" + (c.Id & 0xFF).ToString("X2"), modelId = controller.ModelId, modelName = "rvcard", workVer = "1.0", cabType = 0 },
                        cabinetPhysicalInfo = new { manuFacture = "stand-in" }
                    }).ToList());
                    return;
                case "/unico/v1/cabinet/write-data-transfer":
                    TransferData(context, controller, json, true);
                    return;
                case "/unico/v1/cabinet/read-data-transfer":
                    TransferData(context, controller, json, false);
                    return;
            }
            Reply(context, 404, "unknown path " + path, null);
        }

        /// <summary>Issues a token for the login received (any user name and password).</summary>
        private void Login(HttpListenerContext context, JObject json)
        {
            string user = (string)json["username"];
            if (RefuseLogin || string.IsNullOrEmpty(user))
            {
                Reply(context, NotLoggedInCode, "login refused", null);
                return;
            }
            string token = string.Format("{0}-{1}", user, Interlocked.Increment(ref _logins));
            lock (_tokens)
            {
                _tokens.Add(token);
                IssuedTokens.Add(token);
            }
            Reply(context, 0, "", new { token = token });
        }

        /// <summary>
        /// {outputId, index, address, subCardId, data | dataLen}: writes data (Base64) to, or reads
        /// dataLen bytes from, the cabinet at that output and index (and sub-card, when non-zero).
        /// </summary>
        private void TransferData(HttpListenerContext context, ControllerServer controller, JObject json, bool write)
        {
            int output = (int?)json["outputId"] ?? 0;
            int index = (int?)json["index"] ?? 0;
            int subCard = (int?)json["subCardId"] ?? 0;
            uint address = unchecked((uint)((int?)json["address"] ?? 0));
            Cabinet cabinet = controller.Cabinets.FirstOrDefault(c => c.Output == output && c.Index == index && (subCard == 0 || c.SubCard == subCard));
            if (cabinet == null)
            {
                Reply(context, NoSuchCardCode, "no such card", null);
                return;
            }
            if (write)
            {
                controller.Memory.Write(cabinet.Id, address, Convert.FromBase64String((string)json["data"] ?? ""));
                Reply(context, 0, "", null);
                return;
            }
            byte[] data = controller.Memory.Read(cabinet.Id, address, (int?)json["dataLen"] ?? 0);
            Reply(context, 0, "", new { data = Convert.ToBase64String(data) });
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
