// Stands in for the Windows Firewall COM type library (see INetFwMgr.cs).
using System.Collections;
using System.Runtime.InteropServices;

namespace NetFwTypeLib
{
    /// <summary>The firewall's rules.</summary>
    [ComImport, Guid("9C4C6277-5027-441E-AFAE-CA1F542DA009"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetFwRules : IEnumerable
    {
    }
}
