// Stands in for the Windows Firewall COM type library (see INetFwMgr.cs).
using System.Runtime.InteropServices;

namespace NetFwTypeLib
{
    /// <summary>One program allowed through the firewall (ProgID HNetCfg.FwAuthorizedApplication).</summary>
    [ComImport, Guid("B5E64FFA-C2C5-444E-A301-FB5E00018050"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetFwAuthorizedApplication
    {
        string Name { get; set; }
        string ProcessImageFileName { get; set; }
        bool Enabled { get; set; }
        NET_FW_SCOPE_ Scope { get; set; }
        NET_FW_IP_VERSION_ IpVersion { get; set; }
    }
}
