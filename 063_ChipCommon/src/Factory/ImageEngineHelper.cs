/*
 * Builds lists of write packages that carry a receiver card's stored image-engine calibration to
 * the hardware, and looks up the card's image-engine records by display mode and frame rate. The
 * calibration data covers per-channel grey coefficients, magnitude data, PWM lookup tables and
 * colour-gamut data. The generic builders compare TSource at runtime and produce either
 * PackageRequest items, addressed by tag and offset, or SelnoTor.Bin.Block items, addressed by a
 * numeric address. Every item passes through GetPackage so it can be cast back to TSource. Records
 * live in the card's ChipListImageQuality dictionary, whose keys and values may be typed objects
 * or JSON text; GetConfigByJson turns them into typed pairs. The last region reads the card held
 * in CommonConstValue instead of taking one as a parameter.
 */
using ChipCommon;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Common.ImageQuality.CommonData;
using Common.Log;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SampleFrameWork.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using Commom.Helper;
using SelnoTor.Bin;

namespace ChipCommon.Factory
{
    /// <summary>
    /// Every member is static and keeps no state of its own; each works on the card or coefficient
    /// list it is given, or on the current card from CommonConstValue.
    /// </summary>
    public class ImageEngineHelper
    {
        /// <summary>
        /// 获取图像引擎数据包
        /// </summary>
        /// <param name="receiver"></param>
        /// <param name="frequency"></param>
        /// <returns></returns>
        public static List<TSource> GetImageEnginePackage<TSource>(ReceiverCard receiver, AddFrequencyModel frequency)
        {
            // This list is returned on every path, including the early exits and the catch, so
            // callers get an empty or partly filled list, never null.
            List<TSource> package = new List<TSource>();
            // Any missing link in the receiver, mode calibration and coefficient list chain, or an
            // empty coefficient list, yields the empty package.
            if (receiver == null) return package;
            if (receiver.MutiModeCalibrationInfo == null) return package;
            if (receiver.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList == null) return package;
            if (receiver.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList.Count == 0) return package;

            try
            {
                OneMutiModePreciseGrayscaleCoef oneMutiModePreGrayscale = null;
                if (receiver.MutiModeCalibrationInfo == null) return package;
                if (receiver.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList == null) return package;

                // Picks the calibration of the selected display mode by exact name match on
                // Modes[SelectChipModelIndex]; Find returns the first match, so a later entry with
                // the same mode name is ignored, and a bad index throws into the catch below.
                oneMutiModePreGrayscale = receiver.MutiModeCalibrationInfo?.PreciseGrayscaleCoefsList.Find(item =>
              item.ModeName == receiver.Modes[receiver.SelectChipModelIndex]);  //等显示模式找到对应的索引     

                if (oneMutiModePreGrayscale == null) return package;

                // Within that mode the coefficient set is chosen by exact equality of FixedValue
                // with the requested frequency's FixedValue; there is no nearest-rate fallback
                // here.
                PreciseGrayscaleCoef oneFrequencyPreGrayScale =
                oneMutiModePreGrayscale.PreciseGrayscaleCoefsList?.Find(item =>
                  item.FixedValue == frequency.FixedValue);   //等场频值找到对应的索引

                if (oneMutiModePreGrayscale == null || oneMutiModePreGrayscale.PreciseGrayscaleCoefsList == null || oneFrequencyPreGrayScale == null) return package;

                // ImageLink comes from the same first match and selects the data layout. Links 3
                // and 2 split the grey data into a lookup part and a remainder. Link 4 sends whole
                // arrays plus PWM tables and model data. Any other value uses the non-24-bit
                // coefficient arrays.
                var imageLink = oneMutiModePreGrayscale.PreciseGrayscaleCoefsList.FirstOrDefault(item => item.FixedValue == frequency.FixedValue).ImageLink;

                byte[] arrR = null;
                byte[] arrG = null;
                byte[] arrB = null;
                byte[] arrMagV = null;

                if (imageLink == 3)
                {
                    arrR = oneFrequencyPreGrayScale?.RGray24bitCoefData;
                    arrG = oneFrequencyPreGrayScale?.GGray24bitCoefData;
                    arrB = oneFrequencyPreGrayScale?.BGray24bitCoefData;
                    arrMagV = oneFrequencyPreGrayScale?.Magnitude;

                    // Links 2, 3 and 4 produce only Block items; for PackageRequest or any other
                    // TSource these branches add nothing, and only the colour-gamut step below can
                    // add items.
                    if (typeof(TSource) == typeof(SelnoTor.Bin.Block))
                    {
                        #region 系数分割
                        // Worked split for link 3: bytes 0–511 of each channel go to the 512-byte
                        // lookup buffer. Bytes 512–2489 (2490 − 512 = 1978 bytes) go to the start
                        // of a 2048-byte buffer whose last 70 bytes stay zero. Each channel array
                        // must therefore hold at least 2490 bytes, or Array.Copy throws into the
                        // catch.
                        int lutUse = 512;
                        int gray14_1 = 2490;
                        byte[] lutR_1 = new byte[lutUse];
                        byte[] gray14_2_R = new byte[2048];
                        Array.Copy(arrR, 0, lutR_1, 0, lutUse);
                        Array.Copy(arrR, lutUse, gray14_2_R, 0, gray14_1 - lutUse);

                        byte[] lutG_1 = new byte[lutUse];
                        byte[] gray14_2_G = new byte[2048];
                        Array.Copy(arrG, 0, lutG_1, 0, lutUse);
                        Array.Copy(arrG, lutUse, gray14_2_G, 0, gray14_1 - lutUse);
                        byte[] lutB_1 = new byte[lutUse];
                        byte[] gray14_2_B = new byte[2048];
                        Array.Copy(arrB, 0, lutB_1, 0, lutUse);
                        Array.Copy(arrB, lutUse, gray14_2_B, 0, gray14_1 - lutUse);
                        #endregion

                        // Each channel sends its 2048-byte block first and then its lookup block.
                        // The second address of each channel's pair is 2048 above the first.
                        if (arrR != null && arrR.Any())
                        {
                            package.Add((TSource)GetPackage(SendPackage.GetBlock(gray14_2_R, 553648128, 0, 0, 0)));
                            package.Add((TSource)GetPackage(SendPackage.GetBlock(lutR_1, 553650176, 0, 0, 0)));
                        }
                        if (arrG != null && arrG.Any())
                        {
                            package.Add((TSource)GetPackage(SendPackage.GetBlock(gray14_2_G, 570425344, 0, 0, 0)));
                            package.Add((TSource)GetPackage(SendPackage.GetBlock(lutG_1, 570427392, 0, 0, 0)));
                        }
                        if (arrB != null && arrB.Any())
                        {
                            package.Add((TSource)GetPackage(SendPackage.GetBlock(gray14_2_B, 587202560, 0, 0, 0)));
                            package.Add((TSource)GetPackage(SendPackage.GetBlock(lutB_1, 587204608, 0, 0, 0)));
                        }
                        if (arrMagV != null && arrMagV.Any())
                        {
                            #region 分割
                            // The magnitude data is reframed as its first eight bytes plus a fixed
                            // ninth byte, while the source's own ninth byte is sent alone to a
                            // separate address. The array must therefore hold at least nine bytes.
                            byte[] arrMagV_1 = new byte[9];
                            Array.Copy(arrMagV, 0, arrMagV_1, 0, 8);
                            arrMagV_1[8] = 0x17;
                            #endregion
                            package.Add((TSource)GetPackage(SendPackage.GetBlock(arrMagV_1, 33554906, 0, 0, 0)));
                            package.Add((TSource)GetPackage(SendPackage.GetBlock(new byte[] { arrMagV[8] }, 33555767, 0, 0, 0)));
                            // The same two magnitude blocks are sent again to two further
                            // addresses only when the program's INI function list has an enabled
                            // entry with Byte "0x02000231" and Bit 5; a missing list or entry
                            // skips them.
                            if (receiver.Program.IniInfo.functions?.FirstOrDefault(f => f.Byte == "0x02000231" && f.Bit == 5) is { } func && func.Enable)
                            {
                                package.Add((TSource)GetPackage(SendPackage.GetBlock(arrMagV_1, 33556993, 0, 0, 0)));
                                package.Add((TSource)GetPackage(SendPackage.GetBlock(new byte[] { arrMagV[8] }, 33557013, 0, 0, 0)));
                            }
                        }
                    }
                }
                else if (imageLink == 2)
                {

                    arrR = oneFrequencyPreGrayScale?.RGray24bitCoefData;
                    arrG = oneFrequencyPreGrayScale?.GGray24bitCoefData;
                    arrB = oneFrequencyPreGrayScale?.BGray24bitCoefData;
                    arrMagV = oneFrequencyPreGrayScale?.Magnitude;

                    if (typeof(TSource) == typeof(SelnoTor.Bin.Block))
                    {
                        #region 系数分割
                        // Link 2 halves the lookup part to 256 bytes. Since 2234 − 256 = 1978, the
                        // second copy moves the same 1978 bytes as link 3, starting at offset 256,
                        // so the 2048-byte buffer again ends in 70 zero bytes.
                        int lutUse = 256;
                        int gray14UseOne = 2234;
                        byte[] lutR_1 = new byte[lutUse];
                        byte[] gray14_2_R = new byte[2048];
                        Array.Copy(arrR, 0, lutR_1, 0, lutUse);
                        Array.Copy(arrR, lutUse, gray14_2_R, 0, gray14UseOne - lutUse);

                        byte[] lutG_1 = new byte[lutUse];
                        byte[] gray14_2_G = new byte[2048];
                        Array.Copy(arrG, 0, lutG_1, 0, lutUse);
                        Array.Copy(arrG, lutUse, gray14_2_G, 0, gray14UseOne - lutUse);

                        byte[] lutB_1 = new byte[lutUse];
                        byte[] gray14_2_B = new byte[2048];
                        Array.Copy(arrB, 0, lutB_1, 0, lutUse);
                        Array.Copy(arrB, lutUse, gray14_2_B, 0, gray14UseOne - lutUse);

                        #endregion


                        if (arrR != null && arrR.Any())
                        {
                            package.Add((TSource)GetPackage(SendPackage.GetBlock(gray14_2_R, 553648128, 0, 0, 0)));
                            package.Add((TSource)GetPackage(SendPackage.GetBlock(lutR_1, 553650176, 0, 0, 0)));
                        }

                        if (arrG != null && arrG.Any())
                        {
                            package.Add((TSource)GetPackage(SendPackage.GetBlock(gray14_2_G, 570425344, 0, 0, 0)));
                            package.Add((TSource)GetPackage(SendPackage.GetBlock(lutG_1, 570427392, 0, 0, 0)));
                        }
                        if (arrB != null && arrB.Any())
                        {
                            package.Add((TSource)GetPackage(SendPackage.GetBlock(gray14_2_B, 587202560, 0, 0, 0)));
                            package.Add((TSource)GetPackage(SendPackage.GetBlock(lutB_1, 587204608, 0, 0, 0)));
                        }
                        if (arrMagV != null && arrMagV.Any())
                        {
                            #region 分割
                            byte[] arrMagV_1 = new byte[9];
                            Array.Copy(arrMagV, 0, arrMagV_1, 0, 8);
                            // Same framing as link 3; only the value of the fixed ninth byte
                            // differs.
                            arrMagV_1[8] = 0x7;
                            #endregion
                            package.Add((TSource)GetPackage(SendPackage.GetBlock(arrMagV_1, 33554906, 0, 0, 0)));
                            package.Add((TSource)GetPackage(SendPackage.GetBlock(new byte[] { arrMagV[8] }, 33555767, 0, 0, 0)));
                            if (receiver.Program.IniInfo.functions?.FirstOrDefault(f => f.Byte == "0x02000231" && f.Bit == 5) is { } func && func.Enable)
                            {
                                package.Add((TSource)GetPackage(SendPackage.GetBlock(arrMagV_1, 33556993, 0, 0, 0)));
                                package.Add((TSource)GetPackage(SendPackage.GetBlock(new byte[] { arrMagV[8] }, 33557013, 0, 0, 0)));
                            }
                        }
                    }

                }
                else if (imageLink == 4)
                {
                    arrR = oneFrequencyPreGrayScale?.RGray24bitCoefData;
                    arrG = oneFrequencyPreGrayScale?.GGray24bitCoefData;
                    arrB = oneFrequencyPreGrayScale?.BGray24bitCoefData;
                    // Link 4 reads Magnitude24bit instead of Magnitude, and also takes the three
                    // PWM tables and Quantilize_Model from the same coefficient set.
                    arrMagV = oneFrequencyPreGrayScale?.Magnitude24bit;

                    var Pwm_LutR = oneFrequencyPreGrayScale?.Pwm_LutR;
                    var Pwm_LutG = oneFrequencyPreGrayScale?.Pwm_LutG;
                    var Pwm_LutB = oneFrequencyPreGrayScale?.Pwm_LutB;
                    var model = oneFrequencyPreGrayScale?.Quantilize_Model;

                    if (typeof(TSource) == typeof(SelnoTor.Bin.Block))
                    {
                        // Here each channel array is sent whole to the first address of its pair.
                        // The second address of each pair receives that channel's PWM table below
                        // instead of a split lookup part.
                        if (arrR != null && arrR.Any())
                        {
                            package.Add((TSource)GetPackage(SendPackage.GetBlock(arrR, 553648128, 0, 0, 0)));
                        }
                        if (arrG != null && arrG.Any())
                        {
                            package.Add((TSource)GetPackage(SendPackage.GetBlock(arrG, 570425344, 0, 0, 0)));
                        }
                        if (arrB != null && arrB.Any())
                        {
                            package.Add((TSource)GetPackage(SendPackage.GetBlock(arrB, 587202560, 0, 0, 0)));
                        }

                        if (arrMagV != null && arrMagV.Any())
                        {
                            #region 分割
                            // Magnitude24bit is split into bytes 0–8 (nine bytes) and bytes 9–20
                            // (twelve bytes), so it must hold at least 21 bytes; unlike links 2
                            // and 3, no byte is replaced.
                            byte[] arrMagV_1 = new byte[9];
                            byte[] arrMagV_2 = new byte[12];
                            Array.Copy(arrMagV, 0, arrMagV_1, 0, 9);
                            Array.Copy(arrMagV, 9, arrMagV_2, 0, 12);
                            #endregion
                            package.Add((TSource)GetPackage(SendPackage.GetBlock(arrMagV_1, 33554906, 0, 0, 0)));
                            package.Add((TSource)GetPackage(SendPackage.GetBlock(arrMagV_2, 33555767, 0, 0, 0)));
                            // With the flag enabled, link 4 also sends the model data to one more
                            // address, and this happens before the general model block below is
                            // added.
                            if (receiver.Program.IniInfo.functions?.FirstOrDefault(f => f.Byte == "0x02000231" && f.Bit == 5) is { } func && func.Enable)
                            {
                                package.Add((TSource)GetPackage(SendPackage.GetBlock(arrMagV_1, 33556993, 0, 0, 0)));
                                package.Add((TSource)GetPackage(SendPackage.GetBlock(arrMagV_2, 33557013, 0, 0, 0)));
                                package.Add((TSource)GetPackage(SendPackage.GetBlock(model, 33557012, 0, 0, 0)));
                            }
                        }
                        // The remaining blocks follow in this order: model data, then the R, G and
                        // B PWM tables, each skipped when null or empty.
                        if (model != null && model.Any())
                        {
                            package.Add((TSource)GetPackage(SendPackage.GetBlock(model, 33555766, 0, 0, 0)));
                        }
                        if (Pwm_LutR != null && Pwm_LutR.Any())
                        {
                            package.Add((TSource)GetPackage(SendPackage.GetBlock(Pwm_LutR, 553650176, 0, 0, 0)));
                        }
                        if (Pwm_LutG != null && Pwm_LutG.Any())
                        {
                            package.Add((TSource)GetPackage(SendPackage.GetBlock(Pwm_LutG, 570427392, 0, 0, 0)));
                        }
                        if (Pwm_LutB != null && Pwm_LutB.Any())
                        {
                            package.Add((TSource)GetPackage(SendPackage.GetBlock(Pwm_LutB, 587204608, 0, 0, 0)));
                        }
                    }
                }
                else
                {
                    // Other link values use the plain RGrayCoefData, GGrayCoefData and
                    // BGrayCoefData arrays together with Magnitude.
                    arrR = oneFrequencyPreGrayScale?.RGrayCoefData;
                    arrG = oneFrequencyPreGrayScale?.GGrayCoefData;
                    arrB = oneFrequencyPreGrayScale?.BGrayCoefData;
                    arrMagV = oneFrequencyPreGrayScale?.Magnitude;
                    // This is the only branch that builds PackageRequest items for channel data.
                    // They are added even when an array is null, whereas the Block path below
                    // skips null or empty arrays.
                    if (typeof(TSource) == typeof(PackageRequest))
                    {
                        package.Add((TSource)GetPackage(new PackageRequest()
                        {
                            DataFour = arrR,
                            TagAddr = 76,
                            Offset = 0,
                            SleepTime = 50
                        }));
                        package.Add((TSource)GetPackage(new PackageRequest()
                        {
                            DataFour = arrG,
                            TagAddr = 77,
                            Offset = 0,
                            SleepTime = 50
                        }));
                        package.Add((TSource)GetPackage(new PackageRequest()
                        {
                            DataFour = arrB,
                            TagAddr = 78,
                            Offset = 0,
                            SleepTime = 50
                        }));
                        package.Add((TSource)GetPackage(new PackageRequest()
                        {
                            DataFour = arrMagV,
                            TagAddr = 160,
                            Offset = 474,
                            SleepTime = 50
                        }));
                    }
                    else if (typeof(TSource) == typeof(SelnoTor.Bin.Block))
                    {
                        if (arrR != null && arrR.Any())
                        {
                            package.Add((TSource)GetPackage(SendPackage.GetBlock(arrR, 553648128, 0, 0, 0)));
                        }
                        if (arrG != null && arrG.Any())
                        {
                            package.Add((TSource)GetPackage(SendPackage.GetBlock(arrG, 570425344, 0, 0, 0)));
                        }
                        if (arrB != null && arrB.Any())
                        {
                            package.Add((TSource)GetPackage(SendPackage.GetBlock(arrB, 587202560, 0, 0, 0)));
                        }
                        // Without a split, the whole magnitude array is sent once, and again to
                        // the flag-gated second address.
                        if (arrMagV != null && arrMagV.Any())
                        {
                            package.Add((TSource)GetPackage(SendPackage.GetBlock(arrMagV, 33554906, 0, 0, 0)));
                            if (receiver.Program?.IniInfo?.functions?.FirstOrDefault(f => f.Byte == "0x02000231" && f.Bit == 5) is { } func && func.Enable)
                            {
                                package.Add((TSource)GetPackage(SendPackage.GetBlock(arrMagV, 33556993, 0, 0, 0)));
                            }
                        }
                    }
                }

                var checkArr = new byte[100];
                for (int i = 0; i < checkArr.Length; i++)
                {
                    checkArr[i] = 0xff;
                }
                checkArr[1] = 0x05;

                // This colour-management step runs after whichever link branch was taken, and only
                // when the coefficient set reports colour gamut and has non-empty ColorManageData.
                if (oneFrequencyPreGrayScale != null && oneFrequencyPreGrayScale.IsHaveColorGamut && oneFrequencyPreGrayScale.ColorManageData?.Length > 0)
                {
                    // Data longer than 100 bytes is truncated into the 100-byte buffer. Data of
                    // 100 bytes or fewer replaces the buffer, so the writes below then go into the
                    // coefficient set's own ColorManageData array.
                    if (oneFrequencyPreGrayScale.ColorManageData.Length > checkArr.Length)
                    {
                        Array.Copy(oneFrequencyPreGrayScale.ColorManageData, 0, checkArr, 0, checkArr.Length);
                    }
                    else
                    {
                        checkArr = oneFrequencyPreGrayScale.ColorManageData;
                    }

                    // The colour temperature is stored low byte first in bytes 98 and 99; for
                    // example 6500 (0x1964) gives byte 98 = 0x64 and byte 99 = 0x19. Bits above 16
                    // are dropped by the byte casts.
                    int temperature = GetOrignalTempture(oneFrequencyPreGrayScale);
                    checkArr[98] = (byte)(temperature);
                    checkArr[99] = (byte)(temperature >> 8);

                    // Bytes 0 and 1 are forced to 0x05 after the copy, overriding whatever the
                    // stored data held there.
                    checkArr[0] = 0x5;
                    checkArr[1] = 0x5;
                    // On the Block path the payload is followed by a single 0xD byte sent to a
                    // second address; the PackageRequest path sends only the payload, with a
                    // longer SleepTime.
                    if (typeof(TSource) == typeof(PackageRequest))
                    {
                        package.Add((TSource)GetPackage(new PackageRequest()
                        {
                            DataFour = checkArr,
                            TagAddr = 55,
                            Offset = 768,
                            SleepTime = 1000
                        }));
                    }
                    else if (typeof(TSource) == typeof(SelnoTor.Bin.Block))
                    {
                        package.Add((TSource)GetPackage(SendPackage.GetBlock(checkArr, 301989888, 0, 0, 0)));
                        package.Add((TSource)GetPackage(SendPackage.GetBlock(new byte[1] { 0xD }, 16777233, 500, 0, 0)));
                    }
                }
                return package;
            }
            catch (Exception e)
            {
                // Any exception, such as a copy from an array that is too short, is logged, and
                // the items added before it are still returned.
                LogHelper.WriteLog("ImageEngineHelper.GetImageEnginePackage", e, ErrLevel.Error, PathEnum.None);
                return package;
            }
        }


        #region 精细灰度裁剪

        /// <summary>
        /// 精细灰度裁剪
        /// </summary>
        /// <param name="receiver"></param>
        /// <param name="frequency"></param>
        public static Tuple<byte[], byte[], byte[], byte[]> CroppingGrayCoefficient(ReceiverCard receiver, AddFrequencyModel frequency)
        {
            // All four elements stay null when the mode and frame-rate record is missing, when the
            // coefficient computation reports failure, or when an exception occurs.
            var returnArr = Tuple.Create<byte[], byte[], byte[], byte[]>(null, null, null, null);

            try
            {
                // The gamma table depends on the card's capability data. Bit-depth correction is
                // requested when IsHighValid is false, and GrayDepth and MaxGamma (truncated to
                // int) bound the table.
                var isCorrectBitDepth = !receiver.ConstData.CapabilityParam.IsHighValid;
                var depthGray = receiver.ConstData.CapabilityParam.GrayDepth;
                var maxLuminaceCode = (int)receiver.ConstData.CapabilityParam.MaxGamma;
                var gammaList = FineGrayCoefManger.CroppingGrayGammaTable(depthGray, isCorrectBitDepth, maxLuminaceCode);
                var configInfo = GetConfigByJson(receiver);
                string currentModeName = receiver.Modes[receiver.SelectChipModelIndex];
                var icc = receiver.ChipList[receiver.SelectChipModelIndex] as IChipCommon;

                // A Custom frequency is matched by its FixedValue; any other type uses the upper
                // end of its range, so a 47–63 range looks up records collected at 63.
                var currentFrequency = frequency.FrequencyType == FrequencyTypeEnum.Custom ? frequency.FixedValue : frequency.RangeValueMax;

                // Keys are matched through reflection on their ModeName and CollectHz properties.
                // The CollectHz text is parsed with float.Parse and compared for exact equality
                // with currentFrequency. When nothing matches, FirstOrDefault yields a default
                // pair whose Value is null.
                var oneMode = configInfo.FirstOrDefault(x => ((object)x.Key)
                .GetType().GetProperty("ModeName")?.GetValue((object)x.Key, null).ToString() == currentModeName
                && float.Parse(((object)x.Key).GetType().GetProperty("CollectHz")?.GetValue((object)x.Key, null).ToString()) == currentFrequency);

                if (oneMode.Value == null || oneMode.Value.ImageQualityConfig == null) return returnArr;

                var fgi = oneMode.Value.FineGrayInfo;
                // FineGrayInfo is passed by ref, so GetFineGrayCoef may replace it; the returned
                // arrays are read from fgi after the call. The start-grey-level choice and the
                // per-channel grey levels come from the record's ImageQualityConfig.
                if (oneMode.Value.ImageQualityConfig != null && FineGrayCoefManger.GetFineGrayCoef(ref fgi, gammaList, oneMode.Value.ImageQualityConfig.IsCheckStartGrayLevel, oneMode.Value.ImageQualityConfig.SelectGrayLevelR, oneMode.Value.ImageQualityConfig.SelectGrayLevelG, oneMode.Value.ImageQualityConfig.SelectGrayLevelB, maxLuminaceCode))
                {
                    returnArr = Tuple.Create<byte[], byte[], byte[], byte[]>(fgi.RGrayCoeffs, fgi.GGrayCoeffs, fgi.BGrayCoeffs, fgi.Magnitudes);
                }
                else
                {
                    returnArr = Tuple.Create<byte[], byte[], byte[], byte[]>(null, null, null, null);
                }
            }
            catch (Exception ex)
            {
               LogHelper.WriteLog("精细灰度裁剪异常：",ex.Message, ErrLevel.Error);
            }

            return returnArr;

        }

        /// <summary>
        /// Converts ChipListImageQuality into typed pairs. A key or value that already has the
        /// target type is used as is; anything else is deserialised from its ToString() text.
        /// Writing through the indexer means that when two keys compare equal, the later entry
        /// replaces the earlier one instead of throwing.
        /// </summary>
        public static Dictionary<CollectModelParent, ImageEngineCollectInfo> GetConfigByJson(ReceiverCard card)
        {
            var listImageQuality = new Dictionary<CollectModelParent, ImageEngineCollectInfo>();
            foreach (var k in card.ChipListImageQuality)
            {
                CollectModelParent cmp = null;
                ImageEngineCollectInfo iec = null;
                if (k.Key is not CollectModelParent)
                {
                    cmp = JsonHelper.FromJson<CollectModelParent>(k.Key.ToString());
                }
                else cmp = (CollectModelParent)k.Key;

                if (k.Value is not ImageEngineCollectInfo)
                {
                    iec = JsonHelper.FromJson<ImageEngineCollectInfo>(k.Value.ToString());
                }
                else iec = (ImageEngineCollectInfo)k.Value;

                listImageQuality[cmp] = iec;
            }
            return listImageQuality;
        }
        #endregion 精细灰度裁剪

        /// <summary>
        /// Builds the colour-gamut package from a whole coefficient list rather than from one frame
        /// rate: the first entry in list order that has gamut data supplies the payload. Unlike
        /// GetImageEnginePackage, items are added even when no entry has gamut data.
        /// </summary>
        public static List<TSource> GetColorGamutPackageList<TSource>(List<PreciseGrayscaleCoef> grayscaleCoefsList)
        {
            List<TSource> package = new List<TSource>();

            #region 色域包以前是指定场率配置的，现改成取包含的第一个色域包
            // This 256-byte default (0xff everywhere, byte 1 = 0x05) is what gets sent when the
            // list is null, empty or has no gamut data.
            byte[] checkArr = new byte[256];
            for (int i = 0; i < checkArr.Length; i++)
            {
                checkArr[i] = 0xff;
            }
            checkArr[1] = 0x05;

            if (grayscaleCoefsList != null && grayscaleCoefsList.Count > 0)
            {
                var grayscale24bitCoefList = grayscaleCoefsList.Where(x =>
                                     x.IsHaveColorGamut == true && x.ColorManageData != null && x.ColorManageData.Any())?.ToList();

                PreciseGrayscaleCoef grayscaleCoef4At = null;

                foreach (var grayscale in grayscale24bitCoefList)
                {
                    if (grayscale.IsHaveColorGamut && grayscale.ColorManageData != null && grayscale.ColorManageData.Any())
                    {
                        grayscaleCoef4At = grayscale;
                        break;
                    }
                }

                if (grayscaleCoef4At != null)
                {
                    // The coefficient's own ColorManageData array is used, not a copy. Setting
                    // bytes 0 and 1 therefore also changes the stored data, and the payload size
                    // is that array's length, not 256.
                    checkArr = grayscaleCoef4At.ColorManageData;
                    checkArr[0] = 0x5;
                    checkArr[1] = 0x5;
                }
            }

            // The request path uses the same tag and offset as GetImageEnginePackage, with no
            // sleep and explicit Timeout and AfterTimeout. The Block path's 0xD follow-up passes
            // 0, 2000, 100 as its last three arguments, where GetImageEnginePackage passes 500, 0,
            // 0.
            if (typeof(TSource) == typeof(PackageRequest))
            {
                package.Add((TSource)GetPackage(new PackageRequest()
                {
                    TagAddr = 55,
                    DataFour = checkArr,
                    Offset = 768,
                    SleepTime = 0,
                    Timeout = 2000,
                    AfterTimeout = 100
                }));
            }
            else if (typeof(TSource) == typeof(SelnoTor.Bin.Block))
            {
                package.Add((TSource)GetPackage(SendPackage.GetBlock(checkArr, 301989888, 0, 0, 0)));
                package.Add((TSource)GetPackage(SendPackage.GetBlock(new byte[1] { 0xD }, 16777233, 0, 2000, 100)));

            }
            #endregion
            return package;
        }

        #region private

        /// <summary>
        /// Boxes the item as object so callers can write (TSource)GetPackage(x). The cast succeeds
        /// only because each caller first checks typeof(TSource) against the item's actual type.
        /// </summary>
        public static object GetPackage<TSource>(TSource packageRequest)
        {
            object package = packageRequest;
            return package;
        }

        /// <summary>
        /// 获取色温
        /// </summary>
        /// <param name="oneFrequencyPreGrayScale"></param>
        /// <returns></returns>
        private static int GetOrignalTempture(PreciseGrayscaleCoef oneFrequencyPreGrayScale)
        {
            // The result stays 0 when the gamut data, its colour list or a white-LED item is
            // missing, or when the converter's result is null or its first value is negative.
            int temperature = 0;
            if (oneFrequencyPreGrayScale != null && oneFrequencyPreGrayScale.LEDColorGamnut != null
                 && oneFrequencyPreGrayScale.LEDColorGamnut.ColorItemList != null)
            {
                // Only the first white-LED item's chromaticity coordinates are used.
                var colorItemW = oneFrequencyPreGrayScale.LEDColorGamnut.ColorItemList.Find(x => x.ColLedType == LedType.LEDWhite);
                if (colorItemW == null)
                {
                    return 0;
                }

                //计算色温
                Tuple<double, double> tempData = ColorManagerCoefConvert.GetTemperatureFromXY(colorItemW.LedCx, colorItemW.LedCy);
                // The second value of the converter's result is the temperature; the cast
                // truncates it, so 6499.8 becomes 6499.
                if (tempData != null && tempData.Item1 >= 0)
                {
                    temperature = (int)tempData.Item2;
                }
            }

            return temperature;
        }

        /// <summary>
        /// Resolves the requested frame rate to one of the selected chip's preset rates before
        /// searching, so a rate that was never collected still maps to the nearest preset's record.
        /// The default request is 60.
        /// </summary>
        public static ImageEngineCollectInfo FindClosestImageCollectInfoByFrequecy(ReceiverCard card,double frequency = 60)
        {
            ImageEngineCollectInfo info = null;

            // A missing chip list or empty image-quality data is logged with the current stack
            // trace, and null is returned.
            if (card?.ChipList == null || card?.ChipListImageQuality == null || card?.ChipListImageQuality.Count <= 0 )
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = $"ImageEngineHelper.FindClosestImageCollectInfoByFrequecy",
                    Content = $"获取ChipList或ImageQuality失败,{card?.ChipList}, {card?.ChipListImageQuality} ,{new StackTrace().ToString()}",
                    ErrLevel = ErrLevel.Error
                });
                return null;
            }

            var icc = card.ChipList[card.SelectChipModelIndex] as IChipCommon;
            var modeName = card?.Modes[(int)card.SelectChipModelIndex];

            if (icc.FrequencyDefaults == null || !icc.FrequencyDefaults.Any())
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = $"ImageEngineHelper.FindClosestImageCollectInfoByFrequecy",
                    Content = $"获取显示模式场频失败,{icc?.FrequencyDefaults}，{new StackTrace().ToString()}",
                    ErrLevel = ErrLevel.Error
                });
                return null;
            }

            // Only the first preset's FrequencyType decides whether all presets are treated as
            // ranges or as fixed values.
            var method = icc.FrequencyDefaults.FirstOrDefault();

            var closestFrequency = frequency;

            if (method.FrequencyType == FrequencyTypeEnum.Range)
            {
                // A range that contains the rate wins, and the lookup uses its maximum; with
                // presets 47–53 and 58–62, a request of 50 becomes 53.
                var itemHave = icc?.FrequencyDefaults?.FirstOrDefault(item => item.RangeValueMin <= frequency && item.RangeValueMax >= frequency);
                if (itemHave != null)
                {
                    closestFrequency = itemHave.RangeValueMax;
                }
                else
                {
                    // Otherwise the range with the nearest edge is taken, still using its maximum.
                    // A request of 56 is 3 from 53 and 2 from 58, so it becomes 62; OrderBy is
                    // stable, so ties go to the earlier preset.
                    closestFrequency = icc?.FrequencyDefaults?.Select((item, i) =>
                    {
                        return new
                        {
                            Value = Math.Min(Math.Abs(item.RangeValueMax - frequency), Math.Abs(item.RangeValueMin - frequency)),
                            Item = item
                        };
                    }).OrderBy(item => item.Value).FirstOrDefault()?.Item?.RangeValueMax ?? frequency;
                }

            }
            else
            {
                // For fixed presets the nearest FixedValue wins: presets 50, 60 and 120 turn a
                // request of 75 into 60, and ties go to the earlier preset.
                closestFrequency = icc?.FrequencyDefaults?.OrderBy(item => Math.Abs(item.FixedValue - frequency)).FirstOrDefault()?.FixedValue ?? frequency;
            }

            foreach (var item in card?.ChipListImageQuality)
            {
                // Keys here are always deserialised from their ToString() text, unlike
                // GetConfigByJson, which also accepts keys that are already CollectModelParent
                // objects.
                CollectModelParent cp = JsonHelper.FromJson<CollectModelParent>(item.Key.ToString());

                // Rates are compared after scaling by 100 and truncating, so only two decimals
                // count. The loop does not break, so when several entries match, the last one is
                // returned.
                if ((int)(cp.CollectHz * 100) == (int)(closestFrequency * 100) && modeName == cp.ModeName)
                {
                    // A value may be JSON text, a typed object, or some other object that is
                    // round-tripped through Json.NET into ImageEngineCollectInfo.
                    if (item.Value is string)
                    {
                        info = JsonHelper.FromJson<ImageEngineCollectInfo>(item.Value.ToString());
                    }
                    else if (item.Value is ImageEngineCollectInfo info1)
                    {
                        info = info1;
                    }
                    else
                    {
                        info = JsonHelper.FromJson<ImageEngineCollectInfo>(JsonConvert.SerializeObject(item.Value));
                    }
                }
            }

            return info;
        }
        #endregion

        #region 当前卡的画质引擎信息 (the card in CommonConstValue.ReceiverCardInstance)

        /// <summary>
        /// The image-engine data stored on the current card (ChipListImageQuality, typed), in
        /// the dictionary's order; empty when there is no card or no data.
        /// </summary>
        public static List<ImageEngineCollectInfo> GetImageEngineCollectInfosFromCard()
        {
            // The shared card is read again on every call, so results follow whatever card
            // CommonConstValue currently holds; entries with a null value are dropped.
            var card = CommonConstValue.Instance?.ReceiverCardInstance;
            if (card?.ChipListImageQuality == null || card.ChipListImageQuality.Count == 0)
            {
                return new List<ImageEngineCollectInfo>();
            }
            return GetConfigByJson(card).Values.Where(v => v != null).ToList();
        }

        /// <summary>The first image-engine entry of the current card, or null.</summary>
        public static ImageEngineCollectInfo GetFirstImageInfoFromCard()
        {
            return GetImageEngineCollectInfosFromCard().FirstOrDefault();
        }

        /// <summary>
        /// The image link the current card's calibration was collected for, as an ImageLink
        /// value; 0 (off) when the card has none. Fine-grey data gives its CollectLink, MG2.0
        /// data alone gives Magic20.
        /// </summary>
        public static int GetCurrentImageLinkFromCard()
        {
            var info = GetFirstImageInfoFromCard();
            // Only the first entry is examined; a FineGrayInfo whose CollectLink is NoImageLink
            // falls through to the MG2.0 check.
            if (info?.FineGrayInfo != null && info.FineGrayInfo.CollectLink != Common.ImageQuality.Enum.ImageLink.NoImageLink)
            {
                return (int)info.FineGrayInfo.CollectLink;
            }
            if (info?.MagicGrayInfo?.IsCollectedMG20 == true)
            {
                return (int)Common.ImageQuality.Enum.ImageLink.Magic20;
            }
            return 0;
        }

        /// <summary>Whether the current card's fine-grey calibration is of a 24-bit link.</summary>
        public static bool Is24bitLink()
        {
            // Like GetCurrentImageLinkFromCard this looks only at the first entry, whereas
            // IsMG20Link checks every entry.
            return GetFirstImageInfoFromCard()?.FineGrayInfo?.Is24BitLink == true;
        }

        /// <summary>Whether MG2.0 was collected for the current card (any entry, as CheckMG20Collected tests one).</summary>
        public static bool IsMG20Link()
        {
            return GetImageEngineCollectInfosFromCard().Any(i => i.MagicGrayInfo?.IsCollectedMG20 == true);
        }

        /// <summary>
        /// The image-engine entry of the card's selected mode collected at exactly this frame
        /// rate (compared to two decimals), or null; unlike FindClosestImageCollectInfoByFrequecy
        /// it does not move the rate to the chip's nearest preset.
        /// </summary>
        public static ImageEngineCollectInfo FindImageCollectInfoByFrequecy(ReceiverCard card, double? frequency)
        {
            if (frequency == null || card?.ChipListImageQuality == null || card.ChipListImageQuality.Count == 0)
            {
                return null;
            }
            // A missing mode list or an out-of-range index leaves modeName null, which drops the
            // mode filter so that entries of any mode can match.
            string modeName = card.Modes != null && card.SelectChipModelIndex >= 0 && card.SelectChipModelIndex < card.Modes.Count
                ? card.Modes[card.SelectChipModelIndex] : null;
            ImageEngineCollectInfo found = null;
            foreach (var item in GetConfigByJson(card))
            {
                // Both rates are scaled by 100 and truncated, so 59.941 and 59.949 both become
                // 5994 and match each other; the last matching entry wins.
                if (item.Key != null && (int)(item.Key.CollectHz * 100) == (int)(frequency.Value * 100)
                    && (modeName == null || item.Key.ModeName == modeName))
                {
                    found = item.Value;
                }
            }
            return found;
        }

        /// <summary>
        /// The highest grey depth the extended (X-bit) grey may reach: the bit depth selected in
        /// the current card's image-quality settings, else 18 (the depth of the default 24-bit
        /// calibration, whose GammaBitMax ends at 18).
        /// </summary>
        public static int GetMaxExtendGrayLimit()
        {
            // A missing record or a SelectBitDepth of zero or less falls back to 18.
            int depth = GetFirstImageInfoFromCard()?.ImageQualityConfig?.SelectBitDepth ?? 0;
            return depth > 0 ? depth : 18;
        }
        #endregion
    }
}
