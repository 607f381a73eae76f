// Stands in for the Windows Firewall COM type library (see INetFwMgr.cs).
using System.Runtime.InteropServices;

namespace NetFwTypeLib
{
    /// <summary>Local firewall policy.</summary>
    [ComImport, Guid("D46D2478-9AC9-4008-9DC7-5563CE5536CC"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetFwPolicy
    {
        INetFwProfile CurrentProfile { get; }
    }
}
