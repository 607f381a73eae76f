/*
 * Builds gamma lookup tables for the selected card and sends them to scan boards as addressed data
 * packages, picking one of several encodings from global feature flags and switch states.
 * SendGammaInfo chooses the path: a high-bit-depth table split into fifteen packages by
 * FormateVonversion and GammaT, an 8-bit or 18-bit table, or a 22-bit table split into two 16-bit
 * halves over six addresses. Every path except the high-bit-depth one then records the gamma on
 * the card and sends a one-byte gamma code. SendAutoRefreshData sends refresh-rate parameters
 * taken from the ScanBoardOperate singleton. The card's DisplayParam.Gamma channel infos are
 * overwritten as tables are built.
 */
using Common.ImageQuality.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using ChipCommon.Interfaces;
using Common.ImageQuality.CommonData;
using Common.Log;
using Common.Params;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ChipManager;
using Nova.DMLayer.Object.DisplayParam;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SampleFrameWork.Common;
using Singleton;
using ProtocalLibComomon;
using ScanBoardAccessor.Opration;
using SI.ControllerMode;
using SI.ControllerMode.Equipment;
using TBSGamma;
using ThirdGenProtocolLib;
using ThirdGenProtocolLib.Common;

namespace ScanBoardAccessor
{
    public partial class ProtocolLibV3Command : IParamCommand
    {
        #region 公共组件
        /// <summary>
        /// 发送gamma
        /// </summary>
        /// <param name="gammaValue"></param>
        /// <returns></returns>
        private PackageResult SendGammaInfo(double gammaValue, bool inCabinet, int clientTimeout = 30000)
        {
            // Any exception in any branch is logged and turned into PackageResult.Error instead of
            // reaching the caller.
            try
            {
                // Cards outside a cabinet get no data at all and are reported as Outcabinet.
                if (!inCabinet)
                {
                    return PackageResult.Outcabinet;
                }

                // The high-bit-depth path returns from inside this block, so it skips the
                // rounding, SetCardGammaValue and the one-byte gamma code sent at the end.
                if (ConstFunctionList.Instance.IsSupportHighBitDepth)
                {
                    // Defaults used when no model parameters match the selected chip mode.
                    var GrayCoefficient = 0.0625;
                    int GrayNumber = 0;
                    List<Tuple<string, ModelCommonParam>> modeCommonParams = new List<Tuple<string, ModelCommonParam>>();
                    ImageQuiltyHelper.GetModelCommonParams(card, ref modeCommonParams);
                    // The match is by mode name: the name at SelectChipModelIndex in card.Modes is
                    // compared with each tuple's first item.
                    var temp = modeCommonParams.FirstOrDefault(f => f.Item1 == card.Modes.ElementAtOrDefault(card.SelectChipModelIndex));
                    if (temp != null)
                    {
                        GrayCoefficient = ImageEngineConverter.ConvertLowGraySetToValue(temp.Item2.GrayCoefficient);
                        GrayNumber = temp.Item2.GrayNumber;
                    }
                    var gammaTable = GammaCommon.Instance.GetGammaTable(GrayCoefficient, GrayNumber);

                    // FormateVonversion returns null only for a null table, and that case is
                    // reported as Outcabinet.
                    List<PackageRequestV3> list = FormateVonversion(gammaTable);
                    if (list == null)
                    {
                        return PackageResult.Outcabinet;
                    }

                    // In save mode the commands are appended to the shared binPackAge list, and
                    // the whole accumulated list is what gets sent, not just this call's commands.
                    if (!isSaveFile)
                        return dataAccessor.SendBinData(list.ToBinPackage(), true, null, false, true);
                    else
                    {
                        foreach (var cmd in list)
                        {
                            binPackAge.Add(cmd);
                        }
                        return dataAccessor.SendBinData(binPackAge.ToBinPackage(), true, null, false, true);
                    }
                }

                //值取整到两位小数
                gammaValue = Math.Round(gammaValue, 2);

                //向数据控制器发送Gamma值
                if (!ON_OFF_State.Instance.IsXbitEN)
                {
                    // The 18-bit V2 table is used only when the 18-bit switch is on and the
                    // feature is supported; otherwise an RGB8 table is built from the rounded
                    // gamma.
                    if (ON_OFF_State.Instance.Bit18Switch && ConstFunctionList.Instance.IsSupport18BitV2)
                    {
                        Set18BitV2GammaTable(card, true, null, false, clientTimeout);
                    }
                    else
                    {
                        // One GammaInfo is shared by all three channels, so R, G and B always hold
                        // the same table here.
                        GammaInfo gammaInfo = GammaOperate.GettGammaTable(card, gammaValue, SourceBitDepth.RGB8, ON_OFF_State.Instance.IsXbitEN, card.VarData.DisplayParam.GammaLumRatio);

                        if (card?.VarData?.DisplayParam?.Gamma != null)
                        {
                            card.VarData.DisplayParam.Gamma.RGammaInfo = gammaInfo;
                            card.VarData.DisplayParam.Gamma.GGammaInfo = gammaInfo;
                            card.VarData.DisplayParam.Gamma.BGammaInfo = gammaInfo;
                        }
                        // The table is sent as two bytes per entry to address 0x05000000.
                        SendPackage(GetPackage(gammaInfo.TwoToByte(2), 0x05000000u), true, null, false, clientTimeout);
                    }
                }
                else
                {
                    // Advanced equipment means a DirectET or HubET connection with the new 22-bit
                    // feature; it is narrowed further once the image-quality config and model
                    // parameters are found.
                    bool IsAdvanceEquipment = (SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode == EquipmentConnectionMode.DirectET || SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode == EquipmentConnectionMode.HubET) && ConstFunctionList.Instance.IsSupportNew22bit;

                    var dispatchOption = ImageQuiltyHelper.GetConfigByJson(card);
                    var currentModeName = card.Modes[card.SelectChipModelIndex];
                    // The key type is not fixed, so ModeName is read by reflection; an unmatched
                    // mode leaves imageTemp as the default pair with a null Key and Value.
                    var imageTemp = dispatchOption
                                .FirstOrDefault(x => x.Key.GetType().GetProperty("ModeName")?.GetValue(x.Key, null).ToString() == currentModeName);
                    List<Tuple<string, ModelCommonParam>> modeCommonParams = new List<Tuple<string, ModelCommonParam>>();
                    ImageQuiltyHelper.GetModelCommonParams(card, ref modeCommonParams);
                    

                    var imageEngineCollectInfo = imageTemp.Value;
                    var modelTemp = imageTemp.Key == null ? null : modeCommonParams.FirstOrDefault(x => x.Item1 == imageTemp.Key.ModeName);
                    // Without a config or matching model parameters, the fallback values below are
                    // used: low-gray set 2, gamma compensation 0, data-path depth 18.
                    IsAdvanceEquipment = IsAdvanceEquipment && imageEngineCollectInfo?.ImageQualityConfig != null && modelTemp != null;

                    NewGammaParam.lowgray_set = IsAdvanceEquipment ? modelTemp.Item2.GrayCoefficient : 2;
                    NewGammaParam.gamma_comp = IsAdvanceEquipment ? modelTemp.Item2.GrayNumber : 0;
                    NewGammaParam.data_path_bit_depth = IsAdvanceEquipment ? imageEngineCollectInfo.ImageQualityConfig.SelectBitDepth : 18;
                    uint[] gammaArray = null;

                    bool is24bitGamma = ImageEngineHelper.Is24bitLink();
                    bool isMG20 = ImageEngineHelper.IsMG20Link();
                    //获取频率：先取最大频率。
                    int selectIndex = card?.SelectChipModelIndex ?? 0;
                    // ChipList is indexed by SelectChipModelIndex; a missing IChipCommon is logged
                    // and ends the send with OtherError.
                    IChipCommon common = card?.ChipList[selectIndex] as IChipCommon;
                    if (common == null)
                    {
                        LogHelper.WriteLog(new MsgInfo { Caption = "ProtocolLibV3.SendGammaInfo", Content = "ChipCommon为空异常退出", ErrLevel = ErrLevel.Error });
                        return PackageResult.OtherError;
                    }
                    var frequencyDefaults = common.FrequencyDefaults[common.SelectIndex];
                    // For a range frequency the upper bound is used, and it picks the image
                    // collect info that supplies the MG20 gray depths.
                    var frequency = frequencyDefaults.FrequencyType == FrequencyTypeEnum.FixedValue ? frequencyDefaults.FixedValue : frequencyDefaults.RangeValueMax;
                    // grayDepth and PmDepth start from the same receiver-card gray depth but add
                    // extension bits decided by different link checks (24-bit link versus MG20
                    // link).
                    int grayDepth = (int)CommonConstValue.Instance.ReceiverCardInstance.ConstData.CapabilityParam.GrayDepth + GammaOperate.GetGrayExtendBit(is24bitGamma, ConstValue.Instance.CurrentFrame);
                    int PmDepth = (int)CommonConstValue.Instance.ReceiverCardInstance.ConstData.CapabilityParam.GrayDepth + GammaOperate.GetGrayExtendBit(isMG20, ConstValue.Instance.CurrentFrame);
                    NewGammaParam.is24bitGamma = is24bitGamma;
                    var collectInfo = ImageEngineHelper.FindImageCollectInfoByFrequecy(card, frequency);
                    if (isMG20)
                    {
                        // With a PAM/PWM depth of 0, the depth grows by the bits needed for the
                        // max-to-min PAM ratio, capped at the extend limit: maxPam 255 and minPam
                        // 15 give log2(256/16) = 4, so 4 extra bits. Any other value, including a
                        // missing collect info, sets the depth to the PAM/PWM depth (or the card
                        // gray depth) plus the collect info's extend bits.
                        if (collectInfo?.MagicGrayInfo?.PAMPWMGrayDepth == 0)
                        {
                            //(data/2^n-1)*2^m-1 = PAM/max  m：PMGrayDepth  n：max(paraBuffer)
                            //(data*2^m-1)/max=PAM/(2^n-1)
                            double maxPam = CommonConstValue.Instance?.ReceiverCardInstance?.ConstData?.MG20Param?.MaxPam?.Max() ?? 0;
                            double minPam = CommonConstValue.Instance?.ReceiverCardInstance?.ConstData?.MG20Param?.MinPam?.Min() ?? 0;
                            int limit = ImageEngineHelper.GetMaxExtendGrayLimit();
                            PmDepth = (byte)Math.Min(PmDepth + (int)Math.Ceiling(Math.Log((maxPam + 1) / (minPam + 1), 2)), limit);
                        }
                        else
                            PmDepth = (byte)((collectInfo?.MagicGrayInfo?.PAMPWMGrayDepth ?? (int)card.ConstData.CapabilityParam.GrayDepth) + (collectInfo?.GrayExtendBit ?? 0));
                    }

                    // Only the MG20 generator takes PmDepth; the other two take grayDepth.
                    if (ConstFunctionList.Instance.IsSupportMG20)
                    {
                        // These generators read the gamma from
                        // SendScanBoardParameters.Instance.GammaValue, not from the gammaValue
                        // argument.
                        gammaArray = GammaOperate.Get22BitV2GammaTable(!card.ConstData.CapabilityParam.IsHighValid, card.ConstData.CapabilityParam.MaxGamma, PmDepth,
                            SendScanBoardParameters.Instance.GammaValue, card.VarData.DisplayParam.GammaLumRatio).GammaTable;
                    }
                    else if (ConstFunctionList.Instance.IsSupportNew22bit)
                    {
                        // The 22-bit-plus generator takes its gamma from the card's stored red
                        // channel value and its driver chip type from the first module info.
                        gammaArray = GammaOperate.Get22BitPlusGammaTable(false, card.ConstData.CapabilityParam.MaxGamma, grayDepth,
                            card.VarData.DisplayParam.Gamma.RGammaInfo.Value, card.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType, card.VarData.DisplayParam.GammaLumRatio);
                    }
                    else
                    {
                        gammaArray = GammaOperate.Get22BitGammaTable(false, card.ConstData.CapabilityParam.MaxGamma, grayDepth,
                            SendScanBoardParameters.Instance.GammaValue, card.VarData.DisplayParam.GammaLumRatio);
                    }

                    if (gammaArray != null && gammaArray.Length != 0)
                    {
                        if (card?.VarData?.DisplayParam?.Gamma != null)
                        {
                            // Each channel gets its own GammaInfo object, but all three share one
                            // gammaArray.
                            card.VarData.DisplayParam.Gamma.RGammaInfo = new GammaInfo { Value = (float)gammaValue, GammaTable = gammaArray };
                            card.VarData.DisplayParam.Gamma.GGammaInfo = new GammaInfo { Value = (float)gammaValue, GammaTable = gammaArray };
                            card.VarData.DisplayParam.Gamma.BGammaInfo = new GammaInfo { Value = (float)gammaValue, GammaTable = gammaArray };
                        }
                        // Each 32-bit entry becomes two bytes in R_Gamma and two in G_Gamma, so
                        // each buffer is twice the entry count.
                        byte[] R_Gamma = new byte[gammaArray.Length * 2];
                        byte[] G_Gamma = new byte[gammaArray.Length * 2];
                        for (int i = 0; i < gammaArray.Length; i++)
                        {
                            // The low 16 bits go to R_Gamma in little-endian order: entry
                            // 0x12345678 gives 0x78, 0x56.
                            R_Gamma[i * 2] = (byte)(gammaArray[i]);
                            R_Gamma[i * 2 + 1] = (byte)(gammaArray[i] >> 8);

                            // The high 16 bits go to G_Gamma the same way: entry 0x12345678 gives
                            // 0x34, 0x12.
                            G_Gamma[i * 2] = (byte)(gammaArray[i] >> 16);
                            G_Gamma[i * 2 + 1] = (byte)(gammaArray[i] >> 24);
                        }
                        // The low-half buffer is used three times and the high-half buffer three
                        // times, one per target address.
                        var gamma8Bit = new Tuple<byte[], byte[], byte[], byte[], byte[], byte[]>(R_Gamma, R_Gamma, R_Gamma, G_Gamma, G_Gamma, G_Gamma);
                        List<PackageRequestV3> list = new List<PackageRequestV3>();

                        // The low halves go to 0x2A000000, 0x2A000200 and 0x2A000400; the high
                        // halves go to 0x2A000800, 0x2A000A00 and 0x2A000C00.
                        if (gamma8Bit.Item1 != null && gamma8Bit.Item1.Length != 0)
                        {
                            list.Add(GetPackage(gamma8Bit.Item1, 0x2A000000u));
                        }

                        if (gamma8Bit.Item2 != null && gamma8Bit.Item2.Length != 0)
                        {
                            list.Add(GetPackage(gamma8Bit.Item2, 0x2A000200u));
                        }

                        if (gamma8Bit.Item3 != null && gamma8Bit.Item3.Length != 0)
                        {
                            list.Add(GetPackage(gamma8Bit.Item3, 0x2A000400u));
                        }

                        if (gamma8Bit.Item4 != null && gamma8Bit.Item4.Length != 0)
                        {
                            list.Add(GetPackage(gamma8Bit.Item4, 0x2A000800u));
                        }

                        if (gamma8Bit.Item5 != null && gamma8Bit.Item5.Length != 0)
                        {
                            list.Add(GetPackage(gamma8Bit.Item5, 0x2A000A00u));
                        }

                        if (gamma8Bit.Item6 != null && gamma8Bit.Item6.Length != 0)
                        {
                            list.Add(GetPackage(gamma8Bit.Item6, 0x2A000C00u));
                        }

                        // This send goes through the shared accessor, and its result is not
                        // checked; the method's result comes from the gamma-code send below.
                        SendScanBoardParameters.Instance.Accessor.SendBinData(list.ToBinPackage(), true, null, false, true);
                    }
                    else
                    {
                        // A null or empty 22-bit table stops here with Outcabinet, before the
                        // gamma value is recorded.
                        return PackageResult.Outcabinet;
                    }
                }

                // The gamma is recorded only after the table has been sent.
                SetCardGammaValue(gammaValue);

                //目前高低位都按照高位来处理：低位的取整是用byte类型决定
                byte[] strGammaArgs = new byte[1];
                // The code holds the gamma times ten with the fraction dropped; a hundredths digit
                // left over after rounding sets flag 0x40. Example: 2.25 gives 22 (0x16),
                // remainder 0.5 ≥ 0.05, code 0x56; 2.2 gives 0x16 with no flag.
                strGammaArgs[0] = (byte)(gammaValue * 10);
                if (((gammaValue * 10) - (byte)(gammaValue * 10)) >= 0.05)
                {
                    strGammaArgs[0] |= 0x40;
                }

                // The one-byte code goes to 0x02000000, and its send result becomes the method's
                // result.
                return (SendPackage(GetPackage(strGammaArgs, 0x02000000u), true, null, false, clientTimeout));
            }
            catch (Exception ex)
            {
                // Only the exception is logged; the Error return below is reached only through
                // this catch.
                LogHelper.WriteLog("ProtocolLibV3Command.SendGammaInfo", ex, ErrLevel.Error);
            }
            return PackageResult.Error;
        }

        /// <summary>
        /// 发送屏自动刷新数据
        /// </summary>
        /// <param name="isPublicD">是否公网下发</param>
        /// <param name="listEquip">设备控制器列表，为null则全部发送</param>
        /// <param name="isBroad">是否广播</param>
        private void SendAutoRefreshData(bool isPublicD = true, List<AbstractEquipment> listEquip = null, bool isBroad = false)
        {
            // The refresh-rate bytes come from the singleton's computation for the current card.
            byte[] data = NormalSingleton<ScanBoardOperate>.Instance.GetAutoAdjustRefreshRateData(card);

            // Null or empty data is logged and nothing is sent.
            if (data == null || data.Length == 0)
            {
                LogHelper.WriteLog(new MsgInfo { Caption = "SendAutoRefreshData", Content = "获取的场频1.0参数为空", ErrLevel = ErrLevel.Error });
                return;
            }
            // The routing arguments are passed on unchanged; a null equipment list means all
            // controllers, and isBroad chooses broadcast.
            SendPackage(GetPackage(data, 0x03000800u), isPublicD, listEquip, isBroad);
        }

        #endregion


        /// <summary>
        /// 生成gamma表发送命令
        /// </summary>
        /// <param name="gammaTable">gamma表</param>
        /// <returns>发送命令列表，gamma表为空时返回null</returns>
        public List<PackageRequestV3> FormateVonversion(Dictionary<GammaSource, List<Dictionary<bool, int[]>>> gammaTable)
        {
            // Every table entry is written as four bytes, with no sign shift and a 24-bit depth.
            int bite = 4;
            int[] gammaDataArray = new int[0];
            List<byte[]> sendDataList = new List<byte[]>();
            List<PackageRequestV3> cmdList = new List<PackageRequestV3>();
            int sign = 0;
            int bitDepth = 24;
            // A null table is the only case that returns null instead of a command list.
            if (gammaTable == null)
            {
                return null;
            }
            foreach (var item in gammaTable)
            {
                bite = 4;

                gammaDataArray = new int[0];

                List<Dictionary<bool, int[]>> gammaInfo = item.Value;
                foreach (var dic in gammaInfo)
                {
                    // Reads the array stored under key true when that key exists, otherwise the
                    // one under key false.
                    dic.TryGetValue(dic.ContainsKey(true), out gammaDataArray);
                    // Arrays are collected in dictionary enumeration order, then list order, and
                    // that order decides which array goes to which address group below.
                    sendDataList.Add(GammaT(gammaDataArray, bite, sign, bitDepth));
                }
            }
            // At least five arrays are needed for indices 0 to 4; arrays after the fifth are not
            // sent.
            var objArr = sendDataList.ToArray();
            // Each array is written to three addresses 0x400 apart, with a 5 ms sleep per package.
            cmdList.Add(new PackageRequestV3() { DataThree = objArr[0], ScanboardAddr = 0x33500000u, SleepTime = 5 });
            cmdList.Add(new PackageRequestV3() { DataThree = objArr[0], ScanboardAddr = 0x33500400u, SleepTime = 5 });
            cmdList.Add(new PackageRequestV3() { DataThree = objArr[0], ScanboardAddr = 0x33500800u, SleepTime = 5 });

            cmdList.Add(new PackageRequestV3() { DataThree = objArr[1], ScanboardAddr = 0x33000000u, SleepTime = 5 });
            cmdList.Add(new PackageRequestV3() { DataThree = objArr[1], ScanboardAddr = 0x33000400u, SleepTime = 5 });
            cmdList.Add(new PackageRequestV3() { DataThree = objArr[1], ScanboardAddr = 0x33000800u, SleepTime = 5 });

            // The last three groups use a step of 0x1000 between their three addresses.
            cmdList.Add(new PackageRequestV3() { DataThree = objArr[2], ScanboardAddr = 0x33600000u, SleepTime = 5 });
            cmdList.Add(new PackageRequestV3() { DataThree = objArr[2], ScanboardAddr = 0x33601000u, SleepTime = 5 });
            cmdList.Add(new PackageRequestV3() { DataThree = objArr[2], ScanboardAddr = 0x33602000u, SleepTime = 5 });

            cmdList.Add(new PackageRequestV3() { DataThree = objArr[3], ScanboardAddr = 0x33100000u, SleepTime = 5 });
            cmdList.Add(new PackageRequestV3() { DataThree = objArr[3], ScanboardAddr = 0x33101000u, SleepTime = 5 });
            cmdList.Add(new PackageRequestV3() { DataThree = objArr[3], ScanboardAddr = 0x33102000u, SleepTime = 5 });

            cmdList.Add(new PackageRequestV3() { DataThree = objArr[4], ScanboardAddr = 0x33200000u, SleepTime = 5 });
            cmdList.Add(new PackageRequestV3() { DataThree = objArr[4], ScanboardAddr = 0x33201000u, SleepTime = 5 });
            cmdList.Add(new PackageRequestV3() { DataThree = objArr[4], ScanboardAddr = 0x33202000u, SleepTime = 5 });

            return cmdList;
        }

        /// <summary>
        /// 转数据
        /// </summary>
        /// <param name="arr"></param>
        /// <param name="len"></param>
        /// <param name="sign"></param>
        /// <param name="bitDepth"></param>
        /// <returns></returns>
        public byte[] GammaT(int[] arr, int len, int sign = 0, int bitDepth = 0)
        {
            // The output holds len bytes per input value, so four values with len 4 give 16 bytes.
            byte[] bt = new byte[arr.Length * len];
            int n = 0;
            foreach (var item in arr)
            {
                int val = item;
                // A nonzero bitDepth left-aligns the value in 32 bits: depth 24 shifts left by 8,
                // so 0x00ABCDEF becomes 0xABCDEF00.
                int shift = bitDepth == 0 ? 0 : 32 - bitDepth;
                val <<= shift;
                // sign 1 shifts right by 16 after alignment; because val is an int, the shift
                // copies the sign bit.
                val >>= sign == 1 ? 16 : 0;
                // Bytes are written low byte first: 0xABCDEF00 gives 00 EF CD AB.
                for (int j = 0; j < len; j++)
                {
                    bt[n++] = (byte)val;
                    val >>= 8;
                }
            }
            return bt;
        }
    }
}
