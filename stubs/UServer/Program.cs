// Stand-in for UServer, the local device service (see UServerServer.cs). Run it to give the
// program a UServer on this machine: UServer.exe [port] (default: the "UServerPort" appSetting,
// else 19999, the program's default). It serves 127.0.0.1 (the "UServerHost" appSetting) and
// lists one XController stand-in at that address, with two cabinets on output 0.
using System;
using System.Configuration;
using System.Threading;
using XController;

namespace UServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string host = ConfigurationManager.AppSettings["UServerHost"] ?? "127.0.0.1";
            int port;
            if (args.Length == 0 || !int.TryParse(args[0], out port))
            {
                if (!int.TryParse(ConfigurationManager.AppSettings["UServerPort"], out port))
                {
                    port = 19999;
                }
            }
            var controller = new ControllerServer(host, port + 1);
            controller.Cabinets.Add(new Cabinet { Id = 1, Output = 0, Index = 0, SubCard = 1 });
            controller.Cabinets.Add(new Cabinet { Id = 2, Output = 0, Index = 1, SubCard = 1 });
            using (var server = new UServerServer(host, port))
            {
                server.Controllers.Add(controller);
                server.Start();
                Console.WriteLine("UServer stand-in on http://{0}:{1}/", host, port);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
