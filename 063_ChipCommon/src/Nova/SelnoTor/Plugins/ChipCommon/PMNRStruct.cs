namespace Nova.SelnoTor.Plugins.ChipCommon
{
    /// <summary>
    /// A row of a chip's PLL table: the clock ratio R it gives and the register values P, M, N
    /// that produce it (a capability looks the chosen ratio up to set P, M, N).
    /// </summary>
    public class PMNRStruct
    {
        public float R { get; set; }

        public byte P { get; set; }

        public byte M { get; set; }

        public byte N { get; set; }

        /// <summary>Output divider of the PLL row (069: GCLK = DCLK·M/(N·DIV)).</summary>
        public int DIV { get; set; }
    }
}
