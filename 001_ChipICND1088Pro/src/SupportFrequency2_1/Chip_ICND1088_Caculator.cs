/*
 * Works out ICND1088 timing capabilities for a receiver card from its chip register groups,
 * cabinet layout and field frequency, and writes the results into ConstData.CapabilityParam.
 * UpdateCapability drives the sequence. SetPreNumer caches the card, field period, scan count,
 * DCLK unit cycle and the ratio _r. Each later step then reads fields that an earlier step set,
 * such as _shiftNumPerSubField, _gclkUnitNumPerScan and _refNumPerVs. Calling the instance methods
 * before SetPreNumer leaves _receiverCard null and _r zero. Three of the calculators catch
 * DivideByZeroException, log it and return 0 instead of failing the update.
 */
using Common.Log;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;
using System;

namespace Chip_ICND1088_Pro.SupportFrequency2_1
{
    internal class Chip_ICND1088_Caculator : ChipCommon.Interfaces.IUpdateCapability, ChipCommon.Interfaces.ICommonCaculator
    {
        private ReceiverCard _receiverCard;
        /// <summary>
        /// The protected fields hold intermediate results that later steps of UpdateCapability read
        /// back, so their values depend on the order of calls.
        /// </summary>
        protected int _gclkNumPerScan = 0;
        private byte _dclkUnitCycle = 0;
        private int _scanCount = 0;
        private float _fieldPeriod = 0;
        private int _refNumPerVs = 0;
        private int _shiftNumPerSubField = 0;
        private float _fieldWaitTime = 0;
        protected int _gclkNumPerRef = 0;
        protected float _blankOptPreSet = 0;
        protected int _totalUnitNumPerSubField = 0;
        protected int _gclkUnitNumPerScan = 0;
        protected int _maxUnitNumPerScan = 0;
        /// <summary>
        /// _m is 1, 2 or 4, chosen from bits 1..0 of register group 2, and _r = N / _m divides the
        /// GCLK counts in this class.
        /// </summary>
        private float _m = 0;
        private float _r = 0;
        private int _partNumPerRef = 0;

        public void SetPreNumer(ReceiverCard scanBdProperty, float vsFreq)
        {
            // The card and frequency cached here feed every instance calculation. _fieldPeriod is
            // in milliseconds per field, so 60 Hz gives 1000 / 60 ≈ 16.67. _refNumPerVs starts
            // from the card's stored value and is replaced when GetRefNumPerVs runs.
            this._receiverCard = scanBdProperty;
            this._fieldWaitTime = 0.1f;
            this._fieldPeriod = 1000 / vsFreq;
            this._scanCount = (int)this._receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            this._dclkUnitCycle = (byte)this._receiverCard.ConstData.CapabilityParam.DclkUnitCycle;
            this._refNumPerVs = (int)this._receiverCard.ConstData.CapabilityParam.RefNumPerVs;
            this._blankOptPreSet = 0;
            // N is the bits 6..2 field of register group 2, raised to at least 1 so that a zero
            // field cannot make _r zero.
            float nValue = (float)Math.Max(UIntOperation.GetBitsValue(this._receiverCard.ConstData.ChipRegisterGroups[2].Red, (byte)6, (byte)2), 1);
            uint rinValue = UIntOperation.GetBitsValue(this._receiverCard.ConstData.ChipRegisterGroups[2].Red, (byte)1, (byte)0);
            // Bit field 1..0 maps 0 or 1 to 1, 2 to 2 and 3 to 4. For example, N = 8 with field 2
            // gives _r = 4.
            if (rinValue == 0 || rinValue == 1)
            {
                this._m = 1;
            }
            else if (rinValue == 2)
            {
                this._m = 2;
            }
            else
            {
                this._m = 4;
            }
            this._r = nValue / this._m;
            // Example: bits 7..0 of group 4 equal 32 and _r = 4 give (32 * 4) / 4 = 32 parts per
            // refresh; the quotient is truncated.
            this._partNumPerRef = (int)((UIntOperation.GetBitsValue(this._receiverCard.ConstData.ChipRegisterGroups[4].Red, (byte)7, (byte)0) * 4) / this._r);
        }

        /// <summary>
        /// 计算亮度效率
        /// </summary>
        /// <returns></returns>
        public float GetBrightEfficiency()
        {
            // The numerator is an integer product of the cached counts, divided by the field
            // period scaled by 10^6. _gclkNumPerRef and _refNumPerVs must already be set by
            // UpdateCapability for the value to mean anything.
            return (float)(this._gclkNumPerRef * this._scanCount * this._refNumPerVs * 8 * this._dclkUnitCycle / (this._fieldPeriod * Math.Pow(10, 6)));
        }

        public int GetGclkNumPerScan(ReceiverCard receiverCard)
        {
            // Returns the part count cached by SetPreNumer; the receiverCard argument is not read.
            this._gclkNumPerScan = this._partNumPerRef;
            return _gclkNumPerScan;
        }

        public int GetGclkUnitNumPerScan(ReceiverCard receiverCard)
        {
            // Each channel reads bits 5..0 of its own register group (19, 28, 37), while the other
            // terms read groups 4, 8 and 6.
            int red = (int)UIntOperation.GetBitsValue(this._receiverCard.ConstData.ChipRegisterGroups[19].Red, (byte)5, (byte)0);
            int green = (int)UIntOperation.GetBitsValue(this._receiverCard.ConstData.ChipRegisterGroups[28].Red, (byte)5, (byte)0);
            int blue = (int)UIntOperation.GetBitsValue(this._receiverCard.ConstData.ChipRegisterGroups[37].Red, (byte)5, (byte)0);
            int dcs1AddRedValue = (int)UIntOperation.GetBitsValue(this._receiverCard.ConstData.ChipRegisterGroups[4].Red, (byte)7, (byte)0);
            int dcs1AddGreenValue = (int)UIntOperation.GetBitsValue(this._receiverCard.ConstData.ChipRegisterGroups[4].Red, (byte)7, (byte)0);
            int dcs1AddBlueValue = (int)UIntOperation.GetBitsValue(this._receiverCard.ConstData.ChipRegisterGroups[4].Red, (byte)7, (byte)0);
            int loadCntRedValue = (int)UIntOperation.GetBitsValue(this._receiverCard.ConstData.ChipRegisterGroups[8].Red, (byte)4, (byte)0);
            int loadCntGreenValue = (int)UIntOperation.GetBitsValue(this._receiverCard.ConstData.ChipRegisterGroups[8].Red, (byte)4, (byte)0);
            int loadCntBlueValue = (int)UIntOperation.GetBitsValue(this._receiverCard.ConstData.ChipRegisterGroups[8].Red, (byte)4, (byte)0);
            int waitCntRedValue = (int)UIntOperation.GetBitsValue(this._receiverCard.ConstData.ChipRegisterGroups[6].Red, (byte)5, (byte)0);
            int waitCntGreenValue = (int)UIntOperation.GetBitsValue(this._receiverCard.ConstData.ChipRegisterGroups[6].Red, (byte)5, (byte)0);
            int waitCntBlueValue = (int)UIntOperation.GetBitsValue(this._receiverCard.ConstData.ChipRegisterGroups[6].Red, (byte)5, (byte)0);
            // For each channel the sum is divided by _r, then 4 is added and the result is
            // truncated. For example, red 10, add value 32, load 3, wait 5 and _r = 4 give (4 + 10
            // + 128 + 6 + 5) / 4 + 4 = 42.25, so 42. The largest channel value is cached for
            // GetRefNumPerVs.
            int red_ScanTotalGclkUnit = (int)((4 + red + dcs1AddRedValue * 4 + loadCntRedValue * 2 + waitCntRedValue) / this._r + 1 + 3);
            int green_ScanTotalGclkUnit = (int)((4 + green + dcs1AddGreenValue * 4 + loadCntGreenValue * 2 + waitCntGreenValue) / this._r + 1 + 3);
            int blue_ScanTotalGclkUnit = (int)((4 + blue + dcs1AddBlueValue * 4 + loadCntBlueValue * 2 + waitCntBlueValue) / this._r + 1 + 3);
            this._gclkUnitNumPerScan = Math.Max(red_ScanTotalGclkUnit, Math.Max(green_ScanTotalGclkUnit, blue_ScanTotalGclkUnit));
            return this._gclkUnitNumPerScan;
        }

        public byte GetGrayDepth(ReceiverCard receiverCard)
        {
            // GetMaxGamma recomputes RefNumPerVs and writes MaxGamma to the card as a side effect.
            // The bands pick a bit count: up to 8191 gives 13, up to 16383 gives 14, up to 32767
            // gives 15, and anything larger gives 16. For example, 32767 gives 15.
            int gamma = this.GetMaxGamma();
            byte rtn;
            if (gamma <= 8191)
            {
                rtn = 13;
            }
            else if (gamma <= 16383 && gamma > 8191)
            {
                rtn = 14;
            }
            else if (gamma <= 32767 && gamma > 16383)
            {
                rtn = 15;
            }
            else
            {
                rtn = 16;
            }
            return rtn;
        }

        public int GetRefNumPerVs(ReceiverCard receiverCard)
        {
            try
            {
                // Example at 60 Hz with the 0.1 wait: the display budget is 125 * 16.567 * 1000 ≈
                // 2,070,833. With rowLen 10 and _r = 4, the load count is 10 - (3 + 1) = 6,
                // floored at 2. With 42 GCLK units, DCLK cycle 2 and 16 scans, the row time is 96,
                // so (2,070,833 - 44) / 1536 ≈ 1348, which the cap turns into 256.
                int rowLen = (int)(receiverCard.ConstData.DecodeParamCBB.BlankTime / receiverCard.ConstData.CapabilityParam.DclkUnitCycle);
                int loadCntVaule = (int)((rowLen - (3 + Math.Floor((float)(((float)4) / this._r))) >= 2) ? (rowLen - (3 + Math.Floor((float)(((float)4) / this._r)))) : 2);
                float tatlShow_Vaule = 125.0f * (this._fieldPeriod - this._blankOptPreSet - this._fieldWaitTime) * 1000;
                float int56_Vaule = 22 * this._dclkUnitCycle;
                float rowTime_Vaule = (this._gclkUnitNumPerScan + loadCntVaule) * this._dclkUnitCycle;
                // Depends on _gclkUnitNumPerScan, so GetGclkUnitNumPerScan must run first. The
                // result is capped at 256 and cached for GetTotalGclkUnitNumPerScan and
                // GetBrightEfficiency.
                this._refNumPerVs = (int)((tatlShow_Vaule - int56_Vaule) / (rowTime_Vaule * _scanCount));
                this._refNumPerVs = this._refNumPerVs > 256 ? 256 : this._refNumPerVs;
                return this._refNumPerVs;
            }
            catch (DivideByZeroException ex)
            {
                LogHelper.WriteLog(new Common.Log.MsgInfo()
                {
                    Caption = "ICND1088芯片计算参数错误",
                    Content = "Function = GetRefNumPerVs, Exception=" + ex.StackTrace,
                    ErrLevel = Common.Log.ErrLevel.严重
                });
                return 0;
            }
        }

        public int GetTotalGclkUnitNumPerScan()
        {
            try
            {
                // Runs the GetRefNumPerVs formula in reverse with the cached _refNumPerVs to find
                // the GCLK units left per scan. Continuing that example, 2,070,789 / 256 / 16 / 2
                // ≈ 252.78; subtracting load count 6 and truncating gives 246, and subtracting 2
                // more gives 244.
                int rowLen = (int)(this._receiverCard.ConstData.DecodeParamCBB.BlankTime / this._receiverCard.ConstData.CapabilityParam.DclkUnitCycle);
                int loadCntVaule = (int)((rowLen - (3 + Math.Floor((float)(((float)4) / this._r))) >= 2) ? (rowLen - (3 + Math.Floor((float)(((float)4) / this._r)))) : 2);
                float tatlShow_Vaule = 125.0f * (this._fieldPeriod - this._blankOptPreSet - this._fieldWaitTime) * 1000;
                float int56_Vaule = 22 * this._dclkUnitCycle;
                return (int)(((tatlShow_Vaule - int56_Vaule) / this._refNumPerVs / _scanCount / this._dclkUnitCycle) - loadCntVaule) - 2;
            }
            catch(DivideByZeroException ex)
            {
                LogHelper.WriteLog(new Common.Log.MsgInfo() {
                    Caption = "ICND1088芯片计算参数错误",
                    Content = "Function = GetTotalGclkUnitNumPerScan, Exception=" + ex.StackTrace,
                    ErrLevel = Common.Log.ErrLevel.严重 });
                return 0;
            }
        }

        public int GetTotalUnitNumPerSubfield()
        {
            try
            {
                // Unlike the refresh formulas, this one removes only the wait time from the field
                // period. Its fixed overhead grows by 5 DCLK units per shift unit, so
                // _shiftNumPerSubField must be set first. The cached result feeds
                // _maxUnitNumPerScan in UpdateCapability.
                float fieldScanTime_Value = 125.0f * (this._fieldPeriod - this._fieldWaitTime) * 1000;    //设置场扫描时间
                float int56_Vaule = (56 + this._shiftNumPerSubField * 5) * this._dclkUnitCycle;
                float rowLower_Vaule = 2 * this._dclkUnitCycle;
                this._totalUnitNumPerSubField = (int)(((fieldScanTime_Value - int56_Vaule) / this._scanCount - rowLower_Vaule) / (16 * this._dclkUnitCycle));
                return this._totalUnitNumPerSubField;
            }
            catch (DivideByZeroException ex)
            {
                LogHelper.WriteLog(new Common.Log.MsgInfo()
                {
                    Caption = "ICND1088芯片计算参数错误",
                    Content = "Function = GetTotalUnitNumPerSubField, Exception=" + ex.StackTrace,
                    ErrLevel = Common.Log.ErrLevel.严重
                });
                return 0;
            }
        }

        public int GetMaxGamma()
        {
            // Calls GetRefNumPerVs again, which overwrites _refNumPerVs with a value computed from
            // the current _gclkUnitNumPerScan.
            int refNumPerVs = GetRefNumPerVs(this._receiverCard);
            int greenDCS1add = (int)UIntOperation.GetBitsValue(this._receiverCard.ConstData.ChipRegisterGroups[4].Red, (byte)7, (byte)0);
            // Bit 2 of group 5 makes the interval 1 or 2. Example: 256 refreshes, add value 32 and
            // interval 1 give 256 * 32 * 4 * 1 - 1 = 32767, which is under the 65535 cap and is
            // stored in the card's MaxGamma.
            int interval = (int)UIntOperation.GetBitsValue(this._receiverCard.ConstData.ChipRegisterGroups[5].Red, (byte)2, (byte)2) + 1;
            int maxGamma = refNumPerVs * greenDCS1add * 4 * interval - 1;
            maxGamma = maxGamma > 65535 ? 65535 : maxGamma;
            maxGamma = maxGamma > 65535 ? 65535 : maxGamma;
            this._receiverCard.ConstData.CapabilityParam.MaxGamma = (uint)maxGamma;
            return maxGamma;
        }

        public int GetShiftUnitCount(ReceiverCard scanBdProperty)    //設置移位時鐘個数
        {
            // HUB16 modules divide the largest group point count by 6 with integer division. Other
            // driver types divide by 6 and then by 3 and round up. Both results are then
            // multiplied by 16. With 100 points, HUB16 gives 16 * 16 = 256, while the others give
            // ceil(5.56) = 6, so 96.
            int maxSumOfPointInGroup = scanBdProperty.ConstData.CabinetConstructionInfo.GetMaxSumOfScanPointInGroup();
            int groupCount = 6;
            int scanNum = 16;
            int driveCount = 3;
            if (scanBdProperty.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScreenDriverType == ModuleScreenDriverType.HUB16)
            {
                maxSumOfPointInGroup = (maxSumOfPointInGroup / groupCount) * scanNum;
            }
            else
            {
                maxSumOfPointInGroup = (int)Math.Ceiling((decimal)maxSumOfPointInGroup / (decimal)groupCount / (decimal)driveCount);
                maxSumOfPointInGroup *= scanNum;
            }
            return maxSumOfPointInGroup;
        }

        /// <summary>
        /// 计算GCLK频率 = DCLK * N / M，并更新GclkUnitCycle
        /// </summary>
        /// <param name="dclkFreq"></param>
        /// <returns></returns>
        public float GetGclkFreq(float dclkFreq)
        {
            // N is bits 3..0 plus 1 and M is bits 7..6 plus 1, both from group 4. Example: a 25
            // MHz DCLK with N 4 and M 2 gives 50, and GclkUnitCycle becomes 125 / 50 = 2.5,
            // truncated to 2 by the byte cast. The return value is rounded to two decimals through
            // a string round trip.
            float nCFG = (int)(UIntOperation.GetBitsValue(this._receiverCard.ConstData.ChipRegisterGroups[4].Red, (byte)3, (byte)0) + 1);
            float mCFG = (int)(UIntOperation.GetBitsValue(this._receiverCard.ConstData.ChipRegisterGroups[4].Red, (byte)7, (byte)6) + 1);
            float gclkFreq = 0;
            gclkFreq = dclkFreq * nCFG / mCFG;
            this._receiverCard.ConstData.CapabilityParam.GclkUnitCycle = (uint)(byte)(125 / gclkFreq);
            return float.Parse(gclkFreq.ToString("f2"));
        }

        public string GetGclkFreq(ReceiverCard receiverCard, float dclkFreq)
        {
            // The static GetPMN reads the passed card directly, so this overload needs no cached
            // state.
            return ((dclkFreq * GetPMN(receiverCard))).ToString("f2") + "MHz";
        }

        public float GetNDivideM()
        {
            float cLKSelResult;
            // Bits 11..10 of group 5 choose the result. A value of 0 divides the bits 7..6 field
            // plus 1 by the bits 3..0 field plus 1, a value of 1 gives 0.5, and 2 or 3 give 0.25.
            if (UIntOperation.GetBitsValue(this._receiverCard.ConstData.ChipRegisterGroups[5].Red, (byte)11, (byte)10) == 0u)
            {
                cLKSelResult = (int)(UIntOperation.GetBitsValue(this._receiverCard.ConstData.ChipRegisterGroups[4].Red, (byte)7, (byte)6) + 1) / (float)(UIntOperation.GetBitsValue(this._receiverCard.ConstData.ChipRegisterGroups[4].Red, (byte)3, (byte)0) + 1);
            }
            else if (UIntOperation.GetBitsValue(this._receiverCard.ConstData.ChipRegisterGroups[5].Red, (byte)11, (byte)10) == 1u)
            {
                cLKSelResult = 0.5f;
            }
            else
            {
                cLKSelResult = 0.25f;
            }
            return cLKSelResult;
        }

        public double GetDclkFreMin(float filedRate)
        {
            // A non-positive field rate falls back to 60 so that the division by it stays defined.
            if (filedRate <= 0)
            {
                filedRate = 60;
            }
            uint vsAllowTime = (uint)(this._receiverCard.ConstData.CapabilityParam.BlankOptPreSet * 1000);
            int polarityCount = 16;
            int numOneChip = 31;
            int readCount = 2;
            int grayCk = 8;
            // The denominator adds per-field clock counts built from fixed constants, the cached
            // shift count and the scan count. The result is then inverted after multiplying by 8,
            // scaled by 1000 and rounded to two decimals.
            double dclkFreq = (((Math.Pow(10, 9) / filedRate) - vsAllowTime) / (polarityCount + 6 * (numOneChip + this._shiftNumPerSubField) + 16 * this._scanCount
                * (this._shiftNumPerSubField + readCount) + this._scanCount * 2 + 2) / grayCk);
            return Math.Round(1 / (dclkFreq * 8) * 1000, 2);
        }

        public double GetDclkFreMin(ReceiverCard receiverCard, float filedRate)
        {
            if (filedRate <= 0)
            {
                filedRate = 60;
            }
            uint vsAllowTime = (uint)(receiverCard.ConstData.CapabilityParam.BlankOptPreSet * 1000);
            int grayCk = 8;
            // Has the same shape as the other overload but a different constant term and an 18 *
            // scans * shifts product. The blanking time comes from the passed card, while the
            // shift and scan counts still come from cached fields.
            double dclkFreq = ((Math.Pow(10, 9) / filedRate - vsAllowTime) / (54 + 5 * this._shiftNumPerSubField + 18 * this._scanCount
                * this._shiftNumPerSubField + this._scanCount * 2 + 2) / grayCk);
            return Math.Round(1 / (dclkFreq * 8) * 1000, 2);
        }

        public object UpdateCapability<T>(params object[] param)
        {
            // param[1] must be a boxed float, because unboxing a boxed double or int with the
            // float cast throws InvalidCastException.
            this._receiverCard = (ReceiverCard)param[0];
            float vsFreq = (float)param[1];
            this.SetPreNumer(this._receiverCard, vsFreq);
            // The order matters: the shift count comes before the subfield total, GCLK units per
            // scan before RefNumPerVs, and RefNumPerVs before the scan total, efficiency and gray
            // depth.
            this._shiftNumPerSubField = this.GetShiftUnitCount(this._receiverCard);
            this._receiverCard.ConstData.CapabilityParam.ShiftUnitCount = (uint)this._shiftNumPerSubField;
            this._receiverCard.ConstData.CapabilityParam.TotalUnitCount = (uint)this.GetTotalUnitNumPerSubfield();
            this._maxUnitNumPerScan = this._totalUnitNumPerSubField - 3;
            this._gclkNumPerRef = this.GetGclkNumPerScan(this._receiverCard);
            this._receiverCard.ConstData.CapabilityParam.GclkCountPerScan = (uint)this.GetGclkUnitNumPerScan(this._receiverCard);
            this._receiverCard.ConstData.CapabilityParam.RefNumPerVs = (uint)this.GetRefNumPerVs(this._receiverCard);
            this._receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan = (ushort)this.GetTotalGclkUnitNumPerScan();
            this._receiverCard.ConstData.CapabilityParam.BrightEfficiency = this.GetBrightEfficiency();
            this._receiverCard.ConstData.CapabilityParam.GrayDepth = (uint)this.GetGrayDepth(this._receiverCard);
            // Sets GclkUnitCycle equal to DclkUnitCycle, replacing any value an earlier
            // GetGclkFreq call stored.
            this._receiverCard.ConstData.CapabilityParam.GclkUnitCycle = this._receiverCard.ConstData.CapabilityParam.DclkUnitCycle;
            return true;
        }

        /// <summary>
        /// 计算行长度 ROW_LEN
        /// </summary>
        /// <returns></returns>
        public int GetRow_LEN()
        {
            #region 转换公式
            // Reads TotalGclkUintCountPerScan from the card, so the result reflects the last
            // UpdateCapability run. It adds 2 and the same floored load count used elsewhere.
            int rowLen = (int)(this._receiverCard.ConstData.DecodeParamCBB.BlankTime / _receiverCard.ConstData.CapabilityParam.DclkUnitCycle);
            int loadCntVaule = (int)((rowLen - (3 + Math.Floor((float)(((float)4) / this._r))) >= 2) ? (rowLen - (3 + Math.Floor((float)(((float)4) / this._r)))) : 2);
            int row_LEN = (int)(_receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan + 2 + loadCntVaule);
            #endregion

            return row_LEN;
        }
        /// <summary>
        /// 计算倍频系数 N/M
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <returns></returns>
        public static float GetPMN(ReceiverCard receiverCard)
        {
            // Repeats the N / _m derivation of SetPreNumer on the passed card, so for the same
            // card it returns the value cached as _r.
            int nValue = (int)Math.Max(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[2].Red, 6, 2), 1);
            uint rinValue = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[2].Red, 1, 0);  //0，1 = 1 ,2 = 2,3 = 4
            float resultRInValue;
            if (rinValue == 0 || rinValue == 1)
            {
                resultRInValue = 1;
            }
            else if (rinValue == 2)
            {
                resultRInValue = 2;
            }
            else
            {
                resultRInValue = 4;
            }
            return ((float)nValue / (float)resultRInValue);
        }
    
        /// <summary>M1 transfers of grey correction mode 1: the chip has no such mode (ICommonCaculator; as the V2.1 sibling 017).</summary>
        public int GetM1TranCntNum()
        {
            return 0;
        }

        /// <summary>M2 transfers of grey correction mode 2: the chip has no such mode.</summary>
        public int GetM2TranCntNum()
        {
            return 0;
        }
    }
}
