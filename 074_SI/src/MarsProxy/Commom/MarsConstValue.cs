using System;
using System.IO;

namespace SI.MarsProxy.Commom
{
    /// <summary>
    /// Where the device service lives and the names it runs and registers under.
    /// </summary>
    public static class MarsConstValue
    {
        /// <summary>Process name of the device service.</summary>
        public const string SERVICENAME = "MarsServerProvider";

        /// <summary>Process name of the service's companion proxy process, stopped with it.</summary>
        public const string SERVICEPROXYNAME = "MarsServerProviderProxy";

        /// <summary>Name this client registers with at the service.</summary>
        public const string SERVICEGUID = "LCTMarsServerProxy";

        /// <summary>The service executable, in its folder beside the program.</summary>
        public static readonly string SERVER_PATH = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SERVICENAME, SERVICENAME + ".exe");
    }
}
