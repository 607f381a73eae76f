// Stands in for the Windows Firewall COM type library (see INetFwMgr.cs).
using System.Runtime.InteropServices;

namespace NetFwTypeLib
{
    /// <summary>Current firewall profile.</summary>
    [ComImport, Guid("174A0DDA-E9F9-449D-993B-21AB667CA456"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetFwProfile
    {
        INetFwAuthorizedApplications AuthorizedApplications { get; }
    }
}
