namespace Nova.DMLayer.Object
{
    /// <summary>Row-decoder parameters when the driver chip decodes rows itself (CBB).</summary>
    public class DecodeParamCbb
    {
        /// <summary>Decode RAM tables, one hex digit an entry: C the decoder chip's own, A and B the rows'.</summary>
        public char[] DecodeRamTableA { get; set; }
        public char[] DecodeRamTableB { get; set; }
        public char[] DecodeRamTableC { get; set; }

        /// <summary>Repeat decoding on (1) and the decoder chips in series, as the card holds them.</summary>
        public int RepeateDecodeEn { get; set; }
        public int ICSerialNumber { get; set; }

        /// <summary>Row blanking time as sent to the card (ns).</summary>
        public int BlankTimeSend { get; set; }

        /// <summary>Blanking time per scan, in base-clock units.</summary>
        public int BlankTime { get; set; }

        /// <summary>End of the row control signal and of the row change point (CBB decode), in clock units.</summary>
        public int RowCtrlEnd { get; set; }
        public int RowChangPointEndLabCbb { get; set; }

        // CBB decode timings and loop tables of the 0x02 block (ReceiverCardOperate.ScanboardCbbData).
        public byte ABCDCode { get; set; }
        public int BadPointDecodeRepeateCount { get; set; }
        public int BadPointRepeateDecodeEn { get; set; }
        public int BalnkStartTimecbbSend { get; set; }
        public byte DecodACfgPhase { get; set; }
        public byte DecodeParallel { get; set; }
        public uint FirstScanSwitchBaseAddr { get; set; }
        public uint LoopEnd0 { get; set; }
        public uint LoopEnd1 { get; set; }
        public uint LoopEnd2 { get; set; }
        public uint LoopEnd3 { get; set; }
        public byte LoopNum0 { get; set; }
        public byte LoopNum1 { get; set; }
        public byte LoopNum2 { get; set; }
        public byte LoopNum3 { get; set; }
        public uint LoopStart0 { get; set; }
        public uint LoopStart1 { get; set; }
        public uint LoopStart2 { get; set; }
        public uint LoopStart3 { get; set; }
        public int RowChangPointEndLabCbbSend { get; set; }
        public int RowCtrlEndSend { get; set; }
        public uint ScanSwitchBaseAddr { get; set; }
        public bool TimingComEn { get; set; }
        public uint TimingConfigMode { get; set; }
        public byte TimingTableMultiple { get; set; }
        public byte TimingTableScanSwitchMultiple { get; set; }

        /// <summary>Blanking start time in base-clock units (BalnkStartTimecbbSend / 8, as ReadScanBoardParamHelper reads it back).</summary>
        public int BalnkStartTimecbb { get; set; }
    }
}
