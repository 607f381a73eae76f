using Newtonsoft.Json;

namespace SI.ControllerMode.XxController
{
    /// <summary>
    /// A SelfTestReadRequestV1 of the multi-card protocol: SubCardID names the sub-card.
    /// </summary>
    public class SelfTestReadRequestCard : SelfTestReadRequestV1
    {
        public SelfTestReadRequestCard(int outputIndex, int cardIndex, uint address, int dataLen, int offset, int subCardId)
            : base(outputIndex, cardIndex, address, dataLen, offset, subCardId)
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
