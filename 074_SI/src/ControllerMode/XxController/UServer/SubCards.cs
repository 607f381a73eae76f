using System.Collections.Generic;

namespace SI.ControllerMode.XxController.UServer
{
    /// <summary>
    /// The "data" of GET /unico/v1/node/subcards.
    /// </summary>
    public class SubCards
    {
        public List<SubCard> subcards { get; set; }
    }
}
