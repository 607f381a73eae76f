namespace Nova.DMLayer.Object
{
    /// <summary>Row-decoder parameters when the driver chip decodes rows itself (CBB).</summary>
    public class DecodeParamCbb
    {
        /// <summary>Row blanking time as sent to the card (ns).</summary>
        public int BlankTimeSend { get; set; }

        /// <summary>Blanking time per scan, in base-clock units.</summary>
        public int BlankTime { get; set; }
    }
}
