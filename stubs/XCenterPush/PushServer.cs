// Stand-in for X-Center's push feed, the local service that tells the program about its devices
// over a WebSocket (ws://<XCenterHost>:<port>/api/v1/xcenter/ws; the service itself can't be had
// here). It accepts WebSocket clients on a loopback address and sends each text message it is
// given to every client, as X-Center pushes {deviceKey, data:{eventType, eventData}} events. It
// reads nothing from the clients but their handshake.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace XCenterPush
{
    public class PushServer : IDisposable
    {
        /// <summary>The GUID RFC 6455 appends to the client's key to make the accept value.</summary>
        private const string HandshakeGuid = "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";

        private readonly TcpListener _listener;
        private readonly List<NetworkStream> _clients = new List<NetworkStream>();
        private Thread _thread;

        public PushServer(string host, int port)
        {
            _listener = new TcpListener(IPAddress.Parse(host), port);
        }

        /// <summary>How many clients have completed the handshake and are still held.</summary>
        public int ClientCount
        {
            get { lock (_clients) { return _clients.Count; } }
        }

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(Accept) { IsBackground = true, Name = "XCenterPush" };
            _thread.Start();
        }

        public void Stop()
        {
            _listener.Stop();
            lock (_clients)
            {
                foreach (NetworkStream client in _clients)
                {
                    client.Close();
                }
                _clients.Clear();
            }
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>Sends text as one WebSocket text frame to every client; a client gone is dropped.</summary>
        public void Push(string text)
        {
            byte[] payload = Encoding.UTF8.GetBytes(text);
            var frame = new MemoryStream();
            frame.WriteByte(0x81);
            if (payload.Length < 126)
            {
                frame.WriteByte((byte)payload.Length);
            }
            else
            {
                frame.WriteByte(126);
                frame.WriteByte((byte)(payload.Length >> 8));
                frame.WriteByte((byte)payload.Length);
            }
            frame.Write(payload, 0, payload.Length);
            byte[] bytes = frame.ToArray();
            lock (_clients)
            {
                _clients.RemoveAll(client =>
                {
                    try
                    {
                        client.Write(bytes, 0, bytes.Length);
                        return false;
                    }
                    catch (Exception)
                    {
                        return true;
                    }
                });
            }
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Handshake(client.GetStream());
                }
                catch (Exception)
                {
                    client.Close();
                }
            }
        }

        /// <summary>Reads the client's upgrade request and answers 101 with its accept value.</summary>
        private void Handshake(NetworkStream stream)
        {
            var request = new StringBuilder();
            while (!request.ToString().EndsWith("\r\n\r\n"))
            {
                int b = stream.ReadByte();
                if (b < 0)
                {
                    throw new IOException("closed during the handshake");
                }
                request.Append((char)b);
            }
            string key = null;
            foreach (string line in request.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (line.StartsWith("Sec-WebSocket-Key:", StringComparison.OrdinalIgnoreCase))
                {
                    key = line.Substring(line.IndexOf(':') + 1).Trim();
                }
            }
            if (key == null)
            {
                throw new IOException("not a WebSocket request");
            }
            string accept;
            using (var sha1 = SHA1.Create())
            {
                accept = Convert.ToBase64String(sha1.ComputeHash(Encoding.ASCII.GetBytes(key + HandshakeGuid)));
            }
            byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
            stream.Write(answer, 0, answer.Length);
            lock (_clients)
            {
                _clients.Add(stream);
            }
        }
    }
}
