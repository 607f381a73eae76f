namespace Nova.DMLayer.Object.CapabilityParam
{
    /// <summary>Driver-chip timing capability of a receiving card (ReceiverCardConstData.CapabilityParam).
    /// The chip plug-ins name it Nova.DMLayer.Object.CapabilityParam.CapabilityParam.</summary>
    public class CapabilityParam
    {
        /// <summary>DCLK (data clock) period in units of the card's base clock.</summary>
        public uint DclkUnitCycle { get; set; }

        /// <summary>DCLK high time and phase, in base-clock units.</summary>
        public uint DclkHigh { get; set; }
        public uint DclkPhase { get; set; }

        /// <summary>GCLK (grey clock) divider of the 125 MHz base clock, its high time and phase.</summary>
        public uint GclkUnitCycle { get; set; }
        public uint GclkHigh { get; set; }
        public uint GclkPhase { get; set; }

        /// <summary>Results of a chip calculator: shift units per scan, GCLKs output per scan, refreshes per frame,
        /// GCLK units available per scan, DCLK units per sub-field, brightness efficiency (0..1), max gamma and grey depth (bits).</summary>
        public uint ShiftUnitCount { get; set; }
        public uint GclkCountPerScan { get; set; }
        public uint RefNumPerVs { get; set; }
        public uint TotalGclkUintCountPerScan { get; set; }
        public uint TotalUnitCount { get; set; }
        public float BrightEfficiency { get; set; }
        public uint MaxGamma { get; set; }
        public uint GrayDepth { get; set; }

        /// <summary>Points one driver output shifts per scan line.</summary>
        public uint PointCountPerDriver { get; set; }

        /// <summary>Address extension setting of the scan card.</summary>
        public byte AddrExtend { get; set; }

        /// <summary>Blanking preset before each frame, in µs.</summary>
        public ushort BlankOptPreSet { get; set; }

        /// <summary>OE extension per scan and per refresh (scan P615 cards), in GCLK units.</summary>
        public ushort OeScanExternTime { get; set; }
        public ushort OeRefExternTime { get; set; }

        /// <summary>Chip timing extras some drivers keep on the card (MBI5253: TMBI515xDhT, and the
        /// GCLK extend cycle count / sequence as the gradual-transition optimisation high/low).</summary>
        public uint LowAshCompensationOne { get; set; }
        public uint GradualTransitionOptimizationH { get; set; }
        public uint GradualTransitionOptimizationL { get; set; }

        /// <summary>MBI5264 (069): subfields per refresh, DCLK high-time ratio (%), GCLK PLL M, N and
        /// divider, and the GCLK frequency they give (MHz).</summary>
        public uint SubFields { get; set; }
        public uint DclkHighRatio { get; set; }
        public byte GclkFreqP { get; set; }
        public byte GclkFreqM { get; set; }
        public byte GclkFreqN { get; set; }
        public byte GclkFreqDIV { get; set; }
        public byte GclkFreqG { get; set; }
        public float TargetGclk { get; set; }

        // The card-side timing fields ReceiverCardOperate packs into and reads from the 0x02 block
        // (byte offsets there); the chip plug-ins fill them from their calculators.
        public byte AddrExtendData { get; set; }
        public byte AutoGclkUnitCycle { get; set; }
        public ushort AutoLightTimePerSubFieldNew { get; set; }
        public ushort AutoRefNumPerVs { get; set; }
        public ushort AutoTotalGclkUnitNumPerScan { get; set; }
        public ushort AutoTotalUnitCount { get; set; }
        public byte BlankFinetuning { get; set; }
        public byte BlankOptEn { get; set; }
        public uint BlankUintNumPerScan { get; set; }
        public int BrightEfficeEn { get; set; }
        public uint CtrlEndPoint { get; set; }
        public byte DataRGBCode { get; set; }
        public byte DataTimeLatHighNum { get; set; }
        public byte DataTimeLatStartPosit { get; set; }
        public byte Driver24BitEn { get; set; }
        public GrayModeType GrayModeType { get; set; }
        public byte ICNumber { get; set; }
        public bool IsHighValid { get; set; }
        public bool LightFrom1stGrayEnable { get; set; }
        public bool IsOpenLowAshCompensation { get; set; }
        public uint LightTime { get; set; }
        public byte LightTimeRation { get; set; }
        public uint LowAshCompensationTwo { get; set; }
        public byte LowLatencyEn { get; set; }
        public uint M1TranCount { get; set; }
        public uint M2TranCount { get; set; }
        public bool MBI515xResetEn { get; set; }
        public uint Mbi515xDhT { get; set; }
        public byte OeOptExternTimeUnit { get; set; }
        public byte OeTimeRamStartSourceSel { get; set; }
        public byte ParallelMode { get; set; }
        public uint RowChangePoint { get; set; }
        public bool ScanToggleFalg { get; set; }
        public byte SdiRxSampleModeCtrl0 { get; set; }
        public byte SdiRxSampleModeCtrl1 { get; set; }
        public byte SdiRxSampleModeCtrl2 { get; set; }
        public byte[] SubFieldPart { get; set; }
        public byte TDclkFreMin { get; set; }
    }
}
