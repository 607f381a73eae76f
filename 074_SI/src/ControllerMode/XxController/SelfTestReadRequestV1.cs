namespace SI.ControllerMode.XxController
{
    /// <summary>
    /// Body of PUT /api/v1/device/tool/read/rvcard/data: read DataLen bytes at Address (from
    /// Offset) of card CardIndex on output OutputIndex. The answer's data is their Base64.
    /// </summary>
    public class SelfTestReadRequestV1
    {
        public SelfTestReadRequestV1(int outputIndex, int cardIndex, uint address, int dataLen, int offset, int subCardId)
        {
            OutputIndex = outputIndex;
            CardIndex = cardIndex;
            Address = address;
            DataLen = dataLen;
            Offset = offset;
            SubCardId = subCardId;
        }

        public int OutputIndex { get; set; }

        public int CardIndex { get; set; }

        public uint Address { get; set; }

        public int DataLen { get; set; }

        public int Offset { get; set; }

        public int SubCardId { get; set; }

        public override string ToString()
        {
            return string.Format("OutputIndex={0} CardIndex={1} Address=0x{2:X8} DataLen={3} Offset={4} SubCardId={5}", OutputIndex, CardIndex, Address, DataLen, Offset, SubCardId);
        }
    }
}
