// Stands in for the Windows Firewall COM type library (see INetFwMgr.cs).
using System.Runtime.InteropServices;

namespace NetFwTypeLib
{
    /// <summary>Firewall policy with rules (ProgID HNetCfg.FwPolicy2).</summary>
    [ComImport, Guid("98325047-C671-4174-8D81-DEFCD3F03186"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetFwPolicy2
    {
        bool get_FirewallEnabled(NET_FW_PROFILE_TYPE2_ profileType);

        INetFwRules Rules { get; }
    }
}
