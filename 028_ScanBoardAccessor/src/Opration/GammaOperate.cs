/*
 * Builds gamma lookup tables for LED receiver cards. Each entry point fills a GammaParameter and
 * asks ChipManager's script bridge to run "getNewGammaTable" for a driver chip type, which is
 * usually taken from the first module of a receiver card. GettGammaTable works on the card it is
 * given; the other builders read the global CommonConstValue.Instance.ReceiverCardInstance, and
 * the 22-bit ones also read NewGammaParam. GetGammaTable falls back to the local Gamma class when
 * the bridge returns null. Some builders write the resulting GammaInfo into the card's R, G and B
 * gamma slots as one shared instance, and GettGammaTable can return that stored instance.
 * GetGrayExtendBit picks extra gray bits from per-frequency image-quality records, and
 * GetGrayDepthByExtendBit adds them to the card's gray depth.
 */
using Common.ImageQuality.Helper;
using Common.ImageQuality.CommonData;
using Common.Log;
using Common.Params;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Commom.Helper;
using Newtonsoft.Json.Linq;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ChipManager;
using Nova.DMLayer.Object.DisplayParam;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SampleFrameWork.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ScanBoardAccessor.Opration
{
    /// <summary>
    /// Holds only static methods and no fields, so all shared state lives on the receiver card
    /// objects and global singletons these methods read and write.
    /// </summary>
    public class GammaOperate
    {
        /// <summary>
        /// 获取gamma表
        /// </summary>
        /// <param name="ReceiverCard"></param>
        /// <param name="gamma">gamma值</param>
        /// <param name="depth">gamma的bit类型：value只能为0（18bit)与1（16bit）</param>
        /// <param name="isXBit">是否为新Gamma（22bit)</param>
        /// <param name="gammaLumRatio"></param>
        /// <returns></returns>
        public static GammaInfo GettGammaTable(ReceiverCard ReceiverCard, double gamma = 2.8, SourceBitDepth depth = SourceBitDepth.EighteenBit,
            bool isXBit = false, double gammaLumRatio = 1)
        {
            //因为进Google刻度校正的是用16bit的gamma值，所以Google刻度校正屏体写出Gamma表时，用缓存的Gamma表写
            if (ReceiverCard.VarData.DisplayParam.Gamma.IsCustomGamma && depth == SourceBitDepth.EighteenBit)
            {
                // In this case the gamma, isXBit and gammaLumRatio arguments are ignored. The
                // returned object is the same instance stored on the card, so a caller that
                // changes it also changes the stored table.
                return ReceiverCard.VarData.DisplayParam.Gamma.RGammaInfo;
            }
            // Everything below runs only when custom gamma is off or depth is not EighteenBit.
            GammaParameter param = new GammaParameter();
            param.Gamma = gamma;
            param.RefNumPerVs = ReceiverCard.ConstData.CapabilityParam.RefNumPerVs;
            param.SubFields = ReceiverCard.ConstData.CapabilityParam.SubFields;
            param.Bit = depth;
            param.IsXBit = isXBit;
            param.lumRatio = gammaLumRatio;
            param.GrayScale = (int)(ReceiverCard.ConstData.CapabilityParam.GrayDepth);
            // CellScale 16 and LowGraySet 0.0625 (1/16) are the defaults. For LS chips, LowGraySet
            // is replaced further down.
            param.CellScale = 16;
            param.LowGraySet = 0.0625;
            // When the card has no register groups, the GammaParameter keeps its own default for
            // ChipRegisterGroups.
            if (ReceiverCard.ConstData.ChipRegisterGroups != null)
            {
                param.ChipRegisterGroups = ReceiverCard.ConstData.ChipRegisterGroups;
            }
            var maxGamma = ReceiverCard.ConstData.CapabilityParam.MaxGamma;
            // Example: a card reporting MaxGamma 262143 gets 65535 when isXBit is false, but keeps
            // 262143 when isXBit is true.
            if (!param.IsXBit && ReceiverCard.ConstData.CapabilityParam.MaxGamma > 65535)
            {
                //18Bit最大支持16位
                //OEM18.3.0.57.0053版本--RSG1068刻度校正校正与平滑坏点后下载无图像
                //解决：18bit gamma表支持16位
                maxGamma = 65535;
            }
            // The chip type comes from ModuleInfos[0] only. This line and the script call below
            // run outside the try block, so an empty module list or a bad script result throws to
            // the caller instead of returning null.
            ChipBaseProp currentChipBaseProp = ChipManager.Instance.GetChipBaseProp((ModuleChipType)ReceiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);
            var json = ChipManager.Instance.CallToJs((ModuleChipType)ReceiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType, "getXBitData");
            JObject objXBitData = Newtonsoft.Json.JsonConvert.DeserializeObject(json.ToString()) as JObject;
            // LowEffect ends up true when xBitHighValidEn parses to 0 and false when it is greater
            // than 0. byte.Parse throws if the value is missing or above 255.
            param.LowEffect = ((byte.Parse(objXBitData["xBitHighValidEn"].ToString()) > 0) ? 0 : 1) == 1;

            param.MaxGammaValue = maxGamma;
            // Passed to CallToJs as its version flag: it is true only for cards with Version above
            // 0. GetGammaTable always passes true in this position.
            var version = ReceiverCard.Version > 0;
            // For LS chips on the non-XBit path, the card's own gamma StartValue and StepValue
            // replace gamma_comp and the 1/16 low-gray default, and algorithm mode 1 is selected.
            if (currentChipBaseProp?.IsLSChip == true && isXBit == false && ReceiverCard?.VarData?.DisplayParam?.Gamma != null)
            {
                param.gamma_comp = (int)ReceiverCard.VarData.DisplayParam.Gamma.StartValue;
                param.LowGraySet = (double)ReceiverCard.VarData.DisplayParam.Gamma.StepValue;
                param.GammaAlgorithmMode = 1;
            }
            try
            {
                // Unlike GetGammaTable, this call also sends the current brightness. There is no
                // local fallback, so a null reply ends with null.
                var jo = ChipManager.Instance.CallToJs((ModuleChipType)ReceiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType,
                "getNewGammaTable", version, new object[] { true, param, SendScanBoardParameters.Instance.Brightness });
                if (jo == null)
                {
                    return null;
                }
                // A reply that is not a JSON array of non-negative integers throws here and is
                // handled by the catch below.
                uint[] gammaTable = Newtonsoft.Json.JsonConvert.DeserializeObject<uint[]>(jo.ToString());
                GammaInfo info = new GammaInfo { Value = (float)gamma, GammaTable = gammaTable };
                // info is always non-null here, so the cache write depends only on the depth being
                // EighteenBit and on the card already having an RGammaInfo.
                if (info != null && depth == SourceBitDepth.EighteenBit && ReceiverCard?.VarData?.DisplayParam?.Gamma?.RGammaInfo != null)
                {
                    // All three channels receive the same object, so the three Value assignments
                    // below set one field three times.
                    ReceiverCard.VarData.DisplayParam.Gamma.RGammaInfo = info;
                    ReceiverCard.VarData.DisplayParam.Gamma.GGammaInfo = info;
                    ReceiverCard.VarData.DisplayParam.Gamma.BGammaInfo = info;
                    ReceiverCard.VarData.DisplayParam.Gamma.RGammaInfo.Value = (float)gamma;
                    ReceiverCard.VarData.DisplayParam.Gamma.GGammaInfo.Value = (float)gamma;
                    ReceiverCard.VarData.DisplayParam.Gamma.BGammaInfo.Value = (float)gamma;
                }

                // Logs the full input parameters and the table on every successful call, so tables
                // appear in the log at Info level.
                LogHelper.WriteLog(new MsgInfo
                {
                    Content = "Gamma入参：" + JsonHelper.ToJson(param, false)
                    + "\r\n Gamma表：" + JsonHelper.ToJson(info, false),
                    ErrLevel = ErrLevel.Info
                });
                return info;
            }
            catch (Exception ex)
            {
                // Any failure in the bridge call or deserialisation is logged, and the method then
                // returns null.
                LogHelper.WriteLog(new MsgInfo { Caption = "GettGammaTable error", Content = ex.ToString() });
            }
            return null;
        }

        /// <summary>
        /// 获取18BitGamma表
        /// </summary>
        /// <returns></returns>
        public static uint[] Get18GrayDepthGammaTable()
        {
            // Every input comes from the global receiver card and SendScanBoardParameters; none
            // comes from a caller.
            GammaParameter param = new GammaParameter();
            param.Bit = SourceBitDepth.EighteenBit;
            // IsXBit is true even though Bit is EighteenBit, and GrayScale is fixed at 18 instead
            // of coming from the card.
            param.IsXBit = true;
            // LowEffect is the negation of the card's IsHighValid capability.
            param.LowEffect = !CommonConstValue.Instance.ReceiverCardInstance.ConstData.CapabilityParam.IsHighValid;
            param.MaxGammaValue = CommonConstValue.Instance.ReceiverCardInstance.ConstData.CapabilityParam.MaxGamma;
            param.GrayScale = 18;
            param.lumRatio = CommonConstValue.Instance.ReceiverCardInstance.VarData.DisplayParam.GammaLumRatio;
            param.CellScale = 16;
            param.LowGraySet = 0.0625;
            param.Gamma = SendScanBoardParameters.Instance.GammaValue;
            // Checks only for a null module list or a null first entry. The card properties read
            // above are accessed before this check.
            if (CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos == null
                || CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos[0] == null)
            {
                return null;
            }
            // Unlike the V2 builders, this does not write the result into the card's gamma slots.
            var table = GetGammaTable((ModuleChipType)CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType, param);
            return table;
        }

        /// <summary>
        /// 获取Gamma表
        /// </summary>
        /// <param name="moduleChipType"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static uint[] GetGammaTable(ModuleChipType moduleChipType, GammaParameter param)
        {
            try
            {
                // Used only by the local fallback when the script bridge returns null.
                Gamma gA = new Gamma();
                // Always sends true as the version flag, and sends no brightness, unlike
                // GettGammaTable.
                var jo = ChipManager.Instance.CallToJs(moduleChipType, "getNewGammaTable", true, new object[] { true, param });
                if (jo == null)
                {
                    // Converts the same GammaParameter into the local table model and returns the
                    // Gamma array that the Gamma class computes.
                    var model = GammaConverter.ConvertToGammaTableParam(param, 0, 0, 1d, 1d, 0d, 1d);
                    return gA.GetNewGammaTable(model).Gamma;
                }
                uint[] gammaTable = Newtonsoft.Json.JsonConvert.DeserializeObject<uint[]>(jo.ToString());
                return gammaTable;
            }
            catch (Exception ex)
            {
                // Failures here are logged at Debug level and give null. Callers such as
                // Get22BitPlusGammaTable then receive that null.
                LogHelper.WriteLog(new MsgInfo { Content = "GetGammaTable error" + ex.ToString(), ErrLevel = ErrLevel.Debug });
            }
            return null;
        }

        /// <summary>
        /// 获取22BitGamma表
        /// </summary>
        /// <param name="gammaValue">gamma值</param>
        /// <returns></returns>
        public static uint[] Get22BitGammaTable(bool isLowEffective, uint maxGammaValue, int grayDepth, float gammaValue, double lumRatio = 1)
        {
            try
            {
                // The grayDepth argument is overwritten below, because IsXBit is always true in
                // this method.
                GammaParameter param = new GammaParameter();
                param.Bit = SourceBitDepth.EighteenBit;
                param.IsXBit = true;
                param.LowEffect = isLowEffective;
                param.MaxGammaValue = maxGammaValue;
                param.GrayScale = grayDepth;
                param.lumRatio = lumRatio;
                param.CellScale = 16;
                param.LowGraySet = 0.0625;
                param.Gamma = gammaValue;
                // Sixteen register groups with every colour set to zero are sent, instead of the
                // card's own register groups.
                List<RegValueGroup> chipRegisterGroups = new List<RegValueGroup>();
                for (int index = 0; index < 16; index++)
                {
                    chipRegisterGroups.Add(new RegValueGroup
                    {
                        Blue = 0,
                        Red = 0,
                        Green = 0,
                        VRed = 0
                    });
                }
                param.ChipRegisterGroups = chipRegisterGroups.ToArray();
                // Always true here, so gamma_comp and GrayScale always come from NewGammaParam.
                if (param.IsXBit)
                {
                    param.gamma_comp = NewGammaParam.gamma_comp;
                    // Masking keeps the low seven bits. Example: a data_path_bit_depth of 0x96
                    // becomes 0x16, which is 22.
                    param.GrayScale = NewGammaParam.data_path_bit_depth & 0x7f;
                }
                var is24bit = ImageEngineHelper.Is24bitLink();
                var ismg20bit = ImageEngineHelper.IsMG20Link();
                // On the new-gamma image link with a 24-bit or MG20 link, GrayScale becomes the
                // card's GrayDepth plus the extend bits. Example: a GrayDepth of 16 plus 2 extend
                // bits gives 18.
                if (ConstFunctionList.Instance.GetIsNewGammaImageLink() && (is24bit || ismg20bit))
                {
                    param.GrayScale = GetGrayDepthByExtendBit(is24bit ||ismg20bit);
                }
                // Because IsXBit is true, LowGraySet always comes from converting
                // NewGammaParam.lowgray_set.
                param.LowGraySet = param.IsXBit ? Common.Params.ImageEngineConverter.ConvertLowGraySetToValue(NewGammaParam.lowgray_set) : 0.0625;
                // The chip type is read from the global card's first module. A null result from
                // GetGammaTable is logged and returned as is.
                var gammaTable = GetGammaTable((ModuleChipType)CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType, param);

                LogHelper.WriteLog(new MsgInfo
                {
                    Content = "Gamma入参：" + JsonHelper.ToJson(param, false)
                    + "\r\n Gamma表：" + JsonHelper.ToJson(gammaTable, false),
                    ErrLevel = ErrLevel.Info
                });
                return gammaTable;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo { Caption = "Get22BitGammaTable error", Content = ex.ToString() });
            }
            return null;
        }
        public static GammaInfo Get22BitV2GammaTable(bool isLowEffective, uint maxGammaValue, int grayDepth, float gammaValue, double lumRatio = 1)
        {
            try
            {
                // IsXBit follows isLowEffective here, so both flags are true or false together.
                // The caller's grayDepth is kept, and neither NewGammaParam nor link checks are
                // applied.
                GammaParameter param = new GammaParameter();
                param.Bit = SourceBitDepth.EighteenBit;
                param.IsXBit = isLowEffective;
                param.LowEffect = isLowEffective;
                param.MaxGammaValue = maxGammaValue;
                param.GrayScale = grayDepth;
                param.lumRatio = lumRatio;
                param.CellScale = 16;
                param.LowGraySet = 0.0625;
                param.Gamma = gammaValue;
                List<RegValueGroup> chipRegisterGroups = new List<RegValueGroup>();
                for (int index = 0; index < 16; index++)
                {
                    chipRegisterGroups.Add(new RegValueGroup
                    {
                        Blue = 0,
                        Red = 0,
                        Green = 0,
                        VRed = 0
                    });
                }
                param.ChipRegisterGroups = chipRegisterGroups.ToArray();
                var gammaTable = GetGammaTable((ModuleChipType)CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType, param);
                // A GammaInfo is created even when GetGammaTable returned null, so the cache write
                // below can store an entry whose GammaTable is null.
                GammaInfo info = new GammaInfo { Value = (float)param.Gamma, GammaTable = gammaTable };
                // Bit is always EighteenBit here, so the write happens whenever the global card
                // already has an RGammaInfo.
                if (info != null && param.Bit == SourceBitDepth.EighteenBit && CommonConstValue.Instance.ReceiverCardInstance?.VarData?.DisplayParam?.Gamma?.RGammaInfo != null)
                {
                    CommonConstValue.Instance.ReceiverCardInstance.VarData.DisplayParam.Gamma.RGammaInfo = info;
                    CommonConstValue.Instance.ReceiverCardInstance.VarData.DisplayParam.Gamma.GGammaInfo = info;
                    CommonConstValue.Instance.ReceiverCardInstance.VarData.DisplayParam.Gamma.BGammaInfo = info;
                    CommonConstValue.Instance.ReceiverCardInstance.VarData.DisplayParam.Gamma.RGammaInfo.Value = info.Value;
                    CommonConstValue.Instance.ReceiverCardInstance.VarData.DisplayParam.Gamma.GGammaInfo.Value = info.Value;
                    CommonConstValue.Instance.ReceiverCardInstance.VarData.DisplayParam.Gamma.BGammaInfo.Value = info.Value;
                }
                LogHelper.WriteLog(new MsgInfo
                {
                    Content = "Gamma入参：" + JsonHelper.ToJson(param, false)
                    + "\r\n Gamma表：" + JsonHelper.ToJson(info, false),
                    ErrLevel = ErrLevel.Info
                });
                return info;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo { Caption = "Get22BitGammaTable error", Content = ex.ToString() });
            }
            return null;
        }


          public static GammaInfo Get18BitV2GammaTable(bool isLowEffective, uint maxGammaValue, int grayDepth, double lumRatio = 1)
        {
            try
            {
                // Same flow as Get22BitV2GammaTable, but with IsXBit fixed to false and the gamma
                // value taken from SendScanBoardParameters.
                GammaParameter param = new GammaParameter();
                param.Bit = SourceBitDepth.EighteenBit;
                param.IsXBit = false;
                param.LowEffect = isLowEffective;
                param.MaxGammaValue = maxGammaValue;
                param.GrayScale = grayDepth;
                param.lumRatio = lumRatio;
                param.CellScale = 16;
                param.LowGraySet = 0.0625;
                param.Gamma = SendScanBoardParameters.Instance.GammaValue;
                List<RegValueGroup> chipRegisterGroups = new List<RegValueGroup>();
                for (int index = 0; index < 16; index++)
                {
                    chipRegisterGroups.Add(new RegValueGroup
                    {
                        Blue = 0,
                        Red = 0,
                        Green = 0,
                        VRed = 0
                    });
                }
                param.ChipRegisterGroups = chipRegisterGroups.ToArray();
                var gammaTable = GetGammaTable((ModuleChipType)CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType, param);
                GammaInfo info = new GammaInfo { Value = (float)param.Gamma, GammaTable = gammaTable };
                // Replaces the global card's R, G and B gamma entries with this one shared
                // instance.
                if (info != null && param.Bit == SourceBitDepth.EighteenBit && CommonConstValue.Instance.ReceiverCardInstance?.VarData?.DisplayParam?.Gamma?.RGammaInfo != null)
                {
                    CommonConstValue.Instance.ReceiverCardInstance.VarData.DisplayParam.Gamma.RGammaInfo = info;
                    CommonConstValue.Instance.ReceiverCardInstance.VarData.DisplayParam.Gamma.GGammaInfo = info;
                    CommonConstValue.Instance.ReceiverCardInstance.VarData.DisplayParam.Gamma.BGammaInfo = info;
                    CommonConstValue.Instance.ReceiverCardInstance.VarData.DisplayParam.Gamma.RGammaInfo.Value = info.Value;
                    CommonConstValue.Instance.ReceiverCardInstance.VarData.DisplayParam.Gamma.GGammaInfo.Value = info.Value;
                    CommonConstValue.Instance.ReceiverCardInstance.VarData.DisplayParam.Gamma.BGammaInfo.Value = info.Value;
                }
                LogHelper.WriteLog(new MsgInfo
                {
                    Content = "Gamma入参：" + JsonHelper.ToJson(param, false)
                    + "\r\n Gamma表：" + JsonHelper.ToJson(info, false),
                    ErrLevel = ErrLevel.Info
                });
                return info;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo { Caption = "Get22BitGammaTable error", Content = ex.ToString() });
            }
            return null;
        }
        // 22Bit  Plus
        public static uint[] Get22BitPlusGammaTable(bool isLowEffective, uint maxGammaValue, int grayDepth, double gammaValue = 2.8f,
            int driverChipType = 107, double lumRatio = 1)
        {
            try
            {
                // Gamma values are truncated to tenths before the range check. Example: 0.95
                // becomes 9, which is below 10, so it resets to 2.8. 4.05 becomes 40 and is kept.
                // 4.1 becomes 41 and resets.
                if ((int)(gammaValue * 10) < 10 || (int)(gammaValue * 10) > 40)
                {
                    // 2.8f is a float literal, so the stored double is the float approximation of
                    // 2.8, not exactly 2.8.
                    gammaValue = 2.8f;
                }
                // The register groups, NewGammaParam overrides and low-gray conversion follow the
                // same steps as Get22BitGammaTable.
                GammaParameter param = new GammaParameter();
                param.Bit = SourceBitDepth.EighteenBit;
                param.IsXBit = true;
                param.LowEffect = isLowEffective;
                param.MaxGammaValue = maxGammaValue;
                param.lumRatio = lumRatio;
                param.GrayScale = grayDepth;
                param.CellScale = 16;
                param.LowGraySet = 0.0625;
                param.Gamma = gammaValue;
                List<RegValueGroup> chipRegisterGroups = new List<RegValueGroup>();
                for (int index = 0; index < 16; index++)
                {
                    chipRegisterGroups.Add(new RegValueGroup
                    {
                        Blue = 0,
                        Red = 0,
                        Green = 0,
                        VRed = 0
                    });
                }
                param.ChipRegisterGroups = chipRegisterGroups.ToArray();
                // This log is written before the XBit overrides, so the logged GrayScale,
                // gamma_comp and LowGraySet are the pre-override values.
                LogHelper.WriteLog(new MsgInfo
                {
                    Content = "获取Gamma表，Gamma入参：" + JsonHelper.ToJson(param, false),
                    ErrLevel = ErrLevel.Info
                });
                if (param.IsXBit)
                {
                    param.gamma_comp = NewGammaParam.gamma_comp;
                    // As in Get22BitGammaTable, only the low seven bits of data_path_bit_depth
                    // are kept.
                    param.GrayScale = NewGammaParam.data_path_bit_depth & 0x7f;
                }
                // Only a 24-bit link triggers the extended gray depth here. MG20 links are not
                // checked, unlike Get22BitGammaTable.
                var is24bit = ImageEngineHelper.Is24bitLink();
                if (ConstFunctionList.Instance.GetIsNewGammaImageLink() && (is24bit))
                {
                    param.GrayScale = GetGrayDepthByExtendBit(is24bit);
                }
                param.LowGraySet = param.IsXBit ? Common.Params.ImageEngineConverter.ConvertLowGraySetToValue(NewGammaParam.lowgray_set) : 0.0625;
                // The chip type comes from the driverChipType argument, which defaults to 107, and
                // not from the global card's modules.
                var gammaTable = GetGammaTable((ModuleChipType)driverChipType, param);
                // The table is written space-separated both to the console and to the log.
                Console.WriteLine("获取Gamma表，Gamma值" + string.Join(" ", gammaTable));
                LogHelper.WriteLog(new MsgInfo
                {
                    Content = "获取Gamma表，Gamma值" + string.Join(" ", gammaTable),
                    ErrLevel = ErrLevel.Info
                });
                return gammaTable;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo { Caption = "Get22BitPlusGammaTable error", Content = ex.ToString() });
            }
            return null;
        }
        /// <summary>
        /// 返回当前设备扩展灰度bit
        /// </summary>
        /// <returns></returns>
        public static int GetGrayDepthByExtendBit(bool extendbit)
        {
            // Passing ConstValue.Instance.CurrentFrame makes GetGrayExtendBit take its snapping
            // branch. Example: a GrayDepth of 16 plus 2 extend bits returns 18.
            var calcGraydepth = (int)CommonConstValue.Instance.ReceiverCardInstance.ConstData.CapabilityParam.GrayDepth + GetGrayExtendBit(extendbit, ConstValue.Instance.CurrentFrame);
            return calcGraydepth;
        }
        public static int  GetGrayExtendBit(bool isExtendbit, double currentFrame = 60)
        {
            int grayValue = 0;
            // 60 is used only if the snapping branch finds no chip information.
            double tempCurrentFrame = 60;
            // Exact double comparison. When the global frame is also 60, a call that relies on the
            // default argument takes this branch too.
            if (currentFrame == ConstValue.Instance.CurrentFrame)
            {
                var chipkey = CommonConstValue.Instance.ReceiverCardInstance.SelectChipModelIndex;
                // If the selected chip entry is not an IChipCommon, no snapping happens and the
                // global frame is used as is.
                var chipCommon = CommonConstValue.Instance.ReceiverCardInstance.ChipList[chipkey] as IChipCommon;
                tempCurrentFrame = ConstValue.Instance.CurrentFrame;
                if (chipCommon != null)
                {
                    // Picks the first frequency default whose fixed value equals the frame, or
                    // whose range contains the frame.
                    var tempf = chipCommon.FrequencyDefaults.FirstOrDefault(item => item.FrequencyType == FrequencyTypeEnum.Fixed ? item.FixedValue == tempCurrentFrame : item.RangeValueMin <= tempCurrentFrame && tempCurrentFrame <= item.RangeValueMax);
                    if (tempf != null)
                    {
                        // Fixed entries snap to their fixed value, and range entries snap to their
                        // maximum. Example: a 50–70 range with the frame at 60 looks up records at
                        // 70.
                        tempCurrentFrame = tempf.FrequencyType == FrequencyTypeEnum.Fixed ? tempf.FixedValue : tempf.RangeValueMax;
                    }
                }

            }
            else
            {
                // Any other frame rate passed by a caller is matched directly, without snapping.
                tempCurrentFrame = currentFrame;
            }
            // The mode name uses the same SelectChipModelIndex key as the chip list, so records
            // are matched per mode.
            string currentMode = CommonConstValue.Instance.ReceiverCardInstance.Modes[CommonConstValue.Instance.ReceiverCardInstance.SelectChipModelIndex];

            foreach (var chipQualityInfo in CommonConstValue.Instance.ReceiverCardInstance.ChipListImageQuality)
            { //遍历所有已经调节过的频率值
                // Keys are JSON text of CollectModelParent. Keys that deserialise to null are
                // skipped.
                var chipInfokey = JsonHelper.FromJson<CollectModelParent>(chipQualityInfo.Key.ToString());
                if (chipInfokey != null)
                {
                    var chipInfovalue = chipQualityInfo.Value as ImageEngineCollectInfo;
                    if (chipInfovalue != null)
                    {
                        // Frame rate and mode must both match exactly. The first match returns its
                        // GrayExtendBit whatever isExtendbit is.
                        if (chipInfokey.CollectHz == tempCurrentFrame && currentMode == chipInfokey.ModeName)
                        {
                            return chipInfovalue.GrayExtendBit;
                        }
                    }
                }
            }
            // When nothing matches, the first record is used. An empty collection yields a default
            // pair with a null Value, so the result stays 0.
            var imageEngineCollectInfo = CommonConstValue.Instance.ReceiverCardInstance.ChipListImageQuality.FirstOrDefault().Value as ImageEngineCollectInfo;
            // This fallback applies only on 24-bit or MG20 links and only when isExtendbit is
            // true. Otherwise the method returns 0.
            if (imageEngineCollectInfo != null && (ImageEngineHelper.Is24bitLink() || ImageEngineHelper.IsMG20Link()) && isExtendbit) //是否为24Bit图像链路
            {
                grayValue = imageEngineCollectInfo.GrayExtendBit;
            }
            return grayValue;
        }

    }
}
