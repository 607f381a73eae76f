// Stands in for the Windows Firewall COM type library (see INetFwMgr.cs).
namespace NetFwTypeLib
{
    public enum NET_FW_ACTION_
    {
        NET_FW_ACTION_BLOCK = 0,
        NET_FW_ACTION_ALLOW = 1,
    }
}
