// Stands in for the Windows Firewall COM type library (see INetFwMgr.cs).
using System.Collections;
using System.Runtime.InteropServices;

namespace NetFwTypeLib
{
    /// <summary>The programs allowed through the firewall.</summary>
    [ComImport, Guid("644EFD52-CCF9-486C-97A2-39F352570B30"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetFwAuthorizedApplications : IEnumerable
    {
        void Add(INetFwAuthorizedApplication app);
    }
}
