/*
 * Loads LED calibration data for the image quality engine into PreciseGrayscaleCoef objects, packs
 * and unpacks the 256-byte colour gamut block, and checks whether a calibration's link type suits
 * the receiver card program and the connected device. Package loading runs LoadImageQualityFile,
 * then LoadNrfFile or LoadVglcxFile. Those unzip into a fixed temp subfolder through
 * UnZipPackageFile, pick files by extension, parse grey coefficients with UploadGrayCoef and
 * colour data with GetColorManageCoef. The loaders and GetColorManageCoef set static flags that
 * GetDataByCoord writes into the block header, so the grey file must be handled before the colour
 * file within a load. GetPreciseGrayscaleCoef and CheckImageEngineParam convert between collected
 * engine info and coefficient objects, using GetColorGamutCoefficient and
 * GetColorGamutFromCoefficient as encoder and decoder of the block.
 */
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SampleFrameWork.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Common.ImageQuality.CommonData;
using Common.ImageQuality.Enum;
using Commom.Helper;
using Controls.MessageBox;
using Common.Log;
using Common.Params;
using ProtocalLibComomon;
using ChipCommon.Interfaces;
using Nova.SampleFrameWork.Utilities.Helper;

namespace Nova.SelnoTor.Plugins.ChipCommon.Helper
{
    /// <summary>
    /// Every member is static, so callers never create an instance, and concurrent loads share the
    /// flag fields declared below.
    /// </summary>
    public class ImageQualityHelper
    {
        #region 私有成员
        /// <summary>
        /// The static fields below are process-wide state. GetColorManageCoef and the loaders set
        /// them, and GetDataByCoord copies them into bytes 0-2 of the colour block. _haveGary is
        /// cleared at the start of each package load, but _haveColorGamut is only ever set to true,
        /// so after one package with colour data, later loads report it as present too.
        /// </summary>
        private static readonly string _originalName = "Original";
        private static readonly string _curOriginalName = "";
        /// <summary>
        /// Name given to the placeholder target gamut that GetDataByCoord creates when it is passed
        /// no target.
        /// </summary>
        private static readonly string _targetName = "Target";

        /// <summary>
        /// 色域系数标志位
        /// </summary>
        private static bool _haveColorGamut = false;

        /// <summary>
        /// 灰度系数标志位
        /// </summary>
        private static bool _haveGary = false;

        /// <summary>
        /// MG系数标志位
        /// </summary>
        private static bool _haveMG = false;

        /// <summary>
        /// 校正开关
        /// </summary>
        private static bool _isOpenColorGamut = false;
        #endregion

        #region AL5标定文件的解析
        /// <summary>
        /// 上传画质引擎
        /// </summary>
        /// <param name="openFileName">文件路径</param>
        /// <returns></returns>
        public static bool LoadImageQualityFile(string openFileName, out PreciseGrayscaleCoef grayscaleCoef, out LEDFineGrayInfo lEDFineGrayInfo)
        {
            // Both out values are assigned before any check because C# requires it on every return
            // path. Callers therefore get empty objects rather than null when this method returns
            // false.
            grayscaleCoef = new PreciseGrayscaleCoef();
            lEDFineGrayInfo = new LEDFineGrayInfo();

            if (String.IsNullOrEmpty(openFileName))
            {
                return false;
            }
            else
            {
                // Path.GetExtension keeps the dot and the comparison is exact and case-sensitive,
                // so a file named "x.NRF" matches neither branch and falls through to false.
                if ((Path.GetExtension(openFileName) == ".nrf"))
                {
                    return LoadNrfFile(openFileName, out grayscaleCoef);
                }
                //vglcx解析
                else if ((Path.GetExtension(openFileName) == ".vglcx"))
                {
                    return LoadVglcxFile(openFileName, out grayscaleCoef, out lEDFineGrayInfo);
                }
                return false;
            }
        }

        /// <summary>
        /// 获取默认的标定数据
        /// </summary>
        /// <returns></returns>
        public static bool GetDefaulePreciseGrayCoef(out PreciseGrayscaleCoef preciseGrayscale)
        {
            // Unlike the package loaders, the default readers set the out value to null when they
            // fail, so callers must null-check it as well as the result.
            preciseGrayscale = new PreciseGrayscaleCoef();

            // All four files must exist, or nothing is read. With three of four present, the
            // method returns false and loads none of them.
            if (File.Exists(ApplicationConstants.RED_GRAYCOEF_FILENAME) && File.Exists(ApplicationConstants.GREEN_GRAYCOEF_FILENAME) &&
                File.Exists(ApplicationConstants.BLUE_GRAYCOEF_FILENAME) && File.Exists(ApplicationConstants.MAGNITUDE_FILENAME))
            {
                // ReadBinFormFile is not wrapped in a try here, so an I/O error after the
                // existence check propagates to the caller instead of returning false.
                preciseGrayscale.RGrayCoefData = ReadBinFormFile(ApplicationConstants.RED_GRAYCOEF_FILENAME);
                preciseGrayscale.GGrayCoefData = ReadBinFormFile(ApplicationConstants.GREEN_GRAYCOEF_FILENAME);
                preciseGrayscale.BGrayCoefData = ReadBinFormFile(ApplicationConstants.BLUE_GRAYCOEF_FILENAME);
                preciseGrayscale.Magnitude = ReadBinFormFile(ApplicationConstants.MAGNITUDE_FILENAME);
                return true;
            }
            else
            {
                preciseGrayscale = null;
                return false;
            }
        }
        /// <summary>
        /// 获取默认的20bit标定数据
        /// </summary>
        /// <returns></returns>
        public static bool Get20bitDefaulePreciseGrayCoef(out PreciseGrayscaleCoef preciseGrayscale)
        {
            // Reads text coefficient files, one decimal byte per line, through ReadFileToByte.
            // Each channel gets 4096 bytes and the magnitude gets 9.
            preciseGrayscale = new PreciseGrayscaleCoef();

            if (File.Exists(ApplicationConstants.RED_20BIT_GRAYCOEF_FILENAME)
                && File.Exists(ApplicationConstants.GREEN_20BIT_GRAYCOEF_FILENAME)
                && File.Exists(ApplicationConstants.BLUE_20BIT_GRAYCOEF_FILENAME)
                && File.Exists(ApplicationConstants.MAGNITUDE20BIT_FILENAME)
                )
            {
                // If a file is shorter than 4096 lines, the rest of the array is zero-filled. If
                // it is longer, the extra lines are ignored. A read error inside ReadFileToByte
                // yields null for that channel while the method still returns true.
                preciseGrayscale.RGray24bitCoefData = ReadFileToByte(ApplicationConstants.RED_20BIT_GRAYCOEF_FILENAME, 4096);
                preciseGrayscale.GGray24bitCoefData = ReadFileToByte(ApplicationConstants.GREEN_20BIT_GRAYCOEF_FILENAME, 4096);
                preciseGrayscale.BGray24bitCoefData = ReadFileToByte(ApplicationConstants.BLUE_20BIT_GRAYCOEF_FILENAME, 4096);
                preciseGrayscale.Magnitude = ReadFileToByte(ApplicationConstants.MAGNITUDE20BIT_FILENAME, 9);
                preciseGrayscale.Is24BitLink = true;
                // ImageLink is stored as a plain number here, 2 in this loader and 3 in the 22-bit
                // one, rather than as an ImageLink member like the 24-bit loader uses.
                preciseGrayscale.ImageLink = 2;

                return true;
            }
            else
            {
                preciseGrayscale = null;
                return false;
            }
        }

        /// <summary>
        /// 获取默认的22bit标定数据
        /// </summary>
        /// <returns></returns>
        public static bool Get22bitDefaulePreciseGrayCoef(out PreciseGrayscaleCoef preciseGrayscale)
        {
            preciseGrayscale = new PreciseGrayscaleCoef();

            if (File.Exists(ApplicationConstants.RED_22BIT_GRAYCOEF_FILENAME)
                && File.Exists(ApplicationConstants.GREEN_22BIT_GRAYCOEF_FILENAME) 
                && File.Exists(ApplicationConstants.BLUE_22BIT_GRAYCOEF_FILENAME)
                && File.Exists(ApplicationConstants.MAGNITUDE22BIT_FILENAME)
                )
            {
                preciseGrayscale.RGray24bitCoefData = ReadFileToByte(ApplicationConstants.RED_22BIT_GRAYCOEF_FILENAME, 4096);
                preciseGrayscale.GGray24bitCoefData = ReadFileToByte(ApplicationConstants.GREEN_22BIT_GRAYCOEF_FILENAME, 4096);
                preciseGrayscale.BGray24bitCoefData = ReadFileToByte(ApplicationConstants.BLUE_22BIT_GRAYCOEF_FILENAME, 4096);
                preciseGrayscale.Magnitude = ReadFileToByte(ApplicationConstants.MAGNITUDE22BIT_FILENAME, 9);
                preciseGrayscale.Is24BitLink = true;
                preciseGrayscale.ImageLink = 3;

                return true;
            }
            else
            {
                preciseGrayscale = null;
                return false;
            }
        }
        /// <summary>
        /// 获取默认的24bit标定数据
        /// </summary>
        /// <returns></returns>
        public static bool Get24BitDefaulePreciseGrayCoef(out PreciseGrayscaleCoef preciseGrayscale)
        {
            preciseGrayscale = new PreciseGrayscaleCoef();

            // The 24-bit defaults need nine files: three channel tables, the 24-bit magnitude,
            // three PWM lookup tables and the two white lookup files.
            if (File.Exists(ApplicationConstants.RED_24BIT_GRAYCOEF_FILENAME)
                && File.Exists(ApplicationConstants.GREEN_24BIT_GRAYCOEF_FILENAME)
                && File.Exists(ApplicationConstants.BLUE_24BIT_GRAYCOEF_FILENAME)
                && File.Exists(ApplicationConstants.MAGNITUDE24BIT_FILENAME)
                && File.Exists(ApplicationConstants.PWM_LUTR_FILENAME)
                && File.Exists(ApplicationConstants.PWM_LUTG_FILENAME)
                && File.Exists(ApplicationConstants.PWM_LUTB_FILENAME)
                && File.Exists(ApplicationConstants.LUTE_WHITE_FILENAME)
                && File.Exists(ApplicationConstants.LUTE_WHITE_INDEX_FILENAME))
            {
                // Each channel table is cut or zero-padded to 2012 bytes, the 24-bit magnitude to
                // 21 bytes and each PWM table to 192 bytes.
                preciseGrayscale.RGray24bitCoefData = ReadFileToByte(ApplicationConstants.RED_24BIT_GRAYCOEF_FILENAME, 2012);
                preciseGrayscale.GGray24bitCoefData = ReadFileToByte(ApplicationConstants.GREEN_24BIT_GRAYCOEF_FILENAME, 2012);
                preciseGrayscale.BGray24bitCoefData = ReadFileToByte(ApplicationConstants.BLUE_24BIT_GRAYCOEF_FILENAME, 2012);
                preciseGrayscale.Magnitude24bit = ReadFileToByte(ApplicationConstants.MAGNITUDE24BIT_FILENAME, 21);
                preciseGrayscale.Pwm_LutR = ReadFileToByte(ApplicationConstants.PWM_LUTR_FILENAME, 192);
                preciseGrayscale.Pwm_LutG = ReadFileToByte(ApplicationConstants.PWM_LUTG_FILENAME, 192);
                preciseGrayscale.Pwm_LutB = ReadFileToByte(ApplicationConstants.PWM_LUTB_FILENAME, 192);
                preciseGrayscale.Quantilize_Model = new byte[] { 0x07 }.ToArray();
                // ReadFileToInt truncates to 1006 values but does not pad, so a short file yields
                // a shorter array than the 1006 recorded in LutWhiteLength.
                preciseGrayscale.Lute_white = ReadFileToInt(ApplicationConstants.LUTE_WHITE_FILENAME, 1006);
                preciseGrayscale.Lute_white_index = ReadFileToInt(ApplicationConstants.LUTE_WHITE_INDEX_FILENAME, 1006);
                preciseGrayscale.LutWhiteLength = new int[] { 1006 }.ToArray();
                preciseGrayscale.Is24BitLink = true;
                // MAGNITUDE_FILENAME is not among the nine files checked above. ReadBinFormFile
                // opens it directly and throws if it is absent.
                preciseGrayscale.Magnitude = ReadBinFormFile(ApplicationConstants.MAGNITUDE_FILENAME);
                preciseGrayscale.ImageLink = (int)ImageLink.MG2Point0;
                // Seven fixed entries, 12 through 18, are stored together with a collect depth of
                // 14 and a selected bit depth of 18. The start grey levels are cleared so that no
                // per-channel start level is applied.
                preciseGrayscale.GammaBitMax = new int[] { 12, 13, 14, 15, 16, 17, 18 };
                preciseGrayscale.CollectGrayDepth = 14;
                preciseGrayscale.IsCheckStartGrayLevel = false;
                preciseGrayscale.SelectGrayLevelR = 0;
                preciseGrayscale.SelectGrayLevelG = 0;
                preciseGrayscale.SelectGrayLevelB = 0;
                preciseGrayscale.SelectBitWide = 6;
                preciseGrayscale.SelectBitDepth = 18;

                return true;
            }
            else
            {
                preciseGrayscale = null;
                return false;
            }
        }

        /// <summary>
        /// Reads the three MG coefficient RAM tables, 4096 bytes each, and requires all three
        /// files. The two-byte peak value is fixed at 255, 255 rather than read from a file.
        /// </summary>
        public static bool GetDefaultMG20Coef(out PreciseGrayscaleCoef preciseGrayscaleCoef)
        {
            preciseGrayscaleCoef = new PreciseGrayscaleCoef();

            if (File.Exists(ApplicationConstants.MG_COEFRAMR_FILENAME) &&
                File.Exists(ApplicationConstants.MG_COEFRAMG_FILENAME) &&
                File.Exists(ApplicationConstants.MG_COEFRAMB_FILENAME)
                )
            {
                preciseGrayscaleCoef.MagicGrayInfoR = ReadFileToByte(ApplicationConstants.MG_COEFRAMR_FILENAME, 4096);
                preciseGrayscaleCoef.MagicGrayInfoG = ReadFileToByte(ApplicationConstants.MG_COEFRAMG_FILENAME, 4096);
                preciseGrayscaleCoef.MagicGrayInfoB = ReadFileToByte(ApplicationConstants.MG_COEFRAMB_FILENAME, 4096);
                preciseGrayscaleCoef.PeakCaliGammaMax = new byte[] { 255, 255 };

                return true;
            }
            else
            {
                preciseGrayscaleCoef = null;
                return false;
            }
        }

        /// <summary>
        /// Each line is parsed as a decimal byte. A line that is not an integer from 0 to 255
        /// leaves a zero, and positions past the last line stay zero. For example, lines "10",
        /// "300", "5" with length 5 give [10, 0, 5, 0, 0]. A missing file or a read exception gives
        /// null, and the exception is logged.
        /// </summary>
        private static byte[] ReadFileToByte(string filePath, int length)
        {
            if (File.Exists(filePath))
            {
                try
                {
                    string[] datas = File.ReadAllLines(filePath);
                    byte[] handDatas = new byte[length];
                    for (int i = 0; i < length; i++)
                    {
                        if (i < datas.Length)
                        {
                            byte defaultData;
                            if (Byte.TryParse(datas[i], out defaultData))
                            {
                                handDatas[i] = defaultData;
                            }
                        }
                        else
                        {
                            handDatas[i] = 0;
                        }
                    }
                    return handDatas?.Take(length)?.ToArray();
                }
                catch (Exception e)
                {
                    LogHelper.WriteLog(new MsgInfo() { Caption = "ReadFile", Content = "读取24bit系数默认值文件异常" + e.Message, ErrLevel = ErrLevel.Debug });
                }
            }

            return null;
        }
        /// <summary>
        /// The array is sized by the file's line count, and Take then cuts it to length. A
        /// 1010-line file with length 1006 gives 1006 values, while a 900-line file gives 900.
        /// Unparsable lines become 0, and a missing file or read error gives null.
        /// </summary>
        private static int[] ReadFileToInt(string filePath, int length)
        {
            if (File.Exists(filePath))
            {
                try
                {
                    string[] datas = File.ReadAllLines(filePath);
                    int[] handInt = new int[datas.Length];
                    for (int i = 0; i < datas.Length; i++)
                    {
                        int handData;
                        if (int.TryParse(datas[i], out handData))
                        {
                            handInt[i] = handData;
                        }
                    }
                    return handInt?.Take(length)?.ToArray();
                }
                catch (Exception e)
                {
                    LogHelper.WriteLog(new MsgInfo() { Caption = "ReadFile", Content = "读取24bit系数默认值文件异常" + e.Message, ErrLevel = ErrLevel.Debug });
                }
            }
            return null;
        }

        /// <summary>
        /// Returns true whenever the package unzips, even if it held neither a grey nor a colour
        /// file, unless the cabinet tool is active and no grey file was found.
        /// </summary>
        public static bool LoadNrfFile(string openFileName, out PreciseGrayscaleCoef grayscaleCoef)
        {
            grayscaleCoef = new PreciseGrayscaleCoef();
            // Cleared first so that the grey flag written into the colour block by GetDataByCoord
            // reflects only this package.
            _haveGary = false;
            if ((Path.GetExtension(openFileName) == ".nrf"))
            {
                // The subfolder name is appended by plain string concatenation, so any separator
                // must come from TEMP_FOLDER itself.
                string tmpFile = ApplicationConstants.TEMP_FOLDER;
                if (Directory.Exists(tmpFile + "tmpFile"))
                {
                    // Earlier extractions are removed so that files from a previous package are
                    // not picked up. This delete is not in a try, so a locked folder throws out of
                    // the method.
                    Directory.Delete(tmpFile + "tmpFile", true);
                }
                if (!UnZipPackageFile(openFileName, tmpFile + "tmpFile"))
                {
                    return false;
                }

                string[] fileNames = Directory.GetFiles(tmpFile + "tmpFile");
                string gammaPath = "";
                string colorPath = "";
                // When several files share an extension, the last one returned by
                // Directory.GetFiles wins.
                foreach (string name in fileNames)
                {
                    if (Path.GetExtension(name) == ".gray")
                    {
                        gammaPath = name;
                    }
                    else if (Path.GetExtension(name) == ".nicc")
                    {
                        colorPath = name;
                    }
                    else
                    {
                        continue;
                    }
                }
                // An empty path has an empty extension, so this check also covers the case where
                // no grey file was found.
                if (Path.GetExtension(gammaPath) == ".gray" && File.Exists(gammaPath))
                {
                    // If UploadGrayCoef fails, loading continues with the empty coefficient
                    // object, and the colour data below is attached to that object.
                    if (UploadGrayCoef(gammaPath, out PreciseGrayscaleCoef tmpgrayscaleCoef, out LEDFineGrayInfo lEDFineGrayInfo))
                    {
                        _haveGary = true;
                        grayscaleCoef = tmpgrayscaleCoef;
                        grayscaleCoef.IsHavePreciseGray = _haveGary;
                    }
                }
                else if (ConstValue.Instance.IsCabinetTool)
                {
                    return false;
                }
                if (Path.GetExtension(colorPath) == ".nicc" && File.Exists(colorPath))
                {
                    if (GetColorManageCoef(colorPath, out byte[] colorData, out ColorGamutExtend LEDColorGamnut, out ColorGamutExtend targetColorGamnut))
                    {
                        grayscaleCoef.IsHaveColorGamut = _haveColorGamut;
                        grayscaleCoef.IsOpenColorGamut = _isOpenColorGamut;
                        grayscaleCoef.ColorManageData = colorData;
                        grayscaleCoef.LEDColorGamnut = LEDColorGamnut;
                        grayscaleCoef.TargetColorGamnut = targetColorGamnut;
                    }
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same layout as LoadNrfFile, with three more file kinds: a .cfg gamut list, a .bright
        /// JSON and a .LowGrayMG text. Unlike the nrf path, a grey file that fails to parse returns
        /// false. Each section rethrows its errors with a section-specific message, except the low
        /// grey MG section, which only logs.
        /// </summary>
        public static bool LoadVglcxFile(string openFileName, out PreciseGrayscaleCoef grayscaleCoef, out LEDFineGrayInfo lEDFineGrayInfo)
        {
            grayscaleCoef = new PreciseGrayscaleCoef();

            lEDFineGrayInfo = new LEDFineGrayInfo();
            _haveGary = false;

            if ((Path.GetExtension(openFileName) == ".vglcx"))
            {
                string tmpFile = ApplicationConstants.TEMP_FOLDER;
                if (Directory.Exists(tmpFile + "tmpFile"))
                {
                    // A failed delete is only logged. Extraction then writes over whatever was
                    // left, and leftover files with matching extensions can still be picked up.
                    try
                    {
                        Directory.Delete(tmpFile + "tmpFile", true);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.WriteLog(new MsgInfo() { Content = "删除文件异常：" + ex.Message + ex.StackTrace });
                    }
                }
                if (!UnZipPackageFile(openFileName, tmpFile + "tmpFile"))
                {
                    return false;
                }

                string[] fileNames = Directory.GetFiles(tmpFile + "tmpFile");
                string gammaPath = "";
                string classPath = "";
                string colorPath = "";
                string brightPath = "";
                string lowGrayMGPath = "";
                // Extensions are matched exactly, so ".LowGrayMG" must keep that capitalisation
                // inside the archive.
                foreach (string name in fileNames)
                {
                    if (Path.GetExtension(name) == ".gray")
                    {
                        gammaPath = name;
                    }
                    else if (Path.GetExtension(name) == ".nicc")
                    {
                        colorPath = name;
                    }
                    else if (Path.GetExtension(name) == ".cfg")
                    {
                        classPath = name;
                    }
                    else if (Path.GetExtension(name) == ".bright")
                    {
                        brightPath = name;
                    }
                    else if (Path.GetExtension(name) == ".LowGrayMG")
                    {
                        lowGrayMGPath = name;
                    }
                    else
                    {
                        continue;
                    }
                }
                try
                {
                    if (Path.GetExtension(gammaPath) == ".gray" && File.Exists(gammaPath))
                    {
                        if (UploadGrayCoef(gammaPath, out PreciseGrayscaleCoef temPreciseGrayscaleCoef, out lEDFineGrayInfo))
                        {
                            _haveGary = true;
                            grayscaleCoef = temPreciseGrayscaleCoef;
                            grayscaleCoef.IsHavePreciseGray = _haveGary;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog("ImageQualityHelper.LoadVglcxFile", ex);
                    throw new Exception("导入灰度错误。" + ex.Message);
                }

                #region 将色域信息从颜色文件中导入
                // Entry key 0 is the gamut measured in the .nicc file, and keys from 1 up come
                // from the .cfg file. The .cfg file is read only when a .nicc file is present,
                // because its check is nested inside the colour-file check.
                try
                {
                    if (Path.GetExtension(colorPath) == ".nicc" && File.Exists(colorPath))
                    {
                        if (GetColorManageCoef(colorPath, out byte[] colorData, out ColorGamutExtend LEDColorGamnut, out ColorGamutExtend targetColorGamnut))
                        {
                            grayscaleCoef.IsHaveColorGamut = _haveColorGamut;
                            grayscaleCoef.IsOpenColorGamut = _isOpenColorGamut;
                            grayscaleCoef.ColorManageData = colorData;
                            grayscaleCoef.LEDColorGamnut = LEDColorGamnut;
                            grayscaleCoef.TargetColorGamnut = targetColorGamnut;
                            // ColorItemList holds points in the order their properties appear in
                            // the .nicc file, not sorted by colour. Index 0 lands in RedPoint
                            // whatever its type. Fewer than four points makes the indexing throw,
                            // and the catch below rethrows it as a colour import error.
                            grayscaleCoef.ColourGamut_ItemSource.Add(new KeyAndValue
                            {
                                Key = (int)0,
                                Value = new ColorGamut
                                {
                                    RedPoint = new OneColorPoint { Lum = LEDColorGamnut.ColorItemList[0].LedLum, X = LEDColorGamnut.ColorItemList[0].LedCx, Y = LEDColorGamnut.ColorItemList[0].LedCy, },
                                    GreenPoint = new OneColorPoint { Lum = LEDColorGamnut.ColorItemList[1].LedLum, X = LEDColorGamnut.ColorItemList[1].LedCx, Y = LEDColorGamnut.ColorItemList[1].LedCy, },
                                    BluePoint = new OneColorPoint { Lum = LEDColorGamnut.ColorItemList[2].LedLum, X = LEDColorGamnut.ColorItemList[2].LedCx, Y = LEDColorGamnut.ColorItemList[2].LedCy, },
                                    WhitePoint = new OneColorPoint { Lum = LEDColorGamnut.ColorItemList[3].LedLum, X = LEDColorGamnut.ColorItemList[3].LedCx, Y = LEDColorGamnut.ColorItemList[3].LedCy, },
                                    Name = "原始色域",
                                },
                                DispalyName = "原始色域"
                            });
                        }

                        if (Path.GetExtension(classPath) == ".cfg" && File.Exists(classPath))
                        {
                            // Blank lines are dropped first, so the fixed line offsets below count
                            // only non-blank lines.
                            var ls = File.ReadLines(classPath).Where(line => !string.IsNullOrWhiteSpace(line)).ToList();
                            // With an XML declaration, both it and the next line (the root opening
                            // tag) are removed. Without one, only the root opening line is
                            // removed. Removing the last line then drops the root closing tag,
                            // leaving only gamut blocks.
                            if (ls[0] == "<?xml version=\"1.0\" encoding=\"UTF-8\"?>")
                            {
                                ls.RemoveAt(0);
                                ls.RemoveAt(0);
                            }
                            else
                            {
                                ls.RemoveAt(0);
                            }

                            ls.RemoveAt(ls.Count - 1);
                            // Starts at 1 because key 0 is already the measured gamut added above.
                            // It increments only when an entry is added, so skipped blocks leave
                            // no gaps.
                            int key = 1;
                            // Each gamut block is read as exactly 26 lines. The name is at offset
                            // 0; red lum, x and y are at 3, 4 and 5; green at 9, 10 and 11; blue
                            // at 15, 16 and 17; white at 21, 22 and 23. The +2 and the i++ at the
                            // end reach offset 26. A file with a different line layout misaligns
                            // every later block or runs past the list, which throws.
                            for (int i = 0; i < ls.Count;)
                            {
                                string name = ls[i].Replace("\t", "");
                                // Tabs and angle brackets are stripped from the opening tag line,
                                // so a line "\t<Rec709>" yields the name "Rec709".
                                string shapeName = name.Replace("<", "").Replace(">", "");
                                i = i + 3;
                                // The value is extracted by removing tabs, brackets, the tag name
                                // and the slash. For example, "\t\t<LedLum>123.4</LedLum>" becomes
                                // "LedLum123.4/LedLum" after the bracket removals, then "123.4/",
                                // then "123.4".
                                string l1 = ls[i].Replace("\t", "").Replace("<", "")
                                    .Replace(">", "").Replace("LedLum", "").Replace("/", "");
                                string lum1 = FloatHelper.ChangePointDotation(l1);
                                i = i + 1;
                                string cx1 = FloatHelper.ChangePointDotation(ls[i].Replace("\t", "").Replace("<", "")
                                    .Replace(">", "").Replace("LedCx", "").Replace("/", ""));
                                i = i + 1;
                                string cy1 = FloatHelper.ChangePointDotation(ls[i].Replace("\t", "").Replace("<", "")
                                    .Replace(">", "").Replace("LedCy", "").Replace("/", ""));
                                i = i + 4;
                                string l2 = ls[i].Replace("\t", "").Replace("<", "")
                                    .Replace(">", "").Replace("LedLum", "").Replace("/", "");
                                string lum2 = FloatHelper.ChangePointDotation(l2);
                                i = i + 1;
                                string cx2 = FloatHelper.ChangePointDotation(ls[i].Replace("\t", "").Replace("<", "")
                                    .Replace(">", "").Replace("LedCx", "").Replace("/", ""));
                                i = i + 1;
                                string cy2 = FloatHelper.ChangePointDotation(ls[i].Replace("\t", "").Replace("<", "")
                                    .Replace(">", "").Replace("LedCy", "").Replace("/", ""));
                                i = i + 4;
                                string l3 = ls[i].Replace("\t", "").Replace("<", "")
                                    .Replace(">", "").Replace("LedLum", "").Replace("/", "");
                                string lum3 = FloatHelper.ChangePointDotation(l3);
                                i = i + 1;
                                string cx3 = FloatHelper.ChangePointDotation(ls[i].Replace("\t", "").Replace("<", "")
                                    .Replace(">", "").Replace("LedCx", "").Replace("/", ""));
                                i = i + 1;
                                string cy3 = FloatHelper.ChangePointDotation(ls[i].Replace("\t", "").Replace("<", "")
                                    .Replace(">", "").Replace("LedCy", "").Replace("/", ""));
                                i = i + 4;
                                string l4 = ls[i].Replace("\t", "").Replace("<", "")
                                    .Replace(">", "").Replace("LedLum", "").Replace("/", "");
                                string lum4 = FloatHelper.ChangePointDotation(l4);
                                i = i + 1;
                                string cx4 = FloatHelper.ChangePointDotation(ls[i].Replace("\t", "").Replace("<", "")
                                    .Replace(">", "").Replace("LedCx", "").Replace("/", ""));
                                i = i + 1;
                                string cy4 = FloatHelper.ChangePointDotation(ls[i].Replace("\t", "").Replace("<", "")
                                    .Replace(">", "").Replace("LedCy", "").Replace("/", ""));
                                i = i + 2;

                                // Blocks named empty, "original" in any case, or "原始色域" are
                                // skipped, since the measured gamut already occupies key 0.
                                if (!(String.IsNullOrEmpty(shapeName) || shapeName.Equals("original", StringComparison.OrdinalIgnoreCase) || shapeName == "原始色域"))
                                {
                                    grayscaleCoef.ColourGamut_ItemSource.Add(new KeyAndValue
                                    {
                                        Key = key++,
                                        Value = new ColorGamut
                                        {
                                            RedPoint = new OneColorPoint { Lum = Double.Parse(lum1), X = Double.Parse(cx1), Y = Double.Parse(cy1), },
                                            GreenPoint = new OneColorPoint { Lum = Double.Parse(lum2), X = Double.Parse(cx2), Y = Double.Parse(cy2), },
                                            BluePoint = new OneColorPoint { Lum = Double.Parse(lum3), X = Double.Parse(cx3), Y = Double.Parse(cy3), },
                                            WhitePoint = new OneColorPoint { Lum = Double.Parse(lum4), X = Double.Parse(cx4), Y = Double.Parse(cy4), },
                                            Name = shapeName,
                                        },
                                        DispalyName = shapeName
                                    });
                                }
                                i++;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog("ImageQualityHelper.LoadVglcxFile", ex);
                    throw new Exception("导入色域错误。" + ex.Message);
                }
                #endregion


                #region 将亮度信息从亮度文件中导入
                try
                {
                    if (Path.GetExtension(brightPath) == ".bright" && File.Exists(brightPath))
                    {
                        // The JSON is deserialised only to validate it. The raw text is what is
                        // stored, and only when peak or maximum brightness is positive. Empty text
                        // yields null and is skipped.
                        var tmp = File.ReadAllText(brightPath);
                        var brightStr = !string.IsNullOrEmpty(tmp) ? JsonConvert.DeserializeObject<LEDBrightInfo>(tmp) : null;
                        if (brightStr != null && (brightStr.PeakBrightness > 0 || brightStr.MaxBrightness > 0))
                        {
                            grayscaleCoef.LEDBrightInfo = tmp;
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog("ImageQualityHelper.LoadVglcxFile", ex);
                    throw new Exception("导入亮度错误。" + ex.Message);
                }
                #endregion

                #region 将低灰MG标定数据信息从低灰MG文件中导入
                try
                {
                    // A missing low grey MG file still counts as success. Errors in this section
                    // are only logged, so a bad file here never fails the load.
                    if (Path.GetExtension(lowGrayMGPath) != ".LowGrayMG" || !File.Exists(lowGrayMGPath))
                    {
                        return true;
                    }
                    var lowGrayMG = File.ReadAllText(lowGrayMGPath);
                    if (!String.IsNullOrEmpty(lowGrayMG))
                    {
                        grayscaleCoef.LowGrayMGInfo = lowGrayMG;
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog(new MsgInfo() { Caption = "解析Vglcx文件中低灰MG标定数据", Content = "异常信息为:" + ex.Message, ErrLevel = ErrLevel.Debug });
                }
                #endregion

                

                return true;
            }

            return false;
        }

        /// <summary>
        /// Extracts every entry of the archive into unZipDestination and skips entries that would
        /// resolve outside it. Returns false on a read error or any exception in the loop.
        /// File.OpenRead runs before the try, so a missing package file throws to the caller.
        /// </summary>
        public static bool UnZipPackageFile(string fileToUnZip, string unZipDestination)
        {
            Stream unZipFileStream = File.OpenRead(fileToUnZip);
            // ZipStrings.CodePage is a process-wide SharpZipLib setting, so every later archive
            // operation in the process also decodes entry names as UTF-8.
            ZipStrings.CodePage = System.Text.Encoding.UTF8.CodePage; // SharpZipLib 1.4 names the setting ZipStrings.CodePage (ZipConstants.DefaultCodePage before)
            using (ZipInputStream unZipStream = new ZipInputStream(unZipFileStream))
            {
                ZipEntry zipEntry;

                // Takes the package's base name between the last backslash and the last dot.
                // "C:\\cal\\panel.vglcx" gives "panel". It is used only for the fallback file name
                // below.
                int sPos = fileToUnZip.LastIndexOf("\\") + 1;
                int pPos = fileToUnZip.LastIndexOf(".") - 1;
                string fileName = fileToUnZip.Substring(sPos, pPos - sPos + 1);
                try
                {
                    while ((zipEntry = unZipStream.GetNextEntry()) != null)
                    {
                        unZipDestination += "/";
                        string fileName1 = Path.GetFileName(zipEntry.Name);
                        string fDirectoryPath = Path.GetDirectoryName(unZipDestination + zipEntry.Name) + "/";
                        // Entries such as "../x.cfg" resolve to a directory outside the
                        // destination. They are logged and skipped instead of being written.
                        if (!IsPathInFolder(unZipDestination, fDirectoryPath))
                        {
                            LogHelper.WriteLog(new MsgInfo() { Content = "解压跳过目录外的条目：" + zipEntry.Name });
                            continue;
                        }
                        Directory.CreateDirectory(fDirectoryPath);

                        FileStream streamWriter = null;
                        // Directory entries have an empty file name, so for them only the
                        // directory is created.
                        if (!String.IsNullOrEmpty(fileName1))
                        {
                            #region 解压文件夹中的文件
                            try
                            {
                                streamWriter = File.Create(fDirectoryPath + fileName1); ;
                            }
                            catch (Exception e)
                            {
                                LogHelper.WriteLog("ImageQualityHelper.UnZipPackageFile", e);
                                fileName1 = fileName + "." + fileName1.Substring(fileName1.Length - 3, 3);
                                streamWriter = File.Create(fDirectoryPath + fileName1); ;
                            }
                            // Copies the current entry in 2048-byte chunks. ZipInputStream.Read
                            // returns 0 at the end of the entry, not the end of the archive.
                            int size = 2048;
                            byte[] data = new byte[2048];
                            try
                            {
                                while (true)
                                {
                                    size = unZipStream.Read(data, 0, data.Length);
                                    if (size <= 0)
                                        break;
                                    streamWriter.Write(data, 0, size);
                                }
                            }
                            catch (Exception ex)
                            {
                                LogHelper.WriteLog("ImageQualityHelper.UnZipPackageFile", ex);
                                return false;
                            }
                            finally
                            {
                                // The finally block closes the file even when a read error returns
                                // false.
                                streamWriter.Close();
                            }
                            #endregion
                        }
                    }
                    return true;
                }
                catch (Exception e)
                {
                    LogHelper.WriteLog(new MsgInfo() { Content = e.Message });
                    return false;
                }
            }
        }

        /// <summary>
        /// Both paths are normalised and given exactly one trailing separator, so the prefix test
        /// respects folder boundaries. "C:\\t\\tmpFile" does not contain "C:\\t\\tmpFile2\\",
        /// because "C:\\t\\tmpFile2\\" does not start with "C:\\t\\tmpFile\\". The comparison
        /// ignores case.
        /// </summary>
        private static bool IsPathInFolder(string folder, string path)
        {
            string basePath = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 将灰度系数读取到
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static bool UploadGrayCoef(string path, out PreciseGrayscaleCoef grayscaleCoef, out LEDFineGrayInfo lEDFineGrayInfo)
        {            
            // The grey JSON is read twice: once typed into the LEDFineGrayInfo out value, and once
            // as a JObject for manual array parsing. If manual parsing throws, the inner catch
            // falls back to the typed model. Only a failure outside that fallback returns false.
            grayscaleCoef = new PreciseGrayscaleCoef();
            lEDFineGrayInfo = new LEDFineGrayInfo();

            try
            {
                string data = File.ReadAllText(path);

                lEDFineGrayInfo = JsonConvert.DeserializeObject<LEDFineGrayInfo>(data);

                JObject jObject = (JObject)JsonConvert.DeserializeObject(data);

                try
                {
                    // A missing key makes the indexer return null, so ToString throws, which moves
                    // to the fallback path. Array text from JToken includes line breaks, which
                    // int.Parse tolerates as surrounding whitespace.
                    byte[] rGrayCoefDate = FromStringToByte(jObject[@"rGrayCoeffs"].ToString());
                    byte[] gGrayCoefDate = FromStringToByte(jObject[@"gGrayCoeffs"].ToString());
                    byte[] bGrayCoefDate = FromStringToByte(jObject[@"bGrayCoeffs"].ToString());
                    byte[] magnitudesDate = FromStringToByte(jObject[@"magnitudes"].ToString());
                    grayscaleCoef.RGrayCoefData = rGrayCoefDate;
                    grayscaleCoef.GGrayCoefData = gGrayCoefDate;
                    grayscaleCoef.BGrayCoefData = bGrayCoefDate;
                    grayscaleCoef.Magnitude = magnitudesDate;
                    // A provisional value. It survives only when the last branch below finds no
                    // nonzero pair in the 24-bit green table.
                    grayscaleCoef.ImageLink = (int)ImageLink.IQE3;
                    // The presence of rGray24bitCoeffs decides whether all the 24-bit fields are
                    // read. Once it is present, any other missing 24-bit key throws into the
                    // fallback.
                    if (jObject[@"rGray24bitCoeffs"] != null)
                    {
                        byte[] rGrayCoefDate24 = FromStringToByte(jObject[@"rGray24bitCoeffs"].ToString());
                        grayscaleCoef.RGray24bitCoefData = rGrayCoefDate24;
                        byte[] gGrayCoefDate24 = FromStringToByte(jObject[@"gGray24bitCoeffs"].ToString());
                        byte[] bGrayCoefDate24 = FromStringToByte(jObject[@"bGray24bitCoeffs"].ToString());
                        byte[] magnitudesDate24 = FromStringToByte(jObject[@"magnitudes24bit"].ToString());
                        byte[] pwm_LutR = FromStringToByte(jObject[@"pwm_LutR"].ToString());
                        byte[] pwm_LutG = FromStringToByte(jObject[@"pwm_LutG"].ToString());
                        byte[] pwm_LutB = FromStringToByte(jObject[@"pwm_LutB"].ToString());
                        byte[] quantilize_Model = FromStringToByte(jObject[@"quantilize_Model"].ToString());
                        int[] lute_white = FromStringToint(jObject[@"lute_white"].ToString());
                        int[] lute_white_index = FromStringToint(jObject[@"lute_white_index"].ToString());
                        int[] lutWhiteLength = FromStringToint(jObject[@"lutWhiteLength"].ToString());
                        int[] gammaBitMax = FromStringToint(jObject[@"gammaBitMax"].ToString());
                        int collectGrayDepth = FromStringToData(jObject[@"collectGrayDepth"].ToString());

                        bool is24BitLink;
                        // TryParse leaves false for text that is not a boolean, so a malformed
                        // flag reads as a non-24-bit link.
                        bool.TryParse(jObject[@"is24BitLink"].ToString(), out is24BitLink);
                        bool link24Bit = is24BitLink;

                        grayscaleCoef.GGray24bitCoefData = gGrayCoefDate24;
                        grayscaleCoef.BGray24bitCoefData = bGrayCoefDate24;
                        grayscaleCoef.Magnitude24bit = magnitudesDate24;
                        grayscaleCoef.Pwm_LutR = pwm_LutR;
                        grayscaleCoef.Pwm_LutG = pwm_LutG;
                        grayscaleCoef.Pwm_LutB = pwm_LutB;
                        grayscaleCoef.Quantilize_Model = quantilize_Model;
                        grayscaleCoef.Lute_white = lute_white;
                        grayscaleCoef.Lute_white_index = lute_white_index;
                        grayscaleCoef.LutWhiteLength = lutWhiteLength;
                        grayscaleCoef.Is24BitLink = link24Bit;
                        grayscaleCoef.GammaBitMax = gammaBitMax;
                        grayscaleCoef.CollectGrayDepth = collectGrayDepth;

                        

                    }

                    // The link type is derived in order. An absent or all-zero 24-bit green table
                    // gives IQE4Point1. Otherwise an all-zero magnitude gives MG2Point0. Otherwise
                    // the highest nonzero pair decides.
                    if (grayscaleCoef.GGray24bitCoefData == null || (grayscaleCoef.GGray24bitCoefData != null && grayscaleCoef.GGray24bitCoefData.All(x => x == 0)))
                    {
                        grayscaleCoef.ImageLink = (int)ImageLink.IQE4Point1;
                    }
                    else if (grayscaleCoef.Magnitude!=null&&grayscaleCoef.Magnitude.All(x => x == 0))
                    {
                        grayscaleCoef.ImageLink = (int)ImageLink.MG2Point0;
                    }
                    else
                    {
                        // Scans 2048 pairs from the top, with a pair value of low byte plus high
                        // byte shifted left by 4. If the highest nonzero pair is 1200, then 1200 >
                        // 1117 gives IQE4Point3; if it is 1000, the result is IQE4Point2. A table
                        // shorter than 4096 bytes throws here and takes the fallback.
                        for (int i = 2047; i >= 0; i--)
                        {
                            if (grayscaleCoef.GGray24bitCoefData[i * 2] + (grayscaleCoef.GGray24bitCoefData[i * 2 + 1] << 4) > 0)
                            {
                                grayscaleCoef.ImageLink = i > 1117 ? (int)ImageLink.IQE4Point3 : (int)ImageLink.IQE4Point2;
                                break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog("ImageQualityHelper.UploadGrayCoef", ex);
                    // The fallback copies every field from the typed model and takes the link type
                    // from CollectLink, without the derivation above. If this deserialisation
                    // throws too, the outer catch logs it and returns false.
                    var onebit = JsonHelper.FromJson<LEDFineGrayInfo>(data);
                    // 将系数读出        
                    grayscaleCoef.RGrayCoefData = onebit.RGrayCoeffs;
                    grayscaleCoef.GGrayCoefData = onebit.GGrayCoeffs;
                    grayscaleCoef.BGrayCoefData = onebit.BGrayCoeffs;
                    grayscaleCoef.Magnitude = onebit.Magnitudes;

                    grayscaleCoef.RGray24bitCoefData = onebit.RGray24bitCoeffs;
                    grayscaleCoef.GGray24bitCoefData = onebit.GGray24bitCoeffs;
                    grayscaleCoef.BGray24bitCoefData = onebit.BGray24bitCoeffs;
                    grayscaleCoef.Magnitude24bit = onebit.Magnitudes24bit;
                    grayscaleCoef.Pwm_LutR = onebit.Pwm_LutR;
                    grayscaleCoef.Pwm_LutG = onebit.Pwm_LutG;
                    grayscaleCoef.Pwm_LutB = onebit.Pwm_LutB;
                    grayscaleCoef.Quantilize_Model = onebit.Quantilize_Model;
                    grayscaleCoef.Lute_white = onebit.Lute_white;
                    grayscaleCoef.Lute_white_index = onebit.Lute_white_index;
                    grayscaleCoef.LutWhiteLength = onebit.LutWhiteLength;
                    grayscaleCoef.GammaBitMax = onebit.GammaBitMax;
                    grayscaleCoef.CollectGrayDepth = onebit.CollectGrayDepth;
                    grayscaleCoef.Is24BitLink = onebit.Is24BitLink; //老的一定不是
                    grayscaleCoef.ImageLink = (int)onebit.CollectLink;

                }
                return true;
            }
            catch (Exception e)
            {
                LogHelper.WriteLog(new MsgInfo() { Content = "画质引擎文件解析失败." + e.Message + e.StackTrace, FileNamePath = PathEnum.User });
                return false;
            }
        }

        #region AL5标定文件的解析
        /// <summary>
        /// Trims brackets, splits on commas and casts each integer to byte without range checks.
        /// "[1, 2,300]" gives [1, 2, 44], because 300 wraps modulo 256. "[]" gives an empty array,
        /// and a non-integer throws FormatException.
        /// </summary>
        private static byte[] FromStringToByte(string val)
        {
            string noSpace = val.Trim(new char[] { '[', ']' });
            string[] split = noSpace.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            byte[] bytes = new byte[split.Length];
            for (int i = 0; i < split.Length; i++)
            {
                bytes[i] = (byte)int.Parse(split[i]);
            }

            return bytes;
        }

        /// <summary>
        /// Same parsing as FromStringToByte but keeps full int values. "[12, 13]" gives [12, 13].
        /// </summary>
        private static int[] FromStringToint(string val)
        {
            string noSpace = val.Trim(new char[] { '[', ']' });
            string[] split = noSpace.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            int[] bytes = new int[split.Length];
            for (int i = 0; i < split.Length; i++)
            {
                bytes[i] = int.Parse(split[i]);
            }

            return bytes;
        }

        /// <summary>
        /// Accepts a bare number or a single bracketed number: "[14]" and "14" both give 14. More
        /// than one value throws FormatException.
        /// </summary>
        private static int FromStringToData(string val)
        {
            string noSpace = val.Trim(new char[] { '[', ']' });
            int result = int.Parse(noSpace);
            return result;
        }

        #endregion

        /// <summary>
        /// 读取二进制文件并以字节返回
        /// </summary>
        /// <param name="filePath">二进制文件路径</param>
        /// <returns>字节</returns>

        public static byte[] ReadBinFormFile(string filePath)
        {
            // Copies the whole file one byte at a time, so the result holds every byte in file
            // order. An empty file gives an empty array, and a missing file throws.
            FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);
            MemoryStream ms = new MemoryStream();
            for (int i = 0; i < fs.Length; i++)
            {
                byte[] b = { br.ReadByte() };
                ms.Write(b, 0, 1);
            }
            byte[] result = ms.ToArray();
            ms.Close();
            br.Close();
            fs.Close();
            return result;
        }

        /// <summary>
        /// 色域系数读取到
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static bool GetColorManageCoef(string datastr, out byte[] colorData, out ColorGamutExtend LEDColorGamnut, out ColorGamutExtend targetColorGamnut)
        {
            // Parses the .nicc JSON with no catch of its own, so a missing key or unparsable
            // number throws to the loader. The 256-byte array allocated first is replaced by
            // GetDataByCoord on success. The method has no path that returns false.
            colorData = new byte[256];

            string data = File.ReadAllText(datastr);
            JObject jObject = (JObject)JsonConvert.DeserializeObject(data);

            //是否打开了画质引擎
            string openString = jObject["IsOpen"].ToString();
            // Compared without case, so "True" and "TRUE" switch the flag on. Any other text
            // switches it off.
            if (openString.ToLower() == "true")
            {
                _isOpenColorGamut = true;
            }
            else
            {
                _isOpenColorGamut = false;
            }

            LEDColorGamnut = new ColorGamutExtend();
            LEDColorGamnut.ColorGamutName = _originalName;
            LEDColorGamnut.ColorItemList = new List<ColorItem>();
            // Points are kept in property order. The "name" property, points missing lum, x or y,
            // and unknown property names are skipped, so the list can hold fewer than four items.
            // Duplicates of the same colour are all added.
            foreach (var child in jObject["LEDColorGamnut"].Children())
            {
                var childname = ((JProperty)child).Name.ToLower();
                if (childname == "name")
                {
                    continue;
                }
                var childvalue = ((JProperty)child).Value;
                if (childvalue == null
                    || childvalue[@"lum"] == null
                    || childvalue[@"x"] == null
                    || childvalue[@"y"] == null)
                {
                    continue;
                }
                var lum = double.Parse(childvalue[@"lum"].ToString());
                var x = float.Parse(childvalue[@"x"].ToString());
                var y = float.Parse(childvalue[@"y"].ToString());
                switch (childname)
                {
                    case "redpoint":
                        LEDColorGamnut.ColorItemList.Add(new ColorItem { ColLedType = LedType.RedLed, LedCx = x, LedCy = y, LedLum = lum });
                        break;
                    case "greenpoint":
                        LEDColorGamnut.ColorItemList.Add(new ColorItem { ColLedType = LedType.GreenLed, LedCx = x, LedCy = y, LedLum = lum });
                        break;
                    case "bluepoint":
                        LEDColorGamnut.ColorItemList.Add(new ColorItem { ColLedType = LedType.BlueLed, LedCx = x, LedCy = y, LedLum = lum });
                        break;
                    case "whitepoint":
                        LEDColorGamnut.ColorItemList.Add(new ColorItem { ColLedType = LedType.WhiteLed, LedCx = x, LedCy = y, LedLum = lum });
                        break;
                }
            }
            targetColorGamnut = new ColorGamutExtend();

            targetColorGamnut.ColorItemList = new List<ColorItem>();
            // Unlike the LED pass, target points are not null-checked, so a point without x, y or
            // lum throws. The "name" property sets ColorGamutName instead of adding a point.
            foreach (var child in jObject["TargetColorGamnut"].Children())
            {
                var childname = ((JProperty)child).Name.ToLower();
                switch (childname)
                {
                    case "redpoint":
                        targetColorGamnut.ColorItemList.Add(new ColorItem { ColLedType = LedType.RedLed, LedCx = float.Parse(((JProperty)child).Value[@"x"].ToString()), LedCy = float.Parse(((JProperty)child).Value[@"y"].ToString()), LedLum = double.Parse(((JProperty)child).Value[@"lum"].ToString()) });
                        break;
                    case "greenpoint":
                        targetColorGamnut.ColorItemList.Add(new ColorItem { ColLedType = LedType.GreenLed, LedCx = float.Parse(((JProperty)child).Value[@"x"].ToString()), LedCy = float.Parse(((JProperty)child).Value[@"y"].ToString()), LedLum = double.Parse(((JProperty)child).Value[@"lum"].ToString()) });
                        break;
                    case "bluepoint":
                        targetColorGamnut.ColorItemList.Add(new ColorItem { ColLedType = LedType.BlueLed, LedCx = float.Parse(((JProperty)child).Value[@"x"].ToString()), LedCy = float.Parse(((JProperty)child).Value[@"y"].ToString()), LedLum = double.Parse(((JProperty)child).Value[@"lum"].ToString()) });
                        break;
                    case "whitepoint":
                        targetColorGamnut.ColorItemList.Add(new ColorItem { ColLedType = LedType.WhiteLed, LedCx = float.Parse(((JProperty)child).Value[@"x"].ToString()), LedCy = float.Parse(((JProperty)child).Value[@"y"].ToString()), LedLum = double.Parse(((JProperty)child).Value[@"lum"].ToString()) });
                        break;
                    case "name":
                        targetColorGamnut.ColorGamutName = ((JProperty)child).Value.ToString();
                        break;
                    default:
                        break;
                }
            }
            // Set before building the block, so byte 0 of the result is 5 on this path.
            _haveColorGamut = true;


            // Byte 1 takes _haveGary as it stands now. In both loaders the grey file is processed
            // first, so it shows whether grey loading succeeded in the same package.
            colorData = GetDataByCoord(LEDColorGamnut, targetColorGamnut);
            return true;
        }

        /// <summary>
        /// Builds the 256-byte colour block. Bytes 0 to 2 are flags. Measured points fill 16 to 47
        /// and target points fill 64 to 95, in 8-byte groups ordered red, green, blue, white. Each
        /// group holds x in 2 bytes, y in 2 bytes, the integer luminance as low then high byte, and
        /// the fractional luminance in 2 bytes.
        /// </summary>
        private static byte[] GetDataByCoord(ColorGamutExtend originalInfo, ColorGamutExtend targetNameInfo)
        {
            var data = new byte[256];
            //第一字节，是否打开色域开关，5-打开，0-关闭
            data[0] = _haveColorGamut ? (byte)0x05 : (byte)0x00;
            //第二字节，灰度是否已标定
            data[1] = _haveGary ? (byte)0x05 : (byte)0x00;
            //第三字节，MG20是否已标定
            data[2] = _haveMG ? (byte)0x05 : (byte)0x00;

            originalInfo.ColorItemList.ForEach(c =>
            {
                if (c.ColLedType == LedType.RedLed)
                {
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye((double)c.LedCx), 0, data, 16, 2);
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye((double)c.LedCy), 0, data, 18, 2);
                    // Luminance is split into integer and fraction. For 523.75, 523 is 0x020B, so
                    // the low byte gets 0x0B, the high byte gets 0x02, and 0.75 goes through
                    // CovertDoubleToBtye. Integer parts above 65535 keep only their low 16 bits.
                    int lumint = (int)(c.LedLum);
                    data[20] = (byte)(lumint);
                    data[21] = (byte)(lumint >> 8);
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye((double)(c.LedLum - lumint)), 0, data, 22, 2);
                }
                else if (c.ColLedType == LedType.GreenLed)
                {
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye((double)c.LedCx), 0, data, 24, 2);
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye((double)c.LedCy), 0, data, 26, 2);
                    int lumint = (int)(c.LedLum);
                    data[28] = (byte)(lumint);
                    data[29] = (byte)(lumint >> 8);
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye((double)(c.LedLum - lumint)), 0, data, 30, 2);
                }
                else if (c.ColLedType == LedType.BlueLed)
                {
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye((double)c.LedCx), 0, data, 32, 2);
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye((double)c.LedCy), 0, data, 34, 2);
                    int lumint = (int)(c.LedLum);
                    data[36] = (byte)(lumint);
                    data[37] = (byte)(lumint >> 8);
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye((double)(c.LedLum - lumint)), 0, data, 38, 2);
                }
                else if (c.ColLedType == LedType.WhiteLed)
                {
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye((double)c.LedCx), 0, data, 40, 2);
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye((double)c.LedCy), 0, data, 42, 2);
                    int lumint = (int)(c.LedLum);
                    data[44] = (byte)(lumint);
                    data[45] = (byte)(lumint >> 8);
                    Array.Copy(ColorManageConvert.CovertDoubleToBtye((double)(c.LedLum - lumint)), 0, data, 46, 2);
                }
            });

            if (targetNameInfo == null)
            {
                targetNameInfo = new ColorGamutExtend
                {
                    ColorGamutName = _targetName,
                };
            }
            // An exception in the target pass is logged and swallowed, so the block is still
            // returned with the measured points and whatever target bytes were written.
            try
            {
                targetNameInfo.ColorItemList.ForEach(c =>
                {
                    if (c.ColLedType == LedType.RedLed)
                    {
                        Array.Copy(ColorManageConvert.CovertDoubleToBtye((double)c.LedCx), 0, data, 64, 2);
                        Array.Copy(ColorManageConvert.CovertDoubleToBtye((double)c.LedCy), 0, data, 66, 2);
                        int lumint = (int)(c.LedLum);
                        data[68] = (byte)(lumint);
                        data[69] = (byte)(lumint >> 8);
                        Array.Copy(ColorManageConvert.CovertDoubleToBtye((double)(c.LedLum - lumint)), 0, data, 70, 2);
                    }
                    else if (c.ColLedType == LedType.GreenLed)
                    {
                        Array.Copy(ColorManageConvert.CovertDoubleToBtye((double)c.LedCx), 0, data, 72, 2);
                        Array.Copy(ColorManageConvert.CovertDoubleToBtye((double)c.LedCy), 0, data, 74, 2);
                        int lumint = (int)(c.LedLum);
                        data[76] = (byte)(lumint);
                        data[77] = (byte)(lumint >> 8);
                        Array.Copy(ColorManageConvert.CovertDoubleToBtye((double)(c.LedLum - lumint)), 0, data, 78, 2);
                    }
                    else if (c.ColLedType == LedType.BlueLed)
                    {
                        Array.Copy(ColorManageConvert.CovertDoubleToBtye((double)c.LedCx), 0, data, 80, 2);
                        Array.Copy(ColorManageConvert.CovertDoubleToBtye((double)c.LedCy), 0, data, 82, 2);
                        int lumint = (int)(c.LedLum);
                        data[84] = (byte)(lumint);
                        data[85] = (byte)(lumint >> 8);
                        Array.Copy(ColorManageConvert.CovertDoubleToBtye((double)(c.LedLum - lumint)), 0, data, 86, 2);
                    }
                    else if (c.ColLedType == LedType.WhiteLed)
                    {
                        Array.Copy(ColorManageConvert.CovertDoubleToBtye((double)c.LedCx), 0, data, 88, 2);
                        Array.Copy(ColorManageConvert.CovertDoubleToBtye((double)c.LedCy), 0, data, 90, 2);
                        int lumint = (int)(c.LedLum);
                        data[92] = (byte)(lumint);
                        data[93] = (byte)(lumint >> 8);
                        Array.Copy(ColorManageConvert.CovertDoubleToBtye((double)(c.LedLum - lumint)), 0, data, 94, 2);
                    }
                });

            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ImageQualityHelper.GetDataByCoord", ex);
            }
            if (!String.IsNullOrEmpty(_curOriginalName))
            {
                var tmp = Encoding.UTF8.GetBytes(_curOriginalName);
                Array.Resize(ref tmp, 16);
                Array.Copy(tmp, 0, data, 48, tmp.Length);
            }
            return data;
        }
        #endregion

        /// <summary>
        /// 获得默认的MG20的系数
        /// </summary>
        /// <returns></returns>
        public static MGCoefficientRam GetDefaultMG20RAM()
        {
            // All-zero MG tables: 4096 bytes for each channel and 2 bytes for the peak value.
            // GetPreciseGrayscaleCoef uses it when MG data cannot be converted.
            return new MGCoefficientRam(new byte[4096], new byte[4096], new byte[4096], new byte[2]);
        }

        /// <summary>
        /// 解析画质引擎参数为精细灰度系数类
        /// </summary>
        /// <returns></returns>
        public static PreciseGrayscaleCoef GetPreciseGrayscaleCoef(ImageEngineCollectInfo imageEngineCollectInfo)
        {
            // A null argument makes all four values null, so the method returns null. Fine grey
            // data takes priority: when it exists, the MG branch is never read.
            LEDFineGrayInfo fineGrayData = imageEngineCollectInfo?.FineGrayInfo;
            LEDColorGamutInfo gamutData = imageEngineCollectInfo?.ColorGamutInfo;
            ImageQualityConfig imageQualityConfig = imageEngineCollectInfo?.ImageQualityConfig;
            var magicGrayInfo = imageEngineCollectInfo?.MagicGrayInfo;
            if (magicGrayInfo == null && fineGrayData == null)
            {
                return null;
            }
            var preciseGrayscaleCoef = new PreciseGrayscaleCoef();
            //0.5.0.2版本将MG和Gamma整合在一起了
            if (fineGrayData!=null)
            {
                preciseGrayscaleCoef.RGrayCoefData = fineGrayData.RGrayCoeffs;
                preciseGrayscaleCoef.GGrayCoefData = fineGrayData.GGrayCoeffs;
                preciseGrayscaleCoef.BGrayCoefData = fineGrayData.BGrayCoeffs;
                preciseGrayscaleCoef.Magnitude = fineGrayData.Magnitudes;
                preciseGrayscaleCoef.IsHavePreciseGray = true;//如果初始值为真，表示任何时候baocun都保存灰度系数，但不一定有灰度值。如果初始化值为假，则表示不用保存灰度系数，需要读取灰度系数就会给真值。

                preciseGrayscaleCoef.RMeasure = fineGrayData.RMeasure;
                preciseGrayscaleCoef.GMeasure = fineGrayData.GMeasure;
                preciseGrayscaleCoef.BMeasure = fineGrayData.BMeasure;

                preciseGrayscaleCoef.RGray24bitCoefData = fineGrayData.RGray24bitCoeffs;
                preciseGrayscaleCoef.GGray24bitCoefData = fineGrayData.GGray24bitCoeffs;
                preciseGrayscaleCoef.BGray24bitCoefData = fineGrayData.BGray24bitCoeffs;
                preciseGrayscaleCoef.Magnitude24bit = fineGrayData.Magnitudes24bit;
                preciseGrayscaleCoef.Pwm_LutR = fineGrayData.Pwm_LutR;
                preciseGrayscaleCoef.Pwm_LutG = fineGrayData.Pwm_LutG;
                preciseGrayscaleCoef.Pwm_LutB = fineGrayData.Pwm_LutB;
                preciseGrayscaleCoef.Quantilize_Model = fineGrayData.Quantilize_Model;
                preciseGrayscaleCoef.Lute_white = fineGrayData.Lute_white;
                preciseGrayscaleCoef.Lute_white_index = fineGrayData.Lute_white_index;
                preciseGrayscaleCoef.LutWhiteLength = fineGrayData.LutWhiteLength;
                preciseGrayscaleCoef.CollectGrayDepth = fineGrayData.CollectGrayDepth;
                preciseGrayscaleCoef.GammaBitMax = fineGrayData.GammaBitMax;
                // True for every link except IQE4Point1, including IQE3.
                preciseGrayscaleCoef.Is24BitLink = fineGrayData.CollectLink != ImageLink.IQE4Point1;
                preciseGrayscaleCoef.ImageLink = (int)fineGrayData.CollectLink;

            }
            else if (magicGrayInfo?.IsCollectedMG20 == true)
            {
                var mgCoe = imageEngineCollectInfo.MagicGrayInfo.ToMGCoefficientRam();
                if (mgCoe == null)
                {
                    mgCoe = GetDefaultMG20RAM();
                }
                preciseGrayscaleCoef.MagicGrayInfoR = mgCoe.RCoefRamByte;
                preciseGrayscaleCoef.MagicGrayInfoG = mgCoe.GCoefRamByte;
                preciseGrayscaleCoef.MagicGrayInfoB = mgCoe.BCoefRamByte;
                preciseGrayscaleCoef.PeakCaliGammaMax = mgCoe.PeakMaxGamma;
                preciseGrayscaleCoef.IsMG20Link = true;
            }

            if (imageEngineCollectInfo != null)
            {
                preciseGrayscaleCoef.GrayExtendBit = imageEngineCollectInfo.GrayExtendBit;
            }


            if (imageQualityConfig != null)
            {
                preciseGrayscaleCoef.IsCheckStartGrayLevel = imageQualityConfig.IsCheckStartGrayLevel;
                preciseGrayscaleCoef.SelectGrayLevelR = imageQualityConfig.SelectGrayLevelR;
                preciseGrayscaleCoef.SelectGrayLevelG = imageQualityConfig.SelectGrayLevelG;
                preciseGrayscaleCoef.SelectGrayLevelB = imageQualityConfig.SelectGrayLevelB;
                preciseGrayscaleCoef.SelectBitWide = imageQualityConfig.SelectBitWide;
                preciseGrayscaleCoef.SelectBitDepth = imageQualityConfig.SelectBitDepth;
            }
            // The colour block is built only when both gamuts exist. It is marked as having grey
            // data and no MG data, and the custom byte is requested when ColorIndex is 10 or more.
            if (gamutData?.LEDColorGamnut != null && gamutData.TargetColorGamnut != null)
            {
                // 己方的色域数据设置

                preciseGrayscaleCoef.ColorManageData = GetColorGamutCoefficient(gamutData.LEDColorGamnut, gamutData.TargetColorGamnut, true, true, false, ON_OFF_State.Instance.ColorIndex >= 10);
                preciseGrayscaleCoef.IsHaveColorGamut = true;
                preciseGrayscaleCoef.IsOpenColorGamut = true;
            }

            return preciseGrayscaleCoef;
        }

        /// <summary>
        /// Produces the same 256-byte layout as GetDataByCoord, but from ColorGamut points and with
        /// ColorManagerDataConvert. It also writes the target name at 48, a custom flag at 97 and a
        /// colour temperature at 98 to 99. An exception while writing points is logged, and the
        /// remaining bytes stay zero.
        /// </summary>
        public static byte[] GetColorGamutCoefficient(ColorGamut originalInfo, ColorGamut targetNameInfo, bool haveColorGamut, bool haveGary, bool haveMG, bool isCustom = false)
        {
            var data = new byte[256];
            //第一字节，是否打开色域开关，5-打开，0-关闭
            data[0] = haveColorGamut ? (byte)0x05 : (byte)0x00;
            //第二字节，灰度是否已标定
            data[1] = haveGary ? (byte)0x05 : (byte)0x00;
            //第三字节，MG20是否已标定
            data[2] = haveMG ? (byte)0x05 : (byte)0x00;
            try
            {
                Array.Copy(ColorManagerDataConvert.CovertDoubleToBtye(originalInfo.RedPoint.X), 0, data, 16, 2);
                Array.Copy(ColorManagerDataConvert.CovertDoubleToBtye(originalInfo.RedPoint.Y), 0, data, 18, 2);
                int lumint = (int)(originalInfo.RedPoint.Lum);
                data[20] = (byte)(lumint);
                data[21] = (byte)(lumint >> 8);
                Array.Copy(ColorManagerDataConvert.CovertDoubleToBtye((originalInfo.RedPoint.Lum - lumint)), 0, data, 22, 2);

                Array.Copy(ColorManagerDataConvert.CovertDoubleToBtye(originalInfo.GreenPoint.X), 0, data, 24, 2);
                Array.Copy(ColorManagerDataConvert.CovertDoubleToBtye(originalInfo.GreenPoint.Y), 0, data, 26, 2);
                lumint = (int)(originalInfo.GreenPoint.Lum);
                data[28] = (byte)(lumint);
                data[29] = (byte)(lumint >> 8);
                Array.Copy(ColorManagerDataConvert.CovertDoubleToBtye((originalInfo.GreenPoint.Lum - lumint)), 0, data, 30, 2);

                Array.Copy(ColorManagerDataConvert.CovertDoubleToBtye(originalInfo.BluePoint.X), 0, data, 32, 2);
                Array.Copy(ColorManagerDataConvert.CovertDoubleToBtye(originalInfo.BluePoint.Y), 0, data, 34, 2);
                lumint = (int)(originalInfo.BluePoint.Lum);
                data[36] = (byte)(lumint);
                data[37] = (byte)(lumint >> 8);
                Array.Copy(ColorManagerDataConvert.CovertDoubleToBtye((originalInfo.BluePoint.Lum - lumint)), 0, data, 38, 2);

                Array.Copy(ColorManagerDataConvert.CovertDoubleToBtye(originalInfo.WhitePoint.X), 0, data, 40, 2);
                Array.Copy(ColorManagerDataConvert.CovertDoubleToBtye(originalInfo.WhitePoint.Y), 0, data, 42, 2);
                lumint = (int)(originalInfo.WhitePoint.Lum);
                data[44] = (byte)(lumint);
                data[45] = (byte)(lumint >> 8);
                Array.Copy(ColorManagerDataConvert.CovertDoubleToBtye((originalInfo.WhitePoint.Lum - lumint)), 0, data, 46, 2);

                // A null target is replaced with an empty ColorGamut. From here on, the later name
                // and custom checks see that replacement rather than null.
                if (targetNameInfo == null)
                {
                    targetNameInfo = new ColorGamut();
                }
                Array.Copy(ColorManagerDataConvert.CovertDoubleToBtye(targetNameInfo.RedPoint.X), 0, data, 64, 2);
                Array.Copy(ColorManagerDataConvert.CovertDoubleToBtye(targetNameInfo.RedPoint.Y), 0, data, 66, 2);
                lumint = (int)(targetNameInfo.RedPoint.Lum);
                data[68] = (byte)(lumint);
                data[69] = (byte)(lumint >> 8);
                Array.Copy(ColorManagerDataConvert.CovertDoubleToBtye((targetNameInfo.RedPoint.Lum - lumint)), 0, data, 70, 2);

                Array.Copy(ColorManagerDataConvert.CovertDoubleToBtye(targetNameInfo.GreenPoint.X), 0, data, 72, 2);
                Array.Copy(ColorManagerDataConvert.CovertDoubleToBtye(targetNameInfo.GreenPoint.Y), 0, data, 74, 2);
                lumint = (int)(targetNameInfo.GreenPoint.Lum);
                data[76] = (byte)(lumint);
                data[77] = (byte)(lumint >> 8);
                Array.Copy(ColorManagerDataConvert.CovertDoubleToBtye((targetNameInfo.GreenPoint.Lum - lumint)), 0, data, 78, 2);

                Array.Copy(ColorManagerDataConvert.CovertDoubleToBtye(targetNameInfo.BluePoint.X), 0, data, 80, 2);
                Array.Copy(ColorManagerDataConvert.CovertDoubleToBtye(targetNameInfo.BluePoint.Y), 0, data, 82, 2);
                lumint = (int)(targetNameInfo.BluePoint.Lum);
                data[84] = (byte)(lumint);
                data[85] = (byte)(lumint >> 8);
                Array.Copy(ColorManagerDataConvert.CovertDoubleToBtye((targetNameInfo.BluePoint.Lum - lumint)), 0, data, 86, 2);

                Array.Copy(ColorManagerDataConvert.CovertDoubleToBtye(targetNameInfo.WhitePoint.X), 0, data, 88, 2);
                Array.Copy(ColorManagerDataConvert.CovertDoubleToBtye(targetNameInfo.WhitePoint.Y), 0, data, 90, 2);
                lumint = (int)(targetNameInfo.WhitePoint.Lum);
                data[92] = (byte)(lumint);
                data[93] = (byte)(lumint >> 8);
                Array.Copy(ColorManagerDataConvert.CovertDoubleToBtye((targetNameInfo.WhitePoint.Lum - lumint)), 0, data, 94, 2);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo() { Content = "下发软件空间失败." + ex.Message + ex.StackTrace, FileNamePath = PathEnum.User });
            }

            // "original" becomes an empty name, which leaves bytes 48 to 63 zero, and "DCI-P3" is
            // written as "DCI-P3(D63)". The UTF-8 bytes are resized to 16, so "Rec709" takes 6
            // bytes followed by 10 zeros, and longer names are cut at 16 bytes.
            if (targetNameInfo != null && targetNameInfo.Name != null)
            {
                var gamutName = targetNameInfo.Name.DeepCopy();
                if (gamutName == "original")
                    gamutName = "";
                if (gamutName == "DCI-P3")
                {
                    gamutName = "DCI-P3(D63)";
                }
                var tmp = Encoding.UTF8.GetBytes(gamutName);
                Array.Resize(ref tmp, 16);
                Array.Copy(tmp, 0, data, 48, tmp.Length);
            }

            // Byte 97 is 5 only when isCustom is true and either gamut is null or both gamuts have
            // non-empty names. Otherwise it is 0.
            data[97] = (targetNameInfo == null || originalInfo == null || (!string.IsNullOrEmpty(targetNameInfo.Name) && !string.IsNullOrEmpty(originalInfo.Name))) && isCustom ? (byte)0x05 : (byte)0x00;

            //如果原始白点存在，那么进行转换。
            if (originalInfo != null && originalInfo.WhitePoint != null)
            {
                // The temperature is written only when the helper returns a tuple whose first item
                // is not negative. The second item is stored as a low byte then a high byte at 98
                // and 99.
                var tmp = ColorManagerCoefConvert.GetTemperatureFromXY(originalInfo.WhitePoint.X, originalInfo.WhitePoint.Y);
                if (tmp != null && tmp.Item1 >= 0)
                {
                    var bytes = new byte[2];
                    bytes[0] = (byte)tmp.Item2;
                    bytes[1] = (byte)((int)tmp.Item2 >> 8);
                    Array.Copy(bytes, 0, data, 98, 2);
                }
            }

            return data;
        }

        /// <summary>
        /// 获得色域
        /// </summary>
        /// <returns></returns>
        public static bool GetColorGamutFromCoefficient(byte[] data, out ColorGamut originalInfo, out ColorGamut targetNameInfo)
        {
            // Both outputs are created with four zeroed points before any check, so callers get
            // non-null objects even when the method returns false.
            originalInfo = new ColorGamut
            {
                RedPoint = new OneColorPoint(),
                GreenPoint = new OneColorPoint(),
                BluePoint = new OneColorPoint(),
                WhitePoint = new OneColorPoint()
            };
            targetNameInfo = new ColorGamut
            {
                RedPoint = new OneColorPoint(),
                GreenPoint = new OneColorPoint(),
                BluePoint = new OneColorPoint(),
                WhitePoint = new OneColorPoint()
            };
            // Rejects a null block, one shorter than 256 bytes, and one whose byte 0 is not 5.
            if (data == null || data.Length < 256)
            {
                return false;
            }

            // 第一字节，是否打开色域开关，5-打开，0-关闭
            if (data[0] != 0x05)
            {
                return false;
            }
            try
            {
                // CovertToDouble takes the odd (second) byte first, then the even one, which
                // mirrors the two bytes written by the encoders.
                originalInfo.RedPoint.X = ColorManageConvert.CovertToDouble(data[17], data[16]);
                originalInfo.RedPoint.Y = ColorManageConvert.CovertToDouble(data[19], data[18]);
                // Rebuilds luminance as the 16-bit integer plus the decoded fraction. High byte
                // 0x02 and low byte 0x0B give 523 plus the fraction. The name, custom and
                // temperature bytes are not decoded.
                originalInfo.RedPoint.Lum = ((data[21] << 8) | (data[20])) + ColorManageConvert.CovertToDouble(data[23], data[22]);

                originalInfo.GreenPoint.X = ColorManageConvert.CovertToDouble(data[25], data[24]);
                originalInfo.GreenPoint.Y = ColorManageConvert.CovertToDouble(data[27], data[26]);
                originalInfo.GreenPoint.Lum = ((data[29] << 8) | (data[28])) + ColorManageConvert.CovertToDouble(data[31], data[30]);

                originalInfo.BluePoint.X = ColorManageConvert.CovertToDouble(data[33], data[32]);
                originalInfo.BluePoint.Y = ColorManageConvert.CovertToDouble(data[35], data[34]);
                originalInfo.BluePoint.Lum = ((data[37] << 8) | (data[36])) + ColorManageConvert.CovertToDouble(data[39], data[38]);

                originalInfo.WhitePoint.X = ColorManageConvert.CovertToDouble(data[41], data[40]);
                originalInfo.WhitePoint.Y = ColorManageConvert.CovertToDouble(data[43], data[42]);
                originalInfo.WhitePoint.Lum = ((data[45] << 8) | (data[44])) + ColorManageConvert.CovertToDouble(data[47], data[46]);

                targetNameInfo.RedPoint.X = ColorManageConvert.CovertToDouble(data[65], data[64]);
                targetNameInfo.RedPoint.Y = ColorManageConvert.CovertToDouble(data[67], data[66]);
                targetNameInfo.RedPoint.Lum = ((data[69] << 8) | (data[68])) + ColorManageConvert.CovertToDouble(data[71], data[70]);

                targetNameInfo.GreenPoint.X = ColorManageConvert.CovertToDouble(data[73], data[72]);
                targetNameInfo.GreenPoint.Y = ColorManageConvert.CovertToDouble(data[75], data[74]);
                targetNameInfo.GreenPoint.Lum = ((data[77] << 8) | (data[76])) + ColorManageConvert.CovertToDouble(data[79], data[78]);

                targetNameInfo.BluePoint.X = ColorManageConvert.CovertToDouble(data[81], data[80]);
                targetNameInfo.BluePoint.Y = ColorManageConvert.CovertToDouble(data[83], data[82]);
                targetNameInfo.BluePoint.Lum = ((data[85] << 8) | (data[84])) + ColorManageConvert.CovertToDouble(data[87], data[86]);

                targetNameInfo.WhitePoint.X = ColorManageConvert.CovertToDouble(data[89], data[88]);
                targetNameInfo.WhitePoint.Y = ColorManageConvert.CovertToDouble(data[91], data[90]);
                targetNameInfo.WhitePoint.Lum = ((data[93] << 8) | (data[92])) + ColorManageConvert.CovertToDouble(data[95], data[94]);

                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ImageQualityHelper.GetColorGamutFromCoefficient", ex);
                return false;
            }
        }
        /// <summary>
        /// 单帧卡的画质引擎宽度根据接收卡的系数多少进行重新指定
        /// </summary>
        /// <returns></returns>
        public static void CheckImageEngineParam(ReceiverCard receiverCard)
        {
            // Rebuilds receiverCard.ChipListImageQuality from the multi-mode coefficient list.
            // Each key and value is stored as JSON text. Any exception is logged, and the
            // dictionary is then left as it was, because it is assigned only after the loop
            // completes.
            if (receiverCard == null)
                return;
            try
            {
                #region 如果参数存在旧的，那么将旧的参数读取，否则读取新的参数
                var translateChipListImageQuality = new Dictionary<CollectModelParent, ImageEngineCollectInfo>();
                if (receiverCard.ChipListImageQuality != null && receiverCard.ChipListImageQuality.Count > 0)
                {
                    // The emptiness check uses the passed card, but the entries read here come
                    // from the global ReceiverCardInstance.
                    foreach (var key in CommonConstValue.Instance.ReceiverCardInstance.ChipListImageQuality)
                    {
                        var modelParentStr = JsonHelper.FromJson<CollectModelParent>(key.Key.ToString());
                        var imageEngineStr = JsonHelper.FromJson<ImageEngineCollectInfo>(key.Value.ToString());
                        if (modelParentStr != null && imageEngineStr != null)
                        {
                            translateChipListImageQuality.Add(modelParentStr, imageEngineStr);
                        }
                        // As soon as an existing key has a non-null IsComplete, the method returns
                        // without rebuilding anything.
                        if (modelParentStr?.IsComplete != null)
                        {
                            return;
                        }
                    }
                }
                if(receiverCard.MutiModeCalibrationInfo?.PreciseGrayscaleCoefsList?.Count > 0)
                {
                    var chipListImageQuality = new Dictionary<object, object>();
                    foreach (OneMutiModePreciseGrayscaleCoef itemModePreciseGrayscaleCoef in receiverCard.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList)
                    {
                        if (itemModePreciseGrayscaleCoef.PreciseGrayscaleCoefsList == null || itemModePreciseGrayscaleCoef.PreciseGrayscaleCoefsList.Count <= 0)
                        {
                            continue;
                        }
                        foreach (PreciseGrayscaleCoef preciseGrayscalItem in itemModePreciseGrayscaleCoef.PreciseGrayscaleCoefsList)
                        {
                            var collectModel = new CollectModelParent();
                            // A fixed-frequency coefficient uses its fixed value, and any other
                            // type uses the top of its range.
                            collectModel.CollectHz = preciseGrayscalItem.FrequencyType == FrequencyTypeEnum.Fixed ? preciseGrayscalItem.FixedValue : preciseGrayscalItem.RangeValueMax;
                            collectModel.ModeName = itemModePreciseGrayscaleCoef.ModeName;
                            var imageEngineCollectInfo = new ImageEngineCollectInfo();
                            imageEngineCollectInfo.FineGrayInfo = new LEDFineGrayInfo();
                            imageEngineCollectInfo.FineGrayInfo.RGrayCoeffs = preciseGrayscalItem.RGrayCoefData;
                            imageEngineCollectInfo.FineGrayInfo.GGrayCoeffs = preciseGrayscalItem.GGrayCoefData;
                            imageEngineCollectInfo.FineGrayInfo.BGrayCoeffs = preciseGrayscalItem.BGrayCoefData;
                            imageEngineCollectInfo.FineGrayInfo.Magnitudes = preciseGrayscalItem.Magnitude;
                            imageEngineCollectInfo.FineGrayInfo.RGray24bitCoeffs = preciseGrayscalItem.RGray24bitCoefData;
                            imageEngineCollectInfo.FineGrayInfo.GGray24bitCoeffs = preciseGrayscalItem.GGray24bitCoefData;
                            imageEngineCollectInfo.FineGrayInfo.BGray24bitCoeffs = preciseGrayscalItem.BGray24bitCoefData;
                            imageEngineCollectInfo.FineGrayInfo.Magnitudes24bit = preciseGrayscalItem.Magnitude24bit;
                            imageEngineCollectInfo.FineGrayInfo.Pwm_LutR = preciseGrayscalItem.Pwm_LutR;
                            imageEngineCollectInfo.FineGrayInfo.Pwm_LutG = preciseGrayscalItem.Pwm_LutG;
                            imageEngineCollectInfo.FineGrayInfo.Pwm_LutB = preciseGrayscalItem.Pwm_LutB;
                            imageEngineCollectInfo.FineGrayInfo.Quantilize_Model = preciseGrayscalItem.Quantilize_Model;
                            imageEngineCollectInfo.FineGrayInfo.Lute_white = preciseGrayscalItem.Lute_white;
                            imageEngineCollectInfo.FineGrayInfo.Lute_white_index = preciseGrayscalItem.Lute_white_index;
                            imageEngineCollectInfo.FineGrayInfo.LutWhiteLength = preciseGrayscalItem.LutWhiteLength;
                            imageEngineCollectInfo.FineGrayInfo.GammaBitMax = preciseGrayscalItem.GammaBitMax;
                            imageEngineCollectInfo.FineGrayInfo.CollectGrayDepth = preciseGrayscalItem.CollectGrayDepth;
                            imageEngineCollectInfo.GrayExtendBit = preciseGrayscalItem.GrayExtendBit;
                            imageEngineCollectInfo.FineGrayInfo.CollectLink = (ImageLink)preciseGrayscalItem.ImageLink;
                            // Set to true when the numeric link value is greater than IQE4Point1.
                            imageEngineCollectInfo.FineGrayInfo.Is24BitLink = preciseGrayscalItem.ImageLink > (int)ImageLink.IQE4Point1;
                            // These values are copied only if the new info object already carries
                            // a config. A matching old entry below replaces that config in any
                            // case.
                            if (imageEngineCollectInfo.ImageQualityConfig != null)
                            {
                                imageEngineCollectInfo.ImageQualityConfig.IsCheckStartGrayLevel = preciseGrayscalItem.IsCheckStartGrayLevel;
                                imageEngineCollectInfo.ImageQualityConfig.SelectGrayLevelR = preciseGrayscalItem.SelectGrayLevelR;
                                imageEngineCollectInfo.ImageQualityConfig.SelectGrayLevelG = preciseGrayscalItem.SelectGrayLevelG;
                                imageEngineCollectInfo.ImageQualityConfig.SelectGrayLevelB = preciseGrayscalItem.SelectGrayLevelB;
                                imageEngineCollectInfo.ImageQualityConfig.SelectBitWide = preciseGrayscalItem.SelectBitWide;
                                imageEngineCollectInfo.ImageQualityConfig.SelectBitDepth = preciseGrayscalItem.SelectBitDepth;
                            }
                            // IsComplete has three states: true when a colour block decodes, null
                            // for IQE3 data without one, and false otherwise.
                            if (GetColorGamutFromCoefficient(preciseGrayscalItem.ColorManageData, out ColorGamut leD, out ColorGamut targetColorGamnut))
                            {
                                imageEngineCollectInfo.ColorGamutInfo = new LEDColorGamutInfo();
                                imageEngineCollectInfo.ColorGamutInfo.LEDColorGamnut = leD;
                                imageEngineCollectInfo.ColorGamutInfo.TargetColorGamnut = targetColorGamnut;
                                collectModel.IsComplete = true;
                            }
                            else
                            {
                                if (preciseGrayscalItem.ImageLink == (int)ImageLink.IQE3)
                                {
                                    collectModel.IsComplete = null;
                                }
                                else
                                {
                                    collectModel.IsComplete = false;
                                }
                            }
                            //之前的需要拿出其中是否可以回读得到内容
                            if (translateChipListImageQuality != null && translateChipListImageQuality.Count > 0)
                            {
                                // An old entry with the same frequency and mode name passes on its
                                // ImageQualityConfig, so user settings survive the rebuild.
                                var sameCollectModel = translateChipListImageQuality.Keys.ToList().Find(item => item.CollectHz == collectModel.CollectHz && item.ModeName == collectModel.ModeName);
                                if (sameCollectModel != null)
                                {
                                    imageEngineCollectInfo.ImageQualityConfig = translateChipListImageQuality[sameCollectModel].ImageQualityConfig;
                                }
                            }

                            // Dictionary.Add throws on a duplicate key, meaning the same
                            // frequency, mode and IsComplete. The catch then logs it and leaves
                            // the card unchanged.
                            chipListImageQuality.Add(JsonHelper.ToJson(collectModel, false), JsonHelper.ToJson(imageEngineCollectInfo, false));
                        }
                    }
                    receiverCard.ChipListImageQuality = chipListImageQuality;
                }
                #endregion
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ImageQualityHelper.CheckImageEngineParam", ex);
            }

        }

        /// <summary>
        /// Maps a bit width to a link type: 18, 20, 22 and 24 map to IQE4Point1, IQE4Point2,
        /// IQE4Point3 and MG2Point0. Any other value, including 0, gives IQE3.
        /// </summary>
        public static ImageLink GetImageLinkFromBit(int imageLink)
        {
            ImageLink enumCollectLink = ImageLink.IQE3;
            switch (imageLink)
            {
                case 18:
                    enumCollectLink = ImageLink.IQE4Point1;
                    break;
                case 20:
                    enumCollectLink = ImageLink.IQE4Point2;
                    break;
                case 22:
                    enumCollectLink = ImageLink.IQE4Point3;
                    break;
                case 24:
                    enumCollectLink = ImageLink.MG2Point0;
                    break;
                default:
                    break;
            }
            return enumCollectLink;
        }
        /// <summary>
        /// Label for a link type. Magic20 gives "MG2.0", and IQE3 or any unlisted value gives an
        /// empty string, which GetImageLinkDisplayString leaves unbracketed.
        /// </summary>
        public static string GetIntImageLinkString(ImageLink imageLink)
        {
            string result = string.Empty;
            switch (imageLink)
            {
                case ImageLink.MG2Point0:
                    result = "24bit";
                    break;
                case ImageLink.IQE4Point3:
                    result = "22bit";
                    break;
                case ImageLink.IQE4Point2:
                    result = "20bit";
                    break;
                case ImageLink.IQE4Point1:
                    result = "18bit";
                    break;
                case ImageLink.Magic20:
                    result = "MG2.0";
                    break;
                default:
                    break;
            }
            return result;
        }
        /// <summary>
        /// Inverse of GetImageLinkFromBit for the four bit widths. IQE3, Magic20 and other values
        /// give 0.
        /// </summary>
        public static int GetIntImageLinkBit(ImageLink imageLink)
        {
            int result = 0;
            switch (imageLink)
            {
                case ImageLink.MG2Point0:
                    result = 24;
                    break;
                case ImageLink.IQE4Point3:
                    result = 22;
                    break;
                case ImageLink.IQE4Point2:
                    result = 20;
                    break;
                case ImageLink.IQE4Point1:
                    result = 18;
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Decides whether a calibration of one link type may be sent with a program of another.
        /// Magic20, MG2Point0, IQE4Point2 and IQE4Point3 need an exact match. IQE3 accepts any
        /// value at or above IQE4Point1. IQE4Point1 accepts values below MG2Point0 other than IQE3.
        /// Unlisted types give false. The range rules compare raw enum values.
        /// </summary>
        public static bool IsImageLinkCompatible(ImageLink imageLink, int programImageLink)
        {
            if (imageLink == ImageLink.Magic20)
            {
                //MG20不能回退到其他版本
                return programImageLink==(int)ImageLink.Magic20;
            }
            if(imageLink==ImageLink.IQE3)
            {
                //旧版本的一定能接收新版本1-4.4的内容
                return programImageLink >= (int)ImageLink.IQE4Point1;
            }

            if (imageLink == ImageLink.MG2Point0)
            {
                return programImageLink == (int)ImageLink.MG2Point0;
            }
            if(imageLink==ImageLink.IQE4Point1)
            {
                return programImageLink <(int)ImageLink.MG2Point0 && programImageLink !=(int)ImageLink.IQE3;
            }
            if (imageLink == ImageLink.IQE4Point2)
            {
                //20bit的标定才能使用20bit的接收卡程序
                return programImageLink == (int)ImageLink.IQE4Point2;
            }
            if (imageLink == ImageLink.IQE4Point3)
            {
                //22bit的标定才能使用22bit的接收卡程序
                return programImageLink == (int)ImageLink.IQE4Point3;
            }
            return false;
        }

        /// <summary>
        /// 判断接收卡和设备版本信息是否兼容
        /// </summary>
        /// <param name="deviceFunctionData"></param>
        /// <returns></returns>
        public static bool CheckImage(Tuple<PackageResult, byte[]> deviceFunctionData)
        {
            bool result = true;
            int programImageLink = 0;
            // The program link stays 0 when no function bytes are available. It is then below
            // IQE4Point1, so the check below returns true.
            if (CommonConstValue.Instance?.ReceiverCardInstance?.Program?.IniInfo?.FunctionBytes != null)
            {
                programImageLink = FunctionHelper.GetImageLinkFromFunctionData(CommonConstValue.Instance.ReceiverCardInstance.Program.IniInfo.FunctionBytes);
            }

            //提供给外部的是0代表关闭
            int imageLink = Common.ImageQuality.Helper.ImageEngineHelper.GetCurrentImageLinkFromCard();
            string messageStr = string.Empty;
            // The check passes without reading the device when the card reports 0, meaning the
            // engine is off, or when the bound program is older than IQE4Point1.
            if (imageLink ==0 || programImageLink < (int)ImageLink.IQE4Point1)
            {
                return result;
            }
            bool programIsCompatibleImage = IsImageLinkCompatible((ImageLink)imageLink, programImageLink);

            int deviceImageLink = 0;
            // A failed device read shows a disconnect message and returns false, which blocks the
            // send.
            if (deviceFunctionData.Item1 == PackageResult.Successful && deviceFunctionData.Item2 != null)
            {
                deviceImageLink = FunctionHelper.GetImageLinkFromFunctionData(deviceFunctionData.Item2);
            }
            else
            {
                NovaMessageBox.Show(LangStrResource.ModeBase.GetLangStrEx("接收卡处于未连接状态，请重新选择设备!", "CabinetStr_DeviceDisconnect"), NovaMessageBoxImage.Error, false);
                return false;
            }

            bool deviceIsCompatibleImage = IsImageLinkCompatible((ImageLink)imageLink, deviceImageLink);
            // If the program, the device or the calibration is Magic20, every 4.x or MG2Point0
            // label is shown as the engine 3.0 text.
            bool hasMG20 = (programImageLink == (int)ImageLink.Magic20) || (deviceImageLink == (int)ImageLink.Magic20) || (imageLink == (int)ImageLink.Magic20);
            string imageEngineStr = GetImageLinkDisplayString((ImageLink)imageLink, hasMG20);
            string programImageLinkStr = GetImageLinkDisplayString((ImageLink)programImageLink, hasMG20);
            string deviceImageLinkStr = GetImageLinkDisplayString((ImageLink)deviceImageLink, hasMG20);
            bool displayMessage = false;
            // Only one message is shown, chosen in this order: both incompatible, device
            // incompatible, program incompatible.
            if (!programIsCompatibleImage && !deviceIsCompatibleImage)
            {
                messageStr = string.Format(LangStrResource.ModeBase.GetLangStrEx("当前绑定的程序{0}与接收卡程序{1}不兼容，与标定数据{2}也不兼容，发送时会关闭画质引擎效果。 建议您升级接收卡程序。", "CabinetStr_SendImageDisMatchProgramAndDevice"), programImageLinkStr, deviceImageLinkStr, imageEngineStr);
                displayMessage = true;
            }
            else if (!deviceIsCompatibleImage)
            {
                messageStr = string.Format(LangStrResource.ModeBase.GetLangStrEx("当前标定数据{0}与接收卡程序{1}不兼容，发送时会关闭画质引擎效果。 建议您升级接收卡程序。", "CabinetStr_SendImageDisMatchDevice"), imageEngineStr, deviceImageLinkStr);
                displayMessage = true;
            }
            else if (!programIsCompatibleImage)
            {
                messageStr = string.Format(LangStrResource.ModeBase.GetLangStrEx("当前标定数据{0}与接收卡程序{1}不兼容，发送时会关闭画质引擎效果。 建议您重新标定。", "CabinetStr_SendImageDisMatchProgram"), imageEngineStr, programImageLinkStr);
                displayMessage = true;
            }
            if (displayMessage)
            {
                int resultIndex = NovaMessageBox.ShowAndRidioSelect(LangStrResource.ModeBase.GetLangStrEx("提示", "Window_TipTitle"), messageStr, LangStrResource.ModeBase.GetLangStrEx("继续发送", "Cabinet_ContinueSend"), LangStrResource.ModeBase.GetLangStrEx("取消", "Cabinet_Cancel"), "", NovaMessageBoxImage.Warning);
                // A dialog result of 1 aborts with false. Any other result continues, and the
                // engine outputs are switched off before sending.
                if (resultIndex==1)
                {
                    return false;
                }

                ON_OFF_State.Instance.IsXbitEN = false; //24bit的开关强制关闭
                ON_OFF_State.Instance.IsGrayCoefficientEN = false;
                //强制输出灰度系数为假
                foreach (var tmpItem in CommonConstValue.Instance.ReceiverCardInstance.ChipListImageQuality.ToList())
                {
                    ImageEngineCollectInfo imageEngineCollectInfo = null;
                    if (!(tmpItem.Value is ImageEngineCollectInfo))
                    {
                        imageEngineCollectInfo = JsonHelper.FromJson<ImageEngineCollectInfo>(tmpItem.Value.ToString());
                    }
                    else
                    {
                        imageEngineCollectInfo = (ImageEngineCollectInfo)tmpItem.Value;
                    }
                    if (imageEngineCollectInfo.ImageQualityConfig != null)
                    {
                        imageEngineCollectInfo.ImageQualityConfig.IsOGrayscale = false;
                        imageEngineCollectInfo.ImageQualityConfig.IsOMagicGray = false;
                        imageEngineCollectInfo.ImageQualityConfig.IsO22bit = false;
                        if (!(tmpItem.Value is ImageEngineCollectInfo))
                        {
                            CommonConstValue.Instance.ReceiverCardInstance.ChipListImageQuality[tmpItem.Key] = JsonHelper.ToJson(imageEngineCollectInfo, false);
                        }
                    }
                }
                
            }

            return result;
        }

        /// <summary>
        /// With hasMG20 set, the 4.x links and MG2Point0 all show the engine 3.0 text. Otherwise a
        /// non-empty label is wrapped in localised brackets: IQE4Point2 gives "（20bit）" with the
        /// default brackets, and IQE3 gives an empty string.
        /// </summary>
        public static string GetImageLinkDisplayString(ImageLink link, bool hasMG20)
        {
            if (hasMG20 && (link == ImageLink.IQE4Point1 || link == ImageLink.IQE4Point2 || link == ImageLink.IQE4Point3 || link == ImageLink.MG2Point0))
            {
                return LangStrResource.ModeBase.GetLangStrEx("（画质引擎3.0）", "ImageLink_IQE3");
            }
            var result = GetIntImageLinkString(link);
            if (result != string.Empty)
            {
                result = string.Format("{0}{1}{2}", LangStrResource.ModeBase.GetLangStrEx("（", "Common_LeftBrace"), result, LangStrResource.ModeBase.GetLangStrEx("）", "Common_RightBrace"));
            }
            return result;
        }

        /// <summary>
        /// 判断程序版本中的Link和设备版本是否一致
        /// </summary>
        /// <param name="programLink"></param>
        /// <param name="deviceFunctionData"></param>
        /// <param name="deviceLink"></param>
        /// <returns></returns>
        public static bool CheckProgramMatchDevice(int programLink,Tuple<PackageResult, byte[]> deviceFunctionData, out int deviceLink)
        {
            // A failed read leaves deviceLink at 0, so a programLink of 0 still counts as a match.
            deviceLink = 0;
            if (deviceFunctionData.Item1 == PackageResult.Successful && deviceFunctionData.Item2 != null)
            {
                deviceLink = FunctionHelper.GetImageLinkFromFunctionData(deviceFunctionData.Item2);
            }

            var result = programLink == deviceLink;

            return result;
        }

        /// <summary>
        /// 判断MG20是否进行了标定
        /// </summary>
        /// <param name="imageQualityInfoObject"></param>
        /// <returns></returns>
        public static bool CheckMG20Collected(object imageQualityInfoObject)
        {
            // Only an ImageEngineCollectInfo object is checked. Null and other types give false,
            // including the JSON strings that CheckImageEngineParam stores as values.
            if (!(imageQualityInfoObject is ImageEngineCollectInfo))
            {
                return false;
            }
            var imageQualityInfo = imageQualityInfoObject as ImageEngineCollectInfo;
            if (imageQualityInfo?.MagicGrayInfo?.IsCollectedMG20 != true)
            {
                return false;
            }
            return true;
        }
    }



}
