/*
 * Holds only public fields and no logic. In a default value every array is null and every number
 * zero, so whoever fills it must allocate each array before any element is written.
 */
namespace ImageQualityEngine.Collection
{
    /// <summary>
    /// Parameter block of the image-quality engine, filled by the calibration data classes.
    /// </summary>
    public struct S_MG_PARAM
    {
        /// <summary>
        /// Array fields are references: copying the struct gives both copies the same arrays, so an
        /// element written through one copy shows in the other.
        /// </summary>
        public double[] ct_color_coor_set;
        public double[] max_pam_cruve;
        public int[] min_pam;
        public int[] max_pam;
        public int[] peak_pam;
        public double[] peak_pam_ratio;
        public int[] anchor_gray;
        public double[] refer_deltaE;
        public double[] refer_lum;
        public double[] refer_chroma;
        public double[] refer_weight;
        public int[] calibration_lut_point_idx;
        public int[] calibration_lut_sample_ratio;
        public int[] calibration_lut_point;
        /// <summary>
        /// From here on the fields are plain values, which a struct copy duplicates; nothing here
        /// checks their ranges.
        /// </summary>
        public int min_cali_times;
        public int max_cali_times;
        public double delta_lum_weight;
        public int linear_cali_en;
        public int ct_cali_en;
        public int peak_lum_en;
        public int max_cali_gamma_mode;
        public int max_cali_gamma;
        public int gamma_diff_bit;
        public int max_cali_gamma_idx;
        public int coef_bit;
        public int peak_cali_gamma;
        public int peak_exit_mode;
        public int pam_total_section;
        public int custom_ct_set_en;
        public int init_mode;
        public int max_times;
        public int min_times;
        public double max_times_weight;
        public double peak_times_weight1;
        public double peak_times_weight2;
        public int max_cycle_iter_times;
        public double iter_speed;
        public double max_factor;
        public double max_iter_gain;
        public double peak_max_factor;
        public int deltaE2000_en;
        public int cali_lum_reuse_en;
        public int reserve_bit;
        public int delay_time;
        public int low_gray_pam_mark;
        public int peak_pam_nums;
        public int peak_pam_lut_idx0;
        public int peak_pam_idx_idx0;
        /// <summary>
        /// Nothing here keeps pam_len or the other _len counts equal to the Length of any array
        /// above.
        /// </summary>
        public int pam_len;
        public int calibration_lut_point_len;
        public int cali_gray_len;
        public int interation_mode;
        public double lum_judge_th;
        public double linear_lum_diff_percent;
        public int dynamic_gamma_reserved_bit;
        public double non_flicker_th;
        public int non_flicker_mode;
        public int ca410_check;
    }
}
