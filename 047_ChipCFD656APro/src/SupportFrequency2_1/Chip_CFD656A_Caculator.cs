/*
 * Computes and stores the capability parameters of a receiver card that drives CFD656A chips.
 * UpdateCapability is the entry point: it takes the card and the vertical sync frequency, calls
 * Init to fill the shared timing fields, then runs the getters in a fixed order and writes each
 * result into the card's CapabilityParam. Most getters read chip registers through
 * RegisterAddressHelper and combine them with those fields, so Init must run before any of them.
 * Several getters catch DivideByZeroException, log it through LogError, and return 0.
 */
using System;
using Common.Log;
using ChipCommon.Interfaces;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Chip_CFD656A_Pro.Utils;


namespace Chip_CFD656A_Pro.SupportFrequency2_1
{
    /// <summary>
    /// Chip_CFD656A的计算参数
    /// </summary>
    class Chip_CFD656A_Caculator:IUpdateCapability, ICommonCaculator
    {
        /** 目标接收卡 */
        private ReceiverCard _receiverCard;
        /** 现场周期（单位：ms） */
        private float _fieldPeriod = 0;
        /** dclk单位周期（单位：ns） */
        private byte _dclkUnitCycle = 0;
        /** 扫描亮线 */
        private int _scanCount = 0;
        /** 消隐单位数量 */
        private int _blankUnitNumPerScan = 0;
        /** 场等待时间 */
        private float _fieldWaitTime = 0f;
        /** 预外同步消隐 */
        private float _blankOptPreSet = 0f;

        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="functionName"></param>
        /// <param name="content"></param>
        private void LogError(string functionName, string content)
        {
            // Formats one error record for this chip; callers pass the exception's stack trace as
            // the content.
            LogHelper.WriteLog(new MsgInfo
            {
                Caption = "CFD656A芯片计算参数",
                Content = "Function = " + functionName + ", Exception = " + content,
                ErrLevel = ErrLevel.Error
            });
        }

        /// <summary>
        /// Fills every shared field read by the getters, so it must run before them;
        /// UpdateCapability calls it first.
        /// </summary>
        public void Init(ReceiverCard scanBdProperty, float vsFreq)
        {
            _receiverCard = scanBdProperty;
            _fieldWaitTime = 0.1f;

            // Turns the frequency into a period in milliseconds; at 60 Hz this gives 16.67.
            _fieldPeriod = 1000 / vsFreq;
            // Stored as a byte, so the cycle is held in the range 0 to 255.
            _dclkUnitCycle = (byte)scanBdProperty.ConstData.CapabilityParam.DclkUnitCycle;
            _scanCount = (int)scanBdProperty.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            // Rounds the blank time up to whole DCLK units; a blank time of 100 with an 8-unit
            // cycle gives 13.
            _blankUnitNumPerScan = (int)Math.Ceiling(scanBdProperty.ConstData.DecodeParamCBB.BlankTime / (double)_dclkUnitCycle);

            // Resets the card's preset before it is read back, so _blankOptPreSet becomes 0 and
            // the later time formulas subtract nothing for it.
            scanBdProperty.ConstData.CapabilityParam.BlankOptPreSet = 0;

            _blankOptPreSet = scanBdProperty.ConstData.CapabilityParam.BlankOptPreSet / 1000f;
        }

        /// <summary>
        /// 为升级芯片提供获取小场单位数的接口
        /// </summary>
        /// <returns></returns>
        public int GetTotalUnitNumPerSubfield()
        {
            try
            {
                // The DCLK mode chooses between two formulas; 0 uses the full cycle, and any other
                // value uses half a cycle.
                int dclkMode = RegisterAddressHelper.GetReceiveCardValue(_receiverCard, RegisterMapper.DriverDclkMode);
                float time;
                float tempTime1; //最大GCLK时间
                float tempTime2; //最小GCLK时间
                if (dclkMode == 0)
                {
                    // Scales the usable field time (period minus the 0.1 wait); at 60 Hz it is
                    // 16.567 × 125000 ≈ 2,070,833.
                    time = 125 * (_fieldPeriod - _fieldWaitTime) * 1000;
                    tempTime1 = 498 * _dclkUnitCycle;
                    tempTime2 = 98 * _dclkUnitCycle;
                    return (int)(((time - tempTime1) / _scanCount - tempTime2) / (16 * _dclkUnitCycle));
                }
                time = 125 * (_fieldPeriod - _fieldWaitTime) * 1000;
                // _dclkUnitCycle / 2 is integer division, so an odd cycle of 7 becomes 3, not 3.5.
                tempTime1 = (114 * (_dclkUnitCycle / 2)) + (384 * _dclkUnitCycle);
                tempTime2 = 98 * (_dclkUnitCycle / 2);
                // The float result is truncated to int; it is not rounded.
                return (int)(((time - tempTime1) / _scanCount - tempTime2) / (16 * (_dclkUnitCycle / 2)));
            }
            catch (DivideByZeroException ex)
            {
                LogError("GetTotalUnitNumPerSubfield", ex.StackTrace);
                return 0;
            }
        }

        /// <summary>
        /// 计算Cfd656A的每VS刷新的包数（刷新率）
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <returns></returns>
        public int GetRefNumPerVs(ReceiverCard receiverCard)
        {
            if (receiverCard == null)
            {
                return 0;
            }
            try
            {
                // Adds 1 to the register value, so a stored 0 means a row refresh of 1 and the
                // modulo below never divides by zero for values of 0 or more.
                int rowRefreshOpt = RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.LowGrayRefreshOpt) + 1;//行刷新
                int refNumPerVsPre = GetRefNumPerVsPre();//刷新率
                // Rounds down to a multiple of the row refresh; for example, 37 with a row refresh
                // of 4 becomes 36.
                int refNumPerVs = refNumPerVsPre - (refNumPerVsPre % rowRefreshOpt);
                // Caps the count at 128 refreshes per row-refresh step; with a row refresh of 4
                // the cap is 512.
                int maxRefNumPerVs = 128 * rowRefreshOpt;

                //刷新率与寄存器参数不冲突，取最小值
                refNumPerVs = Math.Min(refNumPerVs, maxRefNumPerVs);
                return refNumPerVs;
            }
            catch (DivideByZeroException ex)
            {
                LogError("GetRefNumPerVs", ex.StackTrace);
                return 0;
            }
        }

        /// <summary>
        /// 计算Cfd656A的每VS刷新的包数（刷新率）
        /// </summary>
        /// <returns></returns>
        public int GetRefNumPerVsPre()
        {
            try
            {
                // Here CSP is the SyncDelay register, not the value from GetCSP.
                int CSP = RegisterAddressHelper.GetReceiveCardValue(_receiverCard, RegisterMapper.SyncDelay);
                int n = RegisterAddressHelper.GetReceiveCardValue(_receiverCard, RegisterMapper.N) + 1;
                // N and M are stored minus one, like the other counter registers here.
                int m = RegisterAddressHelper.GetReceiveCardValue(_receiverCard, RegisterMapper.M) + 1;
                //1.计算GCLK最大传输时间;
                float time = 125 * (_fieldPeriod - _blankOptPreSet - _fieldWaitTime) * 1000;
                //2.计算芯片所需的CSP、SDD时间;

                double tempTime = (114 * _dclkUnitCycle) + ((CSP - 14) * _dclkUnitCycle) + (Math.Ceiling(44 * n / (double)m) * _dclkUnitCycle);
                //3、计算每GCLK传输时间
                int gClkUnitNumPerScan = GetGclkUnitNumPerScan(_receiverCard) + _blankUnitNumPerScan + 2;//GCLK+消隐+2
                //4、计算刷新率（分频比）
                int refNumPerVs = (int)((time - tempTime) / (gClkUnitNumPerScan * _scanCount * _dclkUnitCycle));
                return refNumPerVs;
            }
            catch (DivideByZeroException ex)
            {
                LogError("GetRefNumPerVs", ex.StackTrace);
                return 0;
            }
        }

        /// <summary>
        /// 计算每行Gclk数量
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <returns></returns>
        public int GetGclkNumPerScan(ReceiverCard receiverCard)
        {
            if (receiverCard == null)
            {
                return 0;
            }
            // The register is stored minus one; a value of 31 gives 32 rows, and the next line
            // turns that into 128 GCLKs.
            int rowDp = RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.RowDisplayPeriod) + 1;
            int gclkNumPerScan = rowDp * 4;
            return gclkNumPerScan;
        }

        /// <summary>
        /// 计算每行Gclk单位数量
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <returns></returns>
        public int GetGclkUnitNumPerScan(ReceiverCard receiverCard)
        {
            try
            {
                // GetCSP always reads the stored _receiverCard, while N, M and the row period come
                // from the parameter.
                int CSP = GetCSP();
                int n = RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.N) + 1;
                int m = RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.M) + 1;
                // r is the M/N ratio; it converts GCLK counts into DCLK units.
                double r = 1.0 * m / n;
                int gclkNumPerScan = GetGclkNumPerScan(receiverCard);
                // Rounds up; with CSP 8, 128 GCLKs and r = 2, this gives ceil(136 / 2) = 68.
                int gclkUnitNumPerScan = (int)Math.Ceiling((CSP + gclkNumPerScan) / r);
                return gclkUnitNumPerScan;
            }
            catch (DivideByZeroException ex)
            {
                LogError("GetGclkUnitNumPerScan", ex.StackTrace);
                return 0;
            }
        }

        /// <summary>
        /// 获取CSP
        /// </summary>
        /// <returns></returns>
        private int GetCSP()
        {
            // Maps the 3-bit compensation setting to a CSP length; any value outside 0–7 falls
            // back to 8, the same as 0.
            int colorDpTime = RegisterAddressHelper.GetReceiveCardValue(_receiverCard, RegisterMapper.ColorDeviationCompensationTime);
            switch (colorDpTime)
            {
                case 0:
                    return 8;
                case 1:
                    return 12;
                case 2:
                    return 16;
                case 3:
                    return 18;
                case 4:
                    return 20;
                case 5:
                    return 24;
                case 6:
                    return 28;
                case 7:
                    return 32;
                default:
                    return 8;
            }
        }

        /// <summary>
        /// 计算换行等待时间
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <returns></returns>
        public double GetChangeRowWaitTime(ReceiverCard receiverCard)
        {
            if (receiverCard == null)
            {
                return 0;
            }
            // Recomputes the blank units from the card's own data instead of the field that Init
            // sets.
            int blankTime = (int)Math.Ceiling(receiverCard.ConstData.DecodeParamCBB.BlankTime / (double)receiverCard.ConstData.CapabilityParam.DclkUnitCycle);
            int n = RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.N) + 1;
            int m = RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.M) + 1;
            double r = 1.0 * m / n;
            int gClkUnitNumPerScan = GetGclkUnitNumPerScan(receiverCard);
            int COLOR_DP = GetCSP();
            int dPerior = RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.RowDisplayPeriod) + 1;
            //结果用ns表示
            double time = (gClkUnitNumPerScan + 2 + blankTime) * r - COLOR_DP - (dPerior * 4) - 2;
            return time;
        }
        /// <summary>
        /// 计算Cfd656A的PWM最大切换数量
        /// </summary>
        /// <returns></returns>
        public int GetTotalGclkUnitNumPerScan()
        {
            try
            {
                // This is the same time budget as GetRefNumPerVsPre, but it is solved for the GCLK
                // units per scan once the refresh count is fixed.
                int CSP = RegisterAddressHelper.GetReceiveCardValue(_receiverCard, RegisterMapper.SyncDelay);
                int n = RegisterAddressHelper.GetReceiveCardValue(_receiverCard, RegisterMapper.N) + 1;
                int m = RegisterAddressHelper.GetReceiveCardValue(_receiverCard, RegisterMapper.M) + 1;
                // Uses the adjusted refresh count, after rounding and capping, so the units
                // reflect the count actually stored.
                int refNumPerVs = GetRefNumPerVs(_receiverCard);
                //1、计算GCLK最大传输时间; 
                float time = 125 * (_fieldPeriod - _blankOptPreSet - _fieldWaitTime) * 1000;
                //2、计算芯片所需的CSP、SDD时间;
                double tempTime = (114 * _dclkUnitCycle) + ((CSP - 14) * _dclkUnitCycle) + (Math.Ceiling(44 * n / (double)m) * _dclkUnitCycle);
                //3、计算总的GCLK单位数量;
                int totalGclkUnitNumPerScan = (int)(((time - tempTime) / refNumPerVs / _scanCount / _dclkUnitCycle) - _blankUnitNumPerScan - 2);
                return totalGclkUnitNumPerScan;
            }
            catch (DivideByZeroException ex)
            {
                LogError("GetTotalGclkUnitNumPerScan", ex.StackTrace);
                return 0;
            }
        }

        /// <summary>
        /// 计算点亮效率
        /// </summary>
        /// <returns></returns>
        public float GetBrightEfficiency()
        {
            try
            {
                int n = RegisterAddressHelper.GetReceiveCardValue(_receiverCard, RegisterMapper.N) + 1;
                int m = RegisterAddressHelper.GetReceiveCardValue(_receiverCard, RegisterMapper.M) + 1;
                double r = 1.0 * m / n;
                int gClkNumPerScan = GetGclkNumPerScan(_receiverCard);
                int totalRefNumPerVs = GetRefNumPerVs(_receiverCard);
                // This is the share of the field period spent on GCLK output; with 128 GCLKs, r =
                // 2, 32 scans, 36 refreshes and an 8-unit cycle it is about 4,718,592 / 16,666,667
                // ≈ 0.28.
                float brightEfficiency = (float)(gClkNumPerScan / r * _scanCount * totalRefNumPerVs * 8.0 * _dclkUnitCycle / (_fieldPeriod * Math.Pow(10, 6)));
                return brightEfficiency;
            }
            catch (DivideByZeroException ex)
            {
                LogError("GetBrightEfficiency", ex.StackTrace);
                return 0;
            }

        }

        /// <summary>
        /// 每扫描的移位单位数
        /// </summary>
        /// <returns></returns>
        public uint GetShiftUnitPerScan(ReceiverCard receiverCard)
        {
            if (receiverCard == null)
            {
                return 0;
            }
            // The largest scan-point sum of any group sets the shift length.
            int totalDclkNum = receiverCard.ConstData.CabinetConstructionInfo.GetMaxSumOfScanPointInGroup();
            // The cast and the division happen before the multiplications, so the remainder is
            // dropped; 100 gives 100 / 6 = 16, then 16 × 16 × 3 = 768.
            return (uint)totalDclkNum / 6 * 16 * 3;
        }

        /// <summary>
        /// 计算DclkFreMin
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <param name="filedRate"></param>
        /// <returns></returns>
        public double GetDclkFreMin(ReceiverCard receiverCard, float filedRate)
        {
            // A rate of zero or less falls back to 60 Hz, which prevents dividing by zero below.
            if (filedRate <= 0)
            {
                filedRate = 60;
            }
            // Reads the card's preset directly; after Init it is 0.
            uint blankOptPreSet = receiverCard.ConstData.CapabilityParam.BlankOptPreSet * 1000u;
            uint shiftUnitCount = GetShiftUnitPerScan(receiverCard);

            // Uses the same mode register as GetTotalUnitNumPerSubfield, with the same meaning for
            // 0.
            int dermoderValue = RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.DriverDclkMode);
            double time = 0;

            if (dermoderValue == 0)
            {
                // The denominator counts the DCLK units needed for one field, and _scanCount comes
                // from Init, not from receiverCard.
                time = (Math.Pow(10, 9) / filedRate - blankOptPreSet) / (496 + _scanCount * shiftUnitCount * 6 + _scanCount * 96 * 6 + _scanCount * 2 + 2);
            }
            else
            {
                // The sum is unsigned integer arithmetic, so dividing by 2 drops any odd unit
                // before 384 is added.
                time = (Math.Pow(10, 9) / filedRate - blankOptPreSet) / ((112 + _scanCount * shiftUnitCount * 6 + _scanCount * 96 * 6 + _scanCount * 2 + 2) / 2 + 384);
            }
            // Converts the per-unit time into a frequency rounded to two decimals.
            return Math.Round(1000.0 / time, 2);
        }

        /// <summary>
        /// 计算灰度深度
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <returns></returns>
        public byte GetGrayDepth(ReceiverCard receiverCard)
        {
            // The receiverCard parameter is not read; the depth comes from GetMaxGamma and the
            // stored card.
            byte grayDeph = 11;
            uint maxGamma = GetMaxGamma();

            // Picks the smallest bit width from 11 to 16 that holds maxGamma; 4607 (0x11FF) gives
            // 13, and anything above 0x7FFF gives 16.
            if (maxGamma <= 0x7ff)
            {
                grayDeph = 11;
            }
            else if (maxGamma <= 0xfff)
            {
                grayDeph = 12;
            }
            else if (maxGamma <= 0x1fff)
            {
                grayDeph = 13;
            }
            else if (maxGamma <= 0x3fff)
            {
                grayDeph = 14;
            }
            else if (maxGamma <= 0x7fff)
            {
                grayDeph = 15;
            }
            else
            {
                grayDeph = 16;
            }
            return grayDeph;
        }

        /// <summary>
        /// 计算最大灰度值
        /// </summary>
        /// <returns></returns>
        public uint GetMaxGamma()
        {
            // Adds 1 to the register value, like the row refresh read in GetRefNumPerVs.
            int rowRefreshOpt = RegisterAddressHelper.GetReceiveCardValue(_receiverCard, RegisterMapper.LowGrayRefreshOpt) + 1;//行刷新
            // Reads the RefNumPerVs already stored on the card, so it depends on UpdateCapability
            // having written that value first.
            long refNumPerVs = _receiverCard.ConstData.CapabilityParam.RefNumPerVs / rowRefreshOpt;
            refNumPerVs = refNumPerVs > 128 ? 128 : refNumPerVs;

            int rowDp = RegisterAddressHelper.GetReceiveCardValue(_receiverCard, RegisterMapper.RowDisplayPeriod) + 1;
            // With 32 rows and 36 refreshes: 32 × 36 × 4 − 1 = 4607.
            uint maxGamma = (uint)(rowDp * refNumPerVs * 4 - 1);

            return maxGamma;
        }

        /// <summary>
        /// 计算消隐时间
        /// </summary>
        /// <returns></returns>
        public float GetBlankTime()
        {
            try
            {
                int CSP = RegisterAddressHelper.GetReceiveCardValue(_receiverCard, RegisterMapper.SyncDelay);
                int n = RegisterAddressHelper.GetReceiveCardValue(_receiverCard, RegisterMapper.N) + 1;
                int m = RegisterAddressHelper.GetReceiveCardValue(_receiverCard, RegisterMapper.M) + 1;
                
                //1、计算GCLK最大传输时间; 
                int totalRefNumPerVs = GetRefNumPerVs(_receiverCard);
                int gClkUnitNumPerScan = GetGclkUnitNumPerScan(_receiverCard);
                // Uses the whole field period, with neither the wait time nor the preset taken
                // off.
                float maxTransTime = 125 * _fieldPeriod * 1000; //整个周期内的消隐时间
                double tempTime = (114 * _dclkUnitCycle) + ((CSP - 14) * _dclkUnitCycle) + (Math.Ceiling(44 * n / (double)m) * _dclkUnitCycle);
                // Takes away the time used by every refresh and the fixed CSP/SDD time, then
                // scales by 8/1000 and rounds to two decimals.
                float blankTime = (float)Math.Round((maxTransTime - ((gClkUnitNumPerScan + _blankUnitNumPerScan + 2) * _dclkUnitCycle * _scanCount * totalRefNumPerVs + tempTime)) * 8.0 / 1000.0, 2);
                return blankTime;
            }
            catch (DivideByZeroException ex)
            {
                LogError("GetRefNumPerVs", ex.StackTrace);
                return 0;
            }
        }

        public object UpdateCapability<T>(params object[] param)
        {
            // At least the card and the frequency are required; otherwise it logs and returns null
            // instead of true.
            if (param == null || param.Length < 2)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "CFD656A传参错误",
                    Content = "Function = UpdateCapability",
                    ErrLevel = ErrLevel.Error
                });
                return null;
            }
            this._receiverCard = (ReceiverCard)param[0];
            // This is an unboxing cast, so param[1] must be a boxed float; a boxed double or int
            // throws InvalidCastException.
            float vsFreq = (float)param[1];
            
            this.Init(_receiverCard, vsFreq);
            // The GCLK unit cycle is simply the DCLK unit cycle.
            this._receiverCard.ConstData.CapabilityParam.GclkUnitCycle = _receiverCard.ConstData.CapabilityParam.DclkUnitCycle;
            this._receiverCard.ConstData.CapabilityParam.ShiftUnitCount = this.GetShiftUnitPerScan(_receiverCard);
            this._receiverCard.ConstData.CapabilityParam.TotalUnitCount = (uint)this.GetTotalUnitNumPerSubfield();
            this._receiverCard.ConstData.CapabilityParam.GclkCountPerScan = (uint)this.GetGclkUnitNumPerScan(_receiverCard);
            // This must be stored before GetMaxGamma and GetGrayDepth, because GetMaxGamma reads
            // it back from the card.
            this._receiverCard.ConstData.CapabilityParam.RefNumPerVs = (uint)this.GetRefNumPerVs(_receiverCard);
            // The cast through ushort keeps only the low 16 bits, so a negative result such as −1
            // is stored as 65535.
            this._receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan = (uint)(ushort)this.GetTotalGclkUnitNumPerScan();
            this._receiverCard.ConstData.CapabilityParam.BrightEfficiency = this.GetBrightEfficiency();
            this._receiverCard.ConstData.CapabilityParam.GrayDepth = this.GetGrayDepth(_receiverCard);
            // GetGrayDepth above already called GetMaxGamma once, so this repeats the same
            // calculation on unchanged data.
            this._receiverCard.ConstData.CapabilityParam.MaxGamma = this.GetMaxGamma();
            
            // Returns a boxed true on success; the only other result is null from the argument
            // check.
            return true;
        }

        #region Implementation of ICommonCaculator

        /// <summary>
        /// These counts are not available for this chip, so a call through the interface throws.
        /// </summary>
        int ICommonCaculator.GetM1TranCntNum()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Behaves like GetM1TranCntNum: a call through the interface always throws
        /// NotSupportedException.
        /// </summary>
        int ICommonCaculator.GetM2TranCntNum()
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
