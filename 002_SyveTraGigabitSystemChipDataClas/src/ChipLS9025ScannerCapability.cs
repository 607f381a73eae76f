/*
 * Computes LS9025 receiving-card timing from a scan board property. UpdateParameters fills in the
 * shift length for regular cabinets and sets the transfer counts. It then derives the sub-field
 * length, minimum OE and brightness efficiency from the clock cycle, scan count, frame rate and
 * part settings. The derived values are kept in fields and exposed through read-only properties
 * until the next update. Properties for features the LS9025 lacks report 0.
 */
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// ChipLS9025的扫描板能力集
    /// </summary>
    public class ChipLS9025ScannerCapability : IScanBoardNewCapability
    {
        protected static readonly int BLACKTIME_STATIC = 5;

        private readonly int _m1TranCntNum = 3;

        private readonly int _m2TranCntNum = 3;

        private readonly ChipLS9025Caculator _chipCaculator = new ChipLS9025Caculator();

        private float _brightEfficiency;

        private int _minOE;

        /// <summary>
        /// Gclk数量每部件
        /// </summary>
        protected int _gclkNumPerRef;

        /// <summary>
        /// 每场的部件数
        /// </summary>
        protected int _refNumPerVs;

        /// <summary>
        /// 扫描内总Gclk数
        /// </summary>
        protected int _totalGclkUintNumPerScan;

        /// <summary>
        /// 每一子场的时间
        /// </summary>
        protected int _totalUnitNumPerSubField;

        /// <summary>
        /// 每一子场的时间
        /// </summary>
        public int TotalUnitNumPerSubField
        {
            get { return _totalUnitNumPerSubField; }
        }

        /// <summary>
        /// 子场加载最大Pixel数
        /// </summary>
        public int MaxLoadedPixels
        {
            // Three units of each sub-field are held back from pixel loading.
            get { return _totalUnitNumPerSubField - 3; }
        }

        /// <summary>
        /// 亮度效率
        /// </summary>
        public float BrightEfficiency
        {
            get { return _brightEfficiency; }
        }

        /// <summary>
        /// 是否有最小的OE时间
        /// </summary>
        public bool IsHasMinimumOE
        {
            get { return false; }
        }

        /// <summary>
        /// 最小的OE时间
        /// </summary>
        public int MinimumOE
        {
            // Still computed on each update, even though IsHasMinimumOE reports false.
            get { return _minOE; }
        }

        /// <summary>
        /// Gclk数量每部件
        /// </summary>	
        public int GclkNumPerRef
        {
            get { return _gclkNumPerRef; }
        }

        /// <summary>
        /// 每场的部件数
        /// </summary>
        public int RefNumPerVs
        {
            get { return _refNumPerVs; }
        }

        /// <summary>
        /// 扫描内总Gclk数
        /// </summary>
        public int TotalGclkUnitNumPerScan
        {
            get { return _totalGclkUintNumPerScan; }
        }

        /// <summary>
        /// LS9025不存在
        /// </summary>
        public int LightTimePerSubField
        {
            get { return 0; }
        }

        /// <summary>
        /// LS9025不存在
        /// </summary>
        public int TotalLightCdfResault
        {
            get { return 0; }
        }

        /// <summary>
        /// LS9025不存在
        /// </summary>
        public int LightTimeNum2
        {
            get { return 0; }
        }

        /// <summary>
        /// 根据扫描板属性x更新扫描板能力集参数
        /// </summary>
        /// <param name="scanBdProp">扫描板属性</param>
        /// <param name="vsFreq">vsFreq</param>
        /// <returns></returns>
        public bool UpdateParameters(ScanBoardProperty scanBdProp, float vsFreq)
        {
            var modProp = scanBdProp.StandardLedModuleProp;

            // Irregular boards keep whatever ShiftUnitNum they already have.
            if (!scanBdProp.IsIrRegular)
            {
                var shift = _chipCaculator.CaculateShiftUnitNum(modProp.ModulePixelCols, modProp.ModulePixelRows, modProp.TotalPointInTable, modProp.DataDirectType, scanBdProp.Width, scanBdProp.Height);

                // The shift is multiplied by the colour count for this drive type and halved for
                // symmetrical output, using integer division: 80 with SerialColorNum 3 becomes
                // 240, then 120.
                if (modProp.ScreenDriveType == ScreenDriveType.Other)
                {
                    shift = modProp.SerialColorNum * shift;
                }

                if (scanBdProp.IsSymmetricalOutputMode)
                {
                    shift /= 2;
                }

                scanBdProp.ShiftUnitNum = shift;
            }

            if (scanBdProp.IsOpenClearBlankLine)
            {
                // Both branches set the same enable flag and counts of 3.
                scanBdProp.IsEnableTranCntNum = true;
                scanBdProp.M1TranCntNum = _m1TranCntNum;
                scanBdProp.M2TranCntNum = _m2TranCntNum;
            }
            else
            {
                scanBdProp.IsEnableTranCntNum = true;
                scanBdProp.M1TranCntNum = 3;
                scanBdProp.M2TranCntNum = 3;
            }

            // SubFields is passed as partNumPerRef and the first SubFieldPart entry as
            // subfieldNumPerPart. RefNumPerVs is passed by reference, but the private overload
            // only reads it.
            UpdateParameters(scanBdProp.DclkUnitCycle, (int)scanBdProp.StandardLedModuleProp.ScanType, vsFreq, scanBdProp.BlankUnitNumPerScan, scanBdProp.SubFields, scanBdProp.SubFieldPart[0], ref scanBdProp.RefNumPerVs);

            // The value is narrowed to ushort, keeping only its low 16 bits.
            scanBdProp.TotalGclkUnitNumPerScan = (ushort)this._totalGclkUintNumPerScan;
            // The transfer counts are written again after the timing step, so they end as the
            // field values of 3 whichever branch ran above.
            scanBdProp.M1TranCntNum = _m1TranCntNum;
            scanBdProp.M2TranCntNum = _m2TranCntNum;

            return true;
        }

        /// <summary>
        /// 更新参数
        /// </summary>
        private void UpdateParameters(byte dclkUnitCycle, int scanCnt, float vsFreq, int blackTime, int partNumPerRef, byte subfieldNumPerPart, ref int refNumPerVs)
        {
            var n = scanCnt;
            // v is the usable frame time in dclk units: the frame period in ms, less 0.3 ms, times
            // 125000, divided by the cycle. At 60 Hz and a cycle of 4 this is 16.3667 × 125000 / 4
            // ≈ 511458.
            var v = (1000.0f / vsFreq - 0.300f) * 125 * 1000 / dclkUnitCycle;
            // Black time for every scan line and part is subtracted, and the rest is divided by
            // (partNumPerRef × subfieldNumPerPart × n + 1) × refNumPerVs. With n 16, refNumPerVs
            // 1, partNumPerRef 1, blackTime 2 and subfieldNumPerPart 8, this gives (511458 − 32) /
            // 129 ≈ 3964.5.
            var subfield = (v - refNumPerVs * partNumPerRef * blackTime * n) / ((partNumPerRef * subfieldNumPerPart * n + 1) * refNumPerVs);

            // Thirteen units of each sub-field are excluded, and the rest is scaled by the cycle
            // over 32 and truncated: (3964.5 − 13) × 4 / 32 ≈ 493.
            _minOE = (int)((subfield - 13) * dclkUnitCycle / 32);
            _totalUnitNumPerSubField = (int)subfield;
            // n appears above and below the line and cancels, so the efficiency depends only on
            // the truncated sub-field length and partNumPerRef. With 3964 and 1 it is 3951 ×
            // 9.828125 / 11892 ≈ 3.27.
            _brightEfficiency = n * (_totalUnitNumPerSubField - 13) * (7.171875f + 2 * partNumPerRef + 0.65625f * partNumPerRef) / (n * partNumPerRef * _totalUnitNumPerSubField * 3);
        }
    }
}
