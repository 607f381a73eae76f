using Newtonsoft.Json;

namespace SI.ControllerMode.XxController
{
    /// <summary>
    /// A SelfTestWriteRequestV1 of the multi-card protocol: SubCardID names the sub-card, 255
    /// every sub-card.
    /// </summary>
    public class SelfTestWriteRequestCard : SelfTestWriteRequestV1
    {
        public SelfTestWriteRequestCard(int outputIndex, int cardIndex, uint address, byte[] data, int offset, bool isBroadcast, int subCardId)
            : base(outputIndex, cardIndex, address, data, offset, isBroadcast, subCardId)
        {
        }

        [JsonIgnore]
        public int SubCardID
        {
            get { return SubCardId; }
            set { SubCardId = value; }
        }
    }
}
