/*
 * Shape a controller's node-detail data is read into; the custom name is nested under general, not
 * at the top level.
 */
namespace SI.ControllerMode.XxController.UServer
{
    /// <summary>
    /// The "data" of GET /unico/v1/node/detail.
    /// </summary>
    public class ControllerInfo
    {
        public GeneralInfo general { get; set; }

        public int modelId { get; set; }

        public string sn { get; set; }

        public string version { get; set; }

        public int deviceType { get; set; }
    }
}
