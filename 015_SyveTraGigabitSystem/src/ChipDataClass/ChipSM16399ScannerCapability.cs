/*
 * Derives timing values for a receiving card that drives SM16399 chips, from a field rate, the
 * card's properties and the red, green and blue register arrays of its extended chip property.
 * UpdateParameters works out the shift unit count and then calls UpdateCalParameters, which stores
 * the field period, DCLK cycle, scan count, wait time and blank count in private fields.
 * CalculateAllParameters then calls the Get* methods in a fixed order, and each reads fields that
 * earlier steps set. UpdateScanBdProperty copies the results back onto the card property. A scan
 * count of 1 is handled as a static screen.
 */
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.Log;
using System;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// 智能芯片能力类，计算接收卡所有参数、列刷新率等
    /// </summary>
    public class ChipSM16399ScannerCapability : ChipInterface.IScanBoardNewCapability, ChipInterface.ICommonCaculator
    {
        /// <summary>
        /// Blank unit count used instead of the card's BlankUnitNumPerScan when the scan count is
        /// 1; UpdateCalParameters applies it and UpdateScanBdProperty writes it back to the card.
        /// </summary>
        protected static readonly int BLACKTIME_STATIC = 5;

        #region 成员变量

        /// <summary>
        /// Milliseconds subtracted from the field period in every budget formula.
        /// UpdateCalParameters sets it to 0.03 when clearing blank lines is on and to 0.1
        /// otherwise, so this initial value only holds before that call.
        /// </summary>
        private float _fieldWaitTime = 0.1f;
        private int _dclkUnitCycle = 0;//dclk时，Dclk时钟周期 00:8dclk周期 01:16dclk周期 10:32dclk周期 11:64dclk周期
        private int _scanCount = 0;

        #region 需要参与计算的成员变量
        /// <summary>
        /// Field period in milliseconds, 1000 / vsFreq; at 60 Hz it is about 16.667.
        /// </summary>
        private float _fieldPeriod = 0;
        private int _blankUnitNum = 0;
        /// <summary>
        /// UpdateCalParameters overwrites this with the DCLK cycle value and resets _m2TranCntNum
        /// to 3. The budget formulas read _m2TranCntNum while it still holds 3, and
        /// GetM2TranCntNum's result is stored into it only afterwards.
        /// </summary>
        private int _m1TranCntNum = 3;
        private int _m2TranCntNum = 3;
        protected int _maxLoadedPixels = 0;
        protected int _maxSubFieldRatio = 0;
        protected int _shiftNumPerSubField = 0;
        private ScanBoardProperty _scanBdProperty = null;
        #endregion

        /// <summary>
        /// 子Field周期内可用的点的数量
        /// </summary>
        protected int _totalUnitNumPerSubField = 0;
        /// <summary>
        /// 扫描板 BrightEfficincy = (基准时间段GCLK数Per Ref * 明场计数比值 + 3) * 刷新倍率 / NP 子场周期 / (扫描板行地址总线CLK周期数 + BlankUnitNumPerScan)
        /// 亮度效率: 接收卡亮度效率/ (接收卡每大场数据移位输出时间(GCLK) + 消隐时间(GCLK))
        /// </summary>
        protected float _brightEfficiency = 0;
        /// <summary>
        /// 最小封锁oe
        /// </summary>
        protected int _minOE = 0;
        /// <summary>
        /// 大、小Field的点灯时间
        /// </summary>
        public int LightTimePerSubField { get; private set; } = 0;

        /// <summary>
        /// Ref/Vs校正过后的Cd的总点灯时间
        /// </summary>
        public int TotalLightCdfResault { get; private set; } = 0;

        /// <summary>
        /// 非Ref/Vs校正的Cd的点灯时间
        /// </summary>
        public int LightTimeNum2 { get; private set; } = 0;
        /// <summary>
        /// 基准时间段GCLK数
        /// </summary>
        protected int _gclkNumPerRef = 0;
        /// <summary>
        /// 扫描周期GCLK数
        /// </summary>
        private int _gclkNumPerScan = 0;
        /// <summary>
        /// 基准时间段个数
        /// </summary>
        protected int _refNumPerVs = 0;
        #endregion

        #region 根据参数计算的成员变量
        /// <summary>
        /// 灰度级
        /// </summary>
        private int _grayDepth;
        /// <summary>
        /// 单片设备驱动IC数量
        /// </summary>
        protected int _partNumPerRef;
        /// <summary>
        /// 扫描周期的总GCLK数量
        /// </summary>
        protected int _totalGclkUnitNumPerScan;
        #endregion        
        #region 获取容量类成员

        /// <summary>
        /// Units usable in one subfield, set by GetTotalUnitNumPerSubfield during
        /// CalculateAllParameters; 0 until then.
        /// </summary>
        public int TotalUnitNumPerSubField
        {
            get { return _totalUnitNumPerSubField; }
        }
        /// <summary>
        /// 子场最多加载的像素点数
        /// </summary>
        public int MaxLoadedPixels
        {
            // Reports three fewer than the usable unit count, so 4040 usable units give 4037.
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
        /// 是否支持去消影
        /// </summary>
        public bool IsHasMinimumOE
        {
            get { return false; }
        }

        /// <summary>
        /// 最小封锁oe
        /// </summary>       
        public int MinimumOE
        {
            get { return _minOE; }
        }
        /// <summary>
        /// 扫描周期的总GCLK数量
        /// </summary>
        public int TotalGclkUnitNumPerScan
        {
            get { return _totalGclkUnitNumPerScan; }
        }
        /// <summary>
        /// 基准时间段GCLK数
        /// </summary>
        public int GclkNumPerRef
        {
            get { return _gclkNumPerRef; }
        }
        /// <summary>
        /// 扫描周期GCLK数
        /// </summary>
        public int GclkNumPerScan
        {
            get { return _gclkNumPerScan; }
        }
        /// <summary>
        /// 基准时间段个数
        /// </summary>
        public int RefNumPerVs
        {
            get { return _refNumPerVs; }
        }

        #endregion

        #region 计算方法

        /// <summary>
        /// 更新接收卡相关参数
        /// </summary>
        /// <param name="scanBdProp">装参数的接收卡</param>
        /// <param name="vsFreq">Vsync(场频)</param>
        /// <returns></returns>
        public bool UpdateParameters(ScanBoardProperty scanBdProp, float vsFreq)
        {
            // The card is kept in a field because CalculateAllParameters later passes it to the
            // gray-depth step.
            _scanBdProperty = scanBdProp;
            LEDModuleProperty ledModuleProperty = _scanBdProperty.StandardLedModuleProp;
            // Regular cards derive the shift count from the module geometry and the card size.
            // Irregular cards take the ShiftUnitNum stored on the card as it is.
            if (!_scanBdProperty.IsIrRegular)
            {
                _shiftNumPerSubField = CommonCaculator.CaculateShiftUnitNum(ledModuleProperty.ModulePixelCols, ledModuleProperty.ModulePixelRows,
                    ledModuleProperty.TotalPointInTable, ledModuleProperty.DataDirectType, _scanBdProperty.Width, _scanBdProperty.Height);//20190105

                //20210118产品要求需要把8750的串级数扩大两倍
                if (ledModuleProperty.ScreenDriveType == ScreenDriveType.ThroughMind)
                {
                    // For ThroughMind drive the count is multiplied by the serial color number, so
                    // 64 shifts with 3 colors become 192.
                    int serialColorNum = ledModuleProperty.SerialColorNum;
                    _shiftNumPerSubField = serialColorNum * _shiftNumPerSubField;
                }

                if (_scanBdProperty.IsSymmetricalOutputMode)
                {
                    // Integer division, so a count of 193 becomes 96.
                    _shiftNumPerSubField /= 2;
                }
            }
            else
            {
                _shiftNumPerSubField = _scanBdProperty.ShiftUnitNum;//20191203 赞比亚定制特殊处理，套插参数去校验亮度系统的理论亮度
            }

            // Stores the inputs into fields that every Get* method reads, so it must run before
            // CalculateAllParameters.
            UpdateCalParameters(_scanBdProperty, vsFreq, _shiftNumPerSubField, _blankUnitNum);

            // If the card's chip property is an SM16399 extended property, it is used and updated
            // in place. Otherwise a new default instance serves the calculation, and values
            // written into it stay off the card.
            ChipSM16399RGBVExtendProperty extendRGBVProperty = new ChipSM16399RGBVExtendProperty();
            ChipSM16399RGBVExtendProperty chipExtendRGBVProperty = _scanBdProperty.ChipPropey as ChipSM16399RGBVExtendProperty;
            if (chipExtendRGBVProperty != null)
            {
                extendRGBVProperty = chipExtendRGBVProperty;
            }
            CalculateAllParameters(extendRGBVProperty);
            UpdateScanBdProperty(_scanBdProperty, extendRGBVProperty);
            // Returns true even if the calculation failed, because CalculateAllParameters catches
            // and logs its own exceptions.
            return true;
        }
        /// <summary>
        /// 更新计算参数
        /// </summary>
        /// <param name="scanBdProp">扫描板基本参数</param>
        /// <param name="vsFreq">场频</param>
        /// <param name="shiftUnitNum">扫描板的子场</param>
        /// <param name="blackTime">消隐时间</param>
        public void UpdateCalParameters(ScanBoardProperty scanBdProp, float vsFreq, int shiftUnitNum, int blackTime)
        {
            _scanBdProperty = scanBdProp;
            // A vsFreq of 60 gives about 16.667 ms; this is a float division, so a vsFreq of 0
            // gives infinity instead of throwing.
            _fieldPeriod = 1000f / vsFreq;
            _dclkUnitCycle = scanBdProp.DclkUnitCycle;
            // The numeric value of the module's ScanType is used directly as the scan count that
            // later budgets divide and multiply by; 1 marks the static case.
            _scanCount = (int)scanBdProp.StandardLedModuleProp.ScanType;
            _shiftNumPerSubField = shiftUnitNum;
            _blankUnitNum = blackTime;

            _refNumPerVs = scanBdProp.RefNumPerVs;
            _m1TranCntNum = _dclkUnitCycle;
            _m2TranCntNum = 3;
            if (_scanBdProperty.IsOpenClearBlankLine)
            {
                _fieldWaitTime = 0.03f;
            }
            else
            {
                _fieldWaitTime = 0.1f;
            }
            // Static screens use the fixed blank count of 5 and a single reference period, and the
            // card's own RefNumPerVs is overwritten with 1 as well.
            if (_scanCount == 1)
            {//静态屏要特殊处理
                _blankUnitNum = BLACKTIME_STATIC;
                _scanBdProperty.RefNumPerVs = _refNumPerVs = 1;
            }
            else
            {
                _blankUnitNum = _scanBdProperty.BlankUnitNumPerScan;
            }
        }
        /// <summary>
        /// 把计算得到的参数赋值到接收卡属性中。
        /// </summary>
        /// <param name="scanBdProperty"></param>
        private void UpdateScanBdProperty(ScanBoardProperty scanBdProperty, ChipSM16399RGBVExtendProperty extendRGBVProperty)
        {
            // Recomputed from the final period count. LittlePeriodCount is the count minus one,
            // held in a byte, so 256 is stored as 255. SmartValue is floor((LittlePeriodCount + 1)
            // / LowGrayHigh - 1), so 256 periods with a LowGrayHigh of 4 give 63.
            extendRGBVProperty.LittlePeriodCount = (byte)((_refNumPerVs > 255) ? 255 : (_refNumPerVs - 1));
            extendRGBVProperty.SmartValue = (byte)System.Math.Floor((extendRGBVProperty.LittlePeriodCount + 1) * 1.0f / extendRGBVProperty.LowGrayHigh - 1);
            scanBdProperty.TotalUnitNum = _totalUnitNumPerSubField;
            scanBdProperty.GclkNumPerScan = (ushort)_gclkNumPerScan;
            scanBdProperty.RefNumPerVs = _refNumPerVs;

            scanBdProperty.BlankUnitNumPerScan = _blankUnitNum;
            scanBdProperty.TotalGclkUnitNumPerScan = (ushort)_totalGclkUnitNumPerScan;


            scanBdProperty.IsEnableTranCntNum = true;
            // M1 comes from the card's DclkUnitCycle, the same value UpdateCalParameters put into
            // _m1TranCntNum; M2 is the value GetM2TranCntNum produced.
            scanBdProperty.M1TranCntNum = scanBdProperty.DclkUnitCycle;
            scanBdProperty.M2TranCntNum = _m2TranCntNum;
            scanBdProperty.GrayDepth = (byte)_grayDepth;
        }

        /// <summary>
        /// The order matters because each step reads fields set by earlier ones. The period count
        /// feeds the total GCLK count, and that count feeds brightness efficiency and M2. In the
        /// static case the total copies _gclkNumPerScan.
        /// </summary>
        protected void CalculateAllParameters(ChipSM16399RGBVExtendProperty extendRGBVProperty)
        {
            try
            {
                // A null property leaves every computed field as it was.
                if (extendRGBVProperty == null)
                {
                    return;
                }
                _refNumPerVs = GetRefNumPerVs(extendRGBVProperty);
                _refNumPerVs = (_refNumPerVs > 255) ? 256 : _refNumPerVs;
                extendRGBVProperty.LittlePeriodCount = (byte)((_refNumPerVs > 255) ? 255 : (_refNumPerVs - 1));
                extendRGBVProperty.SmartValue = (byte)System.Math.Floor((extendRGBVProperty.LittlePeriodCount + 1) * 1.0f / extendRGBVProperty.LowGrayHigh - 1);
                _totalUnitNumPerSubField = GetTotalUnitNumPerSubfield();
                _gclkNumPerScan = GetGclkNumPerScan(extendRGBVProperty);
                _gclkNumPerRef = GetGclkNumPerRef(extendRGBVProperty);
                _totalGclkUnitNumPerScan = GetTotalGclkUnitNumPerScan(extendRGBVProperty);
                _brightEfficiency = GetBrightEfficiency(extendRGBVProperty);
                // Computed after the budgets, so those formulas used the value 3 set in
                // UpdateCalParameters.
                _m2TranCntNum = GetM2TranCntNum();
                _grayDepth = GetGrayScaleByGclkNumPerRef(_scanBdProperty, _gclkNumPerRef);
            }
            catch
            {
                // The exception is only logged at debug level. Fields assigned before the failing
                // step keep their new values, and the rest keep their earlier ones.
                SystemLogCtrl.Debug("性能公式计算异常");
            }
        }
        /// <summary>
        /// 可用像素点数
        /// </summary>
        /// <returns></returns>
        public int GetTotalUnitNumPerSubfield()
        {
            const int HZLINE_CEOFF = 125;//频率单位与速度单位的系数

            // Budget = (period - wait) × 1000 × 125. Example: 60 Hz, wait 0.1, DCLK cycle 2, shift
            // count 64 and scan count 16 give a budget of about 2,070,833 and an overhead of 10*3
            // + 534*2 = 1098. Then ((2,070,833 - 1098)/16 - 5)/16 - 3 ≈ 8081.6, and dividing by 2
            // gives 4040 after truncation.
            float tfield_value = HZLINE_CEOFF * (_fieldPeriod - _fieldWaitTime) * 1000;
            float tmp_value = 10 * (_m1TranCntNum + 1) + (29 + 7 * (_shiftNumPerSubField + 8) + 1) * _dclkUnitCycle + 0;
            float tu_value = _m1TranCntNum + 1 + _dclkUnitCycle;

            float tn_value = _m1TranCntNum + 1;
            float tmp_value2 = ((tfield_value - tmp_value) / _scanCount - tu_value) / 16 - tn_value;
            float tmp_value1 = tmp_value2 / _dclkUnitCycle;
            return (int)tmp_value1;
        }
        /// <summary>
        /// 计算基准时间段个数
        /// </summary>
        /// <param name="extendRGBVProperty"></param>
        /// <returns></returns>
        public int GetRefNumPerVs(ChipSM16399RGBVExtendProperty extendRGBVProperty)
        {
            const int HZLINE_CEOFF = 125;//频率单位与速度单位的系数

            // Each register field is read from the red, green and blue arrays and the largest of
            // the three is used, so one channel with a larger setting raises the cost for all of
            // them.
            float lineLight_value = System.Math.Max(System.Math.Max(UShortOperation.GetBitsValue(extendRGBVProperty.RedProperty.RegisterArray[12], 4, 0), UShortOperation.GetBitsValue(extendRGBVProperty.BlueProperty.RegisterArray[12], 4, 0)), UShortOperation.GetBitsValue(extendRGBVProperty.GreenProperty.RegisterArray[12], 4, 0));
            float pointLight_value = System.Math.Max(System.Math.Max(UShortOperation.GetBitsValue(extendRGBVProperty.RedProperty.RegisterArray[6], 7, 0), UShortOperation.GetBitsValue(extendRGBVProperty.BlueProperty.RegisterArray[6], 7, 0)), UShortOperation.GetBitsValue(extendRGBVProperty.GreenProperty.RegisterArray[6], 7, 0));
            float OneFixingPoint_value = System.Math.Max(System.Math.Max(UShortOperation.GetBitsValue(extendRGBVProperty.RedProperty.RegisterArray[7], 1, 0), UShortOperation.GetBitsValue(extendRGBVProperty.BlueProperty.RegisterArray[7], 1, 0)), UShortOperation.GetBitsValue(extendRGBVProperty.GreenProperty.RegisterArray[7], 1, 0));
            float twoFixingLine_value = System.Math.Max(System.Math.Max(UShortOperation.GetBitsValue(extendRGBVProperty.RedProperty.RegisterArray[11], 4, 0), UShortOperation.GetBitsValue(extendRGBVProperty.BlueProperty.RegisterArray[11], 4, 0)), UShortOperation.GetBitsValue(extendRGBVProperty.GreenProperty.RegisterArray[11], 4, 0));

            float P1 = extendRGBVProperty.RefreshMagnificationP1; //实际刷新倍率左边的值
            float P2 = extendRGBVProperty.RefreshMagnificationP2; //实际刷新倍率右边的值
            float P3 = extendRGBVProperty.RefreshMagnificationP3; //实际刷新比例右边的第二个值

            // Dividing by P2/(P1*P3) multiplies by P1*P3/P2, so P1=1, P2=2, P3=1 halves the
            // per-period cost.
            float p123_value = P2 / (P1 * P3);
            int R = extendRGBVProperty.RefreshMagnificationR;

            if (_scanCount == 1)//静态屏特殊处理
            {
                _refNumPerVs = 1;
            }
            else
            {
                // Example: 60 Hz, wait 0.1, DCLK 2, M2 3, scan 16, blank 20, R 1, ratio 1,
                // register maxima 1, 16, 1, 1. The weighted sum is 2+64+1+3+2 = 72; adding the
                // blank gives 92, times 16*2 gives 2944, plus 6 gives 2950 per period. The budget
                // is 2,070,833 - 72 = 2,070,761, and 2,070,761/2950 ≈ 701, which is then clamped
                // to 256.
                float tmp_value = HZLINE_CEOFF * (_fieldPeriod - _fieldWaitTime) * 1000 - (29 * _dclkUnitCycle + _dclkUnitCycle + 3 * (_m2TranCntNum + 1));
                float tmp_value1 = ((lineLight_value * 2 + pointLight_value * 4 + OneFixingPoint_value + 3 + twoFixingLine_value * 2) * R / p123_value + _blankUnitNum) * _scanCount * _dclkUnitCycle;
                float blankValue = _dclkUnitCycle + _m2TranCntNum + 1;

                _refNumPerVs = (int)(tmp_value / (tmp_value1 + blankValue));
            }
            // Counts above 255 become 256, the largest count the minus-one byte can hold. Counts
            // below 1 become 1, the smallest.
            _refNumPerVs = (_refNumPerVs > 255) ? 256 : ((_refNumPerVs < 1) ? 1 : _refNumPerVs);
            return _refNumPerVs;
        }
        /// <summary>
        /// 计算扫描周期GCLK数
        /// </summary>
        /// <param name="extendProp"></param>
        /// <returns></returns>
        public int GetGclkNumPerScan(ChipSM16399RGBVExtendProperty extendProp)
        {
            int lineLightValue = UShortOperation.GetBitsValue(extendProp.RedProperty.RegisterArray[12], 4, 0);
            int greenLineLightValue = UShortOperation.GetBitsValue(extendProp.GreenProperty.RegisterArray[12], 4, 0);
            int blueLineLightValue = UShortOperation.GetBitsValue(extendProp.BlueProperty.RegisterArray[12], 4, 0);
            int maxLineLightValue = System.Math.Max(lineLightValue, System.Math.Max(greenLineLightValue, blueLineLightValue));

            lineLightValue = UShortOperation.GetBitsValue(extendProp.RedProperty.RegisterArray[6], 7, 0);
            greenLineLightValue = UShortOperation.GetBitsValue(extendProp.GreenProperty.RegisterArray[6], 7, 0);
            blueLineLightValue = UShortOperation.GetBitsValue(extendProp.BlueProperty.RegisterArray[6], 7, 0);
            int maxPointLightValue = System.Math.Max(lineLightValue, System.Math.Max(greenLineLightValue, blueLineLightValue));

            lineLightValue = UShortOperation.GetBitsValue(extendProp.RedProperty.RegisterArray[7], 1, 0);
            greenLineLightValue = UShortOperation.GetBitsValue(extendProp.GreenProperty.RegisterArray[7], 1, 0);
            blueLineLightValue = UShortOperation.GetBitsValue(extendProp.BlueProperty.RegisterArray[7], 1, 0);
            int maxOneFixingPointLightValue = System.Math.Max(lineLightValue, System.Math.Max(greenLineLightValue, blueLineLightValue));

            lineLightValue = UShortOperation.GetBitsValue(extendProp.RedProperty.RegisterArray[11], 4, 0);
            greenLineLightValue = UShortOperation.GetBitsValue(extendProp.GreenProperty.RegisterArray[11], 4, 0);
            blueLineLightValue = UShortOperation.GetBitsValue(extendProp.BlueProperty.RegisterArray[11], 4, 0);
            int maxTwoFixingLineLightValue = System.Math.Max(lineLightValue, System.Math.Max(greenLineLightValue, blueLineLightValue));

            float realRefreshMagnification = System.Convert.ToSingle(extendProp.RefreshMagnificationP2) / (extendProp.RefreshMagnificationP1 * extendProp.RefreshMagnificationP3);
            // Same maxima and weighting as GetRefNumPerVs without the blank units, so the example
            // above gives 72. The result is also kept in _gclkNumPerScan, which
            // GetTotalGclkUnitNumPerScan copies for static screens.
            int gclkNumPerScan = (int)(((maxLineLightValue * 2) + (maxPointLightValue * 4) + (maxOneFixingPointLightValue) + 3 + (maxTwoFixingLineLightValue * 2)) * extendProp.RefreshMagnificationR / realRefreshMagnification);
            _gclkNumPerScan = gclkNumPerScan;
            return gclkNumPerScan;
        }
        /// <summary>
        /// 根据基准时间段GCLK数获取灰度级
        /// </summary>        
        public byte GetGrayScaleByGclkNumPerRef(ScanBoardProperty scanPop, int gclkNumPerRef)
        {
            byte grayscale = 12; 
            // Side effect: the card's MaxGammaValue is set to the GCLK count before the depth is
            // chosen.
            scanPop.MaxGammaValue = gclkNumPerRef;
            // Each band doubles: below 4096 gives 12, 4096 to 8191 gives 13, and so on up to 16
            // for 32768 to 65535. A value of 65536 or more keeps the initial 12, but
            // GetGclkNumPerRef caps its result at 65535.
            if (gclkNumPerRef < 4096)
            {
                grayscale = 12;
            }
            else if (gclkNumPerRef < 8192)
            {
                grayscale = 13;
            }
            else if (gclkNumPerRef < 16384)
            {
                grayscale = 14;
            }
            else if (gclkNumPerRef < 32768)
            {
                grayscale = 15;
            }
            else if (gclkNumPerRef < 65536)
            {
                grayscale = 16;
            }
            return grayscale;
        }
        /// <summary>
        /// GCLK数量
        /// </summary>        
        public bool GetGclkInfoByPartNumPerRef(ScanBoardProperty scanBdProp, out int gclkNumPerScan, out int validGclkNumPerScan, out int brightGclkNumPerScan)
        {
            gclkNumPerScan = 0;
            validGclkNumPerScan = 0;
            brightGclkNumPerScan = 0;
            return false;
        }
        /// <summary>
        /// 一行整行点灯gclk，一行单点gclk，有效点gclk
        /// </summary>
        /// <param name="extendProp"></param>
        /// <returns></returns>
        public int GetGclkNumPerRef(ChipSM16399RGBVExtendProperty extendProp)
        {
            int pointLight = UShortOperation.GetBitsValue(extendProp.RedProperty.RegisterArray[6], 7, 0);
            int greenPoint = UShortOperation.GetBitsValue(extendProp.GreenProperty.RegisterArray[6], 7, 0);
            int bluePoint = UShortOperation.GetBitsValue(extendProp.BlueProperty.RegisterArray[6], 7, 0);
            int maxPoint = System.Math.Max(pointLight, System.Math.Max(greenPoint, bluePoint));

            pointLight = UShortOperation.GetBitsValue(extendProp.RedProperty.RegisterArray[1], 7, 0);
            greenPoint = UShortOperation.GetBitsValue(extendProp.GreenProperty.RegisterArray[1], 7, 0);
            bluePoint = UShortOperation.GetBitsValue(extendProp.BlueProperty.RegisterArray[1], 7, 0);
            int maxGclk = System.Math.Max(pointLight, System.Math.Max(greenPoint, bluePoint));

            // The maximum of RegisterArray[6] times 4 times (the maximum of RegisterArray[1] + 1);
            // for example 16 * 4 * 64 = 4096, which GetGrayScaleByGclkNumPerRef maps to 13.
            int gclkNumPerRef = maxPoint * 4 * (maxGclk + 1);

            return (gclkNumPerRef > 65535) ? 65535 : gclkNumPerRef;
        }
        /// <summary>
        /// 计算扫描周期的总GCLK数量
        /// </summary>
        /// <param name="extendProp"></param>
        /// <returns></returns>
        public int GetTotalGclkUnitNumPerScan(ChipSM16399RGBVExtendProperty extendProp)
        {
            // Static screens take the scan GCLK count directly, so GetGclkNumPerScan must have run
            // first.
            if (_scanCount == 1)//静态屏特殊处理
            {
                _totalGclkUnitNumPerScan = _gclkNumPerScan;
            }
            else
            {
                const int HZLINE_CEOFF = 125;//频率单位与速度单位的系数
                float tmp_value = HZLINE_CEOFF * (_fieldPeriod - _fieldWaitTime) * 1000 - (29 * _dclkUnitCycle + _dclkUnitCycle + 3 * (_m2TranCntNum + 1));
                float tmp_value1 = _m2TranCntNum + 1 + _dclkUnitCycle;
                float tmp_value2 = 2 * (_m2TranCntNum + 1);

                // Continuing the example with 256 periods: 2,070,761/256 ≈ 8088.9; minus 6,
                // divided by 16, minus 8, divided by 2 and minus 20 gives about 228.6, truncated
                // to 228.
                _totalGclkUnitNumPerScan = (int)(((tmp_value / _refNumPerVs - tmp_value1) / _scanCount - tmp_value2) / _dclkUnitCycle - _blankUnitNum);
            }
            return _totalGclkUnitNumPerScan;
        }
        /// <summary>
        /// 计算亮度效率
        /// </summary>
        /// <param name="extendProp"></param>
        /// <returns></returns>
        public float GetBrightEfficiency(ChipSM16399RGBVExtendProperty extendProp)
        {
            // Here maxLineLightValue comes from RegisterArray[6] and maxPointLightValue from
            // RegisterArray[7].
            int pointLight = UShortOperation.GetBitsValue(extendProp.RedProperty.RegisterArray[6], 7, 0);
            int greenPoint = UShortOperation.GetBitsValue(extendProp.GreenProperty.RegisterArray[6], 7, 0);
            int bluePoint = UShortOperation.GetBitsValue(extendProp.BlueProperty.RegisterArray[6], 7, 0);
            int maxLineLightValue = System.Math.Max(pointLight, System.Math.Max(greenPoint, bluePoint));

            pointLight = UShortOperation.GetBitsValue(extendProp.RedProperty.RegisterArray[7], 1, 0);
            greenPoint = UShortOperation.GetBitsValue(extendProp.GreenProperty.RegisterArray[7], 1, 0);
            bluePoint = UShortOperation.GetBitsValue(extendProp.BlueProperty.RegisterArray[7], 1, 0);
            int maxPointLightValue = System.Math.Max(pointLight, System.Math.Max(greenPoint, bluePoint));

            float realRefreshMagnification = System.Convert.ToSingle(extendProp.RefreshMagnificationP2) / (extendProp.RefreshMagnificationP1 * extendProp.RefreshMagnificationP3);
            // Example: (16*4 + 1 + 3) * 1 / 1 / (228 + 20) = 68 / 248 ≈ 0.274. It reads
            // _totalGclkUnitNumPerScan, so it must follow GetTotalGclkUnitNumPerScan.
            float brightEfficiency = ((maxLineLightValue * 4) + maxPointLightValue + 3) * extendProp.RefreshMagnificationR / realRefreshMagnification / ((float)_totalGclkUnitNumPerScan + (float)_blankUnitNum);

            return brightEfficiency;
        }

        /// <summary>
        /// Derives the M2 count from what remains of the field budget after the scan GCLKs of all
        /// reference periods. Example: 2,070,833 - 64 = 2,070,769; subtracting 248*2*256*16 =
        /// 2,031,616 and 256*2 = 512 leaves 38,641. Dividing by 33*256 + 3 = 8451 and subtracting 1
        /// gives about 3.57, truncated to 3.
        /// </summary>
        public int GetM2TranCntNum()
        {
            const int HZLINE_CEOFF = 125;//频率单位与速度单位的系数
            float tmp_value11 = HZLINE_CEOFF * (_fieldPeriod - _fieldWaitTime) * 1000 - (31 * _dclkUnitCycle + _dclkUnitCycle);
            float tmp_value12 = (_totalGclkUnitNumPerScan + _blankUnitNum) * _dclkUnitCycle * _refNumPerVs * _scanCount;
            float tmp_value13 = _refNumPerVs * _dclkUnitCycle;

            float tmp_value = (2 * _scanCount + 1) * _refNumPerVs + 3;
            float tmp_value14 = (tmp_value11 - tmp_value12 - tmp_value13) / tmp_value - 1;
            return (int)tmp_value14;
        }

        #endregion

    }
}
