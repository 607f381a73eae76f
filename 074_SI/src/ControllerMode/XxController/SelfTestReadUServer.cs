namespace SI.ControllerMode.XxController
{
    /// <summary>
    /// Body of UServer's PUT /unico/v1/cabinet/read-data-transfer: read dataLen bytes at address
    /// of the cabinet at (outputId, index, subCardId). The answer holds their Base64.
    /// </summary>
    public class SelfTestReadUServer
    {
        public SelfTestReadUServer(int outputId, int index, int address, int subCardId, int dataLen)
        {
            this.outputId = outputId;
            this.index = index;
            this.address = address;
            this.subCardId = subCardId;
            this.dataLen = dataLen;
        }

        public int outputId { get; set; }

        public int index { get; set; }

        public int address { get; set; }

        public int subCardId { get; set; }

        public int dataLen { get; set; }
    }
}
