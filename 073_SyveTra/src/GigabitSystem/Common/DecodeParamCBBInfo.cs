using System;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Timing and decode-RAM registers of a receiving card for its decoder chip
    /// (ScanBoardProperty.DecodeParamCBB), filled by the decoder classes' GetDecodeRamTable:
    /// the tables (one hex digit per entry), their base addresses in the decode RAM, the timing
    /// configuration (0x200) and the decode loops (0x202-0x211).
    /// </summary>
    [Serializable]
    public class DecodeParamCBBInfo
    {
        /// <summary>Row table: one entry per scan line.</summary>
        public char[] DecodeRamTableA { get; set; }

        /// <summary>First-line table: where a frame starts.</summary>
        public char[] DecodeRamTableB { get; set; }

        /// <summary>The decoder chip's own table.</summary>
        public char[] DecodeRamTableC { get; set; }

        /// <summary>Start of table A in the decode RAM.</summary>
        public uint ScanSwitchBaseAddr { get; set; }

        /// <summary>Start of table B in the decode RAM.</summary>
        public uint FirstScanSwitchBaseAddr { get; set; }

        /// <summary>0: blanking, 1: two added lines, 2: load the decode table, 3: new ghost removal.</summary>
        public int TimingConfigMode { get; set; }

        public bool TimingComEn { get; set; }

        /// <summary>Timing extension factor.</summary>
        public int TimingTableMultiple { get; set; } = 1;

        public int DecodACfgPhase { get; set; }

        /// <summary>1: the decoder chips take the rows in parallel.</summary>
        public int DecodeParallel { get; set; } = 1;

        public int ABCDCode { get; set; }

        public int LoopStart0 { get; set; }
        public int LoopEnd0 { get; set; }
        public int LoopNum0 { get; set; }
        public int LoopStart1 { get; set; }
        public int LoopEnd1 { get; set; }
        public int LoopNum1 { get; set; }
        public int LoopStart2 { get; set; }
        public int LoopEnd2 { get; set; }
        public int LoopNum2 { get; set; }
        public int LoopStart3 { get; set; }
        public int LoopEnd3 { get; set; }
        public int LoopNum3 { get; set; }
        public int LoopStart4 { get; set; }
        public int LoopEnd4 { get; set; }
        public int LoopNum4 { get; set; }
    }
}
