/*
 * Carries the MG calibration parameters as an XML-serializable object and converts them to and
 * from the engine's S_MG_PARAM. ToStruct creates a new S_MG_PARAM, assigns the scalars it maps one
 * by one, and copies the fixed-size arrays (2, 3, 4, 7, 12, 32 or 33 elements) into newly
 * allocated arrays. FromStruct overwrites this instance from an S_MG_PARAM and returns this. An
 * array is copied only when its length check passes; otherwise the destination keeps all zeros, so
 * a length mismatch quietly yields zero values instead of an exception.
 */
namespace Common.ImageQuality.CommonData
{
    using global::ImageQualityEngine.Collection;
    using GalaSoft.MvvmLight;
    using System.Xml.Serialization;
    using System;
    [Serializable, XmlType(AnonymousType = true), System.ComponentModel.DesignerCategory("code")]
    public class MgParam
    {
        /// <summary>
        /// Each scalar that ToStruct maps goes to the snake_case field of the matching name in
        /// S_MG_PARAM. A new property therefore needs a line in both ToStruct and FromStruct before
        /// it reaches the engine.
        /// </summary>
        public int MinCaliTimes { get; set; }
        public int MaxCaliTimes { get; set; }
        public double DeltaLumWeight { get; set; }
        public int LinearCaliEn { get; set; }
        public int CtCaliEn { get; set; }
        public int PeakLumEn { get; set; }
        public int MaxCaliGammaMode { get; set; }
        public int MaxCaliGamma { get; set; }
        public int GammaDiffBit { get; set; }
        public int MaxCaliGammaIdx { get; set; }
        public int CoefBit { get; set; }
        public int PeakCaliGamma { get; set; }
        public int PeakExitMode { get; set; }
        public int PamTotalSection { get; set; }
        public int CustomCtSetEn { get; set; }

        public int InitMode { get; set; }
        /// <summary>
        /// 10bit
        /// </summary>
        public int MaxTimes { get; set; }
        /// <summary>
        /// This is a public field rather than a property. XmlSerializer still reads and writes
        /// public fields, and ToStruct and FromStruct copy it just like the neighbouring MaxTimes.
        /// </summary>
        public int MinTimes;

        public double MaxTimesWeight { get; set; }
        public double PeakTimesWeight1 { get; set; }

        public double PeakTimesWeight2 { get; set; }

        public int MaxCycleIterTimes { get; set; }

        public double IterSpeed { get; set; }

        public double MaxFactor { get; set; }

        public double MaxIterGain { get; set; }
        public double PeakMaxFactor { get; set; }

        public int DeltaE2000En { get; set; }
        public int CaliLumReuseEn { get; set; }

        public int ReserveBit { get; set; }
        public int DelayTime { get; set; }
        public int LowGrayPamMark { get; set; }

        public int ProtectColorSepa { get; set; }

        public int PamChromaReused { get; set; }

        public int PeakPamNums { get; set; }
        public int PeakPamLutIdx0 { get; set; }
        public int PeakPamIdxIdx0 { get; set; }
        public int PamLen { get; set; }
        public int CalibrationLutPointLen { get; set; }
        public int CaliGrayLen { get; set; }
        public int InterationMode { get; set; }
        public double LumJudgeTh { get; set; }
        public double LinearLumDiffPercent { get; set; }
        public int DynamicGammaReservedBit { get; set; }

        public double NonFlickerTh { get; set; }
        public int NonFlickerMode { get; set; }

        public int Ca410Check { get; set; }


        /// <summary>
        /// Two entries. This is the only array whose struct-side value FromStruct checks for null.
        /// </summary>
        public double[] CtColorCoorSet { get; set; } = new double[2];

        /// <summary>
        /// Seven entries, copied to and from max_pam_cruve under the same length rules as the
        /// shorter arrays.
        /// </summary>
        public double[] MaxPamCruve { get; set; } = new double[7];



        /// <summary>
        /// MaxPam, MinPam and PeakPam hold three entries each, and the engine side receives exactly
        /// three per array.
        /// </summary>
        public int[] MaxPam { get; set; } = new int[3];

        public int[] MinPam { get; set; } = new int[3];
        public int[] PeakPam { get; set; } = new int[3];

        public double[] PeakPamRatio { get; set; } = new double[3];

        /// <summary>
        /// AnchorGray and the three Refer* arrays each carry four entries, while ReferWeight
        /// carries twelve. All are copied element by element, so no array is shared between this
        /// object and an S_MG_PARAM.
        /// </summary>
        public int[] AnchorGray { get; set; } = new int[4];
        public double[] ReferDeltaE { get; set; } = new double[4];
        public double[] ReferLum { get; set; } = new double[4];
        public double[] ReferChroma { get; set; } = new double[4];
        public double[] ReferWeight { get; set; } = new double[12];

        /// <summary>
        /// CalibrationLutPointIdx and CalibrationLutPoint hold 33 entries, and
        /// CalibrationLutSampleRatio holds 32. A 33-element array assigned to
        /// CalibrationLutSampleRatio is therefore truncated to 32 by ToStruct.
        /// </summary>
        public int[] CalibrationLutPointIdx { get; set; } = new int[33];
        public int[] CalibrationLutSampleRatio { get; set; } = new int[32];
        public int[] CalibrationLutPoint { get; set; } = new int[33];


        /// <summary>
        /// Builds a detached S_MG_PARAM. Each array field is given a new array of its fixed size
        /// before copying, so the result never shares an array with this object, and a null
        /// property leaves its array all zeros.
        /// </summary>
        public S_MG_PARAM ToStruct()
        {
            S_MG_PARAM stu = new S_MG_PARAM();

            stu.min_cali_times = MinCaliTimes;
            stu.max_cali_times = MaxCaliTimes;
            stu.delta_lum_weight = DeltaLumWeight;
            stu.linear_cali_en = LinearCaliEn;
            stu.ct_cali_en = CtCaliEn;
            stu.peak_lum_en = PeakLumEn;
            stu.max_cali_gamma_mode = MaxCaliGammaMode;
            stu.max_cali_gamma = MaxCaliGamma;
            stu.gamma_diff_bit = GammaDiffBit;
            stu.max_cali_gamma_idx = MaxCaliGammaIdx;
            stu.coef_bit = CoefBit;
            stu.peak_cali_gamma = PeakCaliGamma;
            stu.peak_exit_mode = PeakExitMode;
            stu.pam_total_section = PamTotalSection;
            stu.custom_ct_set_en = CustomCtSetEn;
            stu.ct_color_coor_set = new double[2];
            // This is the copy rule for every array in ToStruct: copy only when the property is
            // non-null and at least as long as the target, and then copy exactly the target
            // length. For example, a CtColorCoorSet of length 3 copies its first two values, while
            // one of length 1 copies nothing.
            if (CtColorCoorSet != null && CtColorCoorSet.Length >= stu.ct_color_coor_set.Length)
            {
                Array.Copy(CtColorCoorSet, 0, stu.ct_color_coor_set, 0, stu.ct_color_coor_set.Length);
            }

            stu.init_mode = InitMode;
            stu.max_times = MaxTimes;
            stu.min_times = MinTimes;
            stu.max_times_weight = MaxTimesWeight;
            stu.peak_times_weight1 = PeakTimesWeight1;
            stu.peak_times_weight2 = PeakTimesWeight2;
            stu.max_cycle_iter_times = MaxCycleIterTimes;
            stu.iter_speed = IterSpeed;
            stu.max_factor = MaxFactor;
            stu.max_iter_gain = MaxIterGain;

            stu.peak_max_factor = PeakMaxFactor;
            stu.deltaE2000_en = DeltaE2000En;
            stu.cali_lum_reuse_en = CaliLumReuseEn;
            stu.reserve_bit = ReserveBit;
            stu.delay_time = DelayTime;
            stu.low_gray_pam_mark = LowGrayPamMark;


            stu.max_pam_cruve = new double[7];
            // A MaxPamCruve shorter than seven entries is not partially copied, so max_pam_cruve
            // stays seven zeros.
            if (MaxPamCruve != null && MaxPamCruve.Length >= stu.max_pam_cruve.Length)
            {
                Array.Copy(MaxPamCruve, 0, stu.max_pam_cruve, 0, stu.max_pam_cruve.Length);
            }


            stu.min_pam = new int[3];
            if (MinPam != null && MinPam.Length >= stu.min_pam.Length)
            {
                Array.Copy(MinPam, 0, stu.min_pam, 0, stu.min_pam.Length);
            }


            stu.max_pam = new int[3];
            if (MaxPam != null && MaxPam.Length >= stu.max_pam.Length)
            {
                Array.Copy(MaxPam, 0, stu.max_pam, 0, stu.max_pam.Length);
            }

            stu.peak_pam = new int[3];
            if (PeakPam != null && PeakPam.Length >= stu.peak_pam.Length)
            {
                Array.Copy(PeakPam, 0, stu.peak_pam, 0, stu.peak_pam.Length);
            }


            stu.peak_pam_ratio = new double[3];
            if (PeakPamRatio != null && PeakPamRatio.Length >= stu.peak_pam_ratio.Length)
            {
                Array.Copy(PeakPamRatio, 0, stu.peak_pam_ratio, 0, stu.peak_pam_ratio.Length);
            }

            stu.anchor_gray = new int[4];
            if (AnchorGray != null && AnchorGray.Length >= stu.anchor_gray.Length)
            {
                Array.Copy(AnchorGray, 0, stu.anchor_gray, 0, stu.anchor_gray.Length);
            }
            stu.refer_deltaE = new double[4];
            if (ReferDeltaE != null && ReferDeltaE.Length >= stu.refer_deltaE.Length)
            {
                Array.Copy(ReferDeltaE, 0, stu.refer_deltaE, 0, stu.refer_deltaE.Length);
            }
            stu.refer_lum = new double[4];
            if (ReferLum != null && ReferLum.Length >= stu.refer_lum.Length)
            {
                Array.Copy(ReferLum, 0, stu.refer_lum, 0, stu.refer_lum.Length);
            }
            stu.refer_chroma = new double[4];
            if (ReferChroma != null && ReferChroma.Length >= stu.refer_chroma.Length)
            {
                Array.Copy(ReferChroma, 0, stu.refer_chroma, 0, stu.refer_chroma.Length);
            }
            stu.refer_weight = new double[12];
            if (ReferWeight != null && ReferWeight.Length >= stu.refer_weight.Length)
            {
                Array.Copy(ReferWeight, 0, stu.refer_weight, 0, stu.refer_weight.Length);
            }

            stu.peak_pam_nums = PeakPamNums;
            stu.peak_pam_lut_idx0 = PeakPamLutIdx0;
            stu.peak_pam_idx_idx0 = PeakPamIdxIdx0;
            stu.pam_len = PamLen;
            // Example: a CalibrationLutPointIdx of length 40 sends entries 0 to 32, while one of
            // length 17 sends 33 zeros.
            stu.calibration_lut_point_idx = new int[33];
            if (CalibrationLutPointIdx != null && CalibrationLutPointIdx.Length >= stu.calibration_lut_point_idx.Length)
            {
                Array.Copy(CalibrationLutPointIdx, 0, stu.calibration_lut_point_idx, 0, stu.calibration_lut_point_idx.Length);
            }

            stu.calibration_lut_sample_ratio = new int[32];
            if (CalibrationLutSampleRatio != null && CalibrationLutSampleRatio.Length >= stu.calibration_lut_sample_ratio.Length)
            {
                Array.Copy(CalibrationLutSampleRatio, 0, stu.calibration_lut_sample_ratio, 0, stu.calibration_lut_sample_ratio.Length);
            }

            stu.calibration_lut_point = new int[33];
            if (CalibrationLutPoint != null && CalibrationLutPoint.Length >= stu.calibration_lut_point.Length)
            {
                Array.Copy(CalibrationLutPoint, 0, stu.calibration_lut_point, 0, stu.calibration_lut_point.Length);
            }

            // CalibrationLutPointLen is passed through as given. It is not derived from or checked
            // against the 33-element calibration_lut_point array, and the same holds for PamLen
            // and CaliGrayLen.
            stu.calibration_lut_point_len = CalibrationLutPointLen;
            stu.cali_gray_len = CaliGrayLen;
            stu.interation_mode = InterationMode;
            stu.lum_judge_th = LumJudgeTh;
            stu.linear_lum_diff_percent = LinearLumDiffPercent;
            stu.dynamic_gamma_reserved_bit = DynamicGammaReservedBit;
            stu.non_flicker_th = NonFlickerTh;
            stu.non_flicker_mode = NonFlickerMode;

            stu.ca410_check = Ca410Check;
            return stu;
        }

        /// <summary>
        /// Overwrites this instance from stu and returns this for chaining. Every array property is
        /// replaced with a new fixed-size array, so arrays obtained from this object earlier no
        /// longer belong to it. The check here is reversed from ToStruct: the new property array
        /// must be at least as long as the struct array, and then the struct array's full length is
        /// copied.
        /// </summary>
        public MgParam FromStruct(S_MG_PARAM stu)
        {
            MinCaliTimes = stu.min_cali_times;
            MaxCaliTimes = stu.max_cali_times;
            DeltaLumWeight = stu.delta_lum_weight;
            LinearCaliEn = stu.linear_cali_en;
            CtCaliEn = stu.ct_cali_en;
            PeakLumEn = stu.peak_lum_en;
            MaxCaliGammaMode = stu.max_cali_gamma_mode;
            MaxCaliGamma = stu.max_cali_gamma;
            GammaDiffBit = stu.gamma_diff_bit;
            MaxCaliGammaIdx = stu.max_cali_gamma_idx;
            CoefBit = stu.coef_bit;
            PeakCaliGamma = stu.peak_cali_gamma;
            PeakExitMode = stu.peak_exit_mode;
            PamTotalSection = stu.pam_total_section;
            CustomCtSetEn = stu.custom_ct_set_en;
            CtColorCoorSet = new double[2];
            // This is the only array that tolerates a null struct field, in which case
            // CtColorCoorSet stays as two zeros. The later checks read the struct array's Length
            // directly, so those struct arrays must be non-null.
            if (stu.ct_color_coor_set != null && CtColorCoorSet.Length >= stu.ct_color_coor_set.Length)
            {
                Array.Copy(stu.ct_color_coor_set, 0, CtColorCoorSet, 0, stu.ct_color_coor_set.Length);
            }

            InitMode = stu.init_mode;
            MaxTimes = stu.max_times;
            MinTimes = stu.min_times;
            MaxTimesWeight = stu.max_times_weight;
            PeakTimesWeight1 = stu.peak_times_weight1;
            PeakTimesWeight2 = stu.peak_times_weight2;
            MaxCycleIterTimes = stu.max_cycle_iter_times;
            IterSpeed = stu.iter_speed;
            MaxFactor = stu.max_factor;
            MaxIterGain = stu.max_iter_gain;

            PeakMaxFactor = stu.peak_max_factor;
            DeltaE2000En = stu.deltaE2000_en;
            CaliLumReuseEn = stu.cali_lum_reuse_en;
            ReserveBit = stu.reserve_bit;
            DelayTime = stu.delay_time;
            LowGrayPamMark = stu.low_gray_pam_mark;


            MaxPamCruve = new double[7];
            // Example: a 5-element max_pam_cruve fills MaxPamCruve[0..4] and leaves the last two
            // at zero, while an 8-element one fails the check and all seven stay zero.
            if (MaxPamCruve != null && MaxPamCruve.Length >= stu.max_pam_cruve.Length)
            {
                Array.Copy(stu.max_pam_cruve, 0, MaxPamCruve, 0, stu.max_pam_cruve.Length);
            }


            MinPam = new int[3];
            if (MinPam != null && MinPam.Length >= stu.min_pam.Length)
            {
                Array.Copy(stu.min_pam, 0, MinPam, 0, stu.min_pam.Length);
            }


            MaxPam = new int[3];
            if (MaxPam != null && MaxPam.Length >= stu.max_pam.Length)
            {
                Array.Copy(stu.max_pam, 0, MaxPam, 0, stu.max_pam.Length);
            }

            PeakPam = new int[3];
            if (PeakPam != null && PeakPam.Length >= stu.peak_pam.Length)
            {
                Array.Copy(stu.peak_pam, 0, PeakPam, 0, stu.peak_pam.Length);
            }


            PeakPamRatio = new double[3];
            if (PeakPamRatio != null && PeakPamRatio.Length >= stu.peak_pam_ratio.Length)
            {
                Array.Copy(stu.peak_pam_ratio, 0, PeakPamRatio, 0, stu.peak_pam_ratio.Length);
            }

            AnchorGray = new int[4];
            if (AnchorGray != null && AnchorGray.Length >= stu.anchor_gray.Length)
            {
                Array.Copy(stu.anchor_gray, 0, AnchorGray, 0, stu.anchor_gray.Length);
            }
            ReferDeltaE = new double[4];
            if (ReferDeltaE != null && ReferDeltaE.Length >= stu.refer_deltaE.Length)
            {
                Array.Copy(stu.refer_deltaE, 0, ReferDeltaE, 0, stu.refer_deltaE.Length);
            }
            ReferLum = new double[4];
            if (ReferLum != null && ReferLum.Length >= stu.refer_lum.Length)
            {
                Array.Copy(stu.refer_lum, 0, ReferLum, 0, stu.refer_lum.Length);
            }
            ReferChroma = new double[4];
            if (ReferChroma != null && ReferChroma.Length >= stu.refer_chroma.Length)
            {
                Array.Copy(stu.refer_chroma, 0, ReferChroma, 0, stu.refer_chroma.Length);
            }
            ReferWeight = new double[12];
            if (ReferWeight != null && ReferWeight.Length >= stu.refer_weight.Length)
            {
                Array.Copy(stu.refer_weight, 0, ReferWeight, 0, stu.refer_weight.Length);
            }


            PeakPamNums = stu.peak_pam_nums;
            PeakPamLutIdx0 = stu.peak_pam_lut_idx0;
            PeakPamIdxIdx0 = stu.peak_pam_idx_idx0;
            PamLen = stu.pam_len;
            CalibrationLutPointIdx = new int[33];
            if (CalibrationLutPointIdx != null && CalibrationLutPointIdx.Length >= stu.calibration_lut_point_idx.Length)
            {
                Array.Copy(stu.calibration_lut_point_idx, 0, CalibrationLutPointIdx, 0, stu.calibration_lut_point_idx.Length);
            }

            // A struct array of 33 entries fails the check against the 32-element
            // CalibrationLutSampleRatio, so the whole property stays zeros.
            CalibrationLutSampleRatio = new int[32];
            if (CalibrationLutSampleRatio != null && CalibrationLutSampleRatio.Length >= stu.calibration_lut_sample_ratio.Length)
            {
                Array.Copy(stu.calibration_lut_sample_ratio, 0, CalibrationLutSampleRatio, 0, stu.calibration_lut_sample_ratio.Length);
            }

            CalibrationLutPoint = new int[33];
            if (CalibrationLutPoint != null && CalibrationLutPoint.Length >= stu.calibration_lut_point.Length)
            {
                Array.Copy(stu.calibration_lut_point, 0, CalibrationLutPoint, 0, stu.calibration_lut_point.Length);
            }

            CalibrationLutPointLen = stu.calibration_lut_point_len;
            CaliGrayLen = stu.cali_gray_len;
            InterationMode = stu.interation_mode;
            LumJudgeTh = stu.lum_judge_th;
            LinearLumDiffPercent = stu.linear_lum_diff_percent;
            DynamicGammaReservedBit = stu.dynamic_gamma_reserved_bit;
            NonFlickerTh = stu.non_flicker_th;
            NonFlickerMode = stu.non_flicker_mode;

            Ca410Check = stu.ca410_check;



            return this;
        }

    }
}
