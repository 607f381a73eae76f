/*
 * Derives the scan-board timing for this chip from a refresh rate. UpdateParameters first stores
 * the board property and frequency. CaculateAllParameters then turns the frame time into a refresh
 * count, GCLK counts, a transfer count and brightness efficiency. ChipHX8065Caculator next sets
 * the gray depth, and the results are copied back onto the same ScanBoardProperty. The results
 * live in instance fields shared by the calculation and the read-only properties, which stay at
 * zero until UpdateParameters has run once. The board's chip property must be a
 * ChipHX8065RGBVExtendProperty; otherwise the casts give null, and the exception that follows
 * stops the calculation partway and is swallowed.
 */
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.ChipDataClass;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using System;
using System.ComponentModel.Composition;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    public class ChipHX8065AScannerCapability : IScanBoardNewCapability
    {
        protected static readonly int BLACKTIME_STATIC = 5;

        public int TotalUnitNumPerSubField => _totalUnitNumPerSubField;
        /// <summary>
        /// Three units fewer than the per-subfield total; for example, a total of 1000 gives 997.
        /// </summary>
        public int MaxLoadedPixels => _totalUnitNumPerSubField - 3;

        public float BrightEfficiency => _brightEfficiency;

        /// <summary>
        /// No minimum OE applies, so MinimumOE reports 0 alongside this false flag.
        /// </summary>
        public bool IsHasMinimumOE => false;

        public int MinimumOE => 0;

        public int GclkNumPerRef => _gclkNumPerRef;

        public int RefNumPerVs => _refNumPerVs;

        public int TotalGclkUnitNumPerScan => _totalGclkUintNumPerScan;
        /// <summary>
        /// Light-time values are not computed in this model and stay fixed at 0.
        /// </summary>
        public int LightTimePerSubField => 0;
        public int TotalLightCdfResault => 0;

        public int LightTimeNum2 => 0;

        //IScanBoardNewCapability____________________________________________________________________________
        byte _dclkUnitCycle = 0;
        byte _gclkUnitCycle = 0;
        int _scanCount = 0;
        float _fieldPeriod = 0f;
        float _vsFreq = 60;          //默认刷新率为60HZ

        /// <summary>
        /// Must run before any property is read. It returns true even when the calculation inside
        /// hits an exception, because CaculateAllParameters catches it.
        /// </summary>
        public bool UpdateParameters(ScanBoardProperty scanBdProp, float vsFreq)
        {
            _scanBdProperty = scanBdProp;
            // Field period in milliseconds: 60 Hz gives 1/60*1000 ≈ 16.667 ms.
            _fieldPeriod = (1.0f / vsFreq) * 1000;
            _dclkUnitCycle = _scanBdProperty.DclkUnitCycle;
            _gclkUnitCycle = _scanBdProperty.DclkUnitCycle;
            // The numeric value of ScanType serves as the scan count in every formula below.
            _scanCount = (int)_scanBdProperty.StandardLedModuleProp.ScanType;
            _refNumPerVs = _scanBdProperty.RefNumPerVs;
            _vsFreq = vsFreq;
            // Order matters: the calculation must follow the field assignments above, and the
            // write-back below must follow it so the board receives the new totals.
            UpdateParameters();
            scanBdProp.TotalUnitNum = _totalUnitNumPerSubField;
            scanBdProp.TotalGclkUnitNumPerScan = (ushort)_totalGclkUintNumPerScan;
            scanBdProp.GclkNumPerScan = (ushort)_gclkNumPerScan;
            scanBdProp.IsEnableTranCntNum = true;
            scanBdProp.M1TranCntNum = _m1TranCntNum;
            scanBdProp.M2TranCntNum = _m2TranCntNum;
            return true;
        }

        /// <summary>
        /// The timing calculation also writes the refresh count into _scanBdProperty.RefNumPerVs
        /// through the ref argument. The gray-scale step reads that updated value and sets
        /// MaxGammaValue, so it cannot run first.
        /// </summary>
        void UpdateParameters()
        {
            CaculateAllParameters(ref _scanBdProperty.RefNumPerVs, _scanBdProperty.SubFields);
            _scanBdProperty.GrayDepth = _chipCaculator.GetGrayScaleByGclkNumPerRef(_scanBdProperty, _refNumPerVs);
        }

        int _gclkNumPerScan = 0;
        int _m1TranCntNum = 3;
        int _m2TranCntNum = 3;
        ScanBoardProperty _scanBdProperty = null;
        readonly ChipHX8065Caculator _chipCaculator = new ChipHX8065Caculator();
        protected int _totalUnitNumPerSubField = 0;
        float _brightEfficiency = 0;
        protected int _gclkNumPerRef = 0;
        protected int _refNumPerVs = 0;
        protected int _totalGclkUintNumPerScan;
        /// <summary>
        /// Milliseconds taken off each field period before clocks are counted.
        /// </summary>
        readonly float _fieldWaitTime = 0.08f;
        protected virtual void CaculateAllParameters(ref int refNumPerVs, int partNumPerRef)
        {
            try
            {
                float tmpCycle = 0, tmpDclkPeriodUs = 0, tmpGclkPeriodUs = 0, singleScanTime = 0;
                int _drv_pwmScanOffsetTime = 3;
                // Both transfer counts restart at 3 on every call; only the multi-scan branch
                // changes M2.
                _m1TranCntNum = _m2TranCntNum = 3;
                tmpCycle = 0; 
                tmpDclkPeriodUs = 0; //dclk周期以us为单位的值
                tmpGclkPeriodUs = 0; //gclk周期对应的时间值
                // Clock ratio P / (M * N). The float cast on P avoids integer division: P 6, M 2,
                // N 1 gives 3.0.
                float M = (float)((_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).P) / ((_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).M * (_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).N);
                // Frame length in ticks of 125 per microsecond, divided by the DCLK unit cycle. At
                // 60 Hz, (16.667 - 0.08) * 1000 * 125 ≈ 2,073,333 ticks, or about 518,333 with a
                // unit cycle of 4.
                float frameClkNum = Convert.ToSingle(125f * (_fieldPeriod - _fieldWaitTime) * 1000f / _dclkUnitCycle);
                // Removes 49 and ShiftUnitNum + 8 fixed units, then shares the rest over 16 units
                // per scan line; the next line truncates the result.
                tmpCycle = (frameClkNum - 49 - (_scanBdProperty.ShiftUnitNum + 8)) / (16 * _scanCount);
                _totalUnitNumPerSubField = (int)tmpCycle;
                if (_scanCount == 1)
                {
                    // With a single scan line, 160 more units are held back.
                    _totalUnitNumPerSubField -= 160;
                }

                int SubField = (_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).SubField;
                int WaitTimes = (_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).WaitTimes;
                int Reg0x01_4_0 = (_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).Reg0x01_4_0;
                // 1024 / SubField is integer division (SubField 3 gives 341). SubField 0 throws,
                // and the catch ends the calculation with the later fields unchanged.
                float tmpcycle = 24 + Reg0x01_4_0 + 1024 / SubField + WaitTimes;
                // GCLK units needed per scan, rounded up after dividing by M: 500 / 3.0 gives 167.
                float gclkUnitNumPerScanTmp = (float)Math.Ceiling(tmpcycle / M);
                // Recomputed without dividing by the DCLK unit cycle, so from here on the frame is
                // counted in raw ticks, about 2,073,333 at 60 Hz.
                frameClkNum = Convert.ToSingle(125f * (_fieldPeriod - _fieldWaitTime) * 1000f);
                tmpGclkPeriodUs = ((float)9 + gclkUnitNumPerScanTmp + 1) * _gclkUnitCycle + 12; //帧开始前最少需要的GCLK个数    
                singleScanTime = (((float)gclkUnitNumPerScanTmp + _scanBdProperty.BlankUnitNumPerScan) * _gclkUnitCycle) + 8;//扫描功能模式转换 2扫

                int OEblankUnitHigh = _gclkUnitCycle + _drv_pwmScanOffsetTime + 1;
                //每帧允许刷新的刷新数量
                _refNumPerVs = (int)Math.Floor((frameClkNum - tmpGclkPeriodUs) / (singleScanTime * _scanCount + OEblankUnitHigh));
                // The ref parameter aliases the board's RefNumPerVs, so this also updates the
                // board. The floor above counts the whole refreshes that fit: frame ticks minus
                // the preamble, divided by the cost of one refresh (every scan line plus
                // OEblankUnitHigh).
                refNumPerVs = _refNumPerVs = Math.Max(0, _refNumPerVs);//防止出现负数

                (_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).RefNumPerVsToReg_0x0B = _refNumPerVs > 255 ? (255) : _refNumPerVs;

                // When no refresh fits, the GCLK counts, M2 and brightness keep their values from
                // the previous call, though M1 and M2 were already reset to 3.
                if (_refNumPerVs == 0)
                {
                    return;
                }

                //stGclkInfo
                _gclkNumPerScan = _chipCaculator.GetGclkNumPerScan(_scanBdProperty.SubFields);

                //每场 GCLK数量，N帧需要的时间
                if (_scanCount == 1)
                {
                    _totalGclkUintNumPerScan = _gclkNumPerScan;
                    // 125 / _gclkUnitCycle is integer division before scaling: a cycle of 4 gives
                    // 31, and 31 * 1,000,000 / 60 rounds to 516,667 in Convert.ToInt32.
                    _gclkNumPerRef = Convert.ToInt32(125 / _gclkUnitCycle * 1000000 / _vsFreq);
                }
                else
                {
                    // Ticks used by all refreshes plus the preamble; moduleTime is what remains of
                    // the frame.
                    float tmptime = _refNumPerVs * (singleScanTime * _scanCount + OEblankUnitHigh) + tmpGclkPeriodUs;
                    float moduleTime = frameClkNum - tmptime;
                    // Spreads the leftover ticks over each refresh and scan line as extra GCLK
                    // units, adds them to the base need and floors to whole units.
                    _totalGclkUintNumPerScan = (int)Math.Floor(moduleTime / (refNumPerVs * _scanCount * _gclkUnitCycle) + gclkUnitNumPerScanTmp);
                    _gclkNumPerRef = _refNumPerVs * _chipCaculator.GetGclkNumPerScan(_scanBdProperty.SubFields);
                    tmpCycle = moduleTime - _scanCount * refNumPerVs * (_totalGclkUintNumPerScan - gclkUnitNumPerScanTmp) * _gclkUnitCycle;
                    // M2 is 3 plus the ticks still unused divided by 16 + refreshes * (2 * scan
                    // lines + 1). For example, 900 ticks, 10 refreshes and 4 scan lines give 900 /
                    // 106 + 3, floored to 11.
                    _m2TranCntNum = (int)Math.Floor(tmpCycle / (16 + refNumPerVs * (2 * _scanCount + 1)) + 3.0f);
                }

                tmpDclkPeriodUs = (125f / _scanBdProperty.DclkUnitCycle);
                float clkCnt = tmpDclkPeriodUs * M; //max_lighttime
                // GCLKs per scan (integer 1024 / SubFields) times refreshes and scan lines, times
                // 1/(clkCnt * 10^6), divided by the field period in seconds.
                _brightEfficiency = (float)((1024.0f / _scanBdProperty.SubFields) * (_refNumPerVs) * _scanCount * ((1 / clkCnt) / (Math.Pow(10, 6))) * 1000 / _fieldPeriod);
            }
            catch (Exception)
            {

            }
        }
    }
}
