namespace Nova.DMLayer.Object.DisplayParam
{
    /// <summary>
    /// The card's gamma: one GammaInfo per colour, whether it is a custom table, and the table's
    /// start, step and length.
    /// </summary>
    public class Gamma
    {
        public GammaInfo RGammaInfo { get; set; } = new GammaInfo();
        public GammaInfo GGammaInfo { get; set; } = new GammaInfo();
        public GammaInfo BGammaInfo { get; set; } = new GammaInfo();
        public bool IsCustomGamma { get; set; }
        public uint StartValue { get; set; }
        public byte StepValue { get; set; }
        public int Length { get; set; }
    }
}
