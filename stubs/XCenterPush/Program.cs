// Stand-in for X-Center's push feed (see PushServer.cs). Run it to give the program a push feed
// on this machine: XCenterPush.exe [port] (default 19160, the port the program uses; 20120 for
// the X-Center edition) on the "XCenterHost" appSetting, else 127.0.0.1. Each line typed on the
// console is pushed to every connected client.
using System;
using System.Configuration;

namespace XCenterPush
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string host = ConfigurationManager.AppSettings["XCenterHost"] ?? "127.0.0.1";
            int port;
            if (args.Length == 0 || !int.TryParse(args[0], out port))
            {
                port = 19160;
            }
            using (var server = new PushServer(host, port))
            {
                server.Start();
                Console.WriteLine("X-Center push stand-in on ws://{0}:{1}/api/v1/xcenter/ws", host, port);
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    server.Push(line);
                }
            }
        }
    }
}
