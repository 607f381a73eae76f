/*
 * Converts a receiver card's cabinet software settings between three forms: the card's
 * configuration objects, an NcPSoftSpaceMode object, and a 512-byte block with fixed byte offsets.
 * UpdateCardSoft fills the mode object from the card's cabinet, chip, image-quality and
 * function-flag settings. ConvertSpacetoData then packs that object into the block. Going the
 * other way, ConvertDataToNcpSpace unpacks a read block into a new mode object, and
 * UpdateSoftWareInfoToCard copies the object back into the card's configuration. The smaller Get
 * helpers cut fixed slices out of a block, and ConvertDataToNcpSpaceByBin builds a partial object
 * from a short separate byte layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Nova.DMLayer.Object.ScanBoard.Mode;
using Nova.DMLayer.Object;

using System.Reflection;
using Common.Params;
using Nova.SampleFrameWork.Common;
using Nova.DMLayer.Object.ScanBoard;
using Common.ImageQuality.CommonData;
using Common.Log;

namespace ScanBoardAccessor.Opration
{
    /// <summary>
    /// Stateless static helpers; all offsets used here refer to the same 512-byte layout, so a
    /// change to one offset must be matched in both the packing and unpacking methods.
    /// </summary>
    public class CovertOperate
    {
        /// <summary>
        /// Packs every field of the mode object into a new zeroed 512-byte block and returns it;
        /// bytes no line writes stay zero. Multi-byte numbers are stored low byte first. Besides
        /// mode, the result depends on global flags (irregular cabinet, new 22-bit support, smart
        /// module) and on the receiver card instance's module threshold config. isSend only affects
        /// byte 8.
        /// </summary>
        public static byte[] ConvertSpacetoData(NcPSoftSpaceMode mode, bool isSend = true)
        {
            byte[] data = new byte[512];
            try
            {
                // The valid tag constant is written both into the block and back into mode, so the
                // caller's object is changed as a side effect.
                data[0] = mode.NCPValidTag = (byte)NcPSoftSpaceMode.NCPValidTagValue;
                data[1] = mode.NCPSoftSpaceVerision;
                data[2] = mode.NcpMajorVerSion;
                data[3] = mode.NcpMinorVerSion;
                data[4] = mode.NcpReviseVerSion;
                data[5] = mode.NcpModifiedVerSion;
                data[6] = mode.NCPStatus;
                data[7] = mode.NcpLastVersion;
                // Byte 8 is 0 only when isSend is true and the cabinet is not irregular; every
                // other combination writes 5. For example, isSend=false always gives 5.
                data[8] = (byte)(!(isSend && !ConstValue.Instance.IsIrRegularCabinet) ? 5 : 0);
                data[9] = (byte)mode.CabinetSolutionTypeId;

                // Manufacturer occupies bytes 160..191 as ASCII; cabinet name occupies 192..223 as
                // UTF-8. Both are cut to 32 bytes, and unused bytes stay zero from the fresh
                // buffer, which lets the reader stop at the first NUL.
                SetData(data, mode.ManufactureName, 160, 32, false);
                SetData(data, mode.CabinetName, 192, 32, true);

                // The five cabinet dimensions are 16-bit little-endian pairs at 224..233, holding
                // the scaled integers UpdateCardSoft computes. For example, CabinetWeight 1250
                // (0x04E2) gives byte 224 = 0xE2 and byte 225 = 0x04.
                data[224] = (byte)mode.CabinetWeight;
                data[225] = (byte)(mode.CabinetWeight >> 8);
                data[226] = (byte)mode.CabinetSpacing;
                data[227] = (byte)(mode.CabinetSpacing >> 8);
                data[228] = (byte)mode.CabinetWidth;
                data[229] = (byte)(mode.CabinetWidth >> 8);
                data[230] = (byte)mode.CabinetHigh;
                data[231] = (byte)(mode.CabinetHigh >> 8);
                data[232] = (byte)mode.CabinetPower;
                data[233] = (byte)(mode.CabinetPower >> 8);

                data[250] = 5;
                // The string fields are written in a fixed order. Order number fills 251..270,
                // receive card name fills 234..249, and the driver and decode IC names fill
                // 288..303 and 304..319. Byte 271 holds the GUID flag, and the GUID starts at 272.
                SetData(data, mode.OrderNo, 251, 20, false);
                SetData(data, mode.ReceiveCardName, 234, 16, false);
                SetData(data, mode.DriverICName, 288, 16);
                SetData(data, mode.DecodeICName, 304, 16);
                data[320] = mode.DisplayLatency;

                // VsFreMax is stored low byte first at 321/322, holding the value scaled by 100 in
                // UpdateCardSoft.
                data[321] = (byte)mode.VsFreMax;
                data[322] = (byte)(mode.VsFreMax >> 8);

                data[323] = mode.PowerApplyNum;
                data[324] = mode.CabinetFan;
                data[325] = mode.DotDetectMode;

                data[331] = mode.CabinetLCDSupport;
                data[332] = mode.SmartLedTemperatureSupport;
                data[333] = mode.SmartLedtVoltageSupport;
                data[334] = mode.TempCalibrationSupport;
                data[335] = mode.DetectPointSupport;

                data[337] = mode.VirtualMode;
                data[338] = mode.VirtualType;
                data[340] = mode.ScanCount; //增加了扫描段配置命令

                // Module threshold values come from a global receiver card instance, not from
                // mode. When that config is null, bytes 343..348 stay zero.
                var threshold = CommonConstValue.Instance.ReceiverCardInstance.ControlParam.ModuleThreshodeConfig;
                if (threshold != null)
                {
                    data[342] = 5;
                    // Voltages are stored in tenths. For example, 4.5 becomes 45. A value above
                    // 25.5 no longer fits one byte after scaling.
                    data[343] = (byte)((threshold.VoltageFaultMinVal) * 10);
                    data[344] = (byte)(threshold.VoltageFaultMaxVal * 10);
                    // Temperatures use sign-and-magnitude like GetDataBy8bitPosAndNeg: a negative
                    // value is stored as its magnitude plus 128. For example, -20 becomes 148
                    // (0x94), and 60 stays 60.
                    data[345] = (byte)(threshold.TempFaultMinVal < 0 ? 0 - threshold.TempFaultMinVal + 128 : threshold.TempFaultMinVal);
                    data[346] = (byte)(threshold.TempFaultMaxVal < 0 ? 0 - threshold.TempFaultMaxVal + 128 : threshold.TempFaultMaxVal);
                    data[347] = (byte)(threshold.TempWarnMinVal < 0 ? 0 - threshold.TempWarnMinVal + 128 : threshold.TempWarnMinVal);
                    data[348] = (byte)(threshold.TempWarnMaxVal < 0 ? 0 - threshold.TempWarnMaxVal + 128 : threshold.TempWarnMaxVal);
                }

                data[387] = (byte)mode.ColorTmpSpeedEnable;


                data[394] = mode.IsChannelScan; //通道扫描的标识
                data[395] = mode.NCPFreqPerSet;


                data[448] = (byte)mode.ColorTemperature;
                data[449] = (byte)(mode.ColorTemperature >> 8);

                data[458] = 2; //是否能存UTF8配置

                data[511] = mode.ModeID;

                // BitConverter gives the machine's byte order. On a little-endian machine, element
                // 0 is the low byte, which matches the low-first reads in ConvertDataToNcpSpace
                // and GetBrightnessInfo.
                byte[] brightness = BitConverter.GetBytes(mode.PeakBrightness);
                data[460] = brightness[0];
                data[461] = brightness[1];
                byte[] maxBrightness = BitConverter.GetBytes(mode.MaxBrightness);
                data[462] = maxBrightness[0];
                data[463] = maxBrightness[1];

                // Without new 22-bit support, fixed defaults are written (coefficient 2, number 0)
                // instead of the mode's values; only the low byte of each 16-bit value is kept.
                var valueGrayCoefficient = ConstFunctionList.Instance.IsSupportNew22bit == false ? (UInt16)2 : mode.Open22bitGrayCoefficient;
                var valueGrayNumber = ConstFunctionList.Instance.IsSupportNew22bit == false ? (UInt16)0 : mode.Open22bitGrayNumber;
                data[465] = (byte)valueGrayCoefficient;
                data[466] = (byte)valueGrayNumber;
                data[467] = mode.GammaLumRatio;
               
                // The GUID flag at 271 is 5 when enabled, otherwise 0. The GUID bytes themselves
                // are copied from 272 for the array's full length, so a GUID longer than 240 bytes
                // would run past the block end and throw.
                data[271] = mode.GuidEnabled ? (byte)5 : (byte)0; 

                data[481] = mode.ImageQuality21NewEnable ? (byte)1 : (byte)0; //21新的画质调整设置
                if (mode.CabinetGUID != null)
                {
                    Buffer.BlockCopy(mode.CabinetGUID, 0, data, 272, mode.CabinetGUID.Length);
                }
                // Byte 342 is assigned again here, so after this line it holds
                // mode.IsSupportModuleThreshold regardless of the 5 written in the threshold block
                // above.
                data[342] = mode.IsSupportModuleThreshold;

                // Fan start and stop temperatures are cast to a byte, and bit 7 is forced on when
                // the value is negative. Positive values up to 127 are stored unchanged.
                byte StartFanTemperatureValue = (byte)mode.FanStartTemperature;
                if (mode.FanStartTemperature < 0)
                {
                    StartFanTemperatureValue |= 0x80;
                }
                data[352] = StartFanTemperatureValue;

                byte StopFanTemperatureValue = (byte)mode.FanStopTemperature;
                if (mode.FanStopTemperature < 0)
                {
                    StopFanTemperatureValue |= 0x80;
                }
                data[353] = StopFanTemperatureValue;

                // Fan alarm and fan error are 16-bit values stored low byte first at 354/355 and
                // 356/357; byte 388 holds the fan-speed flag as 5 or 0.
                data[388] = (byte)(mode.CabinetFanSpeedEnabled ? 5 : 0);
                data[354] = (byte)mode.CabinetFanAlarm;
                data[355] = (byte)((mode.CabinetFanAlarm) >> 8);
                data[356] = (byte)mode.CabinetFanError;
                data[357] = (byte)((mode.CabinetFanError) >> 8);

                data[358] = mode.IsSupportSmokeMonitor;
                data[359] = mode.CabinetDoorMonitor;
                // Cabinet voltage limits are scaled by 10 into one byte each, the same as the
                // threshold voltages. The other limits are stored as already encoded by
                // UpdateCardSoft (sign-and-magnitude for temperatures).
                data[360] = (byte)(mode.CabinetVolltageAlarmMin * 10);
                data[361] = (byte)(mode.CabinetVolltageAlarmMax * 10);
                data[362] = (byte)mode.CabinetTemperatureAlarmMin;
                data[363] = (byte)mode.CabinetTemperatureAlarmMax;
                data[364] = (byte)mode.CabinetTemperatureErrorMin;
                data[365] = (byte)mode.CabinetTemperatureErrorMax;
                data[366] = (byte)mode.CabinetHumidityAlarmMin;
                data[367] = (byte)mode.CabinetHumidityAlarmMax;
                data[368] = (byte)mode.RvCardTemperatureAlarmMin;
                data[369] = (byte)mode.RvCardTemperatureAlarmMax;
                data[370] = (byte)mode.RvCardTemperatureErrorMin;
                data[371] = (byte)mode.RvCardTemperatureErrorMax;
                data[372] = (byte)mode.IsSupportVolDetection;
                data[373] = (byte)mode.IsCabineTemperatureMonitor;
                data[374] = (byte)mode.IsCabineHumidityMonitor;
                data[375] = (byte)mode.IsRvCardTemperatureMonitor;
                data[376] = (byte)mode.IsModuleCableMonitor;
                data[377] = (byte)mode.IsRvCardPhyTemperatureMonitor;
                data[378] = (byte)mode.RvCardPhyTemperatureAlarmMin;
                data[379] = (byte)mode.RvCardPhyTemperatureAlarmMax;
                data[380] = (byte)mode.RvCardPhyTemperatureErrorMin;
                data[381] = (byte)mode.RvCardPhyTemperatureErrorMax;

                bool phymoniter = mode.IsModuleCableMonitor == 5;
                // Byte 382 is 5 only when the global smart-module switch is on and module cable
                // monitoring is stored as 5; otherwise it is 0.
                data[382] = ConstFunctionList.Instance.SmartModEnabled && phymoniter ? (byte)5 : (byte)0;

                // The check flags become single bits across two bytes. The data checks R, G and B
                // use bits 0..2 of byte 383, bit 3 is left clear, and decode checks A..D use bits
                // 4..7. Decode checks E, LAT, OE, Dclk and CTRL use bits 0..4 of byte 384.
                byte value1 = (byte)(mode.IsCheckDataR ? 1 : 0);
                byte value2 = (byte)((mode.IsCheckDataG ? 1 : 0) << 1);
                byte value3 = (byte)((mode.IsCheckDataB ? 1 : 0) << 2);

                byte value4 = (byte)((mode.IsCheckDecodeA ? 1 : 0) << 4);
                byte value5 = (byte)((mode.IsCheckDecodeB ? 1 : 0) << 5);
                byte value6 = (byte)((mode.IsCheckDecodeC ? 1 : 0) << 6);
                byte value7 = (byte)((mode.IsCheckDecodeD ? 1 : 0) << 7);
                byte value8 = (byte)(mode.IsCheckDecodeE ? 1 : 0);
                byte value9 = (byte)((mode.IsCheckDecodeLAT ? 1 : 0) << 1);
                byte value10 = (byte)((mode.IsCheckDecodeOE ? 1 : 0) << 2);
                byte value11 = (byte)((mode.IsCheckDecodeDclk ? 1 : 0) << 3);
                byte value12 = (byte)((mode.IsCheckDecodeCTRL ? 1 : 0) << 4);
                // Adding works like OR here because every value has a different bit. For example,
                // R, B and A set gives 1 + 4 + 16 = 21.
                data[383] = (byte)(value1 + value2 + value3 + value4 + value5 + value6 + value7);
                data[384] = (byte)(value8 + value9 + value10 + value11 + value12);

                // The gamma start value is split low byte first into 478/479, and the step value
                // goes to 480. GetLSGammaData later reads back exactly these three bytes.
                data[478] = (byte)mode.GammaStartValue;
                data[479] = (byte)(mode.GammaStartValue >> 8);
                data[480] = mode.GammaStepValue;

                return data;
            }
            catch (Exception ex)
            {
                // On any exception the error is logged and rethrown, so no partly filled buffer
                // reaches the caller.
                LogHelper.WriteLog(new MsgInfo { Caption = "", Content = ex.ToString() });
                throw;
            }
        }

        /// <summary>
        /// Returns a copy of the first 450 bytes of the block; data must hold at least 450 bytes,
        /// or Array.Copy throws.
        /// </summary>
        public static byte[] GetCabnietData(byte[] data)
        {
            byte[] cabnietData = new byte[450];
            System.Array.Copy(data, 0, cabnietData, 0, cabnietData.Length);
            return cabnietData;
        }


        /// <summary>
        /// Returns bytes 391..511 (121 bytes, ending exactly at the 512-byte block end). This range
        /// includes the driver chip version bytes 391..393 that ConvertDataToNcpSpace decodes.
        /// </summary>
        public static byte[] GetCabnietdataTruncationData(byte[] data)   //截取其他没有新存储的数据
        {
            byte[] cabnietData = new byte[121];
            System.Array.Copy(data, 391, cabnietData, 0, cabnietData.Length);
            return cabnietData;
        }

        /// <summary>
        /// Returns bytes 478..480 (gamma start low and high byte, step), or null when data is null
        /// or shorter than 481 bytes.
        /// </summary>
        public static byte[] GetLSGammaData(byte[] data)
        {
            if (data == null || data.Length < 481)
            {
                return null;
            }
            byte[] cabnietData = new byte[3];
            System.Array.Copy(data, 478, cabnietData, 0, cabnietData.Length);
            return cabnietData;
        }

        /// <summary>
        /// Wraps the mode ID byte at 511 in a one-element array; the caller must pass at least 512
        /// bytes.
        /// </summary>
        public static byte[] CommonData(byte[] data)
        {
            byte[] dataBytes = new byte[1];
            dataBytes[0] = data[511];
            return dataBytes;
        }

        /// <summary>
        /// Wraps byte 458 in a one-element array, the byte ConvertSpacetoData always sets to 2.
        /// </summary>
        public static byte[] UTFData(byte[] data)
        {
            byte[] dataBytes = new byte[1];
            dataBytes[0] = data[458];
            return dataBytes;
        }

        /// <summary>
        /// Copies peak brightness (460/461) and max brightness (462/463) into result bytes 0..3,
        /// and the gamma luminance ratio (467) into byte 7. Result bytes 4..6 are left zero.
        /// </summary>
        public static byte[] GetBrightnessInfo(byte[] data)
        {
            byte[] dataBytes = new byte[8];
            dataBytes[0] = data[460];
            dataBytes[1] = data[461];
            dataBytes[2] = data[462];
            dataBytes[3] = data[463];
            dataBytes[7] = data[467];
            return dataBytes;
        }

        /// <summary>
        /// Returns the two 22-bit gray bytes at 465 (coefficient) and 466 (number).
        /// </summary>
        public static byte[] Get22bitNewInfo(byte[] data)
        {
            byte[] dataBytes = new byte[2];
            dataBytes[0] = data[465];
            dataBytes[1] = data[466];
            return dataBytes;
        }

        /// <summary>
        /// Update the card object software configure
        /// </summary>
        /// <param name="card">The card object</param>
        public static void UpdateCardSoft(ReceiverCard card)
        {
            // Null-conditional access means a null card, ncp space, construction info or either
            // property set ends the method with no change.
            var ncpSpace = card?.NcpSpace;
            var CabinetPropertySet = card?.ConstData?.CabinetConstructionInfo?.PropertySet;
            var CabinetFilePropertySet = card?.ConstData?.CabinetConstructionInfo?.FilePropertySet;

            if (ncpSpace == null || CabinetPropertySet == null || CabinetFilePropertySet == null)
            {
                return;
            }
            // ChipList is cast to List<object> and indexed by the selected chip model index, so
            // that index must be in range. Only a Version1 frequency card takes the chip's fixed
            // default frequency; any other case uses 60.
            var iCalc = (ChipCommon.Interfaces.IChipCommon)((List<object>)(card.ChipList))[(card.SelectChipModelIndex)];
            if (iCalc != null && card?.FreqVersion == Common.Public.Enums.FreVerionEnum.Version1)
            {
                ncpSpace.NCPFreqPerSet = (byte)iCalc.FrequencyDefaults[iCalc.SelectIndex].FixedValue;
            }
            else
            {
                ncpSpace.NCPFreqPerSet = 60;
            }
            ncpSpace.CabinetName = CabinetFilePropertySet.Name;
            // Physical values are scaled to integers for the block, and UpdateSoftWareInfoToCard
            // divides them back. Weight and power use ×100, sizes ×10, spacing ×1000. For example,
            // 12.5 kg becomes 1250, and a 2.5 mm spacing becomes 2500. A null value takes the
            // fallback shown before scaling.
            ncpSpace.CabinetWeight = (ushort)((CabinetPropertySet.Weight ?? 0) * 100);
            ncpSpace.CabinetHigh = (ushort)((CabinetPropertySet.HeightPhysicalSize ?? 0.1f) * 10);
            ncpSpace.CabinetWidth = (ushort)((CabinetPropertySet.WidthPhysicalSize ?? 0.1f) * 10);
            ncpSpace.CabinetSpacing = (ushort)((CabinetPropertySet.PointSpacing ?? 0.001f) * 1000);
            ncpSpace.CabinetPower = (ushort)((CabinetPropertySet.RatedPower ?? 0) * 100);
            ncpSpace.OrderNo = CabinetFilePropertySet.ClientOrderNo;


            var arrayChipMarker = ChipCommon.Model.ArrayChipMarker.Instance;
            var info = arrayChipMarker.GetChipInfo();
            // Looks for an enabled chip entry whose code and driver type match the cabinet's
            // module driver chip.
            var query = info.Where(item => item.ChipCode == card.ConstData.CabinetConstructionInfo.ModuleDriverChipType && item.DriverTypePro == card.ConstData.CabinetConstructionInfo.ModuleDriverTypePro && item.IsEnable);
            if (query.Any())
            {
                // On a match, the first entry's display name is used. If the name contains
                // "Chip_", its first five characters are removed, so "Chip_Foo" becomes "Foo".
                // With no match, the name comes from the chip type helper instead.
                string ValueStr = (query?.ToList())[0].ChipDisplayName;
                if (ValueStr.IndexOf("Chip_") != -1)
                {
                    ValueStr = ValueStr.Substring("Chip_".Length);
                }
                ncpSpace.DriverICName = ValueStr;
            }
            else
            {
                ncpSpace.DriverICName = Nova.DMLayer.Common.ModuleChipTypeHelper.GetChipName((Nova.DMLayer.Common.ModuleChipType)card.ConstData.CabinetConstructionInfo.ModuleDriverChipType);
            }

            ncpSpace.VsFreMax = (ushort)(card.ConstData.CabinetConstructionInfo.VsFreMax * 100);
            ncpSpace.DotDetectMode = 0;

            string[] verString = new string[4];
            if (card.Program != null)
            {
                verString = card.Program.Version.TrimStart(new char[2] { 'V', 'v' }).Split('.');
                ncpSpace.NcpMajorVerSion = (byte)Convert.ToInt32(verString[0]);
                ncpSpace.NcpMinorVerSion = (byte)Convert.ToInt32(verString[1]);
                ncpSpace.NcpReviseVerSion = (byte)Convert.ToInt32(verString[2]);
                ncpSpace.NcpLastVersion = (byte)Convert.ToInt32(verString[3]);
            }
            ncpSpace.NcpModifiedVerSion = (byte)Convert.ToInt32(CabinetFilePropertySet.AmendmentNum);
            ncpSpace.ManufactureName = CabinetFilePropertySet.Manufacturer;
            ncpSpace.CabinetLCDSupport =(byte)( CabinetPropertySet.FunctionFlagPropertySet.CabinetLCDSupport ? 5 : 0);
            ncpSpace.SmartLedTemperatureSupport = CabinetPropertySet.FunctionFlagPropertySet.ModuleTemperatureEnabled ? (byte)5 : (byte)0;
            ncpSpace.SmartLedtVoltageSupport = CabinetPropertySet.FunctionFlagPropertySet.ModuleVoltageEnabled ? (byte)5 : (byte)0;

            if (CabinetPropertySet.FunctionFlagPropertySet.ScanCountEnable)
            {
                // When scan count is enabled, bit 7 is set on top of the count. For example, 16
                // becomes 0x90 (144). When disabled, 0 is stored.
                ncpSpace.ScanCount = (byte)(CabinetPropertySet.FunctionFlagPropertySet.ScanCountInfo | 0x80);
            }
            else
            {
                ncpSpace.ScanCount = 0;
            }
            // The gamma luminance ratio is stored in tenths with bit 7 set. For example, 1.5 gives
            // 15 | 0x80 = 143.
            ncpSpace.GammaLumRatio = (byte)((int)(card.VarData.DisplayParam.GammaLumRatio * 10) | 0x80);
            ncpSpace.TempCalibrationSupport = 0;
            // Temperature calibration is marked 5 when either the older calibration data is
            // non-empty or the newer calibration reports success.
            if ((card.TempCalibrationInfo != null && card.TempCalibrationInfo.Data != null && card.TempCalibrationInfo.Data.Length > 0) || (card.TemperatureCalibrationInfoNew != null && card.TemperatureCalibrationInfoNew.CalcSuccess == true))
            {
                ncpSpace.TempCalibrationSupport = 5;
            }


            if (card.ChipListImageQuality?.Values?.Any() == true)
            {
                // Color temperature speed-up is 5 if any image engine collect info in the chip's
                // image-quality list has it turned on; an empty or null list gives 0.
                card.NcpSpace.ColorTmpSpeedEnable = card.ChipListImageQuality?.Values.OfType<ImageEngineCollectInfo>().Select(x => x).Any(x => x.ImageQualityConfig?.IsColorTemperatureSpeedUp ?? false) == true ? (ushort)5 : (ushort)0;
            }
            else
            {
                card.NcpSpace.ColorTmpSpeedEnable = 0;
            }

            bool success = false;
            var assistanceInfo = Helper.GetImageQualityList(card);
            // Color temperature comes from the target gamut's white point, but only if both that
            // point and the LED gamut exist and the conversion returns a non-negative first item.
            // In every other case 6500 is stored.
            if (assistanceInfo.Value?.ColorGamutInfo?.TargetColorGamnut?.WhitePoint != null && assistanceInfo.Value?.ColorGamutInfo?.LEDColorGamnut != null)
            {
                var tempValue = ColorManagerCoefConvert.GetTemperatureFromXY(assistanceInfo.Value.ColorGamutInfo.TargetColorGamnut.WhitePoint.X, assistanceInfo.Value.ColorGamutInfo.TargetColorGamnut.WhitePoint.Y);
                if (tempValue != null && tempValue.Item1 >= 0)
                {
                    ncpSpace.ColorTemperature = (ushort)tempValue.Item2;
                    success = true;
                }
            }
            if (!success)
            {
                ncpSpace.ColorTemperature = 6500;
            }

            ncpSpace.CabinetGUID = card.CabinetConfigGuid;

            if (card.DetectPointConfig != null && card.DetectPointConfig.IsOpenDetectPoint)
            {
                // Detect point support packs the open flag into bit 7 and the type into the low
                // bits. For example, type 2 while open gives 0x82. UpdateSoftWareInfoToCard splits
                // it the same way.
                ncpSpace.DetectPointSupport = (byte)(0x80 | ((byte)card.DetectPointConfig.DetectPointType));
            }
            else
            {
                ncpSpace.DetectPointSupport = 0;
            }
            // Virtual mode and channel scan settings are taken from the first module only. Virtual
            // fields keep their previous values unless that module is in virtual mode with an RGB
            // setting.
            var curModule = card.ConstData?.CabinetConstructionInfo?.ModuleInfos?.ElementAtOrDefault(0);
            if (curModule != null && curModule.IsVirtualMode && curModule.VirtualModeRGB != null)
            {
                ncpSpace.VirtualMode = (byte)curModule.VirtualMode;
                ncpSpace.VirtualType = Nova.SampleFrameWork.Utilities.Converter.ConvertsUtils.ConvertRGBV(curModule.VirtualMode, curModule.IndexVirtualColor, curModule.VirtualModeRGB);
            }
            if (curModule != null)
            {
                ncpSpace.IsChannelScan = curModule.IsChannelScan;
            }

            // The mode ID is stored one-based: the first chip model (index 0) becomes 1.
            ncpSpace.ModeID = (byte)(card.SelectChipModelIndex + 1);

            var collectInfo = ImageQuiltyHelper.GetConfigByJson(card);
            // Keeps only the image-quality entries whose key has a ModeName property equal to the
            // selected mode's name. Reflection is used because the key's static type need not
            // expose that property.
            var targetInfoKV = collectInfo.Where(x => x.Key.GetType().GetProperty("ModeName")?.GetValue(x.Key, null).ToString() == card.Modes[card.SelectChipModelIndex]);
            if (targetInfoKV != null)
            {
                // The entry closest to 60 Hz is tried first. If there is none, the matching entry
                // with the lowest collect frequency is used instead.
                var curModeHzInfo = ChipCommon.Factory.ImageEngineHelper.FindClosestImageCollectInfoByFrequecy(card, (double)60);
                if (curModeHzInfo == null)
                {
                    curModeHzInfo = targetInfoKV.OrderBy(x => x.Key.CollectHz).FirstOrDefault().Value;
                }
                if (curModeHzInfo != null && curModeHzInfo.LEDBrightInfo != null)
                {
                    ncpSpace.MaxBrightness = (ushort)(curModeHzInfo?.LEDBrightInfo?.MaxBrightness ?? 0);
                    ncpSpace.PeakBrightness = (ushort)(curModeHzInfo?.LEDBrightInfo?.AfterCorrectBrightness ?? 0);
                    // Brightness gain is stored in 1/4096 units, so a gain of 1 (the fallback)
                    // becomes 4096.
                    ncpSpace.BrightGain = (ushort)Math.Round((curModeHzInfo?.LEDBrightInfo?.BrightnessGain ?? 1) * 4096);
                }
            }

            var functionFlagPropertySet = CabinetPropertySet.FunctionFlagPropertySet;
            // If the function flags are null, the method stops here. Fan, power, alarm and check
            // fields, driver chip version and gamma keep their earlier values.
            if (functionFlagPropertySet == null) return;

            #region 箱体风扇

            // The fan count is clamped to 0..127, and bit 7 carries the enabled flag. For example,
            // 4 fans enabled gives 0x84 (132). The same pattern is used below for power and door
            // monitor.
            uint QuantityOfCabinetFans = (uint)Math.Max(0, functionFlagPropertySet.QuantityOfCabinetFans);
            QuantityOfCabinetFans = Math.Min(0x7F, QuantityOfCabinetFans);
            QuantityOfCabinetFans = Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.UIntOperationUtils.SetBitsValue(QuantityOfCabinetFans, 7, 7, (byte)(functionFlagPropertySet.QuantityOfCabinetFansEnabled ? 1 : 0));
            ncpSpace.CabinetFan = (byte)QuantityOfCabinetFans;
            ncpSpace.FanStartTemperature = (byte)functionFlagPropertySet.StartFan;
            ncpSpace.FanStopTemperature = (byte)functionFlagPropertySet.StopFan;
            ncpSpace.CabinetFanSpeedEnabled = functionFlagPropertySet.CabinetFanSpeedEnabled;
            ncpSpace.CabinetFanAlarm = functionFlagPropertySet.CabinetFanAlarm;
            ncpSpace.CabinetFanError = functionFlagPropertySet.CabinetFanError;
            #endregion

            uint PowerApplyNum = (uint)Math.Max(0, functionFlagPropertySet.QuantityOfCabinetPower);
            PowerApplyNum = Math.Min(0x7F, PowerApplyNum);
            PowerApplyNum = Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.UIntOperationUtils.SetBitsValue(PowerApplyNum, 7, 7, (byte)(functionFlagPropertySet.PowerEnabled ? 1 : 0));
            ncpSpace.PowerApplyNum = (byte)PowerApplyNum;

            ncpSpace.CabinetVolltageAlarmMin = functionFlagPropertySet.CabinetVolltageAlarmMin;
            ncpSpace.CabinetVolltageAlarmMax = functionFlagPropertySet.CabinetVolltageAlarmMax;

            // 5 is the "enabled" code for these flag bytes; UpdateSoftWareInfoToCard treats only
            // an exact 5 as true for most of them.
            const byte ComEnabledValue = 5;

            ncpSpace.IsSupportVolDetection = (byte)(functionFlagPropertySet.IsSupportVolDetection ? ComEnabledValue : 0);
            ncpSpace.IsCabineTemperatureMonitor = (byte)(functionFlagPropertySet.IsSupportCabinetTemperatureMonitoring ? ComEnabledValue : 0);
            // Signed temperature limits are turned into sign-and-magnitude bytes. For example, -10
            // becomes 138.
            ncpSpace.CabinetTemperatureAlarmMin = GetDataBy8bitPosAndNeg(functionFlagPropertySet.CabinetTemperatureAlarmMin);
            ncpSpace.CabinetTemperatureAlarmMax = GetDataBy8bitPosAndNeg(functionFlagPropertySet.CabinetTemperatureAlarmMax);
            ncpSpace.CabinetTemperatureErrorMin = GetDataBy8bitPosAndNeg(functionFlagPropertySet.CabinetTemperatureErrorMin);
            ncpSpace.CabinetTemperatureErrorMax = GetDataBy8bitPosAndNeg(functionFlagPropertySet.CabinetTemperatureErrorMax);
            ncpSpace.IsCabineHumidityMonitor = (byte)(functionFlagPropertySet.IsSupportCabinetHumidityMonitoring ? ComEnabledValue : 0);
            ncpSpace.CabinetHumidityAlarmMin = (byte)functionFlagPropertySet.CabinetHumidityAlarmMin;
            ncpSpace.CabinetHumidityAlarmMax = (byte)functionFlagPropertySet.CabinetHumidityAlarmMax;

            uint CabinetDoorMonitor = (uint)Math.Max(0, functionFlagPropertySet.CabinetDoorMonitor);
            CabinetDoorMonitor = Math.Min(0x7F, CabinetDoorMonitor);
            CabinetDoorMonitor = Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.UIntOperationUtils.SetBitsValue(CabinetDoorMonitor, 7, 7, (byte)(functionFlagPropertySet.CabinetDoorEnabled ? 1 : 0));
            ncpSpace.CabinetDoorMonitor = (byte)CabinetDoorMonitor;

            ncpSpace.IsSupportSmokeMonitor = (byte)(functionFlagPropertySet.IsSupportCabinetSmokeMonitoring ? ComEnabledValue : 0);
            ncpSpace.IsRvCardTemperatureMonitor = (byte)(functionFlagPropertySet.IsRvCardTemperatureMonitor ? ComEnabledValue : 0);
            ncpSpace.RvCardTemperatureAlarmMin = GetDataBy8bitPosAndNeg(functionFlagPropertySet.RvCardTemperatureAlarmMin);
            ncpSpace.RvCardTemperatureAlarmMax = GetDataBy8bitPosAndNeg(functionFlagPropertySet.RvCardTemperatureAlarmMax);
            ncpSpace.RvCardTemperatureErrorMin = GetDataBy8bitPosAndNeg(functionFlagPropertySet.RvCardTemperatureErrorMin);
            ncpSpace.RvCardTemperatureErrorMax = GetDataBy8bitPosAndNeg(functionFlagPropertySet.RvCardTemperatureErrorMax);
            // PHY temperature monitoring is stored as enabled only when both the cabinet flag and
            // the global PHY monitoring switch are on.
            ncpSpace.IsRvCardPhyTemperatureMonitor = (functionFlagPropertySet.IsRvCardPhyTemperatureMonitor && ConstFunctionList.Instance.PhyTemperatureMoniter) ? ComEnabledValue : (byte)0;
            ncpSpace.RvCardPhyTemperatureAlarmMin = GetDataBy8bitPosAndNeg(functionFlagPropertySet.RvCardPhyTemperatureAlarmMin);
            ncpSpace.RvCardPhyTemperatureAlarmMax = GetDataBy8bitPosAndNeg(functionFlagPropertySet.RvCardPhyTemperatureAlarmMax);
            ncpSpace.RvCardPhyTemperatureErrorMin = GetDataBy8bitPosAndNeg(functionFlagPropertySet.RvCardPhyTemperatureErrorMin);
            ncpSpace.RvCardPhyTemperatureErrorMax = GetDataBy8bitPosAndNeg(functionFlagPropertySet.RvCardPhyTemperatureErrorMax);

            ncpSpace.IsModuleCableMonitor = functionFlagPropertySet.IsModuleCableMonitor ? ComEnabledValue : (byte)0;

            ncpSpace.IsSupportModuleThreshold = (byte)(functionFlagPropertySet.IsSupportModuleThreshold ? 5 : 0);


            ncpSpace.IsCheckDataR = functionFlagPropertySet.IsCheckDataR;
            ncpSpace.IsCheckDataG = functionFlagPropertySet.IsCheckDataG;
            ncpSpace.IsCheckDataB = functionFlagPropertySet.IsCheckDataB;

            ncpSpace.IsCheckDecodeA = functionFlagPropertySet.IsCheckDecodeA;
            ncpSpace.IsCheckDecodeB = functionFlagPropertySet.IsCheckDecodeB;
            ncpSpace.IsCheckDecodeC = functionFlagPropertySet.IsCheckDecodeC;
            ncpSpace.IsCheckDecodeD = functionFlagPropertySet.IsCheckDecodeD;
            ncpSpace.IsCheckDecodeE = functionFlagPropertySet.IsCheckDecodeE;
            ncpSpace.IsCheckDecodeLAT = functionFlagPropertySet.IsCheckDecodeLAT;
            ncpSpace.IsCheckDecodeOE = functionFlagPropertySet.IsCheckDecodeOE;
            ncpSpace.IsCheckDecodeDclk = functionFlagPropertySet.IsCheckDecodeDclk;
            ncpSpace.IsCheckDecodeCTRL = functionFlagPropertySet.IsCheckDecodeCTRL;

            // The driver chip version object is assigned by reference from the card's constant
            // data.
            ncpSpace.DriverChipVersion = card.ConstData.DriverChipVersion;

            if (card.VarData.DisplayParam != null && card.VarData.DisplayParam.Gamma != null)
            {
                ncpSpace.GammaStartValue = card.VarData.DisplayParam.Gamma.StartValue;
                ncpSpace.GammaStepValue = card.VarData.DisplayParam.Gamma.StepValue;
            }
        }

        /// <summary>
        /// Update Ncp Space Info to Config
        /// </summary>
        /// <param name="card">the Card instance</param>
        public static void UpdateSoftWareInfoToCard(ReceiverCard card)
        {
            // Any null in the chain card, constant data, construction info or ncp space makes the
            // method return without changes; the other objects used below are expected to be
            // non-null.
            if (card == null) return;
            if (card.ConstData == null) return;
            if (card.ConstData.CabinetConstructionInfo == null) return;
            if (card.NcpSpace == null) return;

            card.ConstData.CabinetConstructionInfo.FilePropertySet.Name = card.NcpSpace.CabinetName;
            // Divides the scaled integers back to physical units; this is the reverse of
            // UpdateCardSoft. For example, 1250 becomes 12.5 kg. Rated power is also rounded to
            // two decimals.
            card.ConstData.CabinetConstructionInfo.PropertySet.Weight = card.NcpSpace.CabinetWeight / 100f;
            card.ConstData.CabinetConstructionInfo.PropertySet.HeightPhysicalSize = card.NcpSpace.CabinetHigh / 10f;
            card.ConstData.CabinetConstructionInfo.PropertySet.WidthPhysicalSize = card.NcpSpace.CabinetWidth / 10f;
            card.ConstData.CabinetConstructionInfo.PropertySet.PointSpacing = card.NcpSpace.CabinetSpacing / 1000f;
            card.ConstData.CabinetConstructionInfo.PropertySet.RatedPower = Math.Round(card.NcpSpace.CabinetPower / 100f, 2);
            card.ConstData.CabinetConstructionInfo.VsFreMax = (card.NcpSpace.VsFreMax / 100f);
            card.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.IsSupportVolDetection = card.NcpSpace.IsSupportVolDetection > 0;

            // Bit 7 of detect point support gives the open flag. The low seven bits 0..3 each
            // select one detect point type; any other value leaves the current type unchanged.
            card.DetectPointConfig.IsOpenDetectPoint = (card.NcpSpace.DetectPointSupport & 0x80) == 0x80;
            if ((card.NcpSpace.DetectPointSupport & 0x7F) == 0)
            {
                card.DetectPointConfig.DetectPointType = Nova.DMLayer.Common.HWDetectPointType.ScanDriveMol;
            }
            if ((card.NcpSpace.DetectPointSupport & 0x7F) == 1)
            {
                card.DetectPointConfig.DetectPointType = Nova.DMLayer.Common.HWDetectPointType.RvBoardDriverMol;
            }
            if ((card.NcpSpace.DetectPointSupport & 0x7F) == 2)
            {
                card.DetectPointConfig.DetectPointType = Nova.DMLayer.Common.HWDetectPointType.RvBoardPower;
            }
            if ((card.NcpSpace.DetectPointSupport & 0x7F) == 3)
            {
                card.DetectPointConfig.DetectPointType = Nova.DMLayer.Common.HWDetectPointType.RvBoardModule;
            }


            card.ConstData.CabinetConstructionInfo.FilePropertySet.AmendmentNum = (int)card.NcpSpace.NcpModifiedVerSion;
            card.ConstData.CabinetConstructionInfo.FilePropertySet.Manufacturer = card.NcpSpace.ManufactureName;
            card.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.IsSupportVolDetection = card.NcpSpace.IsSupportVolDetection > 0;
            // Thermal calibration is on only when the stored support byte is exactly 5.
            card.TempCalibrationInfo.IsThermaCalEn = card.NcpSpace.TempCalibrationSupport == 5;
            card.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.CabinetLCDSupport = card.NcpSpace.CabinetLCDSupport == 5;
            // Marks the cabinet file as downloaded-and-used and clears its description, since its
            // contents now come from the card's stored settings.
            card.ConstData.CabinetConstructionInfo.FilePropertySet.NewState = Nova.SampleFrameWork.Utilities.NcfPackageUtils.CabinetFileStatusNew.DownloadAndUse;
            card.ConstData.CabinetConstructionInfo.FilePropertySet.Description = string.Empty;
            card.ConstData.CabinetConstructionInfo.FilePropertySet.ClientOrderNo = card.NcpSpace.OrderNo;



            #region 箱体风扇

            var functionFlagPropertySet = card?.ConstData?.CabinetConstructionInfo?.PropertySet.FunctionFlagPropertySet;
            NcPSoftSpaceMode ncp = card.NcpSpace;
            // Undoes the bit-7 packing: bit 7 is the enabled flag and bits 6..0 the count. For
            // example, 0x84 gives 4 fans, enabled. The same split is used for power and the door
            // monitor.
            functionFlagPropertySet.QuantityOfCabinetFansEnabled = Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(ncp.CabinetFan, 7, 7) == 1;
            functionFlagPropertySet.QuantityOfCabinetFans = (int)Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(ncp.CabinetFan, 6, 0);
            functionFlagPropertySet.StartFan = ncp.FanStartTemperature;
            functionFlagPropertySet.StopFan = ncp.FanStopTemperature;
            functionFlagPropertySet.CabinetFanSpeedEnabled = ncp.CabinetFanSpeedEnabled;
            functionFlagPropertySet.CabinetFanAlarm = ncp.CabinetFanAlarm;
            functionFlagPropertySet.CabinetFanError = ncp.CabinetFanError;
            functionFlagPropertySet.PowerEnabled = Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(ncp.PowerApplyNum, 7, 7) == 1;
            functionFlagPropertySet.QuantityOfCabinetPower = (int)Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(ncp.PowerApplyNum, 6, 0);
            // The voltage limit bytes hold tenths of a volt, so dividing by 10 turns 45 back into
            // 4.5.
            functionFlagPropertySet.CabinetVolltageAlarmMin = ((double)ncp.CabinetVolltageAlarmMin) / 10;
            functionFlagPropertySet.CabinetVolltageAlarmMax = ((double)ncp.CabinetVolltageAlarmMax / 10);
            functionFlagPropertySet.IsSupportVolDetection = ncp.IsSupportVolDetection == 5;
            functionFlagPropertySet.IsSupportCabinetTemperatureMonitoring = ncp.IsCabineTemperatureMonitor == 5;
            // Temperature limits are decoded from sign-and-magnitude back to signed integers. For
            // example, 148 becomes -20.
            functionFlagPropertySet.CabinetTemperatureAlarmMin = GetNcpDataBy8bitPosAndNeg(ncp.CabinetTemperatureAlarmMin);
            functionFlagPropertySet.CabinetTemperatureAlarmMax = GetNcpDataBy8bitPosAndNeg(ncp.CabinetTemperatureAlarmMax);
            functionFlagPropertySet.CabinetTemperatureErrorMin = GetNcpDataBy8bitPosAndNeg(ncp.CabinetTemperatureErrorMin);
            functionFlagPropertySet.CabinetTemperatureErrorMax = GetNcpDataBy8bitPosAndNeg(ncp.CabinetTemperatureErrorMax);
            functionFlagPropertySet.IsSupportCabinetHumidityMonitoring = ncp.IsCabineHumidityMonitor == 5;
            functionFlagPropertySet.CabinetHumidityAlarmMin = ncp.CabinetHumidityAlarmMin;
            functionFlagPropertySet.CabinetHumidityAlarmMax = ncp.CabinetHumidityAlarmMax;
            functionFlagPropertySet.CabinetDoorEnabled = Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(ncp.CabinetDoorMonitor, 7, 7) == 1;
            functionFlagPropertySet.CabinetDoorMonitor = (int)Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(ncp.CabinetDoorMonitor, 6, 0);
            functionFlagPropertySet.IsSupportCabinetSmokeMonitoring = ncp.IsSupportSmokeMonitor == 5;
            functionFlagPropertySet.IsRvCardTemperatureMonitor = ncp.IsRvCardTemperatureMonitor == 5;
            functionFlagPropertySet.RvCardTemperatureAlarmMin = GetNcpDataBy8bitPosAndNeg(ncp.RvCardTemperatureAlarmMin);
            functionFlagPropertySet.RvCardTemperatureAlarmMax = GetNcpDataBy8bitPosAndNeg(ncp.RvCardTemperatureAlarmMax);
            functionFlagPropertySet.RvCardTemperatureErrorMin = GetNcpDataBy8bitPosAndNeg(ncp.RvCardTemperatureErrorMin);
            functionFlagPropertySet.RvCardTemperatureErrorMax = GetNcpDataBy8bitPosAndNeg(ncp.RvCardTemperatureErrorMax);
            functionFlagPropertySet.IsRvCardPhyTemperatureMonitor = ncp.IsRvCardPhyTemperatureMonitor == 5;
            functionFlagPropertySet.RvCardPhyTemperatureAlarmMin = GetNcpDataBy8bitPosAndNeg(ncp.RvCardPhyTemperatureAlarmMin);
            functionFlagPropertySet.RvCardPhyTemperatureAlarmMax = GetNcpDataBy8bitPosAndNeg(ncp.RvCardPhyTemperatureAlarmMax);
            functionFlagPropertySet.RvCardPhyTemperatureErrorMin = GetNcpDataBy8bitPosAndNeg(ncp.RvCardPhyTemperatureErrorMin);
            functionFlagPropertySet.RvCardPhyTemperatureErrorMax = GetNcpDataBy8bitPosAndNeg(ncp.RvCardPhyTemperatureErrorMax);
            functionFlagPropertySet.IsModuleCableMonitor = ncp.IsModuleCableMonitor == 5;
            functionFlagPropertySet.IsSupportModuleThreshold = ncp.IsSupportModuleThreshold == 5;
            functionFlagPropertySet.ModuleTemperatureEnabled = ncp.SmartLedTemperatureSupport == 5;
            functionFlagPropertySet.ModuleVoltageEnabled = ncp.SmartLedtVoltageSupport == 5;


            functionFlagPropertySet.IsCheckDataR = ncp.IsCheckDataR;
            functionFlagPropertySet.IsCheckDataG = ncp.IsCheckDataG;
            functionFlagPropertySet.IsCheckDataB = ncp.IsCheckDataB;
            functionFlagPropertySet.IsCheckDecodeA = ncp.IsCheckDecodeA;
            functionFlagPropertySet.IsCheckDecodeB = ncp.IsCheckDecodeB;
            functionFlagPropertySet.IsCheckDecodeC = ncp.IsCheckDecodeC;
            functionFlagPropertySet.IsCheckDecodeD = ncp.IsCheckDecodeD;
            functionFlagPropertySet.IsCheckDecodeE = ncp.IsCheckDecodeE;
            functionFlagPropertySet.IsCheckDecodeLAT = ncp.IsCheckDecodeLAT;
            functionFlagPropertySet.IsCheckDecodeOE = ncp.IsCheckDecodeOE;
            functionFlagPropertySet.IsCheckDecodeDclk = ncp.IsCheckDecodeDclk;
            functionFlagPropertySet.IsCheckDecodeCTRL = ncp.IsCheckDecodeCTRL;
            #endregion

            card.ConstData.DriverChipVersion = ncp.DriverChipVersion;

            // Gamma start and step are copied back only when display parameters and gamma are
            // present.
            if (card.VarData.DisplayParam != null && card.VarData.DisplayParam.Gamma != null)
            {
                card.VarData.DisplayParam.Gamma.StartValue = ncp.GammaStartValue;
                card.VarData.DisplayParam.Gamma.StepValue = ncp.GammaStepValue;
            }
        }
        /// <summary>
        /// Convert 9A of Data to NcpSpace
        /// </summary>
        /// <param name="data">The data for NCP.</param>
        /// <returns></returns>
        public static NcPSoftSpaceMode ConvertDataToNcpSpace(byte[] data)
        {
            // Returns null for a null block or one shorter than the protocol's software space
            // size; otherwise always returns a new object.
            if (data == null || data.Length < Nova.SILayer.CommunicationProtocol.ThirdGenerationAddressMappingScanBoard.SoftWareSpaceOccupancy)
            {
                return null;
            }
            NcPSoftSpaceMode ncpSpace = new NcPSoftSpaceMode();
            ncpSpace.NCPFreqPerSet = data[395];
            // A stored frequency of 0 falls back to 60.
            if (ncpSpace.NCPFreqPerSet <= 0 || ncpSpace.NCPFreqPerSet > 360)
            {
                ncpSpace.NCPFreqPerSet = 60;
            }
            ncpSpace.NCPValidTag = data[0];
            // NcpValid is true only when byte 0 is 90 (0x5A). This is the tag both branches below
            // set in the object.
            ncpSpace.NcpValid = (data[0] == 90);
            var temp = new byte[32];

            ncpSpace.ColorTmpSpeedEnable = data[387];
            // 16-bit values are rebuilt from a low byte and a high byte. For example, 0x64 at 448
            // and 0x19 at 449 give 0x1964 = 6500.
            ncpSpace.ColorTemperature = (ushort)((data[449] << 8) | data[448]);
            ncpSpace.ModeID = data[511];

            //背光部分
            ncpSpace.PeakBrightness = (ushort)(data[461] << 8 | data[460]);
            ncpSpace.MaxBrightness = (ushort)(data[463] << 8 | data[462]);

            // A tag of 0 or 0x5C is treated as an empty block. The object keeps only the few
            // fields read above, gets a timestamped "_Read" name, and is marked valid with space
            // version 0x10 and modified version 0.
            if (ncpSpace.NCPValidTag == 0 || ncpSpace.NCPValidTag == 0x5C)
            {
                string dt = System.DateTime.Now.ToString("yyyyMMddHHmmss");
                // The timestamp is always 14 characters, so this branch always adds the "_Read"
                // suffix.
                if (dt.Length <= 25)
                {
                    ncpSpace.CabinetName = dt + "_Read";
                }
                else
                {
                    ncpSpace.CabinetName = dt;
                }
                ncpSpace.NcpValid = true;
                ncpSpace.NCPValidTag = (byte)0x5A;
                ncpSpace.NCPSoftSpaceVerision = 0x10;
                ncpSpace.NcpModifiedVerSion = 0;
                return ncpSpace;
            }
            else
            {
                ncpSpace.NCPValidTag = (byte)0x5A;
                System.Array.Copy(data, 160, temp, 0, 32);
                // Each 32-byte name field is decoded as UTF-8 and cut at the first NUL. The
                // cabinet name is also trimmed, and gets "_Read" appended when it is at most 25
                // characters long.
                ncpSpace.ManufactureName = System.Text.Encoding.UTF8.GetString(temp).Split((char)0)[0];
                System.Array.Copy(data, 192, temp, 0, 32);
                string value = System.Text.Encoding.UTF8.GetString(temp).Split((char)0)[0].Trim();
                if (value.Length <= 25)
                {
                    ncpSpace.CabinetName = value + "_Read";
                }
                else
                {
                    ncpSpace.CabinetName = value;
                }


                ncpSpace.NCPSoftSpaceVerision = data[1];
                ncpSpace.NcpMajorVerSion = data[2];
                ncpSpace.NcpMinorVerSion = data[3];
                ncpSpace.NcpReviseVerSion = data[4];
                ncpSpace.NcpModifiedVerSion = data[5];
                ncpSpace.NCPStatus = data[6];
                ncpSpace.NcpLastVersion = data[7];
                ncpSpace.CabinetSolutionTypeId = (ushort)data[9];
                ncpSpace.CabinetWeight = (ushort)((data[225] << 8) | data[224]);
                ncpSpace.CabinetSpacing = (ushort)((data[227] << 8) | data[226]);
                ncpSpace.CabinetWidth = (ushort)((data[229] << 8) | data[228]);
                ncpSpace.CabinetHigh = (ushort)((data[231] << 8) | data[230]);
                ncpSpace.CabinetPower = (ushort)((data[233] << 8) | data[232]);

                temp = new byte[20];
                System.Array.Copy(data, 251, temp, 0, 20);
                // The order number is decoded with the printable-ASCII reader. The three 16-byte
                // IC and card names are decoded as UTF-8 over all 16 bytes, without the NUL split
                // used for the 32-byte names.
                ncpSpace.OrderNo = DecodeNcpOrderNoField(temp);
                temp = new byte[16];
                System.Array.Copy(data, 234, temp, 0, 16);
                ncpSpace.ReceiveCardName = System.Text.Encoding.UTF8.GetString(temp);
                System.Array.Copy(data, 288, temp, 0, 16);
                ncpSpace.DriverICName = System.Text.Encoding.UTF8.GetString(temp);
                System.Array.Copy(data, 304, temp, 0, 16);
                ncpSpace.DecodeICName = System.Text.Encoding.UTF8.GetString(temp);

                ncpSpace.DisplayLatency = data[320];
                ncpSpace.VsFreMax = (ushort)((data[322] << 8) | data[321]);
                ncpSpace.PowerApplyNum = data[323];
                ncpSpace.CabinetFan = data[324];
                ncpSpace.DotDetectMode = data[325];

                ncpSpace.CabinetLCDSupport = data[331];
                ncpSpace.SmartLedTemperatureSupport = data[332];
                ncpSpace.SmartLedtVoltageSupport = data[333];
                ncpSpace.TempCalibrationSupport = data[334];
                ncpSpace.DetectPointSupport = data[335];

                ncpSpace.VirtualMode = data[337];
                ncpSpace.VirtualType = data[338];
                // IsSupportVolDetection is read here from byte 339 and again below from byte 372,
                // so the object ends up holding byte 372's value.
                ncpSpace.IsSupportVolDetection = data[339];


                ncpSpace.IsSupportModuleThreshold = data[342];

                // Fan temperatures are taken as the raw bytes, so a value written with bit 7 set
                // for a negative temperature reads back as 128 or more.
                ncpSpace.FanStartTemperature = (float)data[352];
                ncpSpace.FanStopTemperature = (float)data[353];
                ncpSpace.CabinetFanSpeedEnabled = data[388] != 0;
                ncpSpace.CabinetFanAlarm = ((data[355] << 8) | data[354]);
                ncpSpace.CabinetFanError = ((data[357] << 8) | data[356]);

                ncpSpace.IsSupportSmokeMonitor = data[358];
                ncpSpace.CabinetDoorMonitor = data[359];
                // Voltage limits keep the stored tenths (for example, 45).
                // UpdateSoftWareInfoToCard divides them by 10 when copying to the card.
                ncpSpace.CabinetVolltageAlarmMin = (double)data[360];
                ncpSpace.CabinetVolltageAlarmMax = (double)data[361];
                // Temperature limits stay in sign-and-magnitude byte form here;
                // UpdateSoftWareInfoToCard decodes them.
                ncpSpace.CabinetTemperatureAlarmMin = data[362];
                ncpSpace.CabinetTemperatureAlarmMax = data[363];
                ncpSpace.CabinetTemperatureErrorMin = data[364];
                ncpSpace.CabinetTemperatureErrorMax = data[365];
                ncpSpace.CabinetHumidityAlarmMin = data[366];
                ncpSpace.CabinetHumidityAlarmMax = data[367];
                ncpSpace.RvCardTemperatureAlarmMin = data[368];
                ncpSpace.RvCardTemperatureAlarmMax = data[369];
                ncpSpace.RvCardTemperatureErrorMin = data[370];
                ncpSpace.RvCardTemperatureErrorMax = data[371];
                ncpSpace.RvCardPhyTemperatureAlarmMin = data[378];
                ncpSpace.RvCardPhyTemperatureAlarmMax = data[379];
                ncpSpace.RvCardPhyTemperatureErrorMin = data[380];
                ncpSpace.RvCardPhyTemperatureErrorMax = data[381];
                ncpSpace.IsSupportVolDetection = data[372];
                ncpSpace.IsCabineTemperatureMonitor = data[373];
                ncpSpace.IsCabineHumidityMonitor = data[374];
                ncpSpace.IsRvCardTemperatureMonitor = data[375];
                ncpSpace.IsModuleCableMonitor = data[376];
                ncpSpace.IsRvCardPhyTemperatureMonitor = data[377];

                ncpSpace.Open22bitGrayCoefficient = (ushort)data[465];
                ncpSpace.Open22bitGrayNumber = (ushort)data[466];
                ncpSpace.GammaLumRatio = data[467];

                // Each check flag is one bit, in the same positions ConvertSpacetoData writes:
                // bits 0..2 and 4..7 of byte 383, and bits 0..4 of byte 384.
                ncpSpace.IsCheckDataR = (Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(data[383], 0, 0) == 1);
                ncpSpace.IsCheckDataG = (Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(data[383], 1, 1) == 1);
                ncpSpace.IsCheckDataB = (Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(data[383], 2, 2) == 1);
                ncpSpace.IsCheckDecodeA = (Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(data[383], 4, 4) == 1);
                ncpSpace.IsCheckDecodeB = (Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(data[383], 5, 5) == 1);
                ncpSpace.IsCheckDecodeC = (Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(data[383], 6, 6) == 1);
                ncpSpace.IsCheckDecodeD = (Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(data[383], 7, 7) == 1);
                ncpSpace.IsCheckDecodeE = (Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(data[384], 0, 0) == 1);
                ncpSpace.IsCheckDecodeLAT = (Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(data[384], 1, 1) == 1);
                ncpSpace.IsCheckDecodeOE = (Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(data[384], 2, 2) == 1);
                ncpSpace.IsCheckDecodeDclk = (Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(data[384], 3, 3) == 1);
                ncpSpace.IsCheckDecodeCTRL = (Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(data[384], 4, 4) == 1);

                ncpSpace.IsChannelScan = data[394];
                // A driver chip version is created only when the high nibble of byte 391 is 5. Its
                // main version is the low nibble of 391, the sub-version byte 392, and the
                // revision byte 393. Otherwise the field is left unset.
                if (Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(data[391], 7, 4) == 5)
                {
                    ncpSpace.DriverChipVersion = new Nova.DMLayer.Object.ChipManager.DirverChipVersion();
                    ncpSpace.DriverChipVersion.MainVer = (int)Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(data[391], 3, 0);
                    ncpSpace.DriverChipVersion.SubVer = (int)Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(data[392], 7, 0);
                    ncpSpace.DriverChipVersion.Revision = (int)Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(data[393], 7, 0);
                }

                ncpSpace.GammaStartValue = (uint)((data[479] << 8) | data[478]);
                ncpSpace.GammaStepValue = data[480];
                return ncpSpace;
            }
        }

        /// <summary>
        /// 根据来自扩展文件的信息转换为箱体信息
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static NcPSoftSpaceMode ConvertDataToNcpSpaceByBin(byte[] data)
        {
            // Builds a mode object from a short byte layout. Each value is a pair: whole part,
            // then hundredths byte. Weight is at 0, power at 2, width at 6, height at 8, each
            // scaled by 100; bytes 4..5 are not read. Spacing is fixed at 1000, which means 1.0
            // after the ÷1000 in UpdateSoftWareInfoToCard.
            NcPSoftSpaceMode ncpSpace = new NcPSoftSpaceMode();
            ncpSpace.CabinetWeight = (ushort)(RestoreByteArray(data, 0) * 100);
            ncpSpace.CabinetPower = (ushort)(RestoreByteArray(data, 2) * 100);
            ncpSpace.CabinetWidth = (ushort)(RestoreByteArray(data, 6) * 100);
            ncpSpace.CabinetHigh = (ushort)(RestoreByteArray(data, 8) * 100);
            ncpSpace.CabinetSpacing = 1000;
            return ncpSpace;
        }

        /// <summary>
        /// 转换Bit数据为float
        /// </summary>
        /// <param name="array"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        static float RestoreByteArray(byte[] array, int offset)
        {
            // The byte at offset is the whole part. The next byte's decimal text is padded to two
            // digits and only its first two digits are used as hundredths. For example, [12, 5]
            // gives 12.05, [12, 50] gives 12.50, and [12, 123] gives 12.12.
            float res;
            res = float.Parse(array[offset].ToString());
            int value = array[offset + 1];
            res += Convert.ToSingle(value.ToString().PadLeft(2, '0').Substring(0, 2)) / 100;
            return res;
        }

        /// <summary>
        /// Reads bytes until the first NUL or the first byte outside printable ASCII (0x20..0x7E),
        /// then trims spaces. "AB12" followed by zeros becomes "AB12"; a null or empty array gives
        /// an empty string.
        /// </summary>
        private static string DecodeNcpOrderNoField(byte[] raw)
        {
            if (raw == null || raw.Length == 0)
            {
                return string.Empty;
            }

            StringBuilder builder = new StringBuilder(raw.Length);
            foreach (byte b in raw)
            {
                if (b == 0)
                {
                    break;
                }

                if (b >= 0x20 && b <= 0x7E)
                {
                    builder.Append((char)b);
                }
                else
                {
                    break;
                }
            }

            return builder.ToString().Trim();
        }

        /// <summary>
        /// 赋值到指定的字符串
        /// </summary>
        /// <param name="data"></param>
        /// <param name="str">被赋值的对象</param>
        /// <param name="curLenth">数组赋值的开始索引</param>
        /// <param name="maxLenth">数组赋值的最大截取值，防止下标位置异常</param>
        /// <param name="isUTF8">特殊数据，写入Utf8行数据</param>
        private static void SetData(byte[] data, string str, int curLenth, int maxLenth, bool isUTF8 = false)
        {
            // Copies the encoded string into data starting at curLenth, cut to at most maxLenth
            // bytes. Bytes after the copied text are not cleared, so this relies on the target
            // being zero already, as the fresh buffer in ConvertSpacetoData is.
            if (isUTF8) //写入UTF的数据
            {
                // As in the ASCII branch, null or empty leaves the field untouched.
                if (string.IsNullOrEmpty(str))
                {
                    return;
                }
                var temp = System.Text.Encoding.UTF8.GetBytes(str);
                if (temp.Length > maxLenth)
                {
                    System.Array.Copy(temp, 0, data, curLenth, maxLenth);
                }
                else
                {
                    System.Array.Copy(temp, 0, data, curLenth, temp.Length);
                }
                return;
            }
            else
            {
                if (string.IsNullOrEmpty(str))
                {
                    return;
                }
                // ASCII encoding turns any character outside 0..127 into '?', so only plain ASCII
                // text round-trips through this branch.
                var temp = System.Text.Encoding.ASCII.GetBytes(str);
                if (temp.Length > maxLenth)
                {
                    System.Array.Copy(temp, 0, data, curLenth, maxLenth);
                }
                else
                {
                    System.Array.Copy(temp, 0, data, curLenth, temp.Length);
                }
            }
        }

        private static byte GetDataBy8bitPosAndNeg(int val)
        {
            // Sign-and-magnitude in one byte: bit 7 marks a negative value and the low 7 bits hold
            // its size. For example, -20 gives 148 and 20 stays 20. Only values from -127 to 127
            // read back unchanged.
            return (byte)(val < 0 ? (0 - val + 128) : (val));
        }

        private static int GetNcpDataBy8bitPosAndNeg(byte val)
        {
            // Reverses GetDataBy8bitPosAndNeg. When bit 7 is set, the low 7 bits are subtracted
            // from an unsigned zero, and the int cast turns the result into a negative number. For
            // example, 148 has bit 7 set and low bits 20, which gives -20.
            return (int)(Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(val, 7, 7) > 0 ? 0u - Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(val, 6, 0) : Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(val, 6, 0));
        }
    }
}
