namespace SI.ControllerMode.XxController
{
    /// <summary>
    /// Body of UServer's PUT /unico/v1/cabinet/write-data-transfer: write data (Base64 in the
    /// JSON) at address of the cabinet at (outputId, index, subCardId).
    /// </summary>
    public class SelfTestWriteUServer
    {
        public SelfTestWriteUServer(int outputId, int index, int address, int subCardId, byte[] data)
        {
            this.outputId = outputId;
            this.index = index;
            this.address = address;
            this.subCardId = subCardId;
            this.data = data;
        }

        public int outputId { get; set; }

        public int index { get; set; }

        public int address { get; set; }

        public int subCardId { get; set; }

        public byte[] data { get; set; }
    }
}
