/*
 * Keeps the DCS_6850 chip's extended scan-board settings in step with the native SDK, moving
 * values between this object's properties, a PM byte buffer, the scan board's parameter table and
 * SDK calls. PM bytes come either from a comma-separated hex template file or from the chip. They
 * are pushed into the SDK with loadConfigBuffer6619, and then base.Initailize and
 * Load6850ExtendParams read values back into properties. Timing changes such as the refresh rate
 * can change SDK-side coefficients, so several flows save the high-gray level, FixValue, picture
 * optimization, gamma start/shift and compensation first and write them back with
 * RestoreSessionParamsAfterTimingSync. SetPMDMData then captures the PM and three DM buffers and
 * rebuilds the gamma table. UpdateParamaters blocks that snapshot while its steps run and takes a
 * single snapshot at the end.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.IO;
using System.Xml.Schema;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.Common.ChipCommon.Reflection;
using log4net;
using SDKRelation = ChipCommon.Model.LSExtend.SDKRelation;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// 6850-specific layer over ChipLSExtendProperty, marked with NeedReflect. Nearly every SDK
    /// call in it is wrapped so that an exception is logged through LogOperationFailure and the
    /// flow continues instead of stopping.
    /// </summary>
    [NeedReflect]
    public class ChipLS6850ExtendProperty : ChipLSExtendProperty
    {
        /// <summary>
        /// When true, SetPMDMData returns at once. Only UpdateParamaters sets it, and its finally
        /// block resets it, so a SetPMDMData call reached during its intermediate steps does
        /// nothing and the single snapshot at its end sees the finished state.
        /// </summary>
        private bool _suppressIntermediatePmSnapshot;
        /// <summary>
        /// Value used whenever a picture optimization value falls outside the allowed range.
        /// NormalizePictureOptimizationValue returns it, so an SDK value of 0.5 or 7 becomes 3.
        /// </summary>
        private const double DefaultPictureOptimizationValue = 3d;
        /// <summary>
        /// Inclusive bounds checked by NormalizePictureOptimizationValue: 1 and 6 are kept, and
        /// 0.99 or 6.01 are replaced by the default.
        /// </summary>
        private const double MinPictureOptimizationValue = 1d;
        private const double MaxPictureOptimizationValue = 6d;

        //读取PM数据的保存目录
        private readonly string m_PmPath = Constants.PMDataFolder + "pm6850.dat";
        //首场DM数据保存目录
        private readonly string m_DmFirstPath = Constants.PMDataFolder + "dm06850.txt";
        //次场DM数据保存目录
        private readonly string m_DmSecondPath = Constants.PMDataFolder + "dm16850.txt";
        //三场DM数据保存目录
        private readonly string m_DmThirdPath = Constants.PMDataFolder + "dm26850.txt";
        //画面优化值
        /// <summary>
        /// 画面优化值（0-6bit归一化）
        /// </summary>
        public double PictureOptimizationValue { get; set; } = DefaultPictureOptimizationValue;

        // 会话内「保存当前值」指定的高灰区，避免 SavingPMDataWithCurrentValue 基类经硬件/列表索引覆盖下拉选择
        private int _pmCommitHighNumber = -1;

        /// <summary>
        /// A new instance only sets ChipType; every other value comes from property defaults, from
        /// CopyTo (as Clone uses it) or from the load methods.
        /// </summary>
        public ChipLS6850ExtendProperty()
        {
            ChipType = Common.ChipType.DCS_6850;
        }

        /// <summary>
        /// Fixed gamma buffer size for this chip. It does not depend on any loaded data.
        /// </summary>
        [XmlIgnore]
        public override int GammaBufferLen
        {
            get
            {
                return 256;
            }
        }

        /// <summary>
        /// Exact PM length for this chip. FromLSChipPMDataBytes rejects any buffer whose length is
        /// not 4096.
        /// </summary>
        [XmlIgnore]
        public override int ReadPMDataLen
        {
            get { return 4096; }
        }
        /// <summary>
        /// 画面参数文件
        /// </summary>
        /// <param name="decodeType"></param>
        /// <returns></returns>
        public override StreamReader GetStreamReader(DecodeType decodeType)
        {
            // decodeType is ignored, and every decode type reads the same template file chosen by
            // ChipLS6850Core.SelectTemplate. The caller owns the reader; ReadParamaters disposes
            // it with using.
            return File.OpenText(ChipLS6850Core.SelectTemplate());
        }
        /// <summary>
        /// 将extendProperty中的参数，存储到字节数据中
        /// </summary>
        /// <param name="scanProperty"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public override bool ToArray(ScanBoardProperty scanProperty, ref byte[] data)
        {
            // The table must hold at least 256 bytes because the method writes at offsets 234 to
            // 237. A shorter or null buffer returns false and changes nothing, ShiftLenth
            // included.
            if (data == null || data.Length < 256)
            {
                return false;
            }

            // Rounds ShiftLenth up to a whole multiple of ChannelNum. For example, ShiftLenth 100
            // with ChannelNum 16 gives 100 % 16 = 4, so (6 + 1) * 16 = 112, while 96 stays 96.
            // ChannelNum must not be zero, or the modulo throws DivideByZeroException.
            int num = (ShiftLenth % ChannelNum == 0) ? (ShiftLenth / ChannelNum * ChannelNum) : ((ShiftLenth / ChannelNum + 1) * ChannelNum);
            // Channel count is stored minus one, low byte first. For 16 channels the table gets 15
            // and 0.
            data[234] = (byte)(ChannelNum - 1);
            data[235] = (byte)((ChannelNum - 1) >> 8);
            // Rounded shift length, also little-endian: 112 is stored as 112 and 0.
            data[236] = (byte)num;
            data[237] = (byte)(num >> 8);
            // The property takes the rounded value, so this object matches the table it just
            // wrote.
            ShiftLenth = num;
            return true;
        }

        /// <summary>
        /// 将字节数据中的参数，转存到extendProperty
        /// </summary>
        /// <param name="data"></param>
        /// <param name="scanProperty"></param>
        /// <returns></returns>
        public override bool FromArray(byte[] data, ref ScanBoardProperty scanProperty)
        {
            // Only a table of exactly MAX_PARAMETER_TABLE_LEN bytes is accepted. Any other length
            // returns false before anything is read.
            if (data.Length != MaxValueInfo.MAX_PARAMETER_TABLE_LEN)
            {
                return false;
            }

            // Reverses the minus-one encoding from ToArray: stored bytes 15 and 0 give 16
            // channels.
            ChannelNum = ((data[234] | (data[235] << 8)) + 1);
            // Whatever the table holds, the channel count always ends up as 16.
            if (ChannelNum != 16)
            {
                ChannelNum = 16;
            }
            // Shift length is taken as stored, with no rounding on this side.
            ShiftLenth = data[236] | (data[237] << 8);
            // Byte 34 of the table becomes the board's logical data group count.
            scanProperty.LogicalDataGroupNum = data[34];
            return true;
        }
        /// <summary>
        /// 根据Scan.DLL的返回值，把从画面参数文件读取下来的参数，转化为相应的PM数据，格式化为SendReadPMDataToUi所需要的结构体PmLargescreenData
        /// </summary>
        public override unsafe void SetPMDMData()
        {
            // Skipped while UpdateParamaters is running, so half-applied settings are never
            // captured into PmData or the DM buffers.
            if (_suppressIntermediatePmSnapshot)
            {
                return;
            }

            // Pushes the session high-gray level and then the compensation coefficient to the SDK
            // before the buffers are read, so the snapshot includes them.
            CommitSessionParamsBeforePmSnapshot();
            EnsureCompensateValueInSdkBeforePmSnapshot();

            //需要四个长度的char数组
            Int32[] lengthArray = new Int32[4];

            // The SDK fills lengthArray with segment lengths and pmNeedLength with a count. The
            // loop below sums that many entries of lengthArray.
            int pmNeedLength;
            fixed (int* pLengthArray = &lengthArray[0])
            {
                SDK.GetGenParamBufLen6619(4, pLengthArray, &pmNeedLength);
            }

            int allLength = 0;
            for (int i = 0; i < pmNeedLength; i++)
            {
                allLength = allLength + lengthArray[i];
            }

            // If every segment length is zero, nothing is replaced and the gamma table is not
            // rebuilt either.
            if (allLength == 0)
            {
                return;
            }

            //Pm数据
            PmData = GetDataFrom9935IC(lengthArray, allLength, 0, 0, m_PmPath);
            // Each buffer starts where the earlier ones end: PM at 0, first DM at len0, second at
            // len0+len1, third at len0+len1+len2. For example, lengths 4096, 1024, 1024 and 1024
            // give offsets 0, 4096, 5120 and 6144, and each buffer is also written to its own file
            // path.
            DmFirstData = GetDataFrom9935IC(lengthArray, allLength, 1, lengthArray[0], m_DmFirstPath);
            DmSecondData = GetDataFrom9935IC(lengthArray, allLength, 2, lengthArray[1] + lengthArray[0], m_DmSecondPath);
            // After the fourth buffer, the gamma table is rebuilt with its maximum scaled by
            // MaxBrightness as a percentage. For example, GammaMaxValue 65535 at 50 percent passes
            // 32767 after the cast.
            DmThridData = GetDataFrom9935IC(lengthArray, allLength, 3, lengthArray[2] + lengthArray[1] + lengthArray[0], m_DmThirdPath);
            //重新生成Gamma数据
            GetGamaTable(GammaValue, GammaStartValue, GammaShift, (int)(GammaMaxValue * MaxBrightness / 100f));
        }

        /// <summary>
        /// Picks the high-gray level for the snapshot. The UpdateParamaters override wins over the
        /// live HighNumber, and nothing is sent when neither is positive. Failures are logged and
        /// the snapshot goes ahead.
        /// </summary>
        private void CommitSessionParamsBeforePmSnapshot()
        {
            // With no override (-1) and HighNumber 8, level 8 is applied. With an override of 12,
            // level 12 is applied whatever HighNumber holds.
            int highNumber = _pmCommitHighNumber > 0 ? _pmCommitHighNumber : HighNumber;
            try
            {
                if (highNumber > 0)
                {
                    ApplyHighNumber(highNumber);
                }
            }
            catch (Exception ex)
            {
                LogOperationFailure(nameof(CommitSessionParamsBeforePmSnapshot), ex);
            }
        }

        /// <summary>
        /// Sends the current CompensateValue to the SDK again before the snapshot. Unlike
        /// ApplyCompensateValue6850, it does not change the property.
        /// </summary>
        private void EnsureCompensateValueInSdkBeforePmSnapshot()
        {
            try
            {
                SDK.SetDeltaK(CompensateValue);
            }
            catch (Exception ex)
            {
                LogOperationFailure(nameof(EnsureCompensateValueInSdkBeforePmSnapshot), ex);
            }
        }

        /// <summary>
        /// 「保存当前值」确认框弹出期间设置高灰区档位（在 MessageBox 阻塞通知 UI 刷新前）
        /// </summary>
        public void SetPmCommitSessionParams(int highNumber)
        {
            // Any value of zero or below is stored as -1, meaning no override.
            // CommitSessionParamsBeforePmSnapshot then falls back to HighNumber.
            _pmCommitHighNumber = highNumber > 0 ? highNumber : -1;
        }

        /// <summary>
        /// 「保存当前值」流程结束后清除会话参数，避免同一版块重新打开时沿用上次保存的高灰设置
        /// </summary>
        public void ClearPmCommitSessionParams()
        {
            // After this call, later snapshots use HighNumber again.
            _pmCommitHighNumber = -1;
        }

        /// <summary>
        /// PM is valid only when it is non-null, has at least DataLength*2 bytes and contains at
        /// least one non-zero byte. A buffer of the right length that is all zeros is treated as
        /// invalid.
        /// </summary>
        public override bool PmDataIsValid(byte[] pmData)
        {
            if (pmData == null || pmData.Length < (Constants.DataLength * 2))
            {
                return false;
            }

            int zeroCount = 0;
            for (int i = 0; i < pmData.Length; i++)
            {
                if (pmData[i] != 0)
                {
                    return true;
                }
                zeroCount++;
            }

            // Reached only when every byte was zero, so zeroCount equals the length and the result
            // is false.
            return zeroCount != pmData.Length;
        }

        /// <summary>
        /// Chooses a PM source, loads it into the SDK, reads the SDK state back into properties and
        /// then writes the session values back, because the re-initialisation steps can replace
        /// them.
        /// </summary>
        public override unsafe void ReadParamaters(bool isFirstLoad, DecodeType decodeType)
        {
            //初始化6619库
            SDK.iniDLL6619(37);
            // The template file is parsed on first load, or whenever the cached PmData fails
            // PmDataIsValid. Otherwise the cached PmData is sent to the SDK again.
            if (isFirstLoad || !PmDataIsValid(PmData))
            {
                using (var sr = GetStreamReader(decodeType))
                {
                    // The template is one comma-separated list of hex words with line breaks
                    // removed. Only the first DataLength entries are used, and a file with fewer
                    // entries throws IndexOutOfRangeException.
                    string[] arrPMData = sr.ReadToEnd().Trim().Replace("\r\n", "").Split(',');
                    // Each hex word takes two bytes, so the buffer holds DataLength 16-bit values.
                    byte[] pmData = new byte[Constants.DataLength * 2];

                    // 处理每个值，将其从十六进制字符串转换为字节并存储在pmData中
                    int index = 0;
                    for (int i = 0; i < Constants.DataLength; i++)
                    {
                        // Low byte first: the entry "1A2B" gives 0x2B here and 0x1A in the next
                        // slot.
                        pmData[index] = (byte)Convert.ToInt32(arrPMData[i], 16);
                        index++;
                        // The byte cast keeps only bits 8 to 15, so anything above 16 bits in an
                        // entry is dropped.
                        pmData[index] = (byte)(Convert.ToInt32(arrPMData[i], 16) >> 8);
                        index++;
                    }

                    // 将参数数据存储到PmData属性中
                    PmData = new byte[Constants.DataLength * 2];
                    // PmData gets its own copy. The local buffer is the one pinned and passed to
                    // the SDK.
                    Array.Copy(pmData, PmData, pmData.Length);

                    //将参数数据传递给扫描板
                    fixed (byte* pPmData = &pmData[0])
                    {
                        SDK.loadConfigBuffer6619(pPmData, Constants.DataLength * 2);
                    }
                }
            }
            else
            {
                //PmData已经存在，则直接将PmData加载到扫描板
                fixed (byte* pPmData = &PmData[0])
                {
                    // PmDataIsValid has already ensured that PmData holds at least DataLength*2
                    // bytes, so passing that length stays inside the array.
                    SDK.loadConfigBuffer6619(pPmData, Constants.DataLength * 2);
                }
            }
            // MergeHighNumberFromLoadedPm uses this value only as a positive-length guard.
            int bufLen = Math.Min(PmData.Length, Constants.DataLength * 2);

            // Runs before the values are saved, so the high-gray level that is saved and restored
            // is the one held in the loaded PM.
            MergeHighNumberFromLoadedPm(bufLen);
            // Captured before base.Initailize and Load6850ExtendParams. Load6850ExtendParams
            // rewrites FixValue and PictureOptimizationValue from the SDK, and the saved values
            // are written back below.
            int savedMaxRefreshRate = MaxRefreshRate;
            double savedShiftClock = ShiftClock;
            int savedClockPhase = ClockPhase;
            int savedHighNumber = HighNumber;
            int savedFixValue = FixValue;
            double savedPictureOptimization = PictureOptimizationValue;
            int savedGammaStart = GammaStartValue;
            int savedGammaShift = GammaShift;
            double savedCompensateValue = CompensateValue;

            base.Initailize(true);
            Load6850ExtendParams();
            // The order matters. ApplyMaxRefreshRate restores the session values as they stand
            // after initialisation. The explicit restore that follows then replaces them with the
            // values from before initialisation, and the timing rebuild comes last.
            RestoreMaxRefreshRateAfterInitailize(savedMaxRefreshRate);
            RestoreDclkParamsAfterInitailize(savedShiftClock, savedClockPhase);
            RestoreSessionParamsAfterTimingSync(
                savedHighNumber,
                savedFixValue,
                savedPictureOptimization,
                savedGammaStart,
                savedGammaShift,
                savedCompensateValue);
            // Reapplies the timing-related SDK settings and then restores the session values one
            // more time.
            RebuildTimingContextAfterPmLoad();
        }

        /// <summary>
        /// Same flow as the other overload, with two differences: the chip IP is passed to
        /// SDK.SetIPVersion while the template is read, and a PM/DM snapshot is taken before the
        /// session values are saved.
        /// </summary>
        public override unsafe void ReadParamaters(bool isFirstLoad, DecodeType decodeType, Int32 chipIP)
        {
            //初始化6619库
            SDK.iniDLL6619(37);
            // The choice between template and cached PmData follows the same rule as the other
            // overload.
            if (isFirstLoad || !PmDataIsValid(PmData))
            {
                using (var sr = GetStreamReader(decodeType))
                {
                    int version = 0;
                    SDK.SetIPVersion(chipIP, &version); //取芯片版本。
                    string[] arrPMData = sr.ReadToEnd().Trim().Replace("\r\n", "").Split(',');
                    byte[] pmData = new byte[Constants.DataLength * 2];

                    // 处理每个值，将其从十六进制字符串转换为字节并存储在pmData中
                    int index = 0;
                    // Same two-bytes-per-entry decoding as the other overload: low byte first,
                    // bits above 16 dropped.
                    for (int i = 0; i < Constants.DataLength; i++)
                    {
                        pmData[index] = (byte)Convert.ToInt32(arrPMData[i], 16);
                        index++;
                        pmData[index] = (byte)(Convert.ToInt32(arrPMData[i], 16) >> 8);
                        index++;
                    }

                    // 将参数数据存储到PmData属性中
                    PmData = new byte[Constants.DataLength * 2];
                    Array.Copy(pmData, PmData, pmData.Length);

                    //将参数数据传递给扫描板
                    fixed (byte* pPmData = &pmData[0])
                    {
                        SDK.loadConfigBuffer6619(pPmData, Constants.DataLength * 2);
                    }
                }
            }
            else
            {
                //PmData已经存在，则直接将PmData加载到扫描板
                fixed (byte* pPmData = &PmData[0])
                {
                    // PmDataIsValid has already checked the length, so DataLength*2 bytes stay
                    // within PmData.
                    SDK.loadConfigBuffer6619(pPmData, Constants.DataLength * 2);
                }
            }
            int bufLen = Math.Min(PmData.Length, Constants.DataLength * 2);
            MergeHighNumberFromLoadedPm(bufLen);
            // Unlike the other overload, this one snapshots PM/DM straight after loading and
            // merging the PM's high-gray level, before the session values are restored.
            SetPMDMData();
            int savedMaxRefreshRate = MaxRefreshRate;
            double savedShiftClock = ShiftClock;
            int savedClockPhase = ClockPhase;
            int savedHighNumber = HighNumber;
            int savedFixValue = FixValue;
            double savedPictureOptimization = PictureOptimizationValue;
            int savedGammaStart = GammaStartValue;
            int savedGammaShift = GammaShift;
            double savedCompensateValue = CompensateValue;

            base.Initailize(true);
            Load6850ExtendParams();
            // Refresh rate and DCLK restores run first, and the explicit session restore after
            // them brings back the values saved before initialisation.
            RestoreMaxRefreshRateAfterInitailize(savedMaxRefreshRate);
            RestoreDclkParamsAfterInitailize(savedShiftClock, savedClockPhase);
            RestoreSessionParamsAfterTimingSync(
                savedHighNumber,
                savedFixValue,
                savedPictureOptimization,
                savedGammaStart,
                savedGammaShift,
                savedCompensateValue);
            RebuildTimingContextAfterPmLoad();
        }

        /// <summary>
        /// LS 接收到的芯片 PM 数据：长度须为当前读取/写入规格长度 <see cref="ReadPMDataLen"/>。
        /// 除 <see cref="PmData"/> 外，从硬件 PM/SDK 读回高灰区档位、补偿系数等，写入本对象属性。
        /// </summary>
        public override bool FromLSChipPMDataBytes(byte[] data, DecodeType decodeType)
        {
            // Null input or any length other than ReadPMDataLen returns false and leaves PmData
            // and the SDK untouched.
            if (data == null || data.Length != ReadPMDataLen)
            {
                return false;
            }

            // PmData is reallocated only when its length differs. Otherwise the existing array is
            // overwritten in place.
            EnsurePmDataCapacity(data.Length);
            Array.Copy(data, PmData, data.Length);

            // After the copy, the PM received from the chip drives the SDK and every derived
            // property.
            ReadParamatersFromHardwarePm();
            return true;
        }

        private void EnsurePmDataCapacity(int length)
        {
            if (PmData == null || PmData.Length != length)
            {
                PmData = new byte[length];
            }
        }

        /// <summary>
        /// Loads PmData into the SDK, re-initialises, reads the 6850 parameters and gamma values
        /// back, and writes the session values before and after a timing rebuild. It ends with a
        /// fresh PM/DM snapshot.
        /// </summary>
        private unsafe void ReadParamatersFromHardwarePm()
        {
            // At most DataLength*2 bytes are handed to the SDK, even though PmData can be longer.
            int bufLen = Math.Min(PmData.Length, Constants.DataLength * 2);
            SDK.iniDLL6619(37);

            fixed (byte* pPmData = &PmData[0])
            {
                SDK.loadConfigBuffer6619(pPmData, bufLen);
            }

            // The high-gray level from the loaded PM replaces HighNumber before initialisation,
            // when the SDK reports a positive level.
            MergeHighNumberFromLoadedPm(bufLen);

            base.Initailize(true);
            Load6850ExtendParams();

            // FixValue and PictureOptimizationValue are read again here, and these are the values
            // written back below.
            SyncFixValueAndPictureOptimizationFromSdk();
            GetGammaStart6619Self();
            GetGammaStep6619Self();

            // High-gray level and compensation are taken after the reads above, so they reflect
            // the hardware PM.
            int savedHighNumber = HighNumber;
            double savedCompensateValue = CompensateValue;
            // Applied once before the rebuild. RebuildTimingContextAfterPmLoad saves and restores
            // these same property values itself.
            ApplyHardwareSessionParams(savedHighNumber, FixValue, PictureOptimizationValue, GammaStartValue, GammaShift, savedCompensateValue);
            RebuildTimingContextAfterPmLoad();
            // Compensation and the session values are written again after the rebuild, so the SDK
            // state the snapshot reads matches the values taken from hardware.
            ApplyCompensateValue6850(savedCompensateValue);
            ApplyHardwareSessionParams(savedHighNumber, FixValue, PictureOptimizationValue, GammaStartValue, GammaShift, savedCompensateValue);
            SetPMDMData();
        }

        /// <summary>
        /// Does nothing for a non-positive length or invalid PmData. Otherwise it asks the SDK for
        /// its high-gray list, uses only the count output as the new HighNumber and discards the
        /// list.
        /// </summary>
        private unsafe void MergeHighNumberFromLoadedPm(int bufLen)
        {
            if (bufLen <= 0 || !PmDataIsValid(PmData))
            {
                return;
            }

            try
            {
                int num = 0;
                int outLen = 0;
                // A 100-entry buffer receives the SDK list, but only num is used here.
                int[] list = new int[100];
                fixed (int* pList = &list[0])
                {
                    SDK.GetHighBitsNumList(pList, &num, &outLen);
                }

                // A count of zero or less leaves HighNumber as it was, and so does an exception,
                // which is only logged.
                if (num > 0)
                {
                    HighNumber = num;
                }
            }
            catch (Exception ex)
            {
                LogOperationFailure(nameof(MergeHighNumberFromLoadedPm), ex);
            }
        }

        /// <summary>
        /// 从 PM 读回的档位与 SDK 状态应用到界面会话（GetGammaStart/Step 仅向 SDK 写 startGamma/shift，不改 UI）
        /// </summary>
        private void ApplyHardwareSessionParams(int highNumber, int fixValue, double pictureOptimization, int gammaStart, int gammaShift, double savedCompensateValue)
        {
            // Only forwards to RestoreSessionParamsAfterTimingSync with the same arguments.
            RestoreSessionParamsAfterTimingSync(highNumber, fixValue, pictureOptimization, gammaStart, gammaShift, savedCompensateValue);
        }

        // ==================== 6850 独有参数 ====================
        /// <summary>
        /// 中灰颜色补偿值1（混色补偿，取值0-255）
        /// </summary>
        public int MidGrayColorComp6850One { get; set; }
        /// <summary>
        /// 中灰颜色补偿值2（混色补偿，取值0-255）
        /// </summary>
        public int MidGrayColorComp6850Two { get; set; }
        /// <summary>
        /// 中灰颜色补偿值3（混色补偿，取值0-255）
        /// </summary>
        public int MidGrayColorComp6850Three { get; set; }
        /// <summary>
        /// 设置消隐模式
        /// （0显示亮度正常，1 显示亮度减半）
        /// </summary>
        public void SetColumnBlankingMode6850(int rVal, int gVal, int bVal)
        {
            // Each channel is clamped to 0 or 1 (for example -3 gives 0 and 5 gives 1) and stored
            // before the SDK call. The properties keep the clamped values even if the SDK call
            // throws.
            ColumnBlankingModeOne = ClampColumnBlankingMode6850(rVal);
            ColumnBlankingModeTwo = ClampColumnBlankingMode6850(gVal);
            ColumnBlankingModeThree = ClampColumnBlankingMode6850(bVal);

            try
            {
                SDK.SetColBlankingStatusNew(ColumnBlankingModeOne, ColumnBlankingModeTwo, ColumnBlankingModeThree);
            }
            catch (Exception ex)
            {
                LogOperationFailure(nameof(SetColumnBlankingMode6850), ex);
            }
        }

        /// <summary>
        /// Any value below 0 becomes 0 and any value above 1 becomes 1, so only 0 and 1 reach the
        /// SDK.
        /// </summary>
        private static byte ClampColumnBlankingMode6850(int value)
        {
            if (value < 0)
            {
                return 0;
            }

            if (value > 1)
            {
                return 1;
            }

            return (byte)value;
        }

        /// <summary>
        /// Reads every 6850 parameter from the SDK into properties. Indices 0 to 8 go through
        /// GetParamByIndex, except index 6, which goes through the mid-gray reader that also fills
        /// SlowOpen3.
        /// </summary>
        public void Load6850ExtendParams()
        {
            for (int index = 0; index <= 8; index++)
            {
                // Index 6 is read through GetMidGrayColorComp6850 so that the mid-gray and
                // SlowOpen3 properties are filled together. Calling GetParamByIndex(6) as well is
                // avoided.
                if (index == 6)
                {
                    // 6850：混色补偿单独读取
                    GetMidGrayColorComp6850();
                    continue;
                }

                GetParamByIndex(index);
            }
            // After the indexed parameters come column blanking, the three error channels,
            // FixValue/picture optimization, the 18-bit setting, gamma bits and the custom gamma
            // flag, in that order.
            GetColumnBlankingMode();
            GetHighGrayCompensation12();
            SyncFixValueAndPictureOptimizationFromSdk();
            Get18bitValue();
            SyncGammaBitsFromSdk();
            GetCustomGammaFlagSelf();
        }

        /// <summary>
        /// The SDK update runs first, and the flag is then set to the requested state.
        /// </summary>
        public void SetCustomGamma6850(bool enabled)
        {
            UpdateCustomGamma(enabled);
            CustomGammaFlag = enabled;
        }

        /// <summary>
        /// 获取混色补偿值（中灰颜色补偿值）
        /// 获取3 通道 vc 参数
        /// </summary>
        public unsafe void GetMidGrayColorComp6850()
        {
            try
            {
                int valR = 0;
                int valG = 0;
                int valB = 0;
                // Index 6 is the same table index that SetMidGrayColorComp6850 writes through
                // SetParamByIndex.
                SDK.Get9832VC(6, &valR, &valG, &valB);
                // Each channel is clamped to 0 to 255: an SDK value of 300 gives 255 and -5 gives
                // 0.
                MidGrayColorComp6850One = ClampMidGrayColorComp6850(valR);
                MidGrayColorComp6850Two = ClampMidGrayColorComp6850(valG);
                MidGrayColorComp6850Three = ClampMidGrayColorComp6850(valB);
                // SlowOpen3 与混色补偿同源：按 SDK 值同步，避免界面读数与硬件不一致
                SlowOpen3One = (byte)Math.Min(byte.MaxValue, Math.Max(0, valR));
                SlowOpen3Two = (byte)Math.Min(byte.MaxValue, Math.Max(0, valG));
                SlowOpen3Three = (byte)Math.Min(byte.MaxValue, Math.Max(0, valB));
            }
            catch (Exception ex)
            {
                LogOperationFailure(nameof(GetMidGrayColorComp6850), ex);
            }
        }

        /// <summary>
        /// 从 SDK 同步混色补偿到本对象属性
        /// </summary>
        public void SyncMidGrayColorComp6850FromSdk()
        {
            // Same call as GetMidGrayColorComp6850. The setters below use this name after an SDK
            // change.
            GetMidGrayColorComp6850();
        }

        /// <summary>
        /// Gamma 位移档位
        /// </summary>
        public int GammaBits { get; set; }

        /// <summary>
        /// 从 SDK 读取 Gamma 位移档位
        /// </summary>
        public unsafe void SyncGammaBitsFromSdk()
        {
            try
            {
                int bits = 0;
                // A GammaShift of zero or below is sent as 1, so the query always gets a positive
                // shift: GammaShift 0 queries with 1, and GammaShift 4 queries with 4.
                SDK.GetGammaSeries(GammaShift > 0 ? GammaShift : 1, &bits);
                GammaBits = bits;
            }
            catch (Exception ex)
            {
                LogOperationFailure(nameof(SyncGammaBitsFromSdk), ex);
            }
        }

        /// <summary>
        /// 切换 is18Bit 后从 SDK 同步 Gamma 参数
        /// </summary>
        public void SyncGammaParamsAfter65535Align()
        {
            // After the alignment changes, the default gamma parameters are read first, then the
            // gamma maximum, and last the gamma bits, which depend on GammaShift.
            GetDefaultGammaParaSelf();
            GetGammaMax6619Self();
            SyncGammaBitsFromSdk();
        }

        /// <summary>
        /// 设置 65535 对齐并同步 Gamma 参数
        /// </summary>
        public int Set65535Align6850(int alignVal)
        {
            // Returns the SDK result from the write. If the sync afterwards throws, the exception
            // is logged and 1 is returned.
            try
            {
                int ret = Write65535AlignToSdk(alignVal);
                SyncGammaParamsAfter65535Align();
                return ret;
            }
            catch (Exception ex)
            {
                LogOperationFailure(nameof(Set65535Align6850), ex);
                return 1;
            }
        }

        /// <summary>
        /// 纯底层：写 SDK（不刷新 GammaBits 等 UI 状态）
        /// </summary>
        public int Write65535AlignToSdk(int alignVal)
        {
            try
            {
                // Is18Bit is set before the SDK call, so it keeps the requested value even when
                // the call throws and 1 is returned.
                Is18Bit = alignVal;
                return SDK.Set65535Align(alignVal);
            }
            catch (Exception ex)
            {
                LogOperationFailure(nameof(Write65535AlignToSdk), ex);
                return 1;
            }
        }

        public void SyncGammaStartAndShiftFromSdk()
        {
            // Default gamma parameters first, then the gamma bits, because SyncGammaBitsFromSdk
            // reads GammaShift.
            GetDefaultGammaParaSelf();
            SyncGammaBitsFromSdk();
        }

        public void SyncColBlankTime1FromSdk()
        {
            // Re-reads only table index 7 from the SDK.
            GetParamByIndex(7);
        }

        /// <summary>
        /// Clamps each channel to 0 to 255, mirrors the clamped values into SlowOpen3 and sends
        /// them to the SDK as table index 6.
        /// </summary>
        public void SetMidGrayColorComp6850(int rVal, int gVal, int bVal)
        {
            MidGrayColorComp6850One = ClampMidGrayColorComp6850(rVal);
            MidGrayColorComp6850Two = ClampMidGrayColorComp6850(gVal);
            MidGrayColorComp6850Three = ClampMidGrayColorComp6850(bVal);
            SlowOpen3One = (byte)Math.Min(byte.MaxValue, MidGrayColorComp6850One);
            SlowOpen3Two = (byte)Math.Min(byte.MaxValue, MidGrayColorComp6850Two);
            SlowOpen3Three = (byte)Math.Min(byte.MaxValue, MidGrayColorComp6850Three);
            SetParamByIndex(6, MidGrayColorComp6850One, MidGrayColorComp6850Two, MidGrayColorComp6850Three);
        }

        /// <summary>
        /// Clamps to the 0 to 255 range of the mid-gray compensation: -1 gives 0 and 256 gives 255.
        /// </summary>
        private static int ClampMidGrayColorComp6850(int value)
        {
            if (value < 0)
            {
                return 0;
            }

            if (value > 255)
            {
                return 255;
            }

            return value;
        }
        
        /// <summary>
        /// 从硬件同步画面优化值（SetFixValue: ro_scale / DCS）
        /// </summary>
        public unsafe void SyncFixValueAndPictureOptimizationFromSdk()
        {
            try
            {
                int fixValue = 0;
                double ro = 0d;
                // One SDK call returns both the fix value and the picture optimization value.
                SDK.GetFixValue(&fixValue, &ro);
                FixValue = fixValue;
                // The picture optimization value is normalised and then mirrored into ROScale and
                // into TakePicturesOptimization, which truncates it to a byte. An SDK value of 4.7
                // gives 4.7, 4.7 and 4, and a value of 0 gives 3, 3 and 3.
                PictureOptimizationValue = NormalizePictureOptimizationValue(ro);
                ROScale = PictureOptimizationValue;
                TakePicturesOptimization = (byte)Math.Min(255d, Math.Max(0d, PictureOptimizationValue));
            }
            catch (Exception ex)
            {
                LogOperationFailure(nameof(SyncFixValueAndPictureOptimizationFromSdk), ex);
            }
        }

        public void GetPictureOptimizationValue()
        {
            // Same call as SyncFixValueAndPictureOptimizationFromSdk.
            SyncFixValueAndPictureOptimizationFromSdk();
        }

        /// <summary>
        /// 仅允许 [1,6]；否则静默按 3 处理
        /// </summary>
        private static double NormalizePictureOptimizationValue(double value)
        {
            // For example, 0.5 and 6.01 both return 3, while 1, 3.5 and 6 are returned unchanged.
            if (value < MinPictureOptimizationValue || value > MaxPictureOptimizationValue)
            {
                return DefaultPictureOptimizationValue;
            }

            return value;
        }
        /// <summary>
        /// 设置画面优化值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int SetPictureOptimizationValue(double value)
        {
            try
            {
                // The current FixValue is kept and only the picture optimization changes. The
                // mid-gray and gamma start/shift values are then read back from the SDK.
                ApplyFixValue(FixValue, value);
                SyncMidGrayColorComp6850FromSdk();
                SyncGammaStartAndShiftFromSdk();
                // ApplyFixValue logs its own SDK exceptions without rethrowing, so a failed
                // SetFixValue still returns 0 here.
                return 0;
            }
            catch (Exception ex)
            {
                LogOperationFailure(nameof(SetPictureOptimizationValue), ex);
                return 1;
            }
        }
        /// <summary>
        /// 设置分时接通点
        /// </summary>
        /// <param name="rVal"></param>
        /// <param name="gVal"></param>
        /// <param name="bVal"></param>
        public void SetTimeDivisionOpen(int rVal, int gVal, int bVal)
        {
            // After the base update, mid-gray and SlowOpen3 are read back from the SDK.
            base.SetTimeDivisionOpen(rVal, gVal, bVal);
            SyncMidGrayColorComp6850FromSdk();
        }
        /// <summary>
        /// 运行时更新当前值（不执行 SavingPMDataWithCurrentValue，由上层调用）
        /// </summary>
        public int UpdateCurrent(int valR, int valG, int valB)
        {
            // Mid-gray is read back only when the base call returns 0.
            int ret = base.UpdateCurrent(valR, valG, valB);
            if (ret == 0)
            {
                SyncMidGrayColorComp6850FromSdk();
            }
            return ret;
        }

        /// <summary>
        /// 高灰区补偿盒 0
        /// </summary>
        public double HighGrayCompensationBox1 { get; set; }
        /// <summary>
        /// 高灰区补偿盒 1
        /// </summary>
        public double HighGrayCompensationBox2 { get; set; }
        /// <summary>
        /// 高灰区补偿盒 2
        /// </summary>
        public double HighGrayCompensationBox3 { get; set; }

        /// <summary>
        /// Channel 0, 1 or 2 only, otherwise it returns false with all outputs 0. The SDK's four
        /// values are returned, and the first three are also copied into the channel's properties.
        /// </summary>
        private unsafe bool ReadErrorChannel(int rgb, out double val0, out double val1, out double val2, out double val3)
        {
            val0 = 0d;
            val1 = 0d;
            val2 = 0d;
            val3 = 0d;
            if (rgb < 0 || rgb > 2)
            {
                return false;
            }

            try
            {
                double errorVal0 = 0d;
                double errorVal1 = 0d;
                double errorVal2 = 0d;
                double errorVal3 = 0d;
                // The outputs are assigned only after this call succeeds, so if it throws they
                // stay 0 and false is returned.
                SDK.GetError(rgb, &errorVal0, &errorVal1, &errorVal2, &errorVal3);
                val0 = errorVal0;
                val1 = errorVal1;
                val2 = errorVal2;
                val3 = errorVal3;
                ApplyErrorChannelToProperties(rgb, errorVal0, errorVal1, errorVal2);
                return true;
            }
            catch (Exception ex)
            {
                LogOperationFailure(nameof(ReadErrorChannel), ex);
                return false;
            }
        }

        /// <summary>
        /// Box value, mid-gray and scale for channel rgb. The sbyte casts drop the fractional part:
        /// 12.7 gives 12 and -3.9 gives -3. Any other rgb value changes nothing.
        /// </summary>
        private void ApplyErrorChannelToProperties(int rgb, double val0, double val1, double val2)
        {
            switch (rgb)
            {
                case 0:
                    HighGrayCompensationBox1 = val0;
                    MidGrayColorCompensationOne = (sbyte)val1;
                    HighGraySacleCompensationOne = (sbyte)val2;
                    break;
                case 1:
                    HighGrayCompensationBox2 = val0;
                    MidGrayColorCompensationTwo = (sbyte)val1;
                    HighGraySacleCompensationTwo = (sbyte)val2;
                    break;
                case 2:
                    HighGrayCompensationBox3 = val0;
                    MidGrayColorCompensationThree = (sbyte)val1;
                    HighGraySacleCompensationThree = (sbyte)val2;
                    break;
            }
        }

        /// <summary>
        /// Rejects a channel outside 0 to 2 with 1. Otherwise the channel's properties are updated
        /// after SetError returns, whatever result code it gives, and that code is returned.
        /// </summary>
        private int WriteErrorChannel(int rgb, double val0, double val1, double val2, double val3)
        {
            if (rgb < 0 || rgb > 2)
            {
                return 1;
            }

            try
            {
                int ret = SDK.SetError(0, rgb, val0, val1, val2, val3);
                ApplyErrorChannelToProperties(rgb, val0, val1, val2);
                return ret;
            }
            catch (Exception ex)
            {
                LogOperationFailure(nameof(WriteErrorChannel), ex);
                return 1;
            }
        }

        /// <summary>
        /// Cached box value for the channel, or 0 for any channel outside 0 to 2.
        /// </summary>
        private double GetHighGrayCompensationBoxValue(int rgb)
        {
            switch (rgb)
            {
                case 0: return HighGrayCompensationBox1;
                case 1: return HighGrayCompensationBox2;
                case 2: return HighGrayCompensationBox3;
                default: return 0d;
            }
        }

        /// <summary>
        /// Cached mid-gray compensation for the channel, or 0 for any other index.
        /// </summary>
        private sbyte GetMidGrayColorCompensationValue(int rgb)
        {
            switch (rgb)
            {
                case 0: return MidGrayColorCompensationOne;
                case 1: return MidGrayColorCompensationTwo;
                case 2: return MidGrayColorCompensationThree;
                default: return 0;
            }
        }

        /// <summary>
        /// Cached high-gray scale compensation for the channel, or 0 for any other index.
        /// </summary>
        private sbyte GetHighGraySacleCompensationValue(int rgb)
        {
            switch (rgb)
            {
                case 0: return HighGraySacleCompensationOne;
                case 1: return HighGraySacleCompensationTwo;
                case 2: return HighGraySacleCompensationThree;
                default: return 0;
            }
        }
        /// <summary>
        /// 获取高灰区补偿值
        /// 获取 error 参数
        /// </summary>
        public void GetHighGrayCompensation12()
        {
            // Reads all three channels and ignores the results. It is called for the side effect
            // of updating the channel properties.
            for (int rgb = 0; rgb <= 2; rgb++)
            {
                double val0, val1, val2, val3;
                ReadErrorChannel(rgb, out val0, out val1, out val2, out val3);
            }
        }
        /// <summary>
        /// 设置高灰区补偿值
        /// </summary>
        /// <param name="boxIndex">0~2</param>
        /// <param name="value">补偿值</param>
        /// <returns>0=成功，1=失败</returns>
        public int SetHighGrayCompensation12(int boxIndex, double value)
        {
            // Only boxes 0 to 2 exist, and any other index returns 1 before the SDK is touched.
            if (boxIndex < 0 || boxIndex > 2)
            {
                return 1;
            }

            double val0, val1, val2, val3;
            // The current SDK values are read so that only the box value changes. Setting box 1 to
            // 2.5 writes (2.5, mid, scale, v3) with the other three as read. If the read fails,
            // the cached properties and 0 are used instead.
            if (!ReadErrorChannel(boxIndex, out val0, out val1, out val2, out val3))
            {
                val1 = GetMidGrayColorCompensationValue(boxIndex);
                val2 = GetHighGraySacleCompensationValue(boxIndex);
                val3 = 0d;
            }

            int ret = WriteErrorChannel(boxIndex, value, val1, val2, val3);
            if (ret == 0)
            {
                // Mid-gray and SlowOpen3 are read back only after a successful write.
                SyncMidGrayColorComp6850FromSdk();
            }

            return ret;
        }
        /// <summary>
        /// 设置中灰补偿和高灰系数补偿
        /// </summary>
        /// <param name="rgb">0红 1绿 2蓝</param>
        /// <param name="midGray">混色补偿</param>
        /// <param name="highGrayScale">灰度系数补偿</param>
        /// <returns>0=成功</returns>
        public int SetMidGrayAndHighGrayScaleCompensation(int rgb, double midGray, double highGrayScale)
        {
            if (rgb < 0 || rgb > 2)
            {
                return 1;
            }

            double val0, val1, val2, val3;
            // Same read-modify-write as the box setter, but the box value is kept and the mid-gray
            // and scale values are replaced. If the read fails, the cached box value and 0 are
            // used.
            if (!ReadErrorChannel(rgb, out val0, out val1, out val2, out val3))
            {
                val0 = GetHighGrayCompensationBoxValue(rgb);
                val3 = 0d;
            }

            return WriteErrorChannel(rgb, val0, midGray, highGrayScale, val3);
        }

        /// <summary>
        /// 写入 6850 三通道 error 参数（沿用当前属性值）
        /// </summary>
        public void WriteAllErrorChannelParams()
        {
            // Writes each channel from the cached properties. The fourth value is always 0 here,
            // unlike the single-channel setters, which keep the value the SDK reported.
            for (int rgb = 0; rgb <= 2; rgb++)
            {
                WriteErrorChannel(
                    rgb,
                    GetHighGrayCompensationBoxValue(rgb),
                    GetMidGrayColorCompensationValue(rgb),
                    GetHighGraySacleCompensationValue(rgb),
                    0d);
            }
        }

        public void ApplyModuleSwitchToSdk()
        {
            // Sends ModuleSwitch together with the three open-detection values, with 1 as the
            // first argument.
            UpdateOpenDetectionNew(1, ModuleSwitch, RedOpenDetection, GreenOpenDetection, BlueOpenDetection);
        }

        /// <summary>
        /// 模块开关切换后写入 SDK 并同步 PM，供 UI 保存前调用
        /// </summary>
        public void PersistModuleSwitchToPm()
        {
            // The SDK is updated first so that the snapshot that follows includes the new module
            // switch.
            ApplyModuleSwitchToSdk();
            SetPMDMData();
        }

        /// <summary>
        /// 与 Initailize 相同，但保留传入的模块开关值
        /// </summary>
        public void InitailizePreservingModuleSwitch(bool isTrue, int moduleSwitch)
        {
            // Saves the refresh rate before base.Initailize and then reapplies it. ModuleSwitch is
            // set to the passed value before the refresh rate is restored.
            int savedMaxRefreshRate = MaxRefreshRate;
            base.Initailize(isTrue);
            ModuleSwitch = moduleSwitch;
            RestoreMaxRefreshRateAfterInitailize(savedMaxRefreshRate);
        }

        private void RestoreMaxRefreshRateAfterInitailize(int savedMaxRefreshRate)
        {
            ApplyMaxRefreshRate(savedMaxRefreshRate);
        }

        private void RestoreDclkParamsAfterInitailize(double savedShiftClock, int savedClockPhase)
        {
            ApplyDclkParams(savedShiftClock, savedClockPhase);
        }

        /// <summary>
        /// A shift clock of zero or below skips both the clock and the phase, so neither is sent on
        /// its own.
        /// </summary>
        public void ApplyDclkParams(double shiftClock, int clockPhase)
        {
            if (shiftClock <= 0)
            {
                return;
            }

            ShiftClock = shiftClock;
            UpdateShiftClock(shiftClock);
            ClockPhase = clockPhase;
            UpdateClockPhase(clockPhase);
        }
        /// <summary>
        /// 应用最大刷新率并恢复上层已选档位（高灰/PO/Gamma/补偿），防止切换刷新 Hz 时系数被重算
        /// </summary>
        public void ApplyMaxRefreshRate(int maxRefreshRate)
        {
            // Rates of zero or below are ignored, and nothing is saved or sent.
            if (maxRefreshRate <= 0)  // 0 或负数无效
            {
                return;
            }

            // Saved because changing the refresh rate and rebuilding the list can change these
            // values in the SDK. They are written back below.
            int savedHighNumber = HighNumber;
            int savedFixValue = FixValue;
            double savedPictureOptimization = PictureOptimizationValue;
            int savedGammaStart = GammaStartValue;
            int savedGammaShift = GammaShift;
            double savedCompensateValue = CompensateValue;

            UpdateMaxRefresh(maxRefreshRate);
            // Rebuilds the refresh-rate list from the SDK while keeping the current selection in
            // the list.
            RefreshMaxRefreshRateListKeepCurrent();
            RestoreSessionParamsAfterTimingSync(
                savedHighNumber,
                savedFixValue,
                savedPictureOptimization,
                savedGammaStart,
                savedGammaShift,
                savedCompensateValue);
        }

        /// <summary>
        /// 同步 SDK 刷新率/高灰列表（不改 UI 会话值）
        /// </summary>
        public void UpdateMaxRefreshFromPerformance(int maxRefreshRate)
        {
            // Same non-positive guard as ApplyMaxRefreshRate. The high-gray list is refreshed as
            // well, but no session values are restored.
            if (maxRefreshRate <= 0)
            {
                return;
            }

            UpdateMaxRefresh(maxRefreshRate);
            RefreshHighNumberListKeepCurrent();
            RefreshMaxRefreshRateListKeepCurrent();
        }

        /// <summary>Encoder position the library takes; 0 when bridged by software.</summary>
        public int EncoderPosition { get; set; }

        /// <summary>Puts the chip's sub-field, GCLK and gamma figures into the card's property.</summary>
        public void RefreshScanBoardProperty(ref ScanBoardProperty scanProperty)
        {
            // Sub-field values first, then the gamma maximum and gray depth.
            SyncScanBoardSubFieldParams(scanProperty);
            SetGammaMaxAndGrayDepth(scanProperty);
        }

        public void SyncScanBoardSubFieldParams(ScanBoardProperty scanProperty)
        {
            // A null property is ignored.
            if (scanProperty == null)
            {
                return;
            }

            // Copies SubFrameNum, Factor and the two scan values, cast to bytes, into the card
            // property.
            scanProperty.SubFields = SubFrameNum;
            scanProperty.RefNumPerVs = Factor;
            scanProperty.GCLKPhase = (byte)PositiveScan;
            scanProperty.GCLKDuty = (byte)NegetiveScan;
            // Every sub-field entry gets the same BitsNum. A null or empty array is left as it is.
            if (scanProperty.SubFieldPart != null && scanProperty.SubFieldPart.Length > 0)
            {
                byte bitsPerSub = (byte)BitsNum;
                for (int i = 0; i < scanProperty.SubFieldPart.Length; i++)
                {
                    scanProperty.SubFieldPart[i] = bitsPerSub;
                }
            }
        }

        public void ApplyCompensateValue6850(double compensateValue)
        {
            // The property is set before the SDK call and keeps the new value even if the call
            // throws.
            CompensateValue = compensateValue;
            try
            {
                SDK.SetDeltaK(compensateValue);
            }
            catch (Exception ex)
            {
                LogOperationFailure(nameof(ApplyCompensateValue6850), ex);
            }
        }

        public void ApplyHighNumber(int highNumber)
        {
            // Levels of zero or below are ignored entirely: no SDK call and no property or list
            // change.
            if (highNumber <= 0)
            {
                return;
            }

            try
            {
                SDK.SetHighBitsNum(highNumber);
            }
            catch (Exception ex)
            {
                LogOperationFailure(nameof(ApplyHighNumber), ex);
            }

            // HighNumber is set and the list refreshed even when the SDK call threw, so the UI
            // keeps the requested level.
            HighNumber = highNumber;
            RefreshHighNumberListKeepCurrent();
        }

        /// <summary>
        /// Rebuilds HighNumberList in place from the SDK's list. The current HighNumber is kept and
        /// added to the list when the SDK does not offer it.
        /// </summary>
        private unsafe void RefreshHighNumberListKeepCurrent()
        {
            int savedHighNumber = HighNumber;
            try
            {
                // An existing list instance is reused and cleared rather than replaced.
                if (HighNumberList == null)
                {
                    HighNumberList = new List<int>();
                }
                else if (HighNumberList.Count > 0)
                {
                    HighNumberList.Clear();
                }

                int num;
                int outLen;
                int[] list = new int[100];
                fixed (int* pList = &list[0])
                {
                    SDK.GetHighBitsNumList(pList, &num, &outLen);
                }

                // Only outLen entries are copied from the 100-entry buffer, and the count output
                // is not used here.
                for (int i = 0; i < outLen; i++)
                {
                    HighNumberList.Add(list[i]);
                }
            }
            catch (Exception ex)
            {
                LogOperationFailure(nameof(RefreshHighNumberListKeepCurrent), ex);
            }

            HighNumber = savedHighNumber;
            // For example, an SDK list {4, 6, 8} with a saved level of 12 becomes {4, 6, 8, 12},
            // sorted.
            if (savedHighNumber > 0 && !HighNumberList.Contains(savedHighNumber))
            {
                HighNumberList.Add(savedHighNumber);
                HighNumberList.Sort();
            }
        }

        public void ApplyFixValue(int fixValue, double pictureOptimization)
        {
            // The value is normalised first, so a request of 7 stores and sends 3.
            pictureOptimization = NormalizePictureOptimizationValue(pictureOptimization);
            FixValue = fixValue;
            PictureOptimizationValue = pictureOptimization;
            ROScale = pictureOptimization;
            // The byte mirror truncates the value: 4.7 gives 4. All four properties are set before
            // the SDK call.
            TakePicturesOptimization = (byte)Math.Min(255d, Math.Max(0d, pictureOptimization));
            try
            {
                SDK.SetFixValue(fixValue, pictureOptimization);
            }
            catch (Exception ex)
            {
                LogOperationFailure(nameof(ApplyFixValue), ex);
            }
        }
        /// <summary>
        /// 画面优化值修改，并保持补偿系数不变
        /// </summary>
        public int UpdateFixvalueAndROScale(int fixVal, double pictureOptimization)
        {
            // Compensation is saved because the delta-K reads below can change it. It is written
            // back before the brightness read.
            double savedCompensateValue = CompensateValue;
            try
            {
                ApplyFixValue(fixVal, pictureOptimization);
                // Chip types above 255 use the full chip name. Others use the part after the first
                // underscore, so a name such as "DCS_6850" gives "6850". A name without an
                // underscore throws and 1 is returned.
                string chipNameWithoutPrefix = ChipType > (ChipType)255
                    ? ChipTypeHelper.ChipName(ChipType)
                    : ChipTypeHelper.ChipName(ChipType).Split('_')[1];
                // The default delta-K read runs only for chips named in
                // SDKRelation.SetSystemClock6619MCup.
                if (SDKRelation.SetSystemClock6619MCup.Contains(chipNameWithoutPrefix))
                {
                    GetDefaultDeltaK9929Self();
                }
                GetDeltaKSelf();
                // Brings back the coefficient from entry after the delta-K reads and before the
                // brightness read.
                ApplyCompensateValue6850(savedCompensateValue);
                GetBrightUtilization6619Self();
                return 0;
            }
            catch (Exception ex)
            {
                LogOperationFailure(nameof(UpdateFixvalueAndROScale), ex);
                return 1;
            }
        }

        /// <summary>
        /// Writes the session values back in a fixed order: gamma start and length, the high-gray
        /// level (only if positive), FixValue with picture optimization, and compensation last, so
        /// compensation is the final SDK write.
        /// </summary>
        private void RestoreSessionParamsAfterTimingSync(
            int savedHighNumber,
            int savedFixValue,
            double savedPictureOptimization,
            int savedGammaStart,
            int savedGammaShift,
            double savedCompensateValue)
        {
            // Properties and SDK gamma values are both set, so neither keeps the value from the
            // timing change.
            GammaStartValue = savedGammaStart;
            GammaShift = savedGammaShift;
            UpdateGammaStartValue(savedGammaStart);
            UpdateGammaLengthValue(savedGammaShift);

            if (savedHighNumber > 0)
            {
                ApplyHighNumber(savedHighNumber);
            }

            ApplyFixValue(savedFixValue, savedPictureOptimization);
            ApplyCompensateValue6850(savedCompensateValue);
        }

        /// <summary>
        /// Rebuilds MaxRefreshRateList in place from the SDK and keeps the current rate, adding it
        /// in sorted order when the SDK list lacks it.
        /// </summary>
        private unsafe void RefreshMaxRefreshRateListKeepCurrent()
        {
            int savedMaxRefreshRate = MaxRefreshRate;
            try
            {
                if (MaxRefreshRateList == null)
                {
                    MaxRefreshRateList = new List<int>();
                }
                else if (MaxRefreshRateList.Count > 0)
                {
                    MaxRefreshRateList.Clear();
                }

                int num;
                int outLen;
                int[] list = new int[100];
                fixed (int* pList = &list[0])
                {
                    SDK.GetRefreshRateList6619(pList, &num, &outLen);
                }

                for (int i = 0; i < outLen; i++)
                {
                    MaxRefreshRateList.Add(list[i]);
                }
            }
            catch (Exception ex)
            {
                LogOperationFailure(nameof(RefreshMaxRefreshRateListKeepCurrent), ex);
            }

            MaxRefreshRate = savedMaxRefreshRate;
            // For example, an SDK list {60, 120} with a saved rate of 90 becomes {60, 90, 120}.
            if (savedMaxRefreshRate > 0 && !MaxRefreshRateList.Contains(savedMaxRefreshRate))
            {
                MaxRefreshRateList.Add(savedMaxRefreshRate);
                MaxRefreshRateList.Sort();
            }
        }

        /// <summary>
        /// 先对齐峰值与 SDK 行时序，再配置/保存，避免刷新率列表重算导致 HighNumber 等被默认覆盖
        /// </summary>
        private void SyncRowTimingContext(int maxRefreshRate)
        {
            // The shift clock is sent again before the refresh rate so the SDK computes row timing
            // from it. Each step is skipped when its value is zero or below.
            if (ShiftClock > 0)
            {
                UpdateShiftClock(ShiftClock);
            }

            if (maxRefreshRate > 0)
            {
                ApplyMaxRefreshRate(maxRefreshRate);
            }
        }

        /// <summary>
        /// PM 读入后：先重算刷新率/OE/行拉低等与当前档位联动的 SDK 参数，再回写档位与相关系数
        /// </summary>
        public void RebuildTimingContextAfterPmLoad()
        {
            // A rate of zero or below is passed as 0, which makes SyncRowTimingContext skip the
            // refresh-rate step.
            int maxRefreshRate = MaxRefreshRate > 0 ? MaxRefreshRate : 0;
            int savedHighNumber = HighNumber;
            int savedFixValue = FixValue;
            double savedPictureOptimization = PictureOptimizationValue;
            int savedGammaStart = GammaStartValue;
            int savedGammaShift = GammaShift;
            double savedCompensateValue = CompensateValue;
            // The clock phase is saved here because the timing sync below can change it before it
            // is written again.
            int savedClockPhase = ClockPhase;

            // 对齐最大刷新率与 SDK 行时序
            SyncRowTimingContext(maxRefreshRate);
            // OE levels are sent from the current properties, but the clock phase comes from the
            // saved value.
            UpdateOEHiLevel(OEHiLevel);
            UpdateOELoLevel(OELoLevel);
            UpdateClockPhase(savedClockPhase);

            // 刷新率变更链路会重算高灰/FixValue/Delta 等；此处再写回与 PM 读入一致的值
            RestoreSessionParamsAfterTimingSync(
                savedHighNumber,
                savedFixValue,
                savedPictureOptimization,
                savedGammaStart,
                savedGammaShift,
                savedCompensateValue);

            // 在会话值已确定后，再读行显示/行拉低相关档位
            GetRowBankingModeSelf();
            GetRowPullVoltageSelf();
            GetRowPullVoltageCutSelf();
        }

        /// <summary>
        /// Used by UpdateParamaters. Saves the row elimination, row-down voltage, clamp and shadow
        /// values together with the session values, runs the timing sync, then writes all of them
        /// back to the SDK.
        /// </summary>
        private void SyncRowTimingParamsBeforePmSnapshot(int maxRefreshRate)
        {
            int savedRowShadow = RowShadow;
            int savedShadowThree = ShadowThree;
            int savedShadowZone = ShadowZone;
            int savedRowEliminateOne = RowEliminateModeOne;
            int savedRowEliminateTwo = RowEliminateModeTwo;
            int savedRowEliminateThree = RowEliminateModeThree;
            int savedRowDownOne = RowDownVoltagePointOne;
            int savedRowDownTwo = RowDownVoltagePointTwo;
            int savedRowDownThree = RowDownVoltagePointThree;
            int savedRowClampOne = RowDownVoltageClampPointOne;
            int savedRowClampTwo = RowDownVoltageClampPointTwo;
            int savedRowClampThree = RowDownVoltageClampPointThree;
            int savedClockPhase = ClockPhase;
            int savedHighNumber = HighNumber;
            int savedFixValue = FixValue;
            double savedPictureOptimization = PictureOptimizationValue;
            int savedGammaStart = GammaStartValue;
            int savedGammaShift = GammaShift;
            double savedCompensateValue = CompensateValue;

            SyncRowTimingContext(maxRefreshRate);
            UpdateOEHiLevel(OEHiLevel);
            UpdateOELoLevel(OELoLevel);
            UpdateClockPhase(savedClockPhase);

            // Row settings are sent after the timing sync so the values from before the sync are
            // the ones that stay.
            UpdateRowEliminateMode(savedRowEliminateOne, savedRowEliminateTwo, savedRowEliminateThree);
            UpdateRowDownVoltagePoint(savedRowDownOne, savedRowDownTwo, savedRowDownThree);
            UpdateRowDownVoltageClampPoint(savedRowClampOne, savedRowClampTwo, savedRowClampThree);
            UpdateRowShadow(savedRowShadow);
            UpdateShadowThree(savedShadowThree);
            UpdateShadowZone(savedShadowZone);

            RestoreSessionParamsAfterTimingSync(
                savedHighNumber,
                savedFixValue,
                savedPictureOptimization,
                savedGammaStart,
                savedGammaShift,
                savedCompensateValue);
        }
        /// <summary>
        /// 更新参数
        /// </summary>
        /// <param name="isTrue">是否配置FPGA </param>
        public override void UpdateParamaters(bool isTrue)
        {
            // Saves the module switch and session values, marks the high-gray level as the commit
            // override and blocks snapshots. It then runs the timing sync, the base update and the
            // 6850 parameter writes, and ends with one snapshot.
            int savedModuleSwitch = ModuleSwitch;
            int savedMaxRefreshRate = MaxRefreshRate;
            int savedHighNumber = HighNumber;
            int savedFixValue = FixValue;
            double savedPictureOptimization = PictureOptimizationValue;
            int savedGammaStart = GammaStartValue;
            int savedGammaShift = GammaShift;
            double savedCompensateValue = CompensateValue;
            // The level is also kept as the commit override, so the final SetPMDMData applies it
            // even if HighNumber changes during the steps below.
            SetPmCommitSessionParams(savedHighNumber);

            _suppressIntermediatePmSnapshot = true;
            try
            {
                // A rate of zero or below makes SyncRowTimingContext skip the refresh-rate step.
                int maxRefreshRate = savedMaxRefreshRate > 0 ? savedMaxRefreshRate : MaxRefreshRate;
                SyncRowTimingParamsBeforePmSnapshot(maxRefreshRate);
                RestoreSessionParamsAfterTimingSync(
                    savedHighNumber,
                    savedFixValue,
                    savedPictureOptimization,
                    savedGammaStart,
                    savedGammaShift,
                    savedCompensateValue);

                // Runs between two session restores, so any values the base update recomputes are
                // replaced afterwards.
                base.UpdateParamaters(isTrue);

                // Table indices 4 to 8 are sent from the properties. Index 6 goes through
                // SetMidGrayColorComp6850, which also clamps it and mirrors it into SlowOpen3.
                this.SetParamByIndex(4, (int)SlowOpen1One, (int)SlowOpen1Two, (int)SlowOpen1Three);
                this.SetParamByIndex(5, SlowOpen2One, SlowOpen2Two, SlowOpen2Three);
                SetMidGrayColorComp6850(MidGrayColorComp6850One, MidGrayColorComp6850Two, MidGrayColorComp6850Three);
                this.SetParamByIndex(7, (int)LowAshClampSwitchR, (int)LowAshClampSwitchG, (int)LowAshClampSwitchB);
                this.SetParamByIndex(8, (int)LowAshClampOpenPositionR, (int)LowAshClampOpenPositionG, (int)LowAshClampOpenPositionB);
                WriteAllErrorChannelParams();

                // The module switch from before the base update is written back.
                ModuleSwitch = savedModuleSwitch;
                RestoreSessionParamsAfterTimingSync(
                    savedHighNumber,
                    savedFixValue,
                    savedPictureOptimization,
                    savedGammaStart,
                    savedGammaShift,
                    savedCompensateValue);
            }
            finally
            {
                // Cleared even when a step throws. In that case the exception propagates and the
                // final writes, snapshot and override clearing below do not run.
                _suppressIntermediatePmSnapshot = false;
            }

            // With snapshots allowed again, the session and module values are written once more
            // and the one SetPMDMData captures the result.
            ApplyFixValue(savedFixValue, savedPictureOptimization);
            ApplyModuleSwitchToSdk();
            ApplyCompensateValue6850(savedCompensateValue);
            SetPMDMData();
            // The override is dropped so later snapshots use HighNumber.
            ClearPmCommitSessionParams();
        }

        /// <summary>
        /// 用当前 PM 资料重新加载 SDK 在线参数
        /// </summary>
        public unsafe bool RestoreSdkFromPmData()
        {
            // Invalid or all-zero PmData returns false without touching the SDK.
            if (!PmDataIsValid(PmData))
            {
                return false;
            }

            try
            {
                SDK.iniDLL6619(37);
                // At most DataLength*2 bytes are sent. An SDK exception is logged and false is
                // returned.
                int bufLen = Math.Min(PmData.Length, Constants.DataLength * 2);
                fixed (byte* pPmData = &PmData[0])
                {
                    SDK.loadConfigBuffer6619(pPmData, bufLen);
                }

                return true;
            }
            catch (Exception ex)
            {
                LogOperationFailure(nameof(RestoreSdkFromPmData), ex);
                return false;
            }
        }

        /// <summary>
        /// 将 ExtendProperty 中的特有参数下发到 SDK（不重置基础值）。
        /// </summary>
        public void ApplySpecialParamsToSdk()
        {
            // Sends table indices 4 to 8 and the error channels first, then column blanking and
            // the module switch, all from the current properties.
            SetParamByIndex(4, (int)SlowOpen1One, (int)SlowOpen1Two, (int)SlowOpen1Three);
            SetParamByIndex(5, SlowOpen2One, SlowOpen2Two, SlowOpen2Three);
            SetMidGrayColorComp6850(MidGrayColorComp6850One, MidGrayColorComp6850Two, MidGrayColorComp6850Three);
            SetParamByIndex(7, (int)LowAshClampSwitchR, (int)LowAshClampSwitchG, (int)LowAshClampSwitchB);
            SetParamByIndex(8, (int)LowAshClampOpenPositionR, (int)LowAshClampOpenPositionG, (int)LowAshClampOpenPositionB);
            WriteAllErrorChannelParams();
            // The stored bytes are clamped again, so only 0 or 1 reach the SDK.
            SetColumnBlankingMode6850(ColumnBlankingModeOne, ColumnBlankingModeTwo, ColumnBlankingModeThree);
            ApplyModuleSwitchToSdk();
        }

        /// <summary>
        /// 将当前会话中的画面参数下发到 SDK（不包含特有参数）。
        /// 重点：保证 FixValue/PictureOptimization/CompensateValue/HighNumber 与当前 UI 会话一致。
        /// </summary>
        public void ApplySessionParamsToSdk()
        {
            // Gamma first, then the high-gray level if positive, FixValue with picture
            // optimization, and compensation last. This is the same order as
            // RestoreSessionParamsAfterTimingSync, but it uses the live properties.
            UpdateGammaStartValue(GammaStartValue);
            UpdateGammaLengthValue(GammaShift);

            if (HighNumber > 0)
            {
                ApplyHighNumber(HighNumber);
            }

            ApplyFixValue(FixValue, PictureOptimizationValue);
            ApplyCompensateValue6850(CompensateValue);
        }

        /// <summary>
        /// PM 数据已加载后的一次性下发：先 PM，再会话参数，再特有参数。
        /// </summary>
        public void PrepareSdkBeforeReloadUI()
        {
            // The PM goes to the SDK first, then the session and special values. The properties
            // are then read back from the SDK, and a failed PM restore does not stop the later
            // steps.
            RestoreSdkFromPmData();
            ApplySessionParamsToSdk();
            ApplySpecialParamsToSdk();
            Load6850ExtendParams();
            // Uses FixValue and PictureOptimizationValue as Load6850ExtendParams just read them
            // from the SDK, and sends them back.
            ApplyFixValue(FixValue, PictureOptimizationValue);
            ApplyCompensateValue6850(CompensateValue);
            if (HighNumber > 0)
            {
                ApplyHighNumber(HighNumber);
            }
        }

        /// <summary>
        /// 按参数表索引设置 VC 并同步到本对象属性（索引 4~8）；其余索引直接使用基类 SetParamByIndex。
        /// </summary>
        public void Set9832VcByIndexAndSync(int index, int rVal, int gVal, int bVal)
        {
            // For indices 4 to 8 the matching properties are updated before the SDK write. Byte
            // casts keep only the low 8 bits, so 300 gives 44, while index 5 keeps full ints.
            switch (index)
            {
                case 4:
                    SlowOpen1One = (byte)rVal;
                    SlowOpen1Two = (byte)gVal;
                    SlowOpen1Three = (byte)bVal;
                    break;
                case 5:
                    SlowOpen2One = rVal;
                    SlowOpen2Two = gVal;
                    SlowOpen2Three = bVal;
                    break;
                case 6:
                    // Index 6 is handled entirely by SetMidGrayColorComp6850, which clamps to 0 to
                    // 255 and writes to the SDK itself.
                    SetMidGrayColorComp6850(rVal, gVal, bVal);
                    return;
                case 7:
                    LowAshClampSwitchR = (byte)rVal;
                    LowAshClampSwitchG = (byte)gVal;
                    LowAshClampSwitchB = (byte)bVal;
                    break;
                case 8:
                    LowAshClampOpenPositionR = (byte)rVal;
                    LowAshClampOpenPositionG = (byte)gVal;
                    LowAshClampOpenPositionB = (byte)bVal;
                    break;
                default:
                    // Indices outside 4 to 8 only reach the SDK, and no property changes.
                    SetParamByIndex(index, rVal, gVal, bVal);
                    return;
            }

            SetParamByIndex(index, rVal, gVal, bVal);
        }

        public override bool CopyTo(object obj)
        {
            // The base copy must succeed first. The 6850 fields are copied only when the target is
            // also this type, and other targets still return true.
            if (!base.CopyTo(obj))
            {
                return false;
            }

            ChipLS6850ExtendProperty other = obj as ChipLS6850ExtendProperty;
            if (other != null)
            {
                other.PictureOptimizationValue = PictureOptimizationValue;
                // The target's ROScale is taken from PictureOptimizationValue, not from this
                // object's ROScale.
                other.ROScale = PictureOptimizationValue;
                other.MidGrayColorComp6850One = MidGrayColorComp6850One;
                other.MidGrayColorComp6850Two = MidGrayColorComp6850Two;
                other.MidGrayColorComp6850Three = MidGrayColorComp6850Three;
                other.HighGrayCompensationBox1 = HighGrayCompensationBox1;
                other.HighGrayCompensationBox2 = HighGrayCompensationBox2;
                other.HighGrayCompensationBox3 = HighGrayCompensationBox3;
                other.GammaBits = GammaBits;
                // The target's SlowOpen3 is rebuilt from this object's mid-gray values, clamped to
                // 0 to 255, instead of being copied.
                other.SlowOpen3One = (byte)Math.Min(byte.MaxValue, Math.Max(0, MidGrayColorComp6850One));
                other.SlowOpen3Two = (byte)Math.Min(byte.MaxValue, Math.Max(0, MidGrayColorComp6850Two));
                other.SlowOpen3Three = (byte)Math.Min(byte.MaxValue, Math.Max(0, MidGrayColorComp6850Three));
                other.CustomGammaFlag = CustomGammaFlag;
            }
            return true;
        }

        public override object Clone()
        {
            // Returns null when CopyTo fails, so callers must check the result.
            ChipLS6850ExtendProperty newObj = new ChipLS6850ExtendProperty();
            if (CopyTo(newObj))
            {
                return newObj;
            }
            return null;
        }
        /// <summary>
        /// 更新透传模式开关
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public unsafe int UpdatePassThrough(bool val)
        {
            // true maps to 1 and false to 0. PassThroughMode is set before the SDK call.
            int passThrough = 0;
            if (val)
            {
                passThrough = 1;
            }
            PassThroughMode = passThrough;

            // Returns the SDK result of the mode change. The gamma maximum is then read back into
            // GammaMaxValue.
            int num = SDK.Set16to16Mode(passThrough);
            int gammaMax;
            SDK.GetGammaMax6619(&gammaMax);
            base.GammaMaxValue = gammaMax;
            return num;
        }

        /// <summary>
        /// 统一处理运行时 SDK 调用异常：优雅降级并记录日志，避免吞异常。
        /// </summary>
        private static void LogOperationFailure(string methodName, Exception ex)
        {
            // Writes the error only when the error level is enabled. The exception is never
            // rethrown, so callers carry on with their fallback values.
            if (Logger.IsErrorEnabled)
            {
                Logger.Error($"{nameof(ChipLS6850ExtendProperty)} >> {methodName} >> failed: {ex}", ex);
            }
        }

        /// <summary>
        /// A single logger is shared by all instances and static helpers of this class.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ChipLS6850ExtendProperty));
    }
}
