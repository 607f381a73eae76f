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

        /// <summary>
        /// Computes a gamma table (GammaOperate's own calculation when the chip script gives
        /// none): entry i of TableLength is the top code × whiteLevel-mapped ((i - start) /
        /// (length - 1 - start) × input scale) ^ gamma × luminance ratio × output scale, at least
        /// the black level; the first StartGray + ZeroCount entries are 0. With LowEffect, each
        /// non-zero entry is at least LowGraySet × 16 codes (the low-grey correction floor).
        /// </summary>
        public global::Common.ImageQuality.Helper.GammaTableResult GetNewGammaTable(global::Common.ImageQuality.Helper.GammaTableParam model)
        {
            int n = System.Math.Max(2, model.TableLength);
            var table = new uint[n];
            int start = System.Math.Max(0, System.Math.Min(n - 1, model.StartGray + model.ZeroCount));
            double top = model.MaxValue;
            double floor = model.LowEffect ? model.LowGraySet * 16 : 0;
            for (int i = start; i < n; i++)
            {
                double x = n - 1 - start <= 0 ? 1 : (i - start) / (double)(n - 1 - start) * model.InputScale;
                x = System.Math.Max(0, System.Math.Min(1, x));
                double level = System.Math.Pow(x, model.Gamma) * model.LumRatio * model.OutputScale;
                level = model.BlackLevel + level * (model.WhiteLevel - model.BlackLevel);
                double v = System.Math.Round(top * level);
                if (i > 0 && v > 0 && v < floor)
                {
                    v = System.Math.Round(floor);
                }
                table[i] = (uint)System.Math.Max(0, System.Math.Min(top, v));
            }
            return new global::Common.ImageQuality.Helper.GammaTableResult { Gamma = table };
        }
    }
}
