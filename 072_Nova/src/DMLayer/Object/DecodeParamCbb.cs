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

        public int BadPointDecodeRepeateCount { get; set; }
        public int BadPointRepeateDecodeEn { get; set; }
        public uint FirstScanSwitchBaseAddr { get; set; }
        public uint ScanSwitchBaseAddr { get; set; }
        public uint TimingConfigMode { get; set; }

        /// <summary>Decode RAM tables, one hex digit an entry: C the decoder chip's own, A and B the rows'.</summary>
        public char[] DecodeRamTableA { get; set; }
        public char[] DecodeRamTableB { get; set; }
        public char[] DecodeRamTableC { get; set; }

        /// <summary>Repeat decoding on (1) and the decoder chips in series, as the card holds them.</summary>
        public int RepeateDecodeEn { get; set; }
        public int ICSerialNumber { get; set; }
    }
}
