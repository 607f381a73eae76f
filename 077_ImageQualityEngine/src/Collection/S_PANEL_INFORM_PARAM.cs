namespace ImageQualityEngine.Collection
{
    /// <summary>
    /// Parameter block of the image-quality engine, filled by the calibration data classes.
    /// </summary>
    public struct S_PANEL_INFORM_PARAM
    {
        public int[] fusion_nums;
        public int subfield_nums;
        public int pwm_len;
        public int pwm_num_per_subfield;
        public int led_bit_depth;
        public int dither_bit;
        public int low_activable;
        public int chip_bit;
        public int chip_decople_en;
        public int chip_decople_subfiled_num;
        public int chip_decople_display_gray;
        public int chip_protect_th_en;
        public int chip_protect_th;
    }
}
