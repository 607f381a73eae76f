using System.Configuration;

namespace SI.ControllerNetworkLayer
{
    /// <summary>
    /// Where the local services the code talks to live. Each comes from the program's
    /// appSettings, with the code's own address as the default: UServerHost / UServerPort
    /// (UServer's device list, 127.0.0.1:19999) and XCenterHost (the X-Center push socket,
    /// 127.0.0.1).
    /// </summary>
    public static class NetworkLayerSettings
    {
        public static string UServerHost
        {
            get { return ConfigurationManager.AppSettings["UServerHost"] ?? "127.0.0.1"; }
        }

        public static int UServerPort
        {
            get
            {
                int port;
                return int.TryParse(ConfigurationManager.AppSettings["UServerPort"], out port) ? port : 19999;
            }
        }

        public static string XCenterHost
        {
            get { return ConfigurationManager.AppSettings["XCenterHost"] ?? "127.0.0.1"; }
        }
    }
}
