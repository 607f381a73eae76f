using SI.MarsProxy.Mode;

namespace SI.MarsProxy.Mars
{
    /// <summary>Raised for each controller that has connected.</summary>
    public delegate void OnComplateConnectControllerEventHandler(Equipment equipment);
}
