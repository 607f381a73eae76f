namespace SI.ControllerMode.XxController
{
    /// <summary>
    /// Body of PUT /api/v1/device/tool/write/rvcard/data: write Data (Base64 in the JSON) at
    /// Address (from Offset) of card CardIndex on output OutputIndex, or of every card when
    /// IsBroadcast.
    /// </summary>
    public class SelfTestWriteRequestV1
    {
        public SelfTestWriteRequestV1(int outputIndex, int cardIndex, uint address, byte[] data, int offset, bool isBroadcast, int subCardId)
        {
            OutputIndex = outputIndex;
            CardIndex = cardIndex;
            Address = address;
            Data = data;
            DataLen = data == null ? 0 : data.Length;
            Offset = offset;
            IsBroadcast = isBroadcast;
            SubCardId = subCardId;
        }

        public int OutputIndex { get; set; }

        public int CardIndex { get; set; }

        public uint Address { get; set; }

        public byte[] Data { get; set; }

        public int DataLen { get; set; }

        public int Offset { get; set; }

        public bool IsBroadcast { get; set; }

        public int SubCardId { get; set; }

        public override string ToString()
        {
            return string.Format("OutputIndex={0} CardIndex={1} Address=0x{2:X8} DataLen={3} Offset={4} IsBroadcast={5} SubCardId={6}", OutputIndex, CardIndex, Address, DataLen, Offset, IsBroadcast, SubCardId);
        }
    }
}
