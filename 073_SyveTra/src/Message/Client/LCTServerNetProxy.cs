namespace SyveTra.Message.Client
{
    /// <summary>
    /// Proxy of the net version: the device service is reached at an IP address and port the
    /// user gives instead of the local settings; the service's version is kept in ServerVer.
    /// </summary>
    public class LCTServerNetProxy : LCTServerMessageProxy
    {
        public string ServerVer { get; private set; }

        public bool Register(string serverIP, int serverPort)
        {
            SetServerAddress(serverIP, serverPort);
            string version;
            bool registered = Register("LCT", out version);
            ServerVer = version;
            return registered;
        }
    }
}
