// Stands in for the Windows Firewall COM type library (see INetFwMgr.cs).
namespace NetFwTypeLib
{
    public enum NET_FW_IP_VERSION_
    {
        NET_FW_IP_VERSION_V4 = 0,
        NET_FW_IP_VERSION_V6 = 1,
        NET_FW_IP_VERSION_ANY = 2,
    }
}
