/*
 * Singleton service whose generic RequestGet, as written, returns null for any ip, url and timeout
 * without sending a request.
 */
using CoreHelper;
using Newtonsoft.Json;
using Singleton;

namespace SI.ControllerNetworkLayer.XCenter
{
    /// <summary>
    /// XCenter event api
    /// </summary>
    public class XCenterAPI : AbstractService<XCenterAPI>
    {
        public T RequestGet<T>(string ip, string url, int timeOut = 10) where T : class
        {
            return null;
        }



    }
}
