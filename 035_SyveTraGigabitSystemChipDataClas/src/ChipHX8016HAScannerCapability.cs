/*
 * Computes the HX8016H scan-board timing from a board property and a frame rate, and writes the
 * results back into that property. The public UpdateParameters copies inputs into fields and then
 * runs the private overload. That overload calls CaculateAllParameters, which sets the refresh
 * count, unit counts, transfer counts and bright efficiency. It then asks ChipHX8016HCaculator for
 * the gray depth. The getters return the values from the last update, so they read as zero or
 * defaults until UpdateParameters has been called. The board's ChipPropey must be a
 * ChipHX8016HRGBVExtendProperty for the calculation to succeed.
 */
using System;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    public class ChipHX8016HAScannerCapability : IScanBoardNewCapability
    {
        public int TotalUnitNumPerSubField => _totalUnitNumPerSubField;

        protected int _totalGclkUintNumPerScan;

        /// <summary>
        /// Before the first update this is 0 - 3 = -3.
        /// </summary>
        public int MaxLoadedPixels => _totalUnitNumPerSubField - 3;

        public float BrightEfficiency => _brightEfficiency;

        /// <summary>
        /// 是否具备最小OE值
        /// </summary>
        public bool IsHasMinimumOE => false;

        /// <summary>
        /// 最小OE值
        /// </summary>
        public int MinimumOE => 0;

        /// <summary>
        /// 一帧Gamma刷新率对应的时钟数
        /// </summary>
        public int GclkNumPerRef => _gclkNumPerRef;

        /// <summary>
        /// 一秒Gamma刷新率
        /// </summary>
        public int RefNumPerVs => _refNumPerVs;

        /// <summary>
        /// 一场扫描周期内时钟总数
        /// </summary>
        public int TotalGclkUnitNumPerScan => _totalGclkUintNumPerScan;

        /// <summary>
        /// 子场亮度时间，单位us
        /// </summary>
        public int LightTimePerSubField => 0;

        /// <summary>
        /// 总亮度CDF加载结果
        /// </summary>
        public int TotalLightCdfResault => 0;

        public int LightTimeNum2 => 0;
        private byte _dclkUnitCycle = 0;
        private byte _gclkUnitCycle = 0;
        private int _scanCount = 0;
        private float _fieldPeriod = 0;
        /// <summary>
        /// Holds 60 until UpdateParameters replaces it. It is read only in the single-scan branch
        /// of the calculation.
        /// </summary>
        private float _vsFreq = 60;
        /// <summary>
        /// Subtracted from the field period before the period is turned into clock units.
        /// </summary>
        private readonly float _fieldWaitTime = (float)0.08; //单位ms
        private int _gclkNumPerScan = 0;
        /// <summary>
        /// Both transfer counts are reset to 3 at the start of every calculation. Only the
        /// multi-scan branch recomputes _m2TranCntNum.
        /// </summary>
        private int _m1TranCntNum = 3;
        private int _m2TranCntNum = 3;

        /// <summary>
        /// Stays null until the public UpdateParameters stores the caller's property. The private
        /// overload dereferences it.
        /// </summary>
        private ScanBoardProperty _scanBdProperty = null;
        private readonly ChipHX8016HCaculator _chipCaculator = new ChipHX8016HCaculator();
        protected int _totalUnitNumPerSubField = 0;
        private float _brightEfficiency = 0;
        protected int _gclkNumPerRef = 0;
        protected int _refNumPerVs = 0;
        protected static readonly int BLACKTIME_STATIC = 5;


        #region Common

        /// <summary>
        /// Inputs must be cached before the calculation runs, because the calculation reads only
        /// fields. For example, 60 Hz gives a field period of 16.667 ms. The method returns true
        /// even when the calculation stops early or throws internally.
        /// </summary>
        public bool UpdateParameters(ScanBoardProperty scanBdProp, float vsFreq)
        {
            _scanBdProperty = scanBdProp;
            _fieldPeriod = 1000.0F / vsFreq;
            _dclkUnitCycle = _scanBdProperty.DclkUnitCycle;
            _gclkUnitCycle = _scanBdProperty.DclkUnitCycle;
            // The numeric value of the ScanType enum is used as the scan line count.
            _scanCount = (int)_scanBdProperty.StandardLedModuleProp.ScanType;
            _refNumPerVs = _scanBdProperty.RefNumPerVs;
            _vsFreq = vsFreq;

            UpdateParameters();

            // The ushort casts keep only the low 16 bits of larger results.
            scanBdProp.TotalUnitNum = _totalUnitNumPerSubField;
            scanBdProp.TotalGclkUnitNumPerScan = (ushort)(_totalGclkUintNumPerScan);
            scanBdProp.GclkNumPerScan = (ushort)_gclkNumPerScan;

            scanBdProp.IsEnableTranCntNum = true;
            scanBdProp.M1TranCntNum = _m1TranCntNum;
            scanBdProp.M2TranCntNum = _m2TranCntNum;

            return true;
        }

        private void UpdateParameters()
        {
            // RefNumPerVs is passed by ref, so the computed refresh count lands in the property
            // directly. This only compiles because RefNumPerVs is a field, since C# cannot pass a
            // property by ref. The gray-scale call below reads that value, so the two calls must
            // stay in this order.
            CaculateAllParameters(ref _scanBdProperty.RefNumPerVs, _scanBdProperty.SubFields);
            _scanBdProperty.GrayDepth = _chipCaculator.GetGrayScaleByGclkNumPerRef(_scanBdProperty, _refNumPerVs);
        }

        /// <summary>
        /// Any exception is swallowed. Fields assigned before the throw keep their new values, and
        /// later fields keep their values from the previous run.
        /// </summary>
        protected virtual void CaculateAllParameters(ref int refNumPerVs, int partNumPerRef)
        {
            try
            {
                float temp, temp1, init_ratio, refhz_single, bright_efficiency, oe_period;
                int decimation, dclk_per_linet2;
                int tran_cnt;
                float total_time_per_field, total_time_per_scan, gclk_fifo_time, elapsed_time;
                _m2TranCntNum = _m1TranCntNum = 3;
                temp = 0;
                temp1 = 0;
                bright_efficiency = 0;
                init_ratio = 0;
                refhz_single = 0;

                #region 求init ratio
                // P is cast to float before dividing. An M*N of zero therefore gives infinity or
                // NaN instead of an exception.
                temp = (float)((ChipHX8016HRGBVExtendProperty)_scanBdProperty.ChipPropey).P / (((ChipHX8016HRGBVExtendProperty)_scanBdProperty.ChipPropey).M * ((ChipHX8016HRGBVExtendProperty)_scanBdProperty.ChipPropey).N);
                #endregion

                // Worked example: at 60 Hz with DclkUnitCycle 4, this is 125 × 16.587 × 1000 / 4 ≈
                // 518,333.
                total_time_per_field = (float)(125 * ((_fieldPeriod - _fieldWaitTime)) * 1000 / _dclkUnitCycle);
                // Continuing the example with scanCount 32 and ShiftUnitNum 0: (518,333 − 57) /
                // 512 truncates to 1012.
                _totalUnitNumPerSubField = (int)(((total_time_per_field - 49 - (_scanBdProperty.ShiftUnitNum + 8)) / (16 * _scanCount)));

                if (_scanCount == 1)
                {
                    _totalUnitNumPerSubField -= 160;
                }

                #region 求GMR
                //subfield
                decimation = ((ChipHX8016HRGBVExtendProperty)_scanBdProperty.ChipPropey).SubField;
                //wait time
                dclk_per_linet2 = ((ChipHX8016HRGBVExtendProperty)_scanBdProperty.ChipPropey).WaitTimes;

                //  reg  0x01
                tran_cnt = ((ChipHX8016HRGBVExtendProperty)_scanBdProperty.ChipPropey).Reg0x01_4_0;

                #endregion

                elapsed_time = 24;
                elapsed_time += tran_cnt;
                // This is integer division, so a SubField of 0 throws and the catch ends the
                // calculation. Example: 24 + tran_cnt 3 + 1024/16 + wait 10 = 101.
                elapsed_time += (1024 / decimation);
                elapsed_time += dclk_per_linet2;

                // Example: with temp 0.5, ceil(101 / 0.5) gives 202.
                oe_period = (float)Math.Ceiling((elapsed_time / temp));

                // The field time is recomputed here without dividing by the DCLK cycle. The terms
                // below are in GCLK cycles multiplied by _gclkUnitCycle. At 60 Hz this is about
                // 2,073,333.
                total_time_per_field = (float)(125 * ((_fieldPeriod - _fieldWaitTime)) * 1000);
                gclk_fifo_time = 30 * _gclkUnitCycle + 12;
                total_time_per_scan = (oe_period + _scanBdProperty.BlankUnitNumPerScan) * _gclkUnitCycle + 8;
                temp1 = _gclkUnitCycle + 3 + 1;

                // Example with a GCLK cycle of 4, blank 0 and 32 scans: one scan costs 202 × 4 + 8
                // = 816 and the fifo costs 132. The result is floor((2,073,333 − 132) / (816 × 32
                // + 8)) = 79.
                _refNumPerVs = (int)Math.Floor((total_time_per_field - gclk_fifo_time) / (total_time_per_scan * _scanCount + temp1));
                // The value is clamped at zero and written to the field and to the board property
                // through ref. The register copy on the next line is capped at 255.
                refNumPerVs = _refNumPerVs = Math.Max(0, _refNumPerVs);
                ((ChipHX8016HRGBVExtendProperty)_scanBdProperty.ChipPropey).RefNumPerVsToReg_0x0B = _refNumPerVs > 255 ? 255 : _refNumPerVs;

                // With no refresh fitting in the field, the GCLK counts and bright efficiency keep
                // their previous values.
                if (_refNumPerVs == 0)
                {
                    return;
                }
                #region 计算GCLK NUM 及消隐数量

                _gclkNumPerScan = _chipCaculator.GetGclkNumPerScan(_scanBdProperty.SubFields);

                if (_scanCount == 1)
                {
                    _totalGclkUintNumPerScan = _gclkNumPerScan;
                    // 125 / _gclkUnitCycle is integer division. For a cycle of 4 it gives 31, and
                    // 31 × 1,000,000 / 60 rounds to 516,667.
                    _gclkNumPerRef = Convert.ToInt32(125 / _gclkUnitCycle * 1000000 / _vsFreq);
                }
                else
                {
                    // Example values: 79 × 26,120 + 132 = 2,063,612 are used, which leaves 9,721
                    // spare.
                    refhz_single = _refNumPerVs * (total_time_per_scan * _scanCount + temp1) + gclk_fifo_time;
                    var temp2 = total_time_per_field - refhz_single;
                    // refNumPerVs equals _refNumPerVs after the clamp. The spare time is spread
                    // over 79 × 32 scans: 9,721 / 10,112 + 202 floors to 202.
                    _totalGclkUintNumPerScan = (int)Math.Floor(temp2 / ((refNumPerVs * _scanCount) * _gclkUnitCycle) + oe_period);
                    _gclkNumPerRef = _refNumPerVs * _chipCaculator.GetGclkNumPerScan(_scanBdProperty.SubFields);
                    total_time_per_field = temp2 - _scanCount * refNumPerVs * ((_totalGclkUintNumPerScan) - oe_period) * _gclkUnitCycle;
                    // The spare time left after the extra GCLKs sets M2. In the example,
                    // floor(9,721 / (16 + 79 × 65) + 3) = 4.
                    _m2TranCntNum = (int)(Math.Floor(total_time_per_field / (16 + refNumPerVs * (2 * _scanCount + 1)) + 3));
                }
                #endregion

                // temp still holds P/(M*N) from the first step, so it is scaled here by 125 over
                // the DCLK cycle.
                temp1 = 125 / (float)_scanBdProperty.DclkUnitCycle;
                temp = temp1 * temp;
                // Example with a DCLK of 4 and 16 sub-fields: 64 × 79 × 32 / 15.625 / 10^6 × 1000
                // / 16.667 ≈ 0.62.
                bright_efficiency = (float)((float)1024 / _scanBdProperty.SubFields * _refNumPerVs * _scanCount *
                    (1 / temp / Math.Pow(10, 6)) * 1000 / _fieldPeriod);

                _brightEfficiency = bright_efficiency;
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
