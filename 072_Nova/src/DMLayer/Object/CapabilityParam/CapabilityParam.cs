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
        public ushort TotalGclkUintCountPerScan { get; set; }
        public uint TotalUnitCount { get; set; }
        public float BrightEfficiency { get; set; }
        public uint MaxGamma { get; set; }
        public uint GrayDepth { get; set; }

        /// <summary>Points one driver output shifts per scan line.</summary>
        public uint PointCountPerDriver { get; set; }

        /// <summary>Address extension setting of the scan card.</summary>
        public int AddrExtend { get; set; }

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
        public byte GclkFreqM { get; set; }
        public byte GclkFreqN { get; set; }
        public byte GclkFreqDIV { get; set; }
        public float TargetGclk { get; set; }
    }
}
