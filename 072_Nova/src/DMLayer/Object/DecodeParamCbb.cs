namespace Nova.DMLayer.Object
{
    /// <summary>Row-decoder parameters when the driver chip decodes rows itself (CBB).</summary>
    public class DecodeParamCbb
    {
        /// <summary>Row blanking time as sent to the card (ns).</summary>
        public int BlankTimeSend { get; set; }

        /// <summary>Blanking time per scan, in base-clock units.</summary>
        public int BlankTime { get; set; }

        /// <summary>End of the row control signal and of the row change point (CBB decode), in clock units.</summary>
        public int RowCtrlEnd { get; set; }
        public int RowChangPointEndLabCbb { get; set; }
    }
}
