namespace Nova.DMLayer.Object
{
    /// <summary>Row-decoder parameters of a receiving card (ReceiverCardConstData.DecodeParam).</summary>
    public class DecodeParam
    {

        public byte CbbPublcDecodeParam { get; set; }
        public byte TinyAfterglowMoment { get; set; }
        public uint TinyLineFeedMoment { get; set; }
    }
}
