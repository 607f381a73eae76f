using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.Test
{
    /// <summary>
    /// The proxy of the factory test mode (SystemType.TestFactory): the same connection to the
    /// device service as the normal proxy, kept as its own type so the main window can tell the
    /// mode from its proxy.
    /// </summary>
    public class LCTServerProxyTest : LCTServerMessageProxy
    {
    }
}
