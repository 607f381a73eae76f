using System.Collections.Generic;

namespace SI.ControllerMode.XxController.UServer
{
    /// <summary>
    /// One controller of UServer's device list (GET /unico/v1/ucenter/device-list); Token is the
    /// login token the program got for it.
    /// </summary>
    public class ControllerUServer
    {
        public string ip { get; set; }

        public string modelName { get; set; }

        public List<ProtocolUServer> protocols { get; set; }

        public string Token { get; set; }
    }
}
