// Stands in for the Windows Firewall COM type library (see INetFwMgr.cs).
using System.Runtime.InteropServices;

namespace NetFwTypeLib
{
    /// <summary>One firewall rule.</summary>
    [ComImport, Guid("AF230D27-BABA-4E42-ACED-F524F22CFCE2"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetFwRule
    {
        bool Enabled { get; }

        NET_FW_ACTION_ Action { get; }

        int Protocol { get; }

        string LocalPorts { get; }

        string RemotePorts { get; }
    }
}
