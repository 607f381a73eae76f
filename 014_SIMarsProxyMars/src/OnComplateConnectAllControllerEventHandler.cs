using System.Collections.Generic;
using SI.MarsProxy.Mode;

namespace SI.MarsProxy.Mars
{
    /// <summary>Raised with the rebuilt equipment list once every controller is connected.</summary>
    public delegate void OnComplateConnectAllControllerEventHandler(List<Equipment> equipments);
}
