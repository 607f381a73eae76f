/*
 * Builds and sends the whole scan-board parameter set for the selected receiver card in one pass.
 * It first gets the selected chip object through several interfaces and assembles scan-board data
 * through ScanBoardOperate. It then issues a long, fixed sequence of register packages whose order
 * matters, because some addresses, such as 0x02000101 and 0x010000C6, are written more than once
 * at different points. Most packages go through SendPackage while isSaveFile is raised, and
 * binPackAge, cleared at the start, is what the final stage transmits. In isNCP mode, or when
 * isSend is false, the method stops after SaveCommand and reports Success. Otherwise binPackAge is
 * sent as one merged bin or package by package, followed by SendGrayDepth.
 */
using Common.ImageQuality.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using ChipCommon.Enums;
using ChipCommon.Interfaces;
using Commom.Helper;
using Common.Params;
using Common.Public.Enums;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object.ChipManager;
using Nova.DMLayer.Object.ModuleFlash;
using Nova.DMLayer.Object.TemperatureCalibration;
using Nova.SampleFrameWork.Common;
using Singleton;
using Nova.SampleFrameWork.Utilities;
using Nova.SILayer.HardwareWrapper;
using ProtocalLibComomon;
using SI.ControllerMode;
using SI.ControllerMode.Equipment;
using ThirdGenProtocolLib;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ScanBoard.Mode;
using Common.Log;
using Common.ImageQuality.CommonData;
using TBSGamma;
using ScanBoardAccessor.Opration;
using ScanBoardAccessor.CommonMode;


namespace ScanBoardAccessor
{
    public partial class ProtocolLibV3Command : IParamCommand
    {
        /// <summary>
        /// Returns Error if the chip lookup throws. When not isNCP, it returns the combined result
        /// of the three opening commands if any of them fails. It returns Success on the isNCP or
        /// no-send exit, IsConnectCabErr or SendDataException from the final stage, and otherwise
        /// the last send result. isPublicD, listEquip and isBroad are passed unchanged to most
        /// sends.
        /// </summary>
        public PackageResult SendScanBord(bool isNCP = false, bool isPublicD = true, List<AbstractEquipment> listEquip = null, bool isBroad = false, bool isSend = true)
        {
            LogHelper.WriteLog(new MsgInfo() { Caption = "大发送", Content = "开始时间", ErrLevel = ErrLevel.Info });
            // isSaveFile is raised for the whole assembly phase and lowered in the final stage
            // before anything is sent or returned there. binPackAge is emptied so that no packages
            // from an earlier call remain in it.
            isSaveFile = true;
            binPackAge.Clear();
            IChipCommon chipCommon = null;
            ICommunication2 chipComm = null;
            IChipBPExtendCommunication chipBpr8 = null;
            ICommonCbbInterface chipCommon4cbb = null;
            IGetICSpecialPackages chipCommonPackages = null;
            IDecodeChipCommunication decodeCommunication = null;
            ChipBaseProp chipBaseProp = null;
            try
            {
                // Each as cast yields null when the selected chip does not implement that
                // interface, so only an exception reaches the catch, for example an out-of-range
                // SelectChipModelIndex. Later uses of chipComm, chipBpr8, chipCommonPackages and
                // decodeCommunication may therefore receive null.
                chipCommon = card.ChipList[card.SelectChipModelIndex] as IChipCommon;
                chipComm = card.ChipList[card.SelectChipModelIndex] as ICommunication2;
                chipBpr8 = card.ChipList[card.SelectChipModelIndex] as IChipBPExtendCommunication;
                chipCommon4cbb = card.ChipList[card.SelectChipModelIndex] as ICommonCbbInterface;

                chipCommonPackages = card.ChipList[card.SelectChipModelIndex] as IGetICSpecialPackages;
                decodeCommunication = card.ChipList[card.SelectChipModelIndex] as IDecodeChipCommunication;

                // Chip properties come from the driver chip type of the first module only,
                // ModuleInfos[0]. An empty ModuleInfos throws here and is caught below.
                chipBaseProp = NormalSingleton<ChipManager>.Instance.GetChipBaseProp(
                    (ModuleChipType)card.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("大发送", "获取芯片对象失败" + ex.Message, ErrLevel.Error);
                return PackageResult.Error;
            }

            IDecodeCbbInterface decodeChip = null;
            //支持scancbb
            bool IsCbbScan = (chipBaseProp != null && ((chipBaseProp.SupportCbb && ConstFunctionList.Instance.IsSupportScanCbb)
                || (chipBaseProp.SupportP615 && ConstFunctionList.Instance.IsSupportScanP615)));
            // decodeChip is set only when the code chip list is non-empty and its entry at
            // SelectIndex implements IDecodeCbbInterface. Otherwise it stays null and the
            // RAM-table rewrite below is skipped.
            if (chipCommon.CodeChipList != null && chipCommon.CodeChipList.Count != 0 && chipCommon.CodeChipList[chipCommon.SelectIndex] is IDecodeCbbInterface)
            {
                decodeChip = chipCommon.CodeChipList[chipCommon.SelectIndex] as IDecodeCbbInterface;
            }

            if (card.Program != null && card.Program.IniInfo != null && card.Program.IniInfo.FunctionBytes != null)
            {
                //功能项解析 主要用于显示界面值加载情况
                FunctionHelper.ConvertToFunctionByByte(card.Program.IniInfo.FunctionBytes);
            }

            if (IsCbbScan)
            {
                //解决480问题
                chipCommon4cbb.SetRegisterBadPoint(false);
            }

            //组包
            LogHelper.WriteLog("大发送", "获取组包数据Start", ErrLevel.Info);
            AllScanBoardObjectSendParam allScanDBSendData = NormalSingleton<ScanBoardOperate>.Instance.GetAllScanDBSendData(card, isNCP, false,true, isSend);
            LogHelper.WriteLog("大发送", "获取组包数据End", ErrLevel.Info);
            // For frequency version V1.0, chip parameters are reset with TransferState.ALLDATA
            // after assembly and before any assembled package is sent.
            if (card.FreqVersion == FreVerionEnum.FreV1_0)
            {
                LogHelper.WriteLog("大发送", "场频V1.0初始芯片参数", ErrLevel.Info);
                chipCommon.InitParam(TransferState.ALLDATA);
            }
            // The RAM table at index 3 is decoded once, and the same array is stored at 3, 9, 15
            // and 21, entries six apart, so all four share one instance. The guard needs at least
            // SCANCBB_RAMTABLE_COUNT entries.
            if (decodeChip != null && allScanDBSendData.RamTable != null && allScanDBSendData.RamTable.Count >= SCANCBB_RAMTABLE_COUNT)
            {
                byte[] ramtable = decodeChip.GetDecodeRamTable(allScanDBSendData.RamTable[3], false);
                allScanDBSendData.RamTable[3] = ramtable;
                allScanDBSendData.RamTable[9] = ramtable;
                allScanDBSendData.RamTable[15] = ramtable;
                allScanDBSendData.RamTable[21] = ramtable;
            }
            //递归发送数据
            NormalSingleton<ScanBoardOperate>.Instance.ScanDBSendPackageList(allScanDBSendData, card, false, false, false, isNCP);
            // In isNCP mode the three opening commands go through SendPackage with no result
            // check. Otherwise each is sent at once through dataAccessor.SendData.
            if (isNCP)
            {
                SendPackage(GetPackage(new byte[1], 0x010000C6, 50), isPublicD, listEquip, isBroad);
                SendPackage(GetPackage(new byte[1], 0x02000001, 0), isPublicD, listEquip, isBroad);
                SendPackage(GetPackage(new byte[1], 0x020001E6, 0), isPublicD, listEquip, isBroad);
            }
            else
            {
                // The three results are OR-ed together, so any outcome other than Success aborts
                // the whole send and returns the combined value before any later package is
                // issued.
                PackageResult resultOne = dataAccessor.SendData(GetPackage(new byte[1], 0x010000C6, 50), isPublicD, listEquip, isBroad);
                resultOne |= dataAccessor.SendData(GetPackage(new byte[1], 0x02000001, 0), isPublicD, listEquip, isBroad);
                resultOne |= dataAccessor.SendData(GetPackage(new byte[1], 0x020001E6, 0), isPublicD, listEquip, isBroad);
                if (resultOne != PackageResult.Success)
                {
                    return resultOne;
                }
            }

            // 0x02000101 receives 0x20 here and a zero byte much later, after the core parameters.
            // This early value is therefore only replaced once all the packages in between have
            // been issued.
            SendPackage(GetPackage(new byte[1] { 0x20 }, 0x02000101, 0), isPublicD, listEquip, isBroad);
            //设置奇偶场擦除
            SetFreqDataErasure(chipCommon, isPublicD, listEquip, isBroad);
            if (IsCbbScan)
            {
                // This package uses the overload with isPublicD fixed to true and no equipment
                // list or broadcast flag.
                SendPackage(GetPackage(card.Scanboard02Info.SendDataDisplay, 0x02000800, 0), true);
            }
            //设置舰灯控制参数
            SendPackage(GetPackage(new byte[] { 0x00, 0x40 }, 0x020004A2, 0), isPublicD, listEquip, isBroad);
            //写开机灯颜色
            Function startUpLightFunction = card.Program?.IniInfo?.functions?.FirstOrDefault(w => w.Byte == "0x02000230" && w.Bit == 5);
            // The start-up light package is sent only when the function entry at byte
            // "0x02000230", bit 5 exists and is enabled. A null Program, IniInfo or function list,
            // or no match, counts as disabled.
            if (startUpLightFunction?.Enable ?? false)
            {
                SendPackage(GetPackage(new byte[] { 0xf0, 0xff }, 0x020004FC), isPublicD, listEquip, isBroad);
            }

            if (ConstFunctionList.Instance.IsSupportSoftThreshold || ConstFunctionList.Instance.IsSupportWashPaintThrashold)
            {
                // commandCalibration merges both threshold features into one byte for 0x020004F4.
                // An enabled threshold gives 0x25, and an enabled wash then ORs in 0x45, giving
                // 0x65. A disabled wash clears bit 0x40 with 0xBF, which leaves 0x25 unchanged.
                // With only wash support and wash enabled, the value is 0x45.
                byte commandCalibration = 0;
                if (ConstFunctionList.Instance.IsSupportSoftThreshold)
                {
                    //LG修调门限作用域
                    SendCardLowGaryData(card, isPublicD, listEquip, isBroad);
                    commandCalibration = (byte)(card.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.Enable ? 0x25 : 0x00);
                }

                if (ConstFunctionList.Instance.IsSupportWashPaintThrashold)
                {
                    //洗修包
                    SendWashPaintParamData(card, isPublicD, listEquip, isBroad);
                    if (card.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.WashPaintCorrctionEn)
                    {
                        commandCalibration |= 0x45;
                    }
                    else
                    {
                        commandCalibration &= (0xff - 0x40);
                    }
                }
                SendPackage(GetPackage(new byte[] { commandCalibration }, 0x020004F4, 50), isPublicD, listEquip, isBroad);
            }
            //按键软/硬复位处理电流过大
            if (card != null && card.ConstData != null && card.ConstData.CabinetConstructionInfo != null && card.ConstData.CabinetConstructionInfo.PropertySet != null
                && card.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet != null)
            {
                if (card.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.IsGalnoTix)
                {
                    // SwitchState 0, 1 and 2 map to 0x05, 0x01 and 0x08 at 0x0200018F. Any other
                    // state sends nothing to that address.
                    switch (card.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.SwitchState)
                    {
                        case 0:
                            SendPackage(GetPackage(new byte[1] { 0x05 }, 0x0200018F), isPublicD, listEquip, isBroad);
                            break;
                        case 1:
                            SendPackage(GetPackage(new byte[1] { 0x01 }, 0x0200018F), isPublicD, listEquip, isBroad);
                            break;
                        case 2:
                            SendPackage(GetPackage(new byte[1] { 0x08 }, 0x0200018F), isPublicD, listEquip, isBroad);
                            break;
                    }
                    SendPackage(GetPackage(new byte[] { card.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.SpeedLevel }, 0x02000105), isPublicD, listEquip, isBroad);
                    // StartFan and StopFan are doubled before the byte cast, for example StartFan
                    // 20 is written as 40.
                    SendPackage(GetPackage(new byte[] { (byte)(card.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.StartFan * 2) }, 0x0200019E), isPublicD, listEquip, isBroad);
                    SendPackage(GetPackage(new byte[] { (byte)(card.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.StopFan * 2) }, 0x0200019F), isPublicD, listEquip, isBroad);

                }
                else
                {
                    // Without IsGalnoTix, only the stop-fan value is written, to 0x0200049F. It is
                    // sent as its byte value followed by FloatHelper.DecimalToByte of the same
                    // value.
                    SendPackage(GetPackage(new byte[] { (byte)card.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.StopFan, FloatHelper.DecimalToByte(card.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.StopFan) }, 0x0200049F), isPublicD, listEquip, isBroad);

                }
            }

            //设置滤边设置
            if (card?.ConstData?.CabinetConstructionInfo?.PropertySet?.FourthCorrectParameter?.CorrectionThreshold?.Enable == true && FunctionConfigHelper.ControlParam.IsTransitionRangeEnable)
            {
                var correctionThreshold = card.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold;
                SendPackage(GetPackage(new byte[] {(byte)correctionThreshold.TransitionR,(byte)correctionThreshold.TransitionG ,
                    (byte)correctionThreshold.TransitionB},0x020004C1), isPublicD, listEquip, isBroad);
            }
            //卷帘控制
            byte shutterFitModeCmd = (byte)(card?.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.ShutterFitMode == 1 ? 5 : 0);
            SendPackage(GetPackage(new byte[] { shutterFitModeCmd }, 0x020004C7), isPublicD, listEquip, isBroad);
            //设置记录过电芯参数
            for (int i = 0; i < (NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.ScanBoardRecordNoSendParamsList?.Count ?? 0); i++)
            {
                SendPackage(GetPackage(NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.ScanBoardRecordNoSendParamsList[i].ParamsData, NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.ScanBoardRecordNoSendParamsList[i].ScanBdAddr, NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.ScanBoardRecordNoSendParamsList[i].DelayMillisecond, NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.ScanBoardRecordNoSendParamsList[i].OverMillisecond, NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.ScanBoardRecordNoSendParamsList[i].AfterOverMillisecond), isPublicD, listEquip, isBroad);
            }
            SetColorGamutInfo();

            if (!card.Is3thApp && ConstFunctionList.Instance.IsSupportHighBitDepth)
            {
                // The defaults are 2000.0 / 32000 = 0.0625 and gray number 0. They apply when no
                // model parameter matches the name in card.Modes at SelectChipModelIndex.
                double grayCoefficient = 2000.0 / 32000;
                int grayNumber = 0;
                List<Tuple<string, ModelCommonParam>> parameters = new List<Tuple<string, ModelCommonParam>>();
                try
                {
                    ImageQuiltyHelper.GetModelCommonParams(card, ref parameters);
                    // ElementAtOrDefault yields null for an out-of-range index, which then matches
                    // only an entry whose name is null.
                    var param = parameters.FirstOrDefault(f => f.Item1 == card.Modes.ElementAtOrDefault(card.SelectChipModelIndex));
                    if (param != null)
                    {
                        grayCoefficient = param.Item2.GrayCoefficient;
                        grayNumber = param.Item2.GrayNumber;
                    }


                    Dictionary<GammaSource, List<Dictionary<bool, int[]>>> tables = GammaCommon.Instance.GetGammaTable(grayCoefficient, grayNumber);
                    // Each converted package is sent without the addressing arguments. Any
                    // exception in lookup, table building or sending is logged, and the rest of
                    // the send continues.
                    List<PackageRequestV3> packages = FormateVonversion(tables);

                    if (packages != null)
                    {
                        foreach (var item in packages)
                        {
                            SendPackage(item);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog("大发送", $"获取TBS多模高位深gamma失败{ex.Message}", ErrLevel.Error);
                }
            }
            // Exactly one of the two flash package builders runs, chosen by IsNoSmartModuleExtend.
            if (ConstFunctionList.Instance.IsNoSmartModuleExtend)
            {
                SetFlashExtendPackage(isPublicD, listEquip, isBroad);
            }
            else
            {
                SetFlashPackage(isPublicD, listEquip, isBroad);
            }

            if (ConstFunctionList.Instance.IsSupportScanP615)
            {
                // count is the number of flash messages whose BusIndex is not 0xff, stored in slot
                // 0xee; bus indexes {0, 1, 0xff} give 2. The largest GroupNum goes into slot 0xf2.
                // The Any check keeps Max from throwing on an empty list, and the full P615Regs
                // block is sent even when no message exists.
                if (card.ConstData.ModuleFlashInfo.FlashMessages != null && card.ConstData.ModuleFlashInfo.FlashMessages.Any())
                {
                    int count = 0;
                    foreach (FlashMessageInfo flashMessageInfo in card.ConstData.ModuleFlashInfo.FlashMessages)
                    {
                        if (flashMessageInfo.BusIndex != 0xff)
                        {
                            count++;
                        }
                    }
                    card.ConstData.P615Info.P615Regs[0xee] = (byte)count;//Flash 第几组数据
                    //Flash数据所在组数
                    byte groupNum = card.ConstData.ModuleFlashInfo.FlashMessages.Max(item => item.GroupNum);
                    card.ConstData.P615Info.P615Regs[0xf2] = groupNum;
                }
                SendPackage(GetPackage(card.ConstData.P615Info.P615Regs, 0x2D030000, 50), isPublicD, listEquip, isBroad);
            }

            //非智能模组信号线**P4PD9不插灯板
            SetNcpSpace(isPublicD, listEquip, isBroad, true);
            // Step 1, the decode parameters, the BP group extension, the IC special packages, the
            // physical group, step 2 and the dynamic engine all run before the closing zero write
            // to 0x02000101.
            SetSetp1(chipCommon, chipComm, isPublicD, listEquip, isBroad);
            //设置解码芯片参数
            SetDecodeParam(chipCommon, decodeCommunication, true);
            SetSetpBPDataGroupExtend(chipBpr8, isPublicD, listEquip, isBroad);
            SetICSpecialPackage(chipCommonPackages);
            //设置实际组数
            NormalSingleton<ReceiverCardOperate>.Instance.GetRealPhysicalGroup(out var physicalGroup, card.ConstData.CabinetConstructionInfo);
            SendPackage(GetPackage(physicalGroup.ToArray(), 0x24000000, 0), isPublicD, listEquip, isBroad);
            //采集卡
            SetSetp2(chipCommon, isPublicD, listEquip, isBroad);
            //写动态头R81，R89，R8f，R95 以前代码
            SendDynamicEngine();
            //最后发送自动计时指令  激活芯片
            SendPackage(GetPackage(new byte[1], 0x02000101, 0), isPublicD, listEquip, isBroad);

            // Big-table entries are sent again only on the first send, on an explicit big-table
            // request, or after a point-table change.
            if (ConstValue.IsFirstSendBigTable || ConstValue.IsSendBigTable || ConstValue.IsPointTableDataChange)
            {
                //组数据 01256ffc-0x01256124
                for (int i = 0; i < (NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.BigDataNoSendParamsList?.Count ?? 0); i++)
                {
                    // With isSend false, entries for 0x04000000 and 0x01000012 are skipped, while
                    // all others are still sent.
                    if (!isSend && (NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.BigDataNoSendParamsList[i].ScanBdAddr == 0x04000000 || NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.BigDataNoSendParamsList[i].ScanBdAddr == 0x01000012))
                    {

                    }
                    else
                    {
                        // For 0x04000000, the entry's OverMillisecond and AfterOverMillisecond are
                        // overwritten with 10000 and 100 in the shared singleton list, so the
                        // change carries into later calls. If IsChannelScan is 5, a 0x5A byte to
                        // 0x010000EE goes out first.
                        if (NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.BigDataNoSendParamsList[i].ScanBdAddr == 0x04000000)
                        {
                            NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.BigDataNoSendParamsList[i].OverMillisecond = 10000;
                            NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.BigDataNoSendParamsList[i].AfterOverMillisecond = 100;
                            if (card.NcpSpace.IsChannelScan == 5)
                            {
                                SendPackage(GetPackage(new byte[] { 0x5A }, 0x010000EE, 0, 1000, 0), isPublicD, listEquip, isBroad);
                            }
                        }
                        SendPackage(GetPackage(NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.BigDataNoSendParamsList[i].ParamsData, NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.BigDataNoSendParamsList[i].ScanBdAddr, NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.BigDataNoSendParamsList[i].DelayMillisecond, NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.BigDataNoSendParamsList[i].OverMillisecond, NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.BigDataNoSendParamsList[i].AfterOverMillisecond), isPublicD, listEquip, isBroad);
                    }
                }
            }

            // The switch is 0x51 when either calibration generation is enabled, else 0x50. Bit
            // 0x02 is set when low-gray correction is supported and enabled, else cleared with
            // 0xFD. For example, V3 on with low correction gives 0x51 | 0x02 = 0x53, and without
            // it 0x51 & 0xFD = 0x51.
            bool thermalEnV1 = ConstFunctionList.Instance.ThermalV1 && card.TempCalibrationInfo.IsThermaCalEn;
            bool thermalEnV3 = ConstFunctionList.Instance.ThermalV3 && card.TemperatureCalibrationInfoNew.IsSwitch;
            int thermalSwitch = (thermalEnV1 || thermalEnV3) ? 0x51 : 0x50;
            byte thermalSwitchByte = (byte)thermalSwitch;
            if (ConstFunctionList.Instance.IsSupportLowCorrection && card?.ConstData?.CabinetConstructionInfo?.PropertySet?.FourthCorrectParameter?.LowGrayCorrectEn == true)
            {
                thermalSwitchByte = (byte)(0x02 | thermalSwitchByte);
            }
            else
            {
                thermalSwitchByte = (byte)(0xFD & thermalSwitchByte);
            }
            // The legacy calibration path needs non-empty data and a file name. Its archive is
            // decompressed, and only the first entry is used.
            if (card.TempCalibrationInfo != null && (card.TempCalibrationInfo.Data != null && card.TempCalibrationInfo.Data.Length > 0) && (!string.IsNullOrEmpty(card.TempCalibrationInfo.FileName)))
            {
                TemperatureCalibrationInfo temperatureCalibrationInfo = card.TempCalibrationInfo;
                Dictionary<string, byte[]> dictionary = ZipUtils.DecompressionData(temperatureCalibrationInfo.Data);
                if (dictionary.Count > 0)
                {
                    SendPackage(GetPackage(new byte[2] { thermalSwitchByte, temperatureCalibrationInfo.ThermaCalBlendPara }, 0x020001F9, 100), isPublicD, listEquip, isBroad);
                    //发送
                    bool isNotSame = Helper.ByteArraysEqual(dictionary.ElementAt(0).Value, ConstValue.TempCalibrationData);
                    if (!isNotSame)
                    {
                        ConstValue.TempCalibrationData = dictionary.ElementAt(0).Value;
                    }
                    if ((isNCP || ConstValue.IsFirstSendBigTable || ConstValue.IsSendBigTable) || !isNotSame)
                    {
                        // The table write is bracketed by 0x05 and then 0x00 at 0x01000075, with a
                        // package to 0x010000F0 between the data and the closing write.
                        SendPackage(GetPackage(new byte[1] { 0x05 }, 0x01000075, 100), isPublicD, listEquip, isBroad);
                        SendPackage(GetPackage(dictionary.ElementAt(0).Value, 0x2C000000, 100), isPublicD, listEquip, isBroad);
                        SendPackage(GetPackage(new byte[1], 0x010000F0, 300, 1700, 1000), isPublicD, listEquip, isBroad);
                        SendPackage(GetPackage(new byte[1], 0x01000075, 100), isPublicD, listEquip, isBroad);
                    }
                    // The default hot temperature sent here is not sent again by the later
                    // fallback, because that fallback requires TempCalibrationInfo or its Data to
                    // be null.
                    SendDefultHotTemp(isNCP, isPublicD, listEquip, isBroad, true);
                    SendPackage(GetPackage(new byte[1] { 0xc0 }, 0x45000200, 100), isPublicD, listEquip, isBroad);
                    SendPackage(GetPackage(new byte[1] { 0x05 }, 0x0600034E), isPublicD, listEquip, isBroad);
                    SendPackage(GetPackage(new byte[1] { 0x00 }, 0x06000353), isPublicD, listEquip, isBroad);
                    SendPackage(GetPackage(new byte[1] { 0x01 }, 0x06000394), isPublicD, listEquip, isBroad);
                }
                // The single & evaluates both operands. The solid-time package, timed by
                // GetSolidTime, goes out only in isNCP mode, even when the archive decompressed to
                // nothing.
                if (isSaveFile & isNCP)
                {
                    int solidTime = GetSolidTime(card);
                    SendPackage(GetPackage(new byte[1], 0x010000A8, solidTime, 3000), isPublicD, listEquip, isBroad);
                }
            }
            //设置温度
            SendThermal(isNCP, isPublicD, listEquip, isBroad, true);
            // The default hot-temperature parameters are the fallback when the new calibration did
            // not compute successfully and no legacy data exists.
            if ((card.TemperatureCalibrationInfoNew == null || !card.TemperatureCalibrationInfoNew.CalcSuccess) && (card.TempCalibrationInfo == null || card.TempCalibrationInfo.Data == null))
            {
                //热温度补偿默认参数  写开灯模式0关灯 1开灯
                SendDefultHotTemp(isNCP, isPublicD, listEquip, isBroad, true);
            }

            // When both calibration objects exist but carry no data, the switch byte is sent
            // alone, without a blend parameter.
            if (card.TempCalibrationInfo != null && card.TempCalibrationInfo.Data == null && card.TemperatureCalibrationInfoNew != null && card.TemperatureCalibrationInfoNew.Data == null)
            {
                SendPackage(GetPackage(new byte[1] { thermalSwitchByte }, 0x020001F9, 100), isPublicD, listEquip, isBroad);
            }
            //电源采集
            SendPowerCollectInfo(chipCommon, isPublicD, listEquip, isBroad);
            //设置画质引擎开关

            if (ImageEngineHelper.IsMG20Link())
            {
                // With an MG20 link, the magic-gray setup replaces both the 22-bit-plus packages
                // and SetImageQulitySwitch.
                SetMGMagicGray(isNCP, IsCbbScan, isPublicD, listEquip, isBroad);
            }
            else
            {
                //22Bit Plus
                Send22bitPlus(chipCommon, isPublicD, listEquip, isBroad);
                SetImageQulitySwitch(isNCP);
            }


            // Both backup registers are written on every call. When a feature is unsupported, 0x00
            // is sent, so an earlier enabled value is overwritten.
            if (ConstFunctionList.Instance.PowerBackupEn)
            {
                SendPackage(GetPackage(new byte[] { (byte)(card.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.DoublePowerBackup ? 0x05 : 0x00) }, 0xFA050400), isPublicD, listEquip, isBroad);
            }
            else
            {
                SendPackage(GetPackage(new byte[1] { 0x00 }, 0xFA050400), isPublicD, listEquip, isBroad);
            }

            if (ConstFunctionList.Instance.IsSupportCardBackUp)
            {
                SendPackage(GetPackage(new byte[1] { (byte)(card.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.ReceiverCardBackup ? 0x05 : 0x00) }, 0x060003E6), isPublicD, listEquip, isBroad);
            }
            else
            {
                SendPackage(GetPackage(new byte[1] { 0x00 }, 0x060003E6), isPublicD, listEquip, isBroad);
            }
            //芯片复位启动命令
            SetResetCommandOnReset(card, chipComm, isPublicD, listEquip, isBroad);
            //写低灰切换宽度
            SendLowGraySwitchWidthApplyCmd(isPublicD, listEquip, isBroad);

            //设置亮度
            SendNomalBright(card.VarData.DisplayParam.BrightPercent);

            if (isSaveFile)
            {
                // The forced save, the factory-area erase and the 0x010000A8 commands go out only
                // when isNCP and isSend are both true.
                if (isNCP & isSend)
                {
                    //强制保存
                    SendPackage(GetPackage(new byte[1] { 0x03 }, 0x01000011, 0, 10000, 300), isPublicD, listEquip, isBroad);
                }

                // On every call that does not send the restore-factory erase, SolidToFactory is
                // cleared. The flag therefore stays set only on a call that issues the erase and
                // solid commands.
                if ((isNCP && ConstFunctionList.Instance.RestoreFactorySetting) & isSend)
                {
                    //强制擦除产线测量区
                    SendPackage(GetPackage(new byte[1] { 0x51 }, 0x060003E2), isPublicD, listEquip, isBroad);
                    SendPackage(GetPackage(new byte[1] { 0x00 }, 0x01000095, 0, 0x00040000, 4096), isPublicD, listEquip, isBroad);

                    //非智能模组读取固化数据
                    SendPackage(GetPackage(new byte[1] { 0xaa }, 0x010000A8, GetCalibrationSolidTime(card), GetCalibrationSolidOverTime(card), 1000), isPublicD, listEquip, isBroad);
                    SendPackage(GetPackage(new byte[1] { 0x04 }, 0x010000A8, GetCalibrationSolidTime(card), GetCalibrationSolidOverTime(card), 1000), isPublicD, listEquip, isBroad);
                }
                else
                {
                    //恢复产线参数成功
                    card.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.SolidToFactory = false;
                }
                if (isNCP & isSend)
                {
                    SendPackage(GetPackage(new byte[1] { 0x00 }, 0x010000A8, GetCalibrationSolidTime(card), GetCalibrationSolidOverTime(card), 1000), isPublicD, listEquip, isBroad);
                }
            }
            // Both full-erase packages use GetFactoryAreaOverTime, and the second also waits
            // GetFactoryAreaTheoryTime.
            if (isNCP & isSend)
            {
                //全擦
                SendPackage(GetPackage(new byte[1] { 0x05 }, 0x01000011, 0, GetFactoryAreaOverTime(card), 200), isPublicD, listEquip, isBroad);
                SendPackage(GetPackage(new byte[1] { 0x00 }, 0x01000011, GetFactoryAreaTheoryTime(card), GetFactoryAreaOverTime(card), 1000), isPublicD, listEquip, isBroad);
            }
            //最后发送自动计时指令  激活chip
            SendPackage(GetPackage(new byte[1] { 0x01 }, 0x010000C6), isPublicD, listEquip, isBroad);

            #region 发送 bin curData

            // result starts as FirstCMD. IsConnected takes it by ref and each send overwrites it,
            // so on return it holds the latest outcome.
            PackageResult result = PackageResult.FirstCMD;
            // In isNCP or no-send mode, nothing in binPackAge is transmitted here; SaveCommand
            // runs and Success is returned.
            if (isNCP || !isSend)
            {
                SaveCommand("");
                isSaveFile = false;
                return PackageResult.Success;
            }

            try
            {
                // For external equipment, all collected packages are merged into one bin page and
                // sent with SendBinData. A failure returns at once, before SendGrayDepth.
                if (Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentConnectionMode == EquipmentConnectionMode.ExternalEquipment)
                {

                    // M3触发爆屏  临时规避国际化问题
                    byte[] bin = new BinOperate().GetBinPage(binPackAge);
                    isSaveFile = false;
                    var package = GetPackage(bin, 0);
                    result = dataAccessor.SendBinData(package, isPublicD, listEquip, isBroad);
                    SaveCommand("");
                    SaveMergeCommand(package);
                    if (result != PackageResult.Success)
                        return result;
                    // UpdateState is skipped for connection devices whose name contains "M3". The
                    // preset gamma is pushed with UpdateGamma only when gamma is not custom.
                    if (!Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.ConnectionDevice.Contains("M3"))
                    {
                        UpdateState();
                    }
                    //触发爆屏前应该获取预设Gamma值  卡可能不上报
                    if (!CommonConstValue.Instance.ReceiverCardInstance.VarData.DisplayParam.Gamma.IsCustomGamma)
                        UpdateGamma(SendScanBoardParameters.Instance.GammaValue, 3);
                    //发送过状态查询不用
                }
                else
                {
                    isSaveFile = false;
                    // The connection is checked before and after distribution. The loop stops at
                    // the first failed package, but SaveCommand, the second check and
                    // SendGrayDepth still run.
                    if (!IsConnected(isPublicD, listEquip, ref result))
                        return PackageResult.IsConnectCabErr;

                    //分发
                    foreach (var item in binPackAge)
                    {
                        result = dataAccessor.SendData(item, isPublicD, listEquip, false, 30000, false, true);
                        if (result != PackageResult.Success)
                            break;
                    }
                    //发送过状态查询不用

                    SaveCommand("");
                    if (!IsConnected(isPublicD, listEquip, ref result))
                        return PackageResult.IsConnectCabErr;
                }
                SendGrayDepth(IsCbbScan, isPublicD, listEquip, isBroad);
                LogHelper.WriteLog(new MsgInfo() { Caption = "大发送", Content = "结束时间", ErrLevel = ErrLevel.Info });
            }
            catch (Exception ex)
            {
                // Exceptions in the final stage are logged under PathEnum.Send and reported as
                // SendDataException.
                LogHelper.WriteLog("SendScanBord.senddataError", ex, ErrLevel.Error, PathEnum.Send);
                return PackageResult.SendDataException;
            }

            #endregion

            return result;
        }
    }
}
