namespace ImageQualityEngine.Collection
{
    /// <summary>
    /// Parameter block of the image-quality engine, filled by the calibration data classes.
    /// </summary>
    public struct S_JUDGE_THRESHOLD
    {
        public double[] pam_rgb_ratio;
        public double[] lum_consis_th;
        public double[] lum_judg_th;
        public double[] exit_linear_th;
        public double[] exit_rgb_linear_th;
        public double[] exit_cct_th;
        public double ambient_light_th;
        public double chroma_consis_th;
        public int pam_max_gap_ratio;
        public int min_pam_bit;
        public int exit_analysis_start_pos;
    }
}
