/*
 * Wraps two MBC.dll exports in four-color mode. One turns a 12-value coefficient set into UI
 * coefficients against a fixed default set. The other turns a 21-value input matrix into an
 * increment matrix, using a parameter block filled by MbcParam.InitializeFourColor. Both methods
 * check the input length first and allocate the output array themselves. Both log and return false
 * on a length mismatch or on an exception from the native call. No state is kept between calls.
 */
using System;
using System.Runtime.InteropServices;
using SyveTra.GigabitSystem.Log;

namespace SyveTra.GigabitSystem.UI.FourColorMultiBatch.Algorithm
{
    /// <summary>
    /// 调用 MBC.dll 计算四色（mbc_color_mode=1）补偿系数。
    /// </summary>
    public static class FourColorCoefCalculator
    {
        /// <summary>
        /// Passed as mbcColorMode to GetUIMBCOriCoef and stored in MbcParam.mbc_color_mode, so both
        /// exports get the same mode value.
        /// </summary>
        private const int ColorModeFour = 1;
        /// <summary>
        /// Length required of oriCoef and used for defCoef and the new outCoef.
        /// </summary>
        private const int FourColorCoefLength = 12;
        /// <summary>
        /// Length required of inputMatrix and used for the increment matrix. It equals the
        /// SizeConst of MbcParam.default_coeff.
        /// </summary>
        private const int MatrixLength = 21;

        /// <summary>说明：MBC.dll 导出函数 <c>GetUIMBCOriCoef</c>。</summary>
        [DllImport("MBC.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern int GetUIMBCOriCoef(
            [In] short[] oriCoef,
            [In] short[] defCoef,
            int mbcColorMode,
            [Out] short[] outCoef,
            byte row,
            byte col);

        /// <summary>说明：MBC.dll 导出函数 <c>ManualMultiBatchCorrect</c>。</summary>
        [DllImport("MBC.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern void ManualMultiBatchCorrect(
            MbcParam inputMatrixParam,
            [In] int[] inputMatrix,
            [In] float[] yRgb,
            [Out] int[] incrementalMatrix,
            int lumaChromaSepFlag,
            int coeffDecouplingFlag);

        /// <summary>
        /// 说明：由原始 12 参数与默认系数求 UI 系数。
        /// </summary>
        public static bool TryGetUiOriCoef(short[] oriCoef, ref short[] outCoef)
        {
            // The check runs before outCoef is touched, so on a length mismatch the caller's array
            // reference is left as it was.
            if (oriCoef == null || oriCoef.Length != FourColorCoefLength)
            {
                SystemLogCtrl.Error("FourColorCoefCalculator.TryGetUiOriCoef: oriCoef 长度必须为 12。");
                return false;
            }

            // Fixed default set in three rows of four, with 4096 at indexes 0, 5 and 10 and zero
            // everywhere else.
            short[] defCoef = new short[FourColorCoefLength]
            {
                4096, 0, 0, 0,
                0, 4096, 0, 0,
                0, 0, 4096, 0
            };
            // outCoef is replaced with a fresh array before the call, so the caller receives the
            // new reference even when the call then throws and false is returned.
            outCoef = new short[FourColorCoefLength];
            try
            {
                // 3 and 4 go to the row and col parameters, the same 3×4 shape as the default set.
                // A missing MBC.dll or entry point surfaces as an exception here, and the catch
                // turns it into false.
                GetUIMBCOriCoef(oriCoef, defCoef, ColorModeFour, outCoef, 3, 4);
                return true;
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("FourColorCoefCalculator.TryGetUiOriCoef: " + ex);
                return false;
            }
        }

        /// <summary>
        /// 说明：由 21 参数输入矩阵求增量矩阵。
        /// </summary>
        public static bool TryGetIncrementalMatrix(int[] inputMatrix, ref int[] incrementalMatrix)
        {
            if (inputMatrix == null || inputMatrix.Length != MatrixLength)
            {
                SystemLogCtrl.Error("FourColorCoefCalculator.TryGetIncrementalMatrix: 输入长度必须为 21。");
                return false;
            }

            // As in TryGetUiOriCoef, the output array is allocated and handed back before the
            // native call, whether or not the call succeeds.
            incrementalMatrix = new int[MatrixLength];
            // Starts from default so every field is zero or null before InitializeFourColor fills
            // the values the export reads.
            MbcParam p = default(MbcParam);
            p.InitializeFourColor();
            try
            {
                // Yrgb and the two flags travel both inside the struct and as separate arguments.
                // Both copies hold the values set by InitializeFourColor.
                ManualMultiBatchCorrect(p, inputMatrix, p.Yrgb, incrementalMatrix, p.luma_chroma_sep_flag, p.coeff_decoupling_flag);
                return true;
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("FourColorCoefCalculator.TryGetIncrementalMatrix: " + ex);
                return false;
            }
        }

        /// <summary>
        /// MBC.dll 四色补偿参数结构体。
        /// </summary>
        private struct MbcParam
        {
            /// <summary>
            /// Fields are marshalled in declaration order with the fixed array sizes given below.
            /// Reordering, adding or resizing a field changes the block handed to
            /// ManualMultiBatchCorrect.
            /// </summary>
            public int mbc_color_mode;
            public int tuning_mode;
            public int triangle_flag;
            public int compute_lumaChroma_flag;
            public int luma_chroma_sep_flag;
            public int coeff_decoupling_flag;
            public int spr_mode;

            /// <summary>
            /// InitializeFourColor allocates default_coeff, Yrgb and bad_panel_idx at exactly their
            /// SizeConst lengths of 21, 3 and 2048.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
            public int[] default_coeff;

            public int main_adjust_range;
            public int sub_main_adjust_range;
            public int xy_bit_width;
            public int luma_bit_width;
            public int coeff_bit_width;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public float[] Yrgb;

            public float xy_error;
            public float r_luma_error;
            public float g_luma_error;
            public float b_luma_error;
            public int triangle_ds_flag;
            public int min_triangle_nums;
            public float triangle_ds_sample_ratio;
            public float th_dis;
            public int bad_panel_select;
            public float th_bad_panel;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2048)]
            public int[] bad_panel_idx;

            public int pannel_id;

            /// <summary>
            /// Marshalled as a pointer to an ANSI string. InitializeFourColor sets it to an empty
            /// string rather than leaving it null.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string coeff_matrix_file_path;

            /// <summary>说明：初始化为四色模式默认参数。</summary>
            public void InitializeFourColor()
            {
                mbc_color_mode = ColorModeFour;
                tuning_mode = 1;
                triangle_flag = 0;
                compute_lumaChroma_flag = 1;
                luma_chroma_sep_flag = 1;
                coeff_decoupling_flag = 1;
                spr_mode = 0;
                // 4096 at indexes 0, 8 and 16 and zero elsewhere in the 21 elements.
                default_coeff = new int[21];
                default_coeff[0] = 4096;
                default_coeff[8] = 4096;
                default_coeff[16] = 4096;
                main_adjust_range = 4096;
                sub_main_adjust_range = 4096;
                xy_bit_width = 16;
                luma_bit_width = 3;
                coeff_bit_width = 12;
                // Three fixed weights, also passed separately as the yRgb argument of
                // ManualMultiBatchCorrect.
                Yrgb = new float[] { 0.20949167f, 0.7215952f, 0.068913065f };
                bad_panel_idx = new int[2048];
                coeff_matrix_file_path = string.Empty;
            }
        }
    }
}
