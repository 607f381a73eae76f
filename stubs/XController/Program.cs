// Stand-in for an Ethernet LED controller (see ControllerServer.cs). Run it to give the program a
// controller on this machine: XController.exe [port] (default: the "Port" appSetting, else 16603).
// It serves 127.0.0.1 (the "Host" appSetting), reports two cabinets on output 0 and announces
// itself every two seconds to the program's scan port until it is stopped.
using System;
using System.Configuration;
using System.Threading;

namespace XController
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string host = ConfigurationManager.AppSettings["Host"] ?? "127.0.0.1";
            int port;
            if (args.Length == 0 || !int.TryParse(args[0], out port))
            {
                if (!int.TryParse(ConfigurationManager.AppSettings["Port"], out port))
                {
                    port = 16603;
                }
            }
            using (var server = new ControllerServer(host, port))
            {
                server.Cabinets.Add(new Cabinet { Id = 1, Output = 0, Index = 0, SubCard = 1 });
                server.Cabinets.Add(new Cabinet { Id = 2, Output = 0, Index = 1, SubCard = 1 });
                server.Start();
                Console.WriteLine("XController stand-in on http://{0}:{1}/", host, port);
                while (true)
                {
                    server.Announce(host);
                    Thread.Sleep(2000);
                }
            }
        }
    }
}
