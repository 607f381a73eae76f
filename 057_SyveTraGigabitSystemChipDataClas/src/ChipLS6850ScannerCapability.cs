/*
 * Computes LS6850 scan-board timing from a ScanBoardProperty and a screen refresh rate. The public
 * UpdateParameters first derives the shift unit count for regular boards and sets the transition
 * counts. It then passes clock cycle, scan count, blanking and subfield settings to a private
 * overload that splits one VS period into time units per subfield. Results are kept in fields and
 * exposed through read-only properties, so those properties reflect only the most recent
 * UpdateParameters call; several interface members simply return 0.
 */
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// LS6850扫描板能力
    /// </summary>
    public class ChipLS6850ScannerCapability : IScanBoardNewCapability
    {
        private readonly float _brightEfficiency;

        // 1A芯片验报告的点消隐宽度y，y1
        private readonly int _m1TranCntNum = 3;
        private readonly int _m2TranCntNum = 3;

        /// <summary>
        /// 每个VS下的REF个数
        /// </summary>
        protected int _refNumPerVs;

        /// <summary>
        /// 一个子场的总时间单元个数
        /// </summary>
        protected int _totalUnitNumPerSubField;

        /// <summary>
        /// 一个子场的总时间单元个数
        /// </summary>
        public int TotalUnitNumPerSubField
        {
            get
            {
                return _totalUnitNumPerSubField;
            }
        }

        /// <summary>
        /// 每个子场内最大的加载像素点数
        /// </summary>
        public int MaxLoadedPixels
        {
            get
            {
                // Reserves 3 time units of each subfield; for example a 14480-unit subfield allows
                // 14477 loaded pixels.
                return (_totalUnitNumPerSubField - 3);
            }
        }

        /// <summary>
        /// 亮度效率
        /// </summary>
        public float BrightEfficiency
        {
            get
            {
                return _brightEfficiency;
            }
        }

        /// <summary>
        /// 是否有公式计算的最小OE
        /// </summary>
        public bool IsHasMinimumOE
        {
            get { return false; }
        }

        /// <summary>
        /// 最小OE
        /// </summary>
        private int _minOE;
        /// <summary>
        /// 最小OE
        /// </summary>
        public int MinimumOE
        {
            get
            {
                return _minOE;
            }
        }

        /// <summary>
        /// 每个REF下的GCLK个数
        /// </summary>
        protected int _gclkNumPerRef;

        /// <summary>
        /// 每个REF下的GCLK个数
        /// </summary>
        public int GclkNumPerRef
        {
            get { return _gclkNumPerRef; }
        }

        /// <summary>
        /// 每场总的GCLK(时钟)时间单元个数
        /// </summary>
        protected int _totalGclkUintNumPerScan;

        /// <summary>
        /// 每场总的GCLK时间时间单元个数
        /// </summary>
        public int TotalGclkUnitNumPerScan
        {
            get { return _totalGclkUintNumPerScan; }
        }

        /// <summary>
        /// 没有5039
        /// </summary>
        public int LightTimePerSubField
        {
            get { return 0; }
        }

        /// <summary>
        /// 没有5039
        /// </summary>
        public int TotalLightCdfResault
        {
            get { return 0; }
        }

        /// <summary>
        /// 没有5039
        /// </summary>
        public int LightTimeNum2
        {
            get { return 0; }
        }

        /// <summary>
        /// 添加参数
        /// </summary>
        /// <param name="scanBdProp"></param>
        /// <param name="vsFreq">屏幕刷新率</param>
        public bool UpdateParameters(ScanBoardProperty scanBdProp, float vsFreq)
        {
            var modProp = scanBdProp.StandardLedModuleProp;

            // Irregular boards skip this step and keep whatever ShiftUnitNum they already carry.
            if (scanBdProp.IsIrRegular == false)
            {
                // Example: Transverse data, a 256-wide cabinet, 64-wide modules and 512 table
                // points give 4 × 512 = 2048; Dc2 with SerialColorNum 3 makes it 6144, and
                // symmetrical output then halves it to 3072.
                int shuftUnitNum = CaculateShiftUnitNum(modProp.ModulePixelCols, modProp.ModulePixelRows, modProp.TotalPointInTable, modProp.DataDirectType, scanBdProp.Width, scanBdProp.Height);//不规则屏会影响到
                if (scanBdProp.StandardLedModuleProp.ScreenDriveType == ScreenDriveType.Dc2)
                {
                    shuftUnitNum = scanBdProp.StandardLedModuleProp.SerialColorNum * shuftUnitNum;
                }

                if (scanBdProp.IsSymmetricalOutputMode)
                {
                    shuftUnitNum /= 2;
                }

                scanBdProp.ShiftUnitNum = shuftUnitNum;//时间单元个数：屏幕总移位点数*数据输入为3情况下的时间单元个数(为该方案统一，不考虑数据输入类型)
            }

            if (scanBdProp.IsOpenClearBlankLine)
            {
                scanBdProp.IsEnableTranCntNum = true;//文件里没有此属性，此处模拟自动计算
                scanBdProp.M1TranCntNum = this._m1TranCntNum;//固定值3  
                scanBdProp.M2TranCntNum = this._m2TranCntNum;
            }
            else
            {
                scanBdProp.IsEnableTranCntNum = true;
                scanBdProp.M1TranCntNum = 3;//固定值3  
                scanBdProp.M2TranCntNum = 3;
            }
            // Arguments are matched by position: BlankUnitNumPerScan becomes blackTime, SubFields
            // becomes partNumPerRef and the first SubFieldPart entry becomes subfieldNumPerPart,
            // so SubFieldPart must hold at least one element.
            UpdateParameters(scanBdProp.DclkUnitCycle, (int)scanBdProp.StandardLedModuleProp.ScanType, vsFreq, scanBdProp.BlankUnitNumPerScan, scanBdProp.SubFields, scanBdProp.SubFieldPart[0], ref scanBdProp.RefNumPerVs);
            scanBdProp.TotalGclkUnitNumPerScan = (ushort)_totalGclkUintNumPerScan;
            // The transition counts are written again after the timing calculation, so whichever
            // branch ran above, the board ends with the fixed values 3 and 3.
            scanBdProp.M1TranCntNum = this._m1TranCntNum;//固定值3  
            scanBdProp.M2TranCntNum = this._m2TranCntNum;
            return true;
        }

        /// <summary>
        /// 静态黑场
        /// </summary>
        protected static readonly int BLACKTIME_STATIC = 5;

        private void UpdateParameters(byte dclkUnitCycle, int scanCnt, float vsFreq, int blackTime, int partNumPerRef, byte subfieldNumPerPart, ref int refNumPerVs)
        {
            int scanNum = scanCnt;
            //ts=1000/Vs-0.3  ms
            //ts=ClK*1000/(125*FdclkPerRef)
            //((1000/Vs-0.3)*125*1000/dclkUnitCycle-PartNumPerRef*RefNumPerVs*BlackTime*ScanCnt)/((PartNumPerRef*SubFieldNumPerPart*ScanCnt+1)*RefNumPerVs)
            float totalValue = (1000f / vsFreq - 0.3f) * 125f * 1000f / dclkUnitCycle;//不加-(PartNumPerRef*RefNumPerVs*BlackTime*ScanCnt)的补偿单元个数
            // Example: vsFreq 50 and dclkUnitCycle 10 give totalValue (20 − 0.3) × 125000 / 10 =
            // 246250; with refNumPerVs 1, partNumPerRef 1, blackTime 5, scanNum 16 and
            // subfieldNumPerPart 1, temp = (246250 − 80) / 17 ≈ 14480.59.
            float temp = (totalValue - refNumPerVs * partNumPerRef * blackTime * scanNum) / ((partNumPerRef * subfieldNumPerPart * scanNum + 1) * refNumPerVs);//双公式一公式二 VS周期分配到每REF的补偿后时间单元个数
            // Continuing the example, (14480.59 − 13) × 10 / 32 ≈ 4521.12, stored as 4521; both
            // int casts drop the fraction rather than round, so the subfield total becomes 14480.
            _minOE = (int)(((temp - 13) * dclkUnitCycle / 32));
            _totalUnitNumPerSubField = (int)temp;
        }

        /// <summary>
        /// 计算ShiftUnitNum
        /// </summary>
        /// <param name="modWidth">一个模组的宽度</param>
        /// <param name="modHeight">一个模组的高度 </param>
        /// <param name="modTotalPointInTable">一个模组点表总点数</param>
        /// <param name="directionType">数据方向</param>
        public int CaculateShiftUnitNum(int modWidth, int modHeight, int modTotalPointInTable, DataDirectionType directionType, int cabinetRealWidth, int cabinetRealHeight)
        {
            int pixCntPerRow;
            // Any direction other than Transverse uses the cabinet height, counting modules along
            // the column direction instead.
            if (directionType == DataDirectionType.Transverse)//水平
            {
                pixCntPerRow = cabinetRealWidth / modWidth;
            }
            else
            {
                pixCntPerRow = cabinetRealHeight / modHeight;
            }

            // Integer division discards partial modules, so a 250-wide cabinet with 64-wide
            // modules counts 3 rather than 3.9; a zero module width or height throws
            // DivideByZeroException.
            return pixCntPerRow * modTotalPointInTable;
        }
    }
}
