// Stand-in for MarsServerProvider.exe, the device service that owns the sending card's port.
// It holds the sending card(s) and receiving cards described in MarsServerProvider.data beside
// it, keeps every card's registers in memory (a write stores the bytes, a read returns what is
// stored) and answers the program's proxy (SyveTra.Message.Client.LCTServerMessageProxy) over
// loopback TCP. Address and port: arguments 1 and 2, else 127.0.0.1:9966.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace MarsServerProvider
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string dataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MarsServerProvider.data");
            Device device = Device.Load(dataFile);
            IPAddress address = args.Length > 0 ? IPAddress.Parse(args[0]) : IPAddress.Loopback;
            int port = args.Length > 1 ? int.Parse(args[1]) : 9966;

            TcpListener listener = new TcpListener(address, port);
            // A restarted service must be able to take the port again at once.
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            Console.WriteLine("MarsServerProvider stand-in on " + address + ":" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => new Session(client, device).Run()) { IsBackground = true }.Start();
            }
        }
    }
}
