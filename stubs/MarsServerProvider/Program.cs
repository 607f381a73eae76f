// Stand-in for MarsServerProvider.exe, the device service that owns the sending card's port.
// It holds the sending card(s) and receiving cards described in MarsServerProvider.data beside
// it, keeps every card's registers in memory (a write stores the bytes, a read returns what is
// stored; a store command keeps them in a .flash file beside the data file, read again at
// start) and answers the program's proxy (SyveTra.Message.Client.LCTServerMessageProxy) over
// loopback TCP. Address and port: arguments 1 and 2, else 127.0.0.1:9966; argument 3 names
// another data file.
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
            // The program starts this exe by a Windows path (...\MarsServerProvider\MarsServerProvider.exe); under Mono the
            // base directory is then cut at the last '/', so the folder is taken from the exe's own path with its
            // backslashes made native.
            string exePath = typeof(Program).Assembly.Location.Replace('\\', Path.DirectorySeparatorChar);
            string dataFile = args.Length > 2 ? args[2] : Path.Combine(Path.GetDirectoryName(exePath), "MarsServerProvider.data");
            Device device = Device.Load(dataFile);
            device.FlashFile = Path.ChangeExtension(dataFile, ".flash");
            device.LoadFlash();
            IPAddress address = args.Length > 0 ? IPAddress.Parse(args[0]) : IPAddress.Loopback;
            int port = args.Length > 1 ? int.Parse(args[1]) : 9966;

            // One service a port: Mono's ReuseAddress also lets a second listener share the port (and split the
            // program's connections), so a start while another copy answers ends at once.
            try
            {
                using (TcpClient probe = new TcpClient())
                {
                    probe.Connect(address, port);
                }
                return 0;
            }
            catch (SocketException)
            {
            }
            TcpListener listener = new TcpListener(address, port);
            // A restarted service must be able to take the port again at once.
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            Console.WriteLine("MarsServerProvider stand-in on " + address + ":" + port);
            WatchStarter();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => new Session(client, device).Run()) { IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// The program stops the service by killing the processes named MarsServerProvider; under
        /// Mono this process is named after the runtime, so the stand-in also ends when the
        /// process that started it has gone.
        /// </summary>
        private static void WatchStarter()
        {
            string stat = "/proc/self/stat";
            if (!File.Exists(stat))
            {
                return;
            }
            string text = File.ReadAllText(stat);
            int starter = int.Parse(text.Substring(text.LastIndexOf(')') + 2).Split(' ')[1]);
            new Thread(() =>
            {
                while (Directory.Exists("/proc/" + starter))
                {
                    Thread.Sleep(1000);
                }
                Environment.Exit(0);
            }) { IsBackground = true }.Start();
        }
    }
}
