// Stands in for the Windows Firewall COM type library (hnetcfg.dll, "HNetCfg.FwMgr"), which
// cannot be had here: the declarations below let the program build; creating the COM object
// fails off Windows and the caller's catch logs it.
using System.Runtime.InteropServices;

namespace NetFwTypeLib
{
    /// <summary>Firewall manager (ProgID HNetCfg.FwMgr).</summary>
    [ComImport, Guid("F7898AF5-CAC4-4632-A2EC-DA06E5111AF2"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetFwMgr
    {
        INetFwPolicy LocalPolicy { get; }
    }
}
