/*
 * Holds the judgement thresholds as an XML-serializable object and converts them to and from the
 * engine's S_JUDGE_THRESHOLD. ToStruct builds a new S_JUDGE_THRESHOLD. It copies the scalars
 * directly and fills newly allocated 3- or 4-element arrays from the matching properties.
 * FromStruct works the other way: it overwrites this instance and returns it. The two copy rules
 * are not mirror images. ToStruct needs the property array to be at least as long as the target,
 * while FromStruct needs the struct array to be no longer than the new property array. When a
 * length check fails, that array is left all zeros and no exception is thrown.
 */
namespace Common.ImageQuality.CommonData
{
    using GalaSoft.MvvmLight;
    using System.Xml.Serialization;
    using System;
    using global::ImageQualityEngine.Collection;
    [Serializable, XmlType(AnonymousType = true), System.ComponentModel.DesignerCategory("code")]
    public class JudgeThreshold
    {
        /// <summary>
        /// Starts as three zeros. ToStruct passes on exactly the first three entries, so a longer
        /// array is truncated and a shorter or null one sends three zeros.
        /// </summary>
        public double[] PamRgbRatio { get; set; } = new double[3];
        public double AmbientLightTh { get; set; }
        public double[] LumConsisTh { get; set; } = new double[3];
        public double ChromaConsisTh { get; set; }
        /// <summary>
        /// Four entries are carried to and from S_JUDGE_THRESHOLD, and the three Exit* arrays below
        /// follow the same four-entry rule.
        /// </summary>
        public double[] LumJudgTh { get; set; } = new double[4];
        public int PamMaxGapRatio { get; set; }
        public int MinPamBit { get; set; }

        public int ExitAnalysisStartPos { get; set; }
        public double[] ExitLinearTh { get; set; } = new double[4];
        public double[] ExitRgbLinearTh { get; set; } = new double[4];
        public double[] ExitCctTh { get; set; } = new double[4];

        /// <summary>
        /// Returns a new S_JUDGE_THRESHOLD on each call. Its arrays are separate allocations filled
        /// by element copy, so later edits to this object's arrays do not reach it.
        /// </summary>
        public S_JUDGE_THRESHOLD ToStruct()
        {
            S_JUDGE_THRESHOLD stu = new S_JUDGE_THRESHOLD();
            stu.pam_rgb_ratio = new double[3];
            // Example: a PamRgbRatio of length 5 copies elements 0 to 2, while one of length 2
            // fails the check and pam_rgb_ratio keeps its three default zeros.
            if (PamRgbRatio != null && PamRgbRatio.Length >= stu.pam_rgb_ratio.Length)
            {
                Array.Copy(PamRgbRatio, 0, stu.pam_rgb_ratio, 0, stu.pam_rgb_ratio.Length);
            }

            stu.ambient_light_th = AmbientLightTh;

            stu.lum_consis_th = new double[3];
            if (LumConsisTh != null && LumConsisTh.Length >= stu.lum_consis_th.Length)
            {
                Array.Copy(LumConsisTh, 0, stu.lum_consis_th, 0, stu.lum_consis_th.Length);
            }
            stu.chroma_consis_th = ChromaConsisTh;
            stu.lum_judg_th = new double[4];
            if (LumJudgTh != null && LumJudgTh.Length >= stu.lum_judg_th.Length)
            {
                Array.Copy(LumJudgTh, 0, stu.lum_judg_th, 0, stu.lum_judg_th.Length);
            }
            stu.pam_max_gap_ratio = PamMaxGapRatio;
            stu.min_pam_bit = MinPamBit;
            stu.exit_analysis_start_pos = ExitAnalysisStartPos;
            stu.exit_linear_th = new double[4];
            if (ExitLinearTh != null && ExitLinearTh.Length >= stu.exit_linear_th.Length)
            {
                Array.Copy(ExitLinearTh, 0, stu.exit_linear_th, 0, stu.exit_linear_th.Length);
            }
            stu.exit_rgb_linear_th = new double[4];
            if (ExitRgbLinearTh != null && ExitRgbLinearTh.Length >= stu.exit_rgb_linear_th.Length)
            {
                Array.Copy(ExitRgbLinearTh, 0, stu.exit_rgb_linear_th, 0, stu.exit_rgb_linear_th.Length);
            }

            stu.exit_cct_th = new double[4];
            if (ExitCctTh != null && ExitCctTh.Length >= stu.exit_cct_th.Length)
            {
                Array.Copy(ExitCctTh, 0, stu.exit_cct_th, 0, stu.exit_cct_th.Length);
            }
            return stu;
        }

        /// <summary>
        /// Replaces every property of this instance from stu and returns this, so it can be chained
        /// as new JudgeThreshold().FromStruct(s). Arrays are rebuilt rather than reused, so arrays
        /// obtained from this object earlier are detached from it.
        /// </summary>
        public JudgeThreshold FromStruct(S_JUDGE_THRESHOLD stu)
        {
            PamRgbRatio = new double[3];
            // The null test always passes on the array just created. The length test reads
            // stu.pam_rgb_ratio.Length, so that array must be non-null, and one longer than three
            // elements is skipped, leaving PamRgbRatio all zeros.
            if (PamRgbRatio != null && PamRgbRatio.Length >= stu.pam_rgb_ratio.Length)
            {
                Array.Copy(stu.pam_rgb_ratio, 0, PamRgbRatio, 0, stu.pam_rgb_ratio.Length);
            }

            AmbientLightTh = stu.ambient_light_th;
            LumConsisTh = new double[3];
            if (LumConsisTh != null && LumConsisTh.Length >= stu.lum_consis_th.Length)
            {
                Array.Copy(stu.lum_consis_th, 0, LumConsisTh, 0, stu.lum_consis_th.Length);
            }
            ChromaConsisTh = stu.chroma_consis_th;
            LumJudgTh = new double[4];
            if (LumJudgTh != null && LumJudgTh.Length >= stu.lum_judg_th.Length)
            {
                Array.Copy(stu.lum_judg_th, 0, LumJudgTh, 0, stu.lum_judg_th.Length);
            }

            PamMaxGapRatio = stu.pam_max_gap_ratio;
            MinPamBit = stu.min_pam_bit;
            ExitAnalysisStartPos = stu.exit_analysis_start_pos;
            ExitLinearTh = new double[4];
            if (ExitLinearTh != null && ExitLinearTh.Length >= stu.exit_linear_th.Length)
            {
                Array.Copy(stu.exit_linear_th, 0, ExitLinearTh, 0, stu.exit_linear_th.Length);
            }
            ExitRgbLinearTh = new double[4];
            if (ExitRgbLinearTh != null && ExitRgbLinearTh.Length >= stu.exit_rgb_linear_th.Length)
            {
                Array.Copy(stu.exit_rgb_linear_th, 0, ExitRgbLinearTh, 0, stu.exit_rgb_linear_th.Length);
            }
            ExitCctTh = new double[4];
            if (ExitCctTh != null && ExitCctTh.Length >= stu.exit_cct_th.Length)
            {
                Array.Copy(stu.exit_cct_th, 0, ExitCctTh, 0, stu.exit_cct_th.Length);
            }


            return this;
        }
    }
}
