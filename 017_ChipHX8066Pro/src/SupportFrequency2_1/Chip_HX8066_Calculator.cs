/*
 * Derives display-timing values for a receiver card's driver chip from the card's cabinet
 * construction info, its capability parameters and values read from its chip registers. These
 * values are the DCLK and GCLK units per scan, the refreshes per field, brightness efficiency,
 * blank time, maximum gamma and gray depth. UpdateCapability is the entry point: it calls Init to
 * cache the field period, DCLK cycle, scan count and shift unit, writes the per-scan counts into
 * CapabilityParam, computes the refresh ceiling into _refNumMax, picks the effective refresh
 * count, and hands it to ApplySelectedRefNum. Most calculations read the cached fields and the
 * cached card rather than parameters, so they return 0 until Init has run on a card that has
 * module infos. _refNumMax must be computed before GetEffectiveRefNum or GetScatterGroupCount can
 * accept a register value against it.
 */
using System;

namespace Chip_HX8066_Pro.SupportFrequency2_1
{
    /// <summary>
    /// Chip_HX8066 频率、刷新次数与灰度参数计算器
    /// </summary>
    public class
         Chip_HX8066_Caculator
        : ChipCommon.Interfaces.ICommonCaculator,
            ChipCommon.Interfaces.IUpdateCapability
    {
        /// <summary>
        /// Divisor for the per-channel unit count in GetTotalUnitNumPerSubfield and the spr factor
        /// in GetDclkFreMin, returned through GetChannelCount.
        /// </summary>
        private const int ChannelCnt = 16;
        /// <summary>
        /// The shift unit total is rounded down to a multiple of this width, so 200 scan points
        /// become 192.
        /// </summary>
        private const int DataBitWidth = 16;
        /// <summary>
        /// Each row satisfies R = P / (M × N), the same ratio GetR builds from the registers: 10 /
        /// (1 × 4) = 2.5 and 9 / (1 × 2) = 4.5. GetPmnTableForDclkMhz returns this table for DCLK
        /// up to and including 8 MHz.
        /// </summary>
        private static readonly Nova.SelnoTor.Plugins.ChipCommon.PMNRStruct[] GclkPmnTableA = new Nova.SelnoTor.Plugins.ChipCommon.PMNRStruct[]
        {
            new Nova.SelnoTor.Plugins.ChipCommon.PMNRStruct { R = 2.5f, P = 10, M = 1, N = 4 },
            new Nova.SelnoTor.Plugins.ChipCommon.PMNRStruct { R = 4.5f, P = 9, M = 1, N = 2 },
            new Nova.SelnoTor.Plugins.ChipCommon.PMNRStruct { R = 5f, P = 10, M = 1, N = 2 },
            new Nova.SelnoTor.Plugins.ChipCommon.PMNRStruct { R = 9f, P = 9, M = 1, N = 1 },                  
            new Nova.SelnoTor.Plugins.ChipCommon.PMNRStruct { R = 10f,  P = 10, M = 1, N = 1 },
        };
        /// <summary>
        /// Same R = P / (M × N) rule with M = 2, so 10 / (2 × 4) = 1.25. Selected for DCLK above 8
        /// and up to 16 MHz.
        /// </summary>
        private static readonly Nova.SelnoTor.Plugins.ChipCommon.PMNRStruct[] GclkPmnTableB = new Nova.SelnoTor.Plugins.ChipCommon.PMNRStruct[]
        {
            new Nova.SelnoTor.Plugins.ChipCommon.PMNRStruct { R = 1.25f, P = 10, M = 2, N = 4 },
            new Nova.SelnoTor.Plugins.ChipCommon.PMNRStruct { R = 2.25f, P = 9, M = 2, N = 2 },
            new Nova.SelnoTor.Plugins.ChipCommon.PMNRStruct { R = 2.5f, P = 10, M = 2, N = 2 },
            new Nova.SelnoTor.Plugins.ChipCommon.PMNRStruct { R = 4.5f, P = 9, M = 2, N = 1 },                  
            new Nova.SelnoTor.Plugins.ChipCommon.PMNRStruct { R = 5f,  P = 10, M = 2, N = 1 },
        };
        /// <summary>
        /// M = 4 rows, 10 / (4 × 2) = 1.25 and 10 / (4 × 1) = 2.5. Selected for DCLK above 16 MHz.
        /// </summary>
        private static readonly Nova.SelnoTor.Plugins.ChipCommon.PMNRStruct[] GclkPmnTableC = new Nova.SelnoTor.Plugins.ChipCommon.PMNRStruct[]
        {             
            new Nova.SelnoTor.Plugins.ChipCommon.PMNRStruct { R = 1.25f,  P = 10, M = 4, N = 2 },
            new Nova.SelnoTor.Plugins.ChipCommon.PMNRStruct { R = 2.5f,  P = 10, M = 4, N = 1 },
           
        };
        /// <summary>
        /// Returned only when no range comparison holds, which for a float argument happens only
        /// with NaN.
        /// </summary>
        private static readonly Nova.SelnoTor.Plugins.ChipCommon.PMNRStruct[] GclkPmnTableEmpty = new Nova.SelnoTor.Plugins.ChipCommon.PMNRStruct[0];
        /// <summary>
        /// Upper clamp applied to the computed refresh count in GetRefNumPerVs.
        /// </summary>
        private const int RefNumPerVsMax = 255;
        private const int RefNumPerVsMin = 3;
        
        /// <summary>
        /// Refresh ceiling per field, written on every return path of GetRefNumPerVs and 0 before
        /// the first call. GetEffectiveRefNum and GetScatterGroupCount use it both to validate the
        /// register value and as their fallback.
        /// </summary>
        private int _refNumMax = 0;
        public int RefNumMax => _refNumMax;

        private Nova.DMLayer.Object.ScanBoard.ReceiverCard _receiverCard;
        /// <summary>
        /// Field period in milliseconds from 1000 / vsFreq, so 60 Hz gives about 16.667.
        /// </summary>
        private float _fieldPeriod;
        /// <summary>
        /// Fixed reserve subtracted from the field period in the available-time formulas.
        /// </summary>
        private float _fieldWaitTime;
        /// <summary>
        /// DCLK cycle copied from CapabilityParam. The zero and non-positive guards across the
        /// class test this cached copy.
        /// </summary>
        private byte _dclkUnitCycle;
        /// <summary>
        /// Scan count taken from the first module only. It is the divisor in
        /// GetTotalUnitNumPerSubfield and a multiplier in the refresh and blank-time formulas.
        /// </summary>
        private int _scanCount;
        /// <summary>
        /// Shift units per scan, cached from GetShiftUnitPerScan and reused as the ShiftUnitCount
        /// written to CapabilityParam.
        /// </summary>
        private int _shiftUnit;

        /// <summary>
        /// Logs at Normal level and does not rethrow, so each caller returns its own fallback
        /// value. Callers pass either a stack trace or the full exception text.
        /// </summary>
        private void LogError(string functionName, string content)
        {
            Common.Log.LogHelper.WriteLog(new Common.Log.MsgInfo()
            {
                Caption = "Chip_HX8066_Caculator.LogError",
                Content = "Function = " + functionName + @", Exception = " + content,
                ErrLevel = Common.Log.ErrLevel.Normal
            });
        }

        /// <summary>
        /// When the card or its module list is missing, this returns before touching any cached
        /// field, so earlier values (or the zero defaults) stay in place. Zero scan count or zero
        /// DCLK cycle then makes the dependent calculations return 0.
        /// </summary>
        public void Init(Nova.DMLayer.Object.ScanBoard.ReceiverCard scanBdProperty, float vsFreq)
        {
            if (scanBdProperty?.ConstData?.CabinetConstructionInfo?.ModuleInfos == null
                || scanBdProperty.ConstData.CabinetConstructionInfo.ModuleInfos.Length == 0)
            {
                // 不要弹框报错，只是在初始化时忽略设置。等待后续真正的设置命令时再报错或处理
                return; 
            }

            _receiverCard = scanBdProperty;
            
            // 每场固定预留 0.1ms
            _fieldWaitTime = 0.1f;
            // A vsFreq of 0 yields float infinity here instead of an exception.
            _fieldPeriod = 1000f / vsFreq;
            _dclkUnitCycle = (byte)scanBdProperty.ConstData.CapabilityParam.DclkUnitCycle;
            _scanCount = (int)scanBdProperty.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            // Must follow the card assignment above only in order; GetShiftUnitPerScan reads the
            // card argument directly.
            _shiftUnit = (int)GetShiftUnitPerScan(scanBdProperty);
        }

        /// <summary>
        /// Expects param[0] to be the receiver card and param[1] a boxed float field frequency. It
        /// returns null when arguments are short or the card lacks CapabilityParam, and true after
        /// all values are written.
        /// </summary>
        public object UpdateCapability<T>(params object[] param)
        {
            if (param == null || param.Length < 2)
            {
                Common.Log.LogHelper.WriteLog(new Common.Log.MsgInfo()
                {
                    Caption = "Chip_HX8066_Caculator.UpdateCapability",
                    Content = "Function = UpdateCapability",
                    ErrLevel = Common.Log.ErrLevel.Normal
                });
                return null;
            }
            
            // The cast succeeds on null, in which case Init returns early and the null check below
            // ends the call.
            _receiverCard = (Nova.DMLayer.Object.ScanBoard.ReceiverCard)param[0];
            
            // This is an unboxing, so a boxed double or int in param[1] throws
            // InvalidCastException rather than converting.
            float vsFreq = (float)param[1];
            Init(_receiverCard, vsFreq);
            if (_receiverCard?.ConstData?.CapabilityParam == null)
            {
                return null;
            }
            
            Nova.DMLayer.Object.CapabilityParam.CapabilityParam captPara =
                _receiverCard.ConstData.CapabilityParam;
            // The GCLK unit cycle is set equal to the DCLK unit cycle.
            captPara.GclkUnitCycle = captPara.DclkUnitCycle;
            captPara.ShiftUnitCount = (uint)_shiftUnit;
            // Uses the fields Init just cached, so Init must run first.
            captPara.TotalUnitCount = (uint)GetTotalUnitNumPerSubfield();
            captPara.GclkCountPerScan = (uint)GetGclkUnitNumPerScan(_receiverCard);
            
            // Must run before GetEffectiveRefNum, which validates the register value against
            // _refNumMax.
            _refNumMax = GetRefNumPerVs(_receiverCard);
            int effectiveRefNum = GetEffectiveRefNum();
            ApplySelectedRefNum(effectiveRefNum);
            return true;
        }

        /// <summary>
        /// Public so a chosen refresh count can be applied directly. Negative input is clamped to
        /// 0, and a count of 0 makes the GCLK unit total and brightness efficiency come out as 0.
        /// </summary>
        public void ApplySelectedRefNum(int refNumSelected)
        {
            if (_receiverCard?.ConstData?.CapabilityParam == null)
            {
                return;
            }

            if (refNumSelected < 0)
            {
                refNumSelected = 0;
            }
            
            Nova.DMLayer.Object.CapabilityParam.CapabilityParam captPara =
                _receiverCard.ConstData.CapabilityParam;
            captPara.RefNumPerVs = (uint)refNumSelected;
            // Depends on _fieldPeriod, _dclkUnitCycle and _scanCount cached by Init.
            captPara.TotalGclkUintCountPerScan = (ushort)GetTotalGclkUnitNumPerScan(refNumSelected);
            captPara.BrightEfficiency = GetBrightEfficiency(refNumSelected);
            // MaxGamma must be stored before GrayDepth, because GetGrayDepth derives its return
            // value from CapabilityParam.MaxGamma.
            captPara.MaxGamma = GetMaxGamma();
            captPara.GrayDepth = (uint)GetGrayDepth(_receiverCard);
        }

        /// <summary>
        /// 寄存器中的扫描组计数有效时作为 RefNumPerVs，否则取计算得到的上限
        /// </summary>
        private int GetEffectiveRefNum()
        {
            // Reads the scatter group count register. RegisterMapper.IsValidScatterRefNum decides
            // whether it is usable given the current ceiling.
            int regRefNum = Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressHelper.GetReceiveCardValue(_receiverCard, Utils.RegisterMapper.ScatterGroupCount);
            if (Utils.RegisterMapper.IsValidScatterRefNum(regRefNum, _refNumMax))
            {
                return regRefNum;
            }

            // If the ceiling is still 0, the raw register value is returned even though it failed
            // validation.
            return _refNumMax > 0 ? _refNumMax : regRefNum;
        }

        /// <summary>
        /// 有效 DCLK 周期：双沿时取半周期
        /// </summary>
        private float GetEffectiveDclkUnitCycle()
        {
            // A zero DCLK cycle returns 0, which in turn makes GetTotalUnitNumPerSubfield return
            // 0.
            float cycle = _dclkUnitCycle;
            if (cycle <= 0)
            {
                return 0;
            }

            // IsDoubleEdge returns false for every card, so the cycle is never halved here.
            if (IsDoubleEdge(_receiverCard))
            {
                cycle = cycle / 2f;
            }

            return cycle;
        }

        /// <summary>
        /// Returns false regardless of the card, so the double-edge branches here and in
        /// GetDclkFreMin are not taken.
        /// </summary>
        private bool IsDoubleEdge(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            return false;
        }

        private int GetChannelCount()
        {
            return ChannelCnt;
        }

        #region 扫描周期内可用的单元数
        /// <summary>
        /// 计算单个数据通道在一个扫描行内可容纳的单元数。
        /// 可用时间 = 125 × (场周期 - 场等待时间) × 1000，
        /// 扣除 (48 + ShiftUnit + 2) 个 DCLK 的开销后按扫描数分摊，
        /// 再扣除一个 GCLK 单元（2 个 DCLK），最后除以通道数与 DCLK 周期并向下取整。
        /// </summary>
        /// <returns>单个通道在当前扫描周期内最大可容纳的总单元数（即总DCLK数）</returns>
        public int GetTotalUnitNumPerSubfield()
        {
            // Example at 60 Hz, DCLK 8, shift 192, 32 scans: 125 × 16.567 × 1000 = 2,070,833.
            // Subtracting (48+192+2)×8 = 1,936 and dividing by 32 gives 64,653. Subtracting 16 and
            // dividing by 16 × 8 gives 504.98, floored to 504.
            try
            {
                // Guarding the scan count and the divisors here keeps every division below away
                // from zero.
                if (_scanCount <= 0)
                {
                    return 0;
                }

                float effectiveDclk = GetEffectiveDclkUnitCycle();
                int channelCnt = GetChannelCount();
                if (effectiveDclk <= 0 || channelCnt <= 0)
                {
                    return 0;
                }

                // The arithmetic is float, so an infinite field period would surface as Infinity
                // rather than an exception, and the check below returns 0 for that.
                float availableTimeMs = 125f * (_fieldPeriod - _fieldWaitTime) * 1000f;
                float shiftTime = (48 + _shiftUnit + 2) * effectiveDclk;
                float gclkUnit = 2f * effectiveDclk;
                
                double result = ((availableTimeMs - shiftTime) / _scanCount - gclkUnit) / (channelCnt * effectiveDclk);
                
                // The result goes negative when the shift overhead exceeds the available time;
                // that case returns 0 instead of a negative count.
                if (double.IsNaN(result) || double.IsInfinity(result) || result < 0)
                {
                    return 0;
                }

                int totalUnit = (int)System.Math.Floor(result);
                return totalUnit;
            }
            catch (DivideByZeroException ex)
            {
                LogError("GetTotalUnitNumPerSubfield", ex.StackTrace);
                return 0;
            }
        }

        /// <summary>
        /// 计算每个扫描行的 Shift 单元总量：
        /// 组内最大扫描点数之和（串行色数有效时乘以串行色数），按数据位宽向下对齐。
        /// </summary>
        /// <returns>每个扫描行的Shift单元总量</returns>
        public uint GetShiftUnitPerScan(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            // 空值与边界安全
            if (receiverCard?.ConstData?.CabinetConstructionInfo?.ModuleInfos == null ||
                receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos.Length == 0)
            {
                return 0;
            }

            try
            {
                Nova.DMLayer.Object.CabinetConstruction.CabinetConstructionInfo info = receiverCard.ConstData.CabinetConstructionInfo;
                // Largest per-group sum of scan points, as reported by the cabinet construction
                // info.
                int maxGroupSum = info.GetMaxSumOfScanPointInGroup();
                
                int serialColorNum = info.ModuleInfos[0].SerialColorNum;
                // Serial colors multiply the sum only for the FP7214_3 driver type with a positive
                // serial color count. Other types use the plain group sum.
                if (info.ModuleInfos[0].ScreenDriverType == Nova.DMLayer.Common.ModuleScreenDriverType.FP7214_3 
                    && serialColorNum > 0)
                {
                    maxGroupSum *= serialColorNum;
                }

                // Integer division truncates to a multiple of 16, so 3 serial colors × 70 points =
                // 210 becomes 208.
                return (uint)(maxGroupSum / DataBitWidth * DataBitWidth);
            }
            catch (Exception ex)
            {
                LogError("GetShiftUnitPerScan", ex.ToString());
                return 0;
            }
        }
        #endregion

        #region 查表及解码 M、N、P 值

        /// <summary>
        /// 根据 DCLK 频率选择对应的 PMN 表。 
        /// </summary>
        /// <param name="dclkMhz">DCLK 频率（MHz）</param>
        /// <returns>对应表</returns>
        public static Nova.SelnoTor.Plugins.ChipCommon.PMNRStruct[] GetPmnTableForDclkMhz(float dclkMhz)
        {
            // The boundaries are inclusive on the upper side: exactly 8 MHz selects table A and
            // exactly 16 MHz selects table B.
            if (dclkMhz <= 8f)
            {
                return GclkPmnTableA;
            }

            if (dclkMhz > 8f && dclkMhz <= 16f)
            {
                return GclkPmnTableB;
            }

            if (dclkMhz > 16f)
            {
                return GclkPmnTableC;
            }

            return GclkPmnTableEmpty;
        }

        /// <summary>在给定表中按 R 精确匹配一条记录。</summary>
        public static bool FindPmnEntryByR(Nova.SelnoTor.Plugins.ChipCommon.PMNRStruct[] table, float r, out Nova.SelnoTor.Plugins.ChipCommon.PMNRStruct entry)
        {
            // The output is reset so a false result never carries over a stale entry.
            entry = null;
            if (table == null || table.Length == 0)
            {
                return false;
            }

            // Returns the first row whose R lies within 0.001 of r; the tolerance absorbs float
            // rounding. For r = 2.5, table A yields P 10, M 1, N 4 and table B yields P 10, M 2, N
            // 2.
            for (int n = 0; n < table.Length; n++)
            {
                if (System.Math.Abs(table[n].R - r) < 0.001f)
                {
                    entry = table[n];
                    return true;
                }
            }

            return false;
        }

        /// <summary>读取 M、N 与 P，M、N 按 2 的幂解码，P 加 9 后限制在 9～16。</summary>
        public bool GetDecodedMNP(
            Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard,
            out float m,
            out float n,
            out float p)
        {
            // Outputs are zeroed first, so a false return leaves m, n and p at 0.
            m = 0;
            n = 0;
            p = 0;
            if (receiverCard?.ConstData?.ChipRegisterGroups == null)
            {
                return false;
            }

            try
            {
                int rawM = Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressHelper.GetReceiveCardValue(receiverCard, Utils.RegisterMapper.M);
                int rawN = Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressHelper.GetReceiveCardValue(receiverCard, Utils.RegisterMapper.N);
                int rawP = Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressHelper.GetReceiveCardValue(receiverCard, Utils.RegisterMapper.P);
                // The raw value is clamped to 0..3 before shifting, so 0→1, 1→2, 2→4, 3→8.
                // Negative values give 1 and anything above 3 gives 8.
                m = 1 << System.Math.Max(0, System.Math.Min(3, rawM));
                n = 1 << System.Math.Max(0, System.Math.Min(3, rawN));
                // P is the raw value plus 9, held to 9..16, so raw 1 gives 10 and raw 10 is cut to
                // 16.
                p = rawP + 9;
                if (p < 9f)
                    p = 9f;
                if (p > 16f)
                    p = 16f;
                // After these clamps m and n are at least 1 and p at least 9, so the result is
                // true whenever no exception occurred.
                return m > 0 && n > 0 && p > 0;
            }
            catch (Exception ex)
            {
                LogError("GetDecodedMNP", ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Example: raw M 1, N 1, P 1 decode to 2, 2 and 10, giving R = 10 / (2 × 2) = 2.5.
        /// </summary>
        public float GetR(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            float m, n, p;
            if (!GetDecodedMNP(receiverCard, out m, out n, out p))
            {
                // The fallback of 1 keeps R positive, so callers dividing by R never see zero.
                return 1f; 
            }
            
            return p / (m * n);
        }

        /// <summary>
        /// Scales the DCLK frequency by R, so 20 MHz with R 2.5 gives 50 MHz. A null card or
        /// non-positive frequency returns 0.
        /// </summary>
        public float GetGclkFreqMhz(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard, float dclkMhz)
        {
            if (receiverCard == null || dclkMhz <= 0)
            {
                return 0f;
            }

            float r = GetR(receiverCard);
            if (r <= 0f)
            {
                return 0f;
            }

            return dclkMhz * r;
        }
        #endregion
        #region GCLK有关
        /// <summary>
        /// Maps the low two bits of the PartNumPerRef register to 1, 2, 8 or 16; value 4 is not
        /// among them. Missing register groups or a failed read give 1, which keeps 1024 undivided.
        /// </summary>
        private int GetRefreshMultiplier(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            if (receiverCard?.ConstData?.ChipRegisterGroups == null)
            {
                return 1;
            }

            try
            {
                int encoded = Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressHelper.GetReceiveCardValue(
                                  receiverCard,
                                  Utils.RegisterMapper.PartNumPerRef) &
                              0x0003;
                // The 0x0003 mask limits encoded to 0..3, so one of the four cases always matches.
                switch (encoded)
                {
                    case 0: return 1;
                    case 1: return 2;
                    case 2: return 8;
                    case 3: return 16;
                    default: return 1;
                }
            }
            catch (Exception ex)
            {
                LogError("GetRefreshMultiplier", ex.ToString());
                return 1;
            }
        }

        /// <summary>
        /// GCLK 等待时间当前不参与计算，固定为 0。
        /// </summary>
        private int GetWaitTimeGclk(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            // Because this returns 0, the 0..63 clamp in GetGclkUnitNumPerScan leaves the value
            // unchanged.
            return 0;
        }

        /// <summary>
        /// 每个扫描行的 GCLK 数 = 1024 ÷ 刷新倍数
        /// </summary>
        public int GetGclkNumPerScan(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            // R only gates the result here; the count itself is 1024 / multiplier, for example
            // 1024 / 8 = 128.
            if (receiverCard == null)
            {
                return 0;
            }

            try
            {
                float r = GetR(receiverCard);
                int refreshMultiplier = GetRefreshMultiplier(receiverCard);
                if (r <= 0 || refreshMultiplier <= 0)
                {
                    return 0;
                }

                return (int)(1024d / refreshMultiplier);
            }
            catch (DivideByZeroException ex)
            {
                LogError("GetGclkNumPerScan", ex.StackTrace);
                return 0;
            }
        }

        /// <summary>
        /// 每个扫描行的 GCLK 单元数：
        /// [24 + 2×PhaseAdjust + 1024÷刷新倍数 + GCLK等待(0～63)] ÷ R + BlankUnit 数
        /// 其中 R = P ÷ (M × N)。
        /// </summary>
        public int GetGclkUnitNumPerScan(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            // Example: phase adjust 3, multiplier 2, wait 0 gives 24 + 6 + 512 = 542. Dividing by
            // R 2.5 gives 216.8, adding 10 blank units gives 226.8, truncated to 226.
            if (receiverCard == null)
            {
                return 0;
            }

            try
            {
                float r = GetR(receiverCard);
                int refreshMultiplier = GetRefreshMultiplier(receiverCard);
                if (r <= 0 || refreshMultiplier <= 0)
                {
                    return 0;
                }

                // The 0x1f mask keeps phase adjust in 0..31, so it adds at most 62 to the
                // numerator.
                int phaseAdjust =
                    (Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressHelper.GetReceiveCardValue(receiverCard, Utils.RegisterMapper.PhaseAdjust) & 0x1f);
                int waitTimeGclk = GetWaitTimeGclk(receiverCard);
                int blankUnitNumPerScan = GetBlankUnitNumPerScan(receiverCard);
                if (waitTimeGclk < 0)
                    waitTimeGclk = 0;
                if (waitTimeGclk > 63)
                    waitTimeGclk = 63;

                double numerator = 24 + phaseAdjust * 2 + 1024d / refreshMultiplier + waitTimeGclk;
                // Blank units are added after the division by R, not scaled by it, and the int
                // cast truncates toward zero.
                int gclkUnitNumPerScan = (int)(numerator / r + blankUnitNumPerScan);
                return gclkUnitNumPerScan < 0 ? 0 : gclkUnitNumPerScan;
            }
            catch (DivideByZeroException ex)
            {
                LogError("GetGclkUnitNumPerScan", ex.StackTrace);
                return 0;
            }
        }
        /// <summary>
        /// BlankUnit数 = (消影时间 ÷ DCLK 周期) 上取整
        /// </summary>
        /// <returns>BlankUnit 数量</returns>
        public int GetBlankUnitNumPerScan(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            // Uses the DCLK cycle stored in CapabilityParam rather than the cached _dclkUnitCycle,
            // so it works even before Init.
            if (receiverCard?.ConstData?.DecodeParamCBB == null || receiverCard.ConstData.CapabilityParam == null)
            {
                return 0;
            }

            try
            {
                float dclkCycleNs = (float)receiverCard.ConstData.CapabilityParam.DclkUnitCycle;
                if (dclkCycleNs <= 0)
                {
                    return 0;
                }

                // Ceiling counts a partial cycle as a whole unit: BlankTime 75 over cycle 8 is
                // 9.375, giving 10.
                return (int)System.Math.Ceiling(receiverCard.ConstData.DecodeParamCBB.BlankTime / dclkCycleNs);
            }
            catch (Exception ex)
            {
                LogError("GetBlankUnitNumPerScan", ex.ToString());
                return 0;
            }
        }
        #endregion
        #region 读 Gamma 有关
        /// <summary>
        /// 解码低灰高刷参数：寄存器低 2 位 n 对应 2^n。
        /// </summary>
        /// <returns> MDC_LowGray_HighRef：1 2 4 或 8</returns>
        private int DecodeLowGrayHighRef(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            // Missing register groups or a failed read give 1, the neutral divisor for
            // GetMaxGamma.
            if (receiverCard?.ConstData?.ChipRegisterGroups == null)
            {
                return 1;
            }

            try
            {
                int raw = Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressHelper.GetReceiveCardValue(
                              receiverCard,
                              Utils.RegisterMapper.LowGrayHighRef) & 0x0003;
                // After masking, raw is 0..3, so the shift yields 1, 2, 4 or 8.
                return 1 << raw;  // 0~3 encoded
            }
            catch (Exception ex)
            {
                LogError("DecodeLowGrayHighRef", ex.ToString());
                return 1;
            }
        }

        /// <summary>
        /// 扫描组计数：寄存器值有效时直接使用，否则取刷新次数上限
        /// </summary>
        /// <returns>每场实际的分组刷新次数</returns>
        private int GetScatterGroupCount(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            // Differs from GetEffectiveRefNum in its fallback: when _refNumMax is 0 it recomputes
            // GetRefNumPerVs, which also rewrites _refNumMax, instead of returning the raw
            // register value.
            if (receiverCard == null)
            {
                return 0;
            }
            
            int spr = Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressHelper.GetReceiveCardValue(receiverCard, Utils.RegisterMapper.ScatterGroupCount);
            if (Utils.RegisterMapper.IsValidScatterRefNum(spr, _refNumMax))
            {
                return spr;
            }

            return _refNumMax > 0 ? _refNumMax : GetRefNumPerVs(receiverCard);
        }

        /// <summary>
        /// 灰度位数转寄存器值：16 - 位数，限制在 0～3
        /// </summary>
        public static int GrayDepthToRegBits(byte grayDepthBits)
        {
            // For example, 13 bits give 3, 14 give 2 and 16 give 0. Values above 16 go negative
            // and clamp to 0, and values below 13 clamp to 3.
            int rem = 16 - grayDepthBits;
            if (rem < 0) rem = 0;
            if (rem > 3) rem = 3;
            return rem;
        }

        /// <summary>
        /// 将灰度位数对应的寄存器值写入接收卡
        /// </summary>
        private void WriteGrayDepthToReg00(
            Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard,
            byte grayDepthBits)
        {
            if (receiverCard == null)
            {
                return;
            }

            try
            {
                uint val = (uint)GrayDepthToRegBits(grayDepthBits);
                // The value is written to the GrayDepth register with RGBType.Adaptive. A failure
                // is only logged, so the caller cannot tell whether the write happened.
                Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressHelper.SaveRecValue(
                    receiverCard,
                    Utils.RegisterMapper.GrayDepth,
                    ChipCommon.Interfaces.RGBType.Adaptive,
                    val);
            }
            catch (Exception ex)
            {
                LogError("WriteGrayDepthToReg00", ex.ToString());
            }
        }

        /// <summary>
        /// maxGamma = (1024 ÷ 刷新倍数) × 扫描组数 ÷ 低灰高刷 - 1
        /// </summary>
        public uint GetMaxGamma()
        {
            // Depends on the cached card; without it the result is 0. Example: multiplier 2 gives
            // 512, 20 groups and low-gray factor 2 give 512 × 20 / 2 − 1 = 5119.
            if (_receiverCard == null)
            {
                return 0;
            }

            try
            {
                int refreshMultiplier = GetRefreshMultiplier(_receiverCard);
                // The multiplier is always 1, 2, 8 or 16, so this yields 1024, 512, 128 or 64 and
                // never divides by zero.
                int gclkWphValue = 1024 / refreshMultiplier;
                
                int lowGrayHighRef = DecodeLowGrayHighRef(_receiverCard);
                int totalGroupAmount = GetScatterGroupCount(_receiverCard);
                
                if (gclkWphValue <= 0 || lowGrayHighRef <= 0 || totalGroupAmount <= 0)
                {
                    return 0;
                }

                long gclkWph = (long)gclkWphValue;
                // The product is taken in long before the integer division, so the only truncation
                // is the final division, and the −1 applies afterwards.
                long maxGamma = gclkWph * (long)totalGroupAmount / (long)lowGrayHighRef - 1L;

                if (maxGamma < 0L)
                {
                    maxGamma = 0L;
                }

                return (uint)maxGamma;
            }
            catch (DivideByZeroException ex)
            {
                LogError("GetMaxGamma", ex.StackTrace);
                return 0;
            }
        }

        /// <summary>
        /// 根据 maxGamma 选择 13～16bit 写入寄存器，
        /// 返回值 = log₂(当前 MaxGamma) 上取整
        /// </summary>
        public byte GetGrayDepth(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            // The register depth comes from the freshly computed maxGamma, with thresholds at
            // 2^13, 2^14 and 2^15. The return value is instead the ceiling of log2 of
            // CapabilityParam.MaxGamma. With MaxGamma 5119 both come to 13, since log2 5119 ≈
            // 12.32.
            if (receiverCard == null)
            {
                return 0;
            }

            try
            {
                // GetMaxGamma() 内会用到 _receiverCard
                if (_receiverCard == null)
                {
                    // The argument is adopted only when nothing is cached. Otherwise the cached
                    // card drives GetMaxGamma and the read below, while the register write goes to
                    // the argument.
                    _receiverCard = receiverCard;
                }

                uint maxGamma = GetMaxGamma();

                byte grayDepth;
                if (maxGamma < 8192)
                {
                    grayDepth = 13;
                } else if (maxGamma < 16384)
                {
                    grayDepth = 14;
                } else if (maxGamma < 32768)
                {
                    grayDepth = 15;
                } else
                {
                    grayDepth = 16;
                }
                WriteGrayDepthToReg00(receiverCard, grayDepth);

                // This read needs CapabilityParam.MaxGamma to be up to date, which
                // ApplySelectedRefNum ensures by storing it first.
                int maxGammaInt = (int)(_receiverCard.ConstData.CapabilityParam.MaxGamma);
                // A MaxGamma of 0 or 1 returns 0 rather than taking a logarithm of a non-positive
                // or zero result.
                byte grayDepthCur = maxGammaInt > 1
                                       ? (byte)System.Math.Ceiling(System.Math.Log(maxGammaInt, 2))
                                       : (byte)0;
                return grayDepthCur;
            }
            catch (Exception ex)
            {
                LogError("GetGrayDepth", ex.ToString());
                return 0;
            }
        }
        #endregion
        #region 挂载时间有关
        public float GetBrightEfficiency()
        {
            // Uses the register value or the ceiling, as chosen by GetEffectiveRefNum.
            return GetBrightEfficiency(GetEffectiveRefNum());
        }

        /// <summary>
        /// Example: 512 GCLK per scan with M 2, N 2, P 10 gives 512 × 0.4 = 204.8. Multiplying by
        /// 32 scans, 20 refreshes, 8 and DCLK 8 gives 8,388,608, and dividing by 16.667 × 10^6
        /// gives about 0.503.
        /// </summary>
        public float GetBrightEfficiency(int refNum)
        {
            try
            {
                if (_receiverCard == null || _fieldPeriod <= 0 || _dclkUnitCycle <= 0
                    || _scanCount <= 0)
                {
                    return 0;
                }

                int gclkUnitNumPerScan = GetGclkNumPerScan(_receiverCard);
                if (gclkUnitNumPerScan <= 0 || refNum <= 0)
                {
                    return 0;
                }

                // GCLK : DCLK = (M × N) : P
                if (!GetDecodedMNP(_receiverCard, out float mRaw, out float nRaw, out float pRaw)
                    || pRaw <= 0)
                {
                    return 0;
                }

                // The decoded values have p at least 9, so this ratio is finite.
                double gclkPerDclk = (mRaw * nRaw) / pRaw;
                
                double temp = gclkUnitNumPerScan * gclkPerDclk;
                temp = temp * _scanCount * refNum * 8d * _dclkUnitCycle;

                float efficiency = (float)(temp / (_fieldPeriod * 1000000d));
                return efficiency < 0f ? 0f : efficiency;
            }
            catch (DivideByZeroException ex)
            {
                LogError("GetBrightEfficiency", ex.StackTrace);
                return 0;
            }
        }

        /// <summary>
        /// 计算允许的最小像素时钟(DCLK)频率。
        /// </summary>
        public double GetDclkFreMin(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard, float fieldRate)
        {
            // Example: shift 192, 32 scans and 16 channels give 242 + 98,304 + 64 = 98,610 per
            // scan. At 60 Hz, (16,666,667 − 100,000) / 98,610 ≈ 168.0, so the result is 1000 /
            // 168.0 ≈ 5.95.
            if (receiverCard?.ConstData?.CabinetConstructionInfo?.ModuleInfos == null
                      || receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos.Length == 0)
            {
                return 0;
            }

            try
            {
                // A non-positive field rate is replaced by 60 instead of being rejected.
                if (fieldRate <= 0)
                {
                    fieldRate = 60;
                }

                int txLenPerScan = (int)GetShiftUnitPerScan(receiverCard);
                int numScan = (int)receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
                int spr = GetChannelCount();
                // The refresh term uses the scan count itself, adding 2 units per scan.
                int refPerScan = numScan;
                if (txLenPerScan <= 0 || numScan <= 0 || spr <= 0)
                {
                    return 0;
                }

                double gclkPerScan = 48 + txLenPerScan + 2;
                double grayTx = spr * numScan * txLenPerScan;
                double refTx = refPerScan * 2;
                double totalPerScan = gclkPerScan + grayTx + refTx;

                if (totalPerScan <= 0)
                {
                    return 0;
                }

                // MDC_Dclk_Fre_Min = 1000 / ((10^9/fieldRate - 100000) / (gclkperscan + Txlenperscan*spr*numscan + refperscan*2))
                double denominator = System.Math.Pow(10, 9) / fieldRate;
                double p = (denominator - 100000) / totalPerScan;

                if (IsDoubleEdge(receiverCard))
                {
                    p *= 2;
                }

                if (p <= 0 || double.IsNaN(p) || double.IsInfinity(p))
                {
                    return 0;
                }

                // The result is rounded to two decimal places.
                return System.Math.Round(1000.0 / p, 2);
            }
            catch (DivideByZeroException ex)
            {
                LogError("GetDclkFreMin", ex.StackTrace);
                return 0;
            }
        }

        /// <summary>
        /// 消影时间 = 场总时间 - [(GCLK单元数 + BlankUnit数 + 2) × DCLK周期 × 扫描数 × 刷新次数 + 18 × DCLK周期]
        /// 输出四舍五入到 2 位。
        /// </summary>
        public float GetBlankTime()
        {
            // Uses the register value or the ceiling, as chosen by GetEffectiveRefNum.
            return GetBlankTime(GetEffectiveRefNum());
        }

        /// <summary>
        /// Example: period 16.667 gives 2,083,333 total, and the larger of 226 and 393 GCLK units
        /// is used. (393 + 10 + 2) × 8 × 32 × 20 + 144 = 2,073,744; the remainder 9,589 × 8 / 1000
        /// gives 76.71.
        /// </summary>
        public float GetBlankTime(int refNum)
        {
            try
            {
                if (_receiverCard == null || _fieldPeriod <= 0 || _dclkUnitCycle <= 0
                    || _scanCount <= 0)
                {
                    return 0;
                }

                int gclkUnitNumPerScan = GetGclkUnitNumPerScan(_receiverCard);
                int ref1Gclk = GetTotalGclkUnitNumPerScan(refNum);
                int blankUnitNumPerScan = GetBlankUnitNumPerScan(_receiverCard);
                // The larger of the per-scan GCLK unit count and the field-derived total is taken,
                // so the gray time is never underestimated by either formula alone.
                int gclkGray = System.Math.Max(gclkUnitNumPerScan, ref1Gclk);
                if (gclkGray <= 0 || refNum <= 0)
                {
                    return 0;
                }

                float totalTimeNs = 125f * _fieldPeriod * 1000f;
                float wpr = 18 * _dclkUnitCycle;
                float timeGrayPerField =
                    (gclkGray + blankUnitNumPerScan + 2f) * _dclkUnitCycle *
                    _scanCount * refNum + wpr;
                float blankTimeNs = totalTimeNs - timeGrayPerField;
                // A gray time longer than the field is reported as a blank time of 0, not a
                // negative value.
                if (blankTimeNs < 0)
                {
                    blankTimeNs = 0;
                }

                return (float)System.Math.Round(blankTimeNs * 8d / 1000d, 2);
            }
            catch (DivideByZeroException ex)
            {
                LogError("GetBlankTime", ex.StackTrace);
                return 0;
            }
        }
        /// <summary>
        /// 每场最大刷新次数：
        /// ⌊[可用时间 - (16 + N_gclk + 2) × Tdclk] ÷ (N_gclk × Tdclk × 扫描数 + 2 × Tdclk)⌋，限制在 0～255
        /// </summary>
        public int GetRefNumPerVs(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            // Every return path, including the failure paths, writes _refNumMax, so a failed call
            // resets the ceiling to 0.
            if (receiverCard?.ConstData?.CapabilityParam == null)
            {
                _refNumMax = 0;
                return 0;
            }

            try
            {
                // BlankOptPreSet is scaled by 0.001 before being subtracted from the millisecond
                // field period.
                float blankOptPreSetSec =
                      receiverCard.ConstData.CapabilityParam.BlankOptPreSet * 0.001f;
                float dclkCycle = _dclkUnitCycle;
                int numScan = _scanCount;

                if (dclkCycle <= 0 || numScan <= 0)
                {
                    _refNumMax = 0;
                    return 0;
                }

                int gclkUnitNumPerScan = GetGclkUnitNumPerScan(receiverCard);
                int blankUnitNumPerScan = GetBlankUnitNumPerScan(receiverCard);

                if (blankUnitNumPerScan > gclkUnitNumPerScan)
                {
                    blankUnitNumPerScan = gclkUnitNumPerScan;
                }
                
                float availableMs = 125f * (_fieldPeriod - blankOptPreSetSec - _fieldWaitTime) * 1000f;

                float timeFrontPerScan = (16 + gclkUnitNumPerScan + 2) * dclkCycle;
                float timeBackPerScan = gclkUnitNumPerScan * dclkCycle;
                float timeFrontOffsetPerScan = 2 * dclkCycle;
                
                double denominator = timeBackPerScan * numScan + timeFrontOffsetPerScan;
                if (denominator <= 0)
                {
                    _refNumMax = 0;
                    return 0;
                }
                
                // Example with preset 0, 226 GCLK units, DCLK 8 and 32 scans: (2,070,833 − 1,952)
                // / (1,808 × 32 + 16) = 35.75, floored to 35.
                int refNum = (int)System.Math.Floor((availableMs - timeFrontPerScan) / denominator);
                if (refNum < 0)
                {
                    refNum = 0;
                }

                // The result is capped at 255, so it always lies in 0..255.
                if (refNum > RefNumPerVsMax)
                {
                    refNum = RefNumPerVsMax;
                }

                _refNumMax = refNum;
                return refNum;
            }
            catch (DivideByZeroException ex)
            {
                LogError("GetRefNumPerVs", ex.StackTrace);
                _refNumMax = 0;
                return 0;
            }
        }
        #endregion
        /// <summary>
        /// 计算场等效时间划分，返回包含场时间划分的整数
        /// </summary>
        /// <returns>场时间划分值（整数）</returns>
        public int GetTotalGclkUnitNumPerScan()
        {
            // Uses the register value or the ceiling, as chosen by GetEffectiveRefNum.
            return GetTotalGclkUnitNumPerScan(GetEffectiveRefNum());
        }

        /// <summary>
        /// 计算指定刷新次数下的场等效时间划分。
        /// </summary>
        /// <param name="refNum">灰度刷新次数，通常为 RefNumPerVs</param>
        /// <returns>场时间划分值（整数）</returns>
        public int GetTotalGclkUnitNumPerScan(int refNum)
        {
            // Relies on the cached card and the fields set by Init. A refresh count of 0 or less
            // returns 0.
            if (_receiverCard?.ConstData?.CapabilityParam == null)
            {
                return 0;
            }

            try
            {
                float blankOptPreSetSec = _receiverCard.ConstData.CapabilityParam.BlankOptPreSet * 0.001f;
                int blankUnitNumPerScan = GetBlankUnitNumPerScan(_receiverCard);
                float dclkCycle = _dclkUnitCycle;
                int numScan = _scanCount;

                if (dclkCycle <= 0 || numScan <= 0 || refNum <= 0)
                {
                    return 0;
                }

                // One scan-slot is (scans × refreshes + 1) DCLK cycles; with 32 scans, 20
                // refreshes and DCLK 8 it is 641 × 8 = 5,128.
                double timeBackPerScan = ((double)numScan * refNum + 1d) * dclkCycle;
                if (timeBackPerScan <= 0)
                {
                    return 0;
                }

                // (可用时间 - 18·Tdclk - 2·Tdclk·刷新次数 - N_blank·(扫描数·刷新次数+1)·Tdclk) ÷ ((扫描数·刷新次数+1)·Tdclk)
                float availableMs = 125f * (_fieldPeriod - blankOptPreSetSec - _fieldWaitTime) * 1000f;
                float dclkwpdn = 18 * dclkCycle;
                float timeFrontOffsetPerScan = 2 * dclkCycle;
                // Example with preset 0 and 10 blank units: 2,070,833 − 144 − 320 − 51,280 =
                // 2,019,089. Dividing by 5,128 gives 393.7, floored to 393.
                double numerator = availableMs - dclkwpdn - refNum * timeFrontOffsetPerScan - blankUnitNumPerScan * timeBackPerScan;
                double result = numerator / timeBackPerScan;

                if (double.IsNaN(result) || double.IsInfinity(result))
                {
                    return 0;
                }

                int totalGclkUnitCount = (int)System.Math.Floor(result);
                return totalGclkUnitCount < 0 ? 0 : totalGclkUnitCount;
            }
            catch (DivideByZeroException ex)
            {
                LogError("GetTotalGclkUnitNumPerScan", ex.StackTrace);
                return 0;
            }
        }
        #region ICommonCaculator 空实现
        /// <summary>
        /// Explicit interface member that returns 0 for every caller.
        /// </summary>
        int ChipCommon.Interfaces.ICommonCaculator.GetM1TranCntNum()
        {
            return 0;
        }
        /// <summary>
        /// Explicit interface member that returns 0 for every caller.
        /// </summary>
        int ChipCommon.Interfaces.ICommonCaculator.GetM2TranCntNum()
        {
            return 0;
        }
        #endregion
    }
}
