/*
 * Patches a receiver-card parameter byte buffer with image-quality settings. ReplaceColorGamut
 * writes color-gamut matrix coefficients, and ReplaceXbitSwtich writes gray depth,
 * gray-coefficient, bit-width and link bytes, each at fixed offsets. Both read the shared card
 * field and global switch singletons, and they return without writing when the card, its module
 * infos or its chip image-quality list are missing. GetXBitMagnitude finds the precise grayscale
 * coefficients for the selected mode and frequency, using IsMatchCurrentFre. It then works out
 * which link type they represent and returns the magnitude slices, an extend-bit byte and a gray
 * depth as a tuple.
 */
using Common.ImageQuality.Helper;
using Common.Log;
using Commom.Helper;
using ProtocalLibComomon;
using SI.ControllerMode;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ScanBoard;
using SyveTra.GigabitSystem.DataClass;
using Nova.SampleFrameWork.Common;
using Nova.SampleFrameWork.UI.Wpf;
using Nova.SampleFrameWork.Utilities;
using System.Windows.Ink;
using Nova.SILayer.CommunicationProtocol;
using Nova.SILayer.HardwareWrapper;
using Common.Params;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Common.Public.Enums;
using ChipCommon.Interfaces;
using Common.ImageQuality.CommonData;
using System.Data;
using System.Data.OleDb;
using Nova.DMLayer.Object.ChipManager;
using ScanBoardAccessor.Opration;

namespace ScanBoardAccessor
{
    public partial class ProtocolLibV3Command : IParamCommand
    {
        /// <summary>
        /// 转换色域
        /// </summary>
        /// <param name="datas"></param>
        private void ReplaceColorGamut(byte[] datas)
        {
            // The buffer must hold at least 488 bytes because the last write goes to index 487;
            // shorter or null data is only logged and left untouched.
            if (card == null ||
                card?.ConstData?.CabinetConstructionInfo.ModuleInfos == null ||
                card?.ChipListImageQuality == null ||
                card.ChipListImageQuality.Count == 0 ||
                (datas?.Length ?? 0) < 488)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = $"{this.GetType().Name}.{MethodBase.GetCurrentMethod().Name}",
                    Content = $"替换色域异常退出，card = {card}, datas.Length = {datas?.Length},card.ChipListImageQuality = {card?.ChipListImageQuality}",
                    ErrLevel = ErrLevel.LocalLog
                });
                return;
            };

            // Only the first collected image-engine info is used; if it lacks either the target or
            // the LED gamut, the method returns silently without logging.
            var image = ImageEngineHelper.GetImageEngineCollectInfosFromCard().FirstOrDefault();

            if (image?.ColorGamutInfo?.TargetColorGamnut == null || image?.ColorGamutInfo?.LEDColorGamnut == null)
            {
                return;
            }

            // Item1 carries the matrix coefficients; any null or empty result aborts before the
            // buffer is touched.
            var res = ColorManagerCoefConvert.GetICCMatrixCoef(image.ColorGamutInfo);
            if (res == null || res.Item1 == null || res.Item1.Length == 0)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = $"{this.GetType().Name}.{MethodBase.GetCurrentMethod().Name}",
                    Content = $"色域矩阵获取失败，res.Item1 = {res?.Item1}, image.ColorGamutInfo = {image?.ColorGamutInfo?.ToJson()}",
                    ErrLevel = ErrLevel.LocalLog
                });
                return;
            }
            // Each coefficient is split into bytes. The low 8 bits go after a leading flag byte,
            // and bits 8–15 go to a separate array; for example, 0x1234 gives 0x34 and 0x12.
            byte[] bytes = new byte[res.Item1.Length + 1];
            byte[] bytesH = new byte[res.Item1.Length];
            for (int i = 0; i < res.Item1.Length; i++)
            {
                bytes[i + 1] = (byte)res.Item1[i];
                bytesH[i] = (byte)(res.Item1[i] >> 8);
            }

            // The leading flag is 0x00 when the global ColorIndex is 0 and 0x04 otherwise.
            bool colorIndex = ON_OFF_State.Instance.ColorIndex == 0;
            bytes[0] = (byte)(colorIndex ? 0x00 : 0x04);
            // The flag plus low bytes start at offset 304 and the high bytes start at 381. With n
            // coefficients the first block ends at 304+n, so the two blocks stay apart while n is
            // at most 76; nine coefficients fill 304–313 and 381–389.
            Array.Copy(bytes, 0, datas, 304, bytes.Length);
            Array.Copy(bytesH, 0, datas, 381, bytesH.Length);
            datas[487] = (byte)(image?.ImageQualityConfig?.Colorindex ?? 0);//当前选中的色域
        }
        /// <summary>
        /// 替换Xbit数据
        /// </summary>
        /// <param name="datas"></param>
        private void ReplaceXbitSwtich(byte[] datas)
        {
            // No length check on the buffer here; the writes reach index 413, so callers must pass
            // at least 414 bytes.
            if (card == null ||
               card?.ConstData?.CabinetConstructionInfo.ModuleInfos == null ||
               card?.ChipListImageQuality == null ||
               card.ChipListImageQuality.Count == 0)
            {
                return;
            }
            var imageInfos = ImageQuiltyHelper.GetConfigByJson(card);

            // Matches a config entry by reading a ModeName property reflectively from each key and
            // comparing it with the currently selected mode name. When nothing matches,
            // FirstOrDefault yields a default pair whose Value is null, which the check below
            // catches.
            var image = imageInfos.FirstOrDefault(x => x.Key.GetType().GetProperty("ModeName")?.GetValue(x.Key, null).ToString() == card.Modes[card.SelectChipModelIndex]);

            var modelParam = new List<Tuple<string, ModelCommonParam>>();
            ImageQuiltyHelper.GetModelCommonParams(card, ref modelParam);
            //非find 防止配置文件数据丢失
            if (image.Value == null)
            {
                return;
            }
            var info = image.Value;
            if (ON_OFF_State.Instance.IsXbitEN)
            {
                // The current frame rate is the fixed value for fixed-frequency defaults and the
                // range maximum otherwise; that rate selects the collected image info.
                int frameIndex = card.SelectChipModelIndex;
                var iChip = card.ChipList[frameIndex] as IChipCommon;
                var freDefault = iChip.FrequencyDefaults[iChip.SelectIndex];
                float currentFre = freDefault.FrequencyType == FrequencyTypeEnum.Fixed ? freDefault.FixedValue : freDefault.RangeValueMax;
                var imageinfo = ImageEngineHelper.FindImageCollectInfoByFrequecy(card, currentFre);
                // A fine-gray CollectLink above 1 counts as linked; a missing value defaults to 0.
                bool IsLink = (int)(imageinfo?.FineGrayInfo?.CollectLink).GetValueOrDefault() > 1;
                bool IsMg20Link = imageinfo?.MagicGrayInfo?.IsCollectedMG20 ?? false;
                byte tmpGrayDepth = 18;
                if (IsLink)
                {
                    tmpGrayDepth = (byte)(card.ConstData.CapabilityParam.GrayDepth
           + GammaOperate.GetGrayExtendBit(IsLink,
               ConstValue.Instance.CurrentFrame));
                }
                else if (IsMg20Link)
                {
                    // With no PAM/PWM depth recorded, the extension is derived from the MG20 PAM
                    // range. For example, max 1023 and min 0 give ceil(log2(1024/1)) = 10 extra
                    // bits. A depth of 16 plus 10 plus an extend level of 2 is 28, capped to a
                    // limit of 22.
                    if (imageinfo?.MagicGrayInfo?.PAMPWMGrayDepth == 0)
                    {
                        double grayMaxValue = CommonConstValue.Instance?.ReceiverCardInstance?.ConstData?.MG20Param?.MaxPam?.Max() ?? 0;
                        double grayMinValue = CommonConstValue.Instance?.ReceiverCardInstance?.ConstData?.MG20Param?.MinPam?.Min() ?? 0;

                        int limitExtend = ImageEngineHelper.GetMaxExtendGrayLimit();//最大位宽限制
                        int orginGray = (int)card.ConstData.CapabilityParam.GrayDepth;
                        //没有选择mg20画质引擎数据，认为是扩灰
                        var extendNum = (int)Math.Ceiling(Math.Log((grayMaxValue + 1) / (grayMinValue + 1), 2));
                        var extendlevle = GammaOperate.GetGrayExtendBit(true, ConstValue.Instance.CurrentFrame);
                        tmpGrayDepth = (byte)Math.Min(orginGray + extendNum + extendlevle, limitExtend);

                    }
                    else
                    {
                        tmpGrayDepth = (byte)(imageinfo.MagicGrayInfo.PAMPWMGrayDepth + (imageinfo?.GrayExtendBit ?? 0));
                    }
                }
                else
                {
                    tmpGrayDepth = 18;
                }
                // Byte 37 gets the gray depth: base depth plus the extend bit when linked, the
                // MG20-derived value, or 18 when neither link applies.
                datas[37] = tmpGrayDepth;
            }


            if (ON_OFF_State.Instance.IsGrayCoefficientEN)
            {
                datas[370] = 3;
            }

            // The chip X-bit data is looked up from the first module's driver chip type.
            var chipXbitData = Singleton.NormalSingleton<Nova.DMLayer.Object.ChipManager.ChipManager>.Instance.GetChipXBitData((ModuleChipType)card.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);
            if (chipXbitData != null && ConstFunctionList.Instance.IsSupport18BitV2 == true)
            {
                // In the 18-bit V2 case, byte 412 is 5 when the 18-bit switch is on and 0
                // otherwise.
                datas[412] = (byte)(ON_OFF_State.Instance.Bit18Switch ? 5 : 0);
            }
            else if (card.ChipListImageQuality?.Count > 0 && ConstFunctionList.Instance.IsSupportNew22bit == true)
            {
                var wide = info?.ImageQualityConfig?.SelectBitWide ?? 6;
                // The low nibble is 0x05 with X-bit enabled and 0x04 without, and the high nibble
                // is the selected bit width, defaulting to 6. X-bit on with width 6 gives 0x65.
                datas[412] = (byte)(((ON_OFF_State.Instance.IsXbitEN ? 0x05 : 0x04) | (wide << 4)));
            }

            var imgInfo = ImageEngineHelper.GetFirstImageInfoFromCard();
            int tmpIsLink = imgInfo != null && imgInfo.FineGrayInfo != null ? (int)imgInfo.FineGrayInfo.CollectLink : 0;
            bool IsMG20Link = ImageEngineHelper.IsMG20Link();
            bool Is24bitLink = ImageEngineHelper.Is24bitLink();
            // Byte 413 is 88 for either a 24-bit or an MG20 link, otherwise 0.
            if (Is24bitLink || IsMG20Link)
            {
                datas[413] = 88;
            }
            else
            {
                datas[413] = 0;
            }
        }
        /// <param name="chip">这里不能适应Chip2的情况</param>
        private Tuple<byte[], byte[], byte,byte> GetXBitMagnitude(IChipCommon chip)
        {

            // Reads the global receiver card rather than the class's card field. The chip argument
            // is used only to match the frequency.
            var cardObj = Nova.DMLayer.Object.CommonConstValue.Instance.ReceiverCardInstance;
            var chipXbitData = Singleton.NormalSingleton<Nova.DMLayer.Object.ChipManager.ChipManager>.Instance.GetChipXBitData((ModuleChipType)cardObj.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);

            // The calibration coefficients are found first by current mode name and then by the
            // chip's current frequency.
            OneMutiModePreciseGrayscaleCoef array = (cardObj.MutiModeCalibrationInfo?.PreciseGrayscaleCoefsList.Find(item => item.ModeName == cardObj.Modes[cardObj.SelectChipModelIndex]));

            var preciseGray = array?.PreciseGrayscaleCoefsList?.Find(item => IsMatchCurrentFre(item,chip));
            if (preciseGray == null)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "ReplaceXBitMagnitude",
                    Content = "未获取到当前帧频画质引擎数据",
                    ErrLevel = ErrLevel.LocalLog
                });
                // Every early failure returns both arrays null with zero extend bits and zero gray
                // depth.
                return new Tuple<byte[], byte[], byte, byte>(null, null, 0, 0);
            }
            if (chipXbitData == null)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "ReplaceXBitMagnitude",
                    Content = "未获取到当前芯片的XBit信息",
                    ErrLevel = ErrLevel.LocalLog
                });
                return new Tuple<byte[], byte[], byte, byte>(null, null, 0, 0);
            }

            byte[] tempMagnitude = null;
            byte[] tempMagnitude24bit = null;
            byte tempGrayEXBit = 0;
            int tempGrayExtendBit = preciseGray == null ? 0 : preciseGray.GrayExtendBit;
            var orginGray = (int)cardObj.ConstData.CapabilityParam.GrayDepth;//增加30bit 这里不能写死
            // When the chip marks high X-bit as valid, 128 is added to the base depth before the
            // extend bits. For example, 16 + 128 + 2 = 146.
            byte grayDepth = (byte)((chipXbitData.XBitHighValidEn > 0 ? orginGray + 128 : orginGray) + tempGrayExtendBit);

            //优先级 先11位（backup2） 、24BIT(backup4)、再后11位、靠后6/5bit(6)

            int tempIsLink = preciseGray == null ? 0 : ImageEngineHelper.GetCurrentImageLinkFromCard();

            // The branches are tested in order, and the first that matches fixes the link type. An
            // empty 24-bit magnitude gives 4 when blue coefficients exist and 0 when they don't.
            // All-zero blue coefficients give 1, and a non-zero fine magnitude gives 0. Otherwise
            // the green 24-bit table is scanned.
            if (IsAreAllZero(preciseGray.Magnitude24bit) == true)
            {
                if (preciseGray.BGrayCoefData == null)
                {
                    tempIsLink = 0;
                }
                else
                {
                    tempIsLink = 4;
                }
            }
            else if (IsAreAllZero(preciseGray.BGrayCoefData) == true)
            {
                tempIsLink = 1;
            }
            else if (IsAreAllZero(preciseGray.Magnitude) == false)
            {
                tempIsLink = 0;
            }
            else if (preciseGray.GGray24bitCoefData != null)
            {
                // Scans 2048 two-byte entries from the top, combining each pair as low + (high <<
                // 4). The first non-zero index above 1117 gives link 3 and any lower one gives 2.
                // When every entry is zero, the link value read from the card stays.
                for (int i = 2047; i >= 0; i--)
                {
                    if ((preciseGray.GGray24bitCoefData[i * 2] + (preciseGray.GGray24bitCoefData[i * 2 + 1] << 4)) > 0)
                    {
                        tempIsLink = i > 1117 ? 3 : 2;
                        break;
                    }
                }
            }

            if (tempIsLink == 0) //默认采集
            {
                // Default collection carries no magnitudes, only the gray depth.
                return new Tuple<byte[], byte[], byte, byte>(null, null, 0, grayDepth);
            }
            else if (tempIsLink == 1) //精细灰度前11bit 后6bit  //精细灰度对应索引3
            {

                // Link 1 takes the first 9 fine-gray magnitude bytes and needs at least that many.
                if (preciseGray.Magnitude == null || preciseGray.Magnitude.Length < 9)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "ReplaceXBitMagnitude",
                        Content = "精细灰度系数长度不符合预期",
                        ErrLevel = ErrLevel.LocalLog
                    });
                    return new Tuple<byte[], byte[], byte, byte>(null, null, 0, grayDepth);
                }
                //20230605 增加兼容包0 情况下的Xbit处理
                tempMagnitude = new byte[9];
                Array.Copy(preciseGray.Magnitude, tempMagnitude, tempMagnitude.Length);

            }
            else if (tempIsLink == 4) //24bit
            {
                // Link 4 needs 21 bytes: the first 9 become the magnitude and the next 12 the
                // 24-bit part.
                if (preciseGray.Magnitude24bit == null || preciseGray.Magnitude24bit.Length < 21)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "ReplaceXBitMagnitude",
                        Content = "精细灰度系数长度不符合预期",
                        ErrLevel = ErrLevel.LocalLog
                    });
                    return new Tuple<byte[], byte[], byte, byte>(null, null, 0, grayDepth);
                }

                tempMagnitude = new byte[9];
                tempMagnitude24bit = new byte[12];

                Array.Copy(preciseGray.Magnitude24bit, 0, tempMagnitude, 0, 9);
                Array.Copy(preciseGray.Magnitude24bit, 9, tempMagnitude24bit, 0, 12);
            }
            else if (tempIsLink == 2 || tempIsLink == 3)
            {
                //精细灰度前11bit 后11bit  //精细灰度对应索引3
                tempGrayEXBit = (byte)(tempIsLink == 2 ? 7 : 23);
                // For links 2 and 3 the extend byte is 7 or 23. A short magnitude still returns
                // that byte, but with null arrays.
                if (preciseGray.Magnitude == null || preciseGray.Magnitude.Length < 9)
                {
                    return new Tuple<byte[], byte[], byte, byte>(null, null, tempGrayEXBit, grayDepth);
                }
                //20230605 增加兼容包0 情况下的Xbit处理
                tempMagnitude = new byte[8];
                tempMagnitude24bit = new byte[1];
                // Bytes 0–7 form the magnitude and byte 8 alone becomes the one-element second
                // array.
                Array.Copy(preciseGray.Magnitude, 0, tempMagnitude, 0, 8);
                Array.Copy(preciseGray.Magnitude, 8, tempMagnitude24bit, 0, 1);

            }


            // Any other link value reaches here with both arrays null and extend byte 0.
            return new Tuple<byte[], byte[], byte, byte>(tempMagnitude, tempMagnitude24bit, tempGrayEXBit, grayDepth);
        }
        /// <summary>
        /// 是否匹配当前帧频
        /// </summary>
        /// <param name="grayscaleCoefs"></param>
        /// <returns></returns>
        private bool IsMatchCurrentFre(PreciseGrayscaleCoef grayscaleCoefs, ChipCommon.Interfaces.IChipCommon chip)
        {
            var currentVsFrePlugin = chip.ChipPlugin.VsFreqVersion;

            // Uses the chip's currently selected frequency default. Fixed defaults compare only
            // the fixed value, and ranged defaults require both bounds to be equal, using exact
            // float equality.
            var freDefault = chip.FrequencyDefaults[chip.SelectIndex];
            if (freDefault.FrequencyType == FrequencyTypeEnum.Fixed)
            {
                //固定帧频
                return freDefault.FixedValue == grayscaleCoefs.FixedValue;
            }
            else
            {
                //区间帧频
                return freDefault.RangeValueMin == grayscaleCoefs.RangeValueMin &&
                    freDefault.RangeValueMax == grayscaleCoefs.RangeValueMax;
            }
        }
    }
}
