/*
 * Builds and sends the full frequency-parameter configuration for the selected scan-card chip.
 * SendFrequencyData switches isSaveFile on, empties binPackAge and runs a fixed sequence of
 * SendPackage calls and helper steps that fill binPackAge. It then sends that batch either as one
 * merged bin page in Direct connection mode or package by package otherwise. The helpers patch the
 * card's 0x0200 register image from chip, temperature-calibration and xbit settings and send it in
 * slices. ExecuteWithSaveFile forces isSaveFile on around a single action, and the caller's
 * isSaveFile and binPackAge are restored only when an exception is caught.
 */
using Nova.SILayer.HardwareWrapper;
using SI.ControllerMode.Equipment;
using System;
using System.Collections.Generic;
using Common.Log;
using System.Linq;
using ChipCommon.Enums;
using ChipCommon.Interfaces;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SILayer.CommunicationProtocol;
using Nova.DMLayer.Object.TemperatureCalibration;
using Nova.DMLayer.Common;

using SyveTra.GigabitSystem.DataClass;
using Singleton;
using SelnoTor.Bin;
using Common.Params;
using Nova.SampleFrameWork.Common;
using ScanBoardAccessor.Opration;
using Common.Public.Enums;
using ThirdGenProtocolLib;
using ProtocalLibComomon;
using SI.ControllerMode;

namespace ScanBoardAccessor
{
    public partial class ProtocolLibV3Command : IParamCommand
    {
        /// <summary>
        /// Returns Error when the card, chip list, selected index, chip or plugin is missing,
        /// Offline when a connectivity check fails, the first failing result in per-package mode,
        /// the merged send result in Direct mode, or Exception after a caught error.
        /// </summary>
        public PackageResult SendFrequencyData(bool isPublicD = true, List<AbstractEquipment> listEquip = null, bool isBroad = false)
        {
            // 备份当前 isSaveFile 和 binPackAge，以便失败时回滚
            var oldSaveFile = isSaveFile;
            // Copied before binPackAge.Clear() below, so the caller's queued packages can be put
            // back by the finally block.
            var backup = new List<ThirdGenProtocolLib.PackageRequestV3>(binPackAge);
            
            PackageResult result = PackageResult.Fail;
            // Set only in the catch block, so it marks the exception case and is the sole trigger
            // for the rollback in finally.
            bool isSuccess = false;
            
            try
            {
                // 参数验证
                if (card == null)
                {
                    LogHelper.WriteLog(new MsgInfo { Caption = "SendFrequencyData", Content = "card对象为null", ErrLevel = ErrLevel.Info });
                    return PackageResult.Error;
                }

                // This bounds check covers every later card.ChipList[card.SelectChipModelIndex]
                // lookup in this method.
                if (card.ChipList == null || card.SelectChipModelIndex < 0 || card.SelectChipModelIndex >= card.ChipList.Count)
                {
                    LogHelper.WriteLog(new MsgInfo { Caption = "SendFrequencyData", Content = "ChipList无效或索引越界", ErrLevel = ErrLevel.Info });
                    return PackageResult.Error;
                }

                var chip = card.ChipList[card.SelectChipModelIndex] as IChipCommon;
                if (chip == null)
                {
                    LogHelper.WriteLog(new MsgInfo { Caption = "SendFrequencyData", Content = "芯片对象转换失败", ErrLevel = ErrLevel.Info });
                    return PackageResult.Error;
                }

                if (chip.ChipPlugin == null)
                {
                    LogHelper.WriteLog(new MsgInfo { Caption = "SendFrequencyData", Content = "ChipPlugin对象为null", ErrLevel = ErrLevel.Info });
                    return PackageResult.Error;
                }

                // The same chip object is cast to several optional interfaces; any of them can be
                // null, and they are passed to the helpers as they are.
                var psten = card.ChipList[card.SelectChipModelIndex] as ICommunication2;
                var bp = card.ChipList[card.SelectChipModelIndex] as IChipBPExtendCommunication;
                var icSpecial = card.ChipList[card.SelectChipModelIndex] as IGetICSpecialPackages;
                var ccommonBad = card.ChipList[card.SelectChipModelIndex] as ICommonCbbInterface;
                var decode = card.ChipList[card.SelectChipModelIndex] as IDecodeChipCommunication;
                bool isL1Chip = (ConstFunctionList.Instance.IsSupportScanCbb || ConstFunctionList.Instance.IsSupportScanP615); // 0x55数据片模式下用L1芯片译码
                IDecodeCbbInterface ccommDecode = null;
                // The RAM tables are keyed by small integers, and entries 3, 9, 15 and 21 may be
                // replaced in place below before anything is sent.
                Dictionary<int, byte[]> ramTable = ScanBoardOperate.Instance.GetRamTable(card);

                try
                {
                    // ccommDecode stays null unless the chip's selected decode chip exists and
                    // implements IDecodeCbbInterface, which in turn skips the RAM-table decoding
                    // below.
                    if (chip.CodeChipList != null && chip.CodeChipList.Count > 0 && chip.SelectIndex >= 0 && chip.SelectIndex < chip.CodeChipList.Count && chip.CodeChipList[chip.SelectIndex] is IDecodeCbbInterface decodeCom)
                    {
                        ccommDecode = (IDecodeCbbInterface)chip.CodeChipList[chip.SelectIndex];
                    }
                    // Turned on before the list is cleared, so the whole sequence below fills a
                    // fresh binPackAge instead of sending each package at once.
                    isSaveFile = true;
                    binPackAge.Clear();
            
            // 前置数据包
            SendPackage(GetPackage(new byte[] { 0xff }, 0x02000102, 0, 0, 0, 0), isPublicD, listEquip, isBroad, 30 * 1000);
            SendPackage(GetPackage(new byte[] { 0x20 }, 0x02000101, 0, 0, 0, 0), isPublicD, listEquip, isBroad, 30 * 1000);

            // 频率版本处理
            if (chip.ChipPlugin.VsFreqVersion == FreVerionEnum.Single_IC_Gamma || chip.ChipPlugin.VsFreqVersion == FreVerionEnum.ScanCBB)
            {
                byte[] PsramTable = null;
                if (ccommDecode != null && ramTable!=null && ramTable.ContainsKey(3))
                {
                    // Entry 3 is replaced by its decoded form, so the two sends of ramTable[3]
                    // further down carry the decoded data.
                    PsramTable = ccommDecode.GetDecodeRamTable(ramTable[3], false);
                    ramTable[3] = PsramTable;
                }
                // The decoded table is copied into entries 9, 15 and 21 only when decoding
                // produced a table and the dictionary holds at least SCANCBB_RAMTABLE_COUNT
                // entries. Each key must already exist, so no new entries are added.
                if (PsramTable != null
                && ramTable?.Count >= SCANCBB_RAMTABLE_COUNT)
                {
                    if(ramTable.ContainsKey(9))
                    {
                        ramTable[9] = PsramTable;
                    }
                    if(ramTable.ContainsKey(15))
                    {
                        ramTable[15] = PsramTable;
                    }
                    if(ramTable.ContainsKey(21))
                    {
                        ramTable[21] = PsramTable;
                    }
                }
                ccommonBad?.SetRegisterBadPoint(false); // 注册体关灯
                if (card.Scanboard02Info != null)
                    ccommonBad?.IReplacecbbAddress(card.Scanboard02Info.SendDataDisplay, false);
                // Send02000800AdressData runs only when display data exists and the L1-chip flag
                // from ConstFunctionList is set.
                if (card.Scanboard02Info?.SendDataDisplay != null && isL1Chip)
                {
                    Send02000800AdressData(chip, card.Scanboard02Info.SendDataDisplay, isPublicD, listEquip, isBroad);
                }
                // Every RAM-table send is guarded by its own key check, so missing entries are
                // skipped without error.
                if (ramTable != null && ramTable.ContainsKey(3))
                {
                    SendPackage(GetPackage(ramTable[3], 0x37200280, 0, 0, 0, 0), isPublicD, listEquip, isBroad, 30 * 1000);
                    SendPackage(GetPackage(ramTable[3], 0x10000800, 0, 0, 0, 0), isPublicD, listEquip, isBroad, 30 * 1000);
                }
                if (ramTable != null && ramTable.ContainsKey(4))
                {
                    SendPackage(GetPackage(ramTable[4], 0x0E000000, 0, 0, 0, 0), isPublicD, listEquip, isBroad, 30 * 1000);
                }
                if (ramTable != null && ramTable.ContainsKey(5))
                {
                    SendPackage(GetPackage(ramTable[5], 0x0F000000, 0, 0, 0, 0), isPublicD, listEquip, isBroad, 30 * 1000);
                }
                if (ramTable != null && ramTable.ContainsKey(2))
                {
                    SendPackage(GetPackage(ramTable[2], 0x10000000, 0, 0, 0, 0), isPublicD, listEquip, isBroad, 30 * 1000);
                }
            }
            // In the Vsync_1B branch gamma is queued last. In the other branch it comes right
            // after the 0x0200 data, followed by 0x1B data, decode parameters and version-specific
            // extras.
            if (chip.ChipPlugin.VsFreqVersion == FreVerionEnum.Vsync_1B)//u7为1b
            {
                Send02AdressDataIgnoreAutoAdjustAdress(chip, isPublicD, listEquip, isBroad);
                SetSetp1WithoutImageEngineboot(chip, psten, true, null, false);
                SetSetpBPDataGroupExtend(bp, true, null, false);
                SetSetp2(chip, true, null, false);
                SetResetCommandOnReset(card, psten, isPublicD, listEquip, isBroad);
                SendLowGraySwitchWidthApplyCmd(isPublicD, listEquip, isBroad, true);
                // isSaveFile is already true here, so the wrapper leaves it true afterwards. It
                // matters only if this order ever runs with saving off.
                ExecuteWithSaveFile(() =>
                {
                    SendGamma(SendScanBoardParameters.Instance.GammaValue, SendScanBoardParameters.Instance.HaveCabinet);
                });
            }
            else
            {
                Send02AdressDataIgnoreAutoAdjustAdress(chip, isPublicD, listEquip, isBroad);
                ExecuteWithSaveFile(() =>
                {
                    SendGamma(SendScanBoardParameters.Instance.GammaValue, SendScanBoardParameters.Instance.HaveCabinet);
                });
                Send1bAdressData(isPublicD, listEquip, isBroad);
                SetResetCommandOnReset(card, psten, isPublicD, listEquip, isBroad);
                SendLowGraySwitchWidthApplyCmd(isPublicD, listEquip, isBroad, true);
                SetSetp1WithoutImageEngineboot(chip, psten, true, null, false);
                SetDecodeParam(chip, decode, true, null, false);
                // Auto-refresh data is sent only for the 8-bit 80K version, and step 2 only for
                // ScanCBB.
                if(chip.ChipPlugin.VsFreqVersion == FreVerionEnum.Simple_80K_8Bit)
                {
                    SendAutoRefreshData(isPublicD, listEquip, isBroad);
                }
                SetSetpBPDataGroupExtend(bp, true, null, false);
                if (chip.ChipPlugin.VsFreqVersion == FreVerionEnum.ScanCBB)
                    SetSetp2(chip, true, null, false);
            }

            // 发送链路发送配置和22bit
            Send22bitPlus(chip, isPublicD, listEquip, isBroad, false);

            // OE地址
            byte[] OETable = ScanBoardOperate.Instance.GetOETable(card);
            // A null or empty OE table is skipped rather than sent as an empty package.
            if (OETable != null && OETable.Length > 0)
            {
                SendPackage(GetPackage(OETable, 0x06000000, 0, 0, 0, 0), isPublicD, listEquip, isBroad, 30 * 1000);
            }
           

            chip.InitParam(TransferState.OK);
            SetICSpecialPackage(icSpecial, true, null, false);
            // Zeroes the two registers set at the start of the sequence, in reverse order, after
            // all parameter packages are queued.
            SendPackage(GetPackage(new Byte[1], 0x02000101, 0, 0, 0, 0), isPublicD, listEquip, isBroad, 30 * 1000);
            SendPackage(GetPackage(new Byte[1], 0x02000102, 0, 0, 0, 0), isPublicD, listEquip, isBroad, 30 * 1000);
            SaveCommand("Freq_Three.txt");

            // Direct mode merges every queued package into one bin page with BinOperate.GetBinPage
            // and sends it as a single package at address 0.
            if (Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentConnectionMode == EquipmentConnectionMode.Direct)
            {
                var barray = new BinOperate().GetBinPage(binPackAge);
                // Switched off before the merged package is built and sent, so that send goes out
                // directly and is not queued.
                isSaveFile = false;
                PackageRequestV3 package = GetPackage(barray, 0, 0, 0, 0, 0);
                result = dataAccessor.SendBinData(package, isPublicD, listEquip, isBroad, true);
                SaveMergeCommand(package, "Freq_RealSendThree.txt");
                    // This return and the others in the try leave isSuccess false, so binPackAge
                    // keeps the new batch and isSaveFile stays false.
                    return result;
            }
            else//精准发
            {
                isSaveFile = false;
                // Connectivity is checked both before and after the per-package loop; a failure on
                // either check returns Offline.
                if (!IsConnected(isPublicD, listEquip, ref result))
                {
                    return PackageResult.Offline;
                }
                foreach (var package in binPackAge)
                {
                        // Packages go out one at a time with a 30-second timeout. The first
                        // non-Success result is returned, and the remaining packages are not sent.
                        result = dataAccessor.SendData(package, true, null, false, 30 * 1000, false, true);
                    if (result != PackageResult.Success)
                    {
                        isSaveFile = false;
                        return result;
                    }
                }
                SaveCommand("Freq_RealSendThree.txt");
                if (!IsConnected(isPublicD, listEquip, ref result))
                {
                    return PackageResult.Offline;
                }
                return PackageResult.Success;
            }
                }
                catch (Exception e)
                {
                    // Marks the exception path so the finally block restores the caller's
                    // isSaveFile and binPackAge.
                    isSuccess = true;
                    LogHelper.WriteLog(new MsgInfo 
                    { 
                        Caption = "SendFrequencyData", 
                        Content = "执行异常: " + e.Message + "\n堆栈跟踪: " + e.StackTrace, 
                        ErrLevel = ErrLevel.Info 
                    });
                    result = PackageResult.Exception;
                }
            }
            finally 
            {
                if (isSuccess == true)
                {
                    // Puts back the flag and list captured at entry, dropping whatever the failed
                    // sequence had queued.
                    isSaveFile = oldSaveFile;
                    // 失败时恢复 binPackAge
                    binPackAge.Clear();
                    binPackAge.AddRange(backup);
                }
            }

            // Every path inside the try returns, so this line is reached only after the catch,
            // with result set to Exception.
            return result;
        }

        /// <summary>
        /// 在保存文件模式下执行操作（确保执行后恢复原状态）
        /// </summary>
        private void ExecuteWithSaveFile(Action action)
        {
            // A null action returns at once and leaves isSaveFile untouched.
            if (action == null) return;
            var oldFlag = isSaveFile;
            try
            {
                isSaveFile = true;
                action();
            }
            finally
            {
                // Runs even if the action throws, so the caller's flag survives an exception
                // inside the action.
                isSaveFile = oldFlag;
            }
        }

        /// <summary>
        /// Sends the low-gray switch width and apply commands and, when isSendLowgray is set, the
        /// 0x020001F9 flag. Cards whose first module uses the MBI5756 driver send none of them.
        /// </summary>
        private void SendLowGraySwitchWidthApplyCmd(bool isPublicD = true, List<AbstractEquipment> listEquip = null, bool isBroad = false, bool isSendLowgray = false)
        {
            byte lowValue = 0x50;
            if (card?.TemperatureCalibrationInfoNew != null)
            {
                // The new temperature-calibration info takes precedence; the older info is used
                // only when the new one is null, and 0x50 is the default.
                lowValue = (byte)(card.TemperatureCalibrationInfoNew.IsSwitch ? 0x51 : 0x50);
            }
            else if (card?.TempCalibrationInfo != null)
            {
                lowValue = card.TempCalibrationInfo.ThermaCalEn;
            }
            if (card.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType != ModuleChipType.Chip_MBI5756)
            {
                bool isCorrectSwitch = card?.ConstData?.CabinetConstructionInfo?.PropertySet?.FourthCorrectParameter?.LowGrayCorrectEn ?? false;
                //下发切换宽度
                SendPackage(GetPackage(new byte[] { (isCorrectSwitch ? (byte)0x05 : (byte)0x00) }, 0x0200049E, 0, 0, 0, 0), isPublicD, listEquip, isBroad, 30 * 1000);
                //下发切换生效
                SendPackage(GetPackage(new byte[] { (isCorrectSwitch ? (byte)0x05 : (byte)0x00) }, 0x010000C7, 0, 2000, 100, 0), isPublicD, listEquip, isBroad, 30 * 1000);
                if (isSendLowgray)
                {
                    // Bit 1 is set only when low-gray correction is enabled and supported;
                    // otherwise 0xFD clears it. For example, lowValue 0x51 gives 0x53 with
                    // correction and 0x51 without, and 0x52 gives 0x50 without.
                    SendPackage(GetPackage(new byte[] { (isCorrectSwitch ? (ConstFunctionList.Instance.IsSupportLowCorrection ? (byte)(0x02 | lowValue) : (byte)(0xFD& lowValue)) : (byte)(0xFD & lowValue)) }, 0x020001F9, 100, 0, 0, 0), isPublicD, listEquip, isBroad, 30 * 1000);
                }
            }
        }

        private void Send1bAdressData(bool isPublicD = true, List<AbstractEquipment> listEquip = null, bool isBroad = false)
        {
            // Sends the card's register groups from GetRegGoups to the 0x1B000000 area as one
            // package.
            SendPackage(GetPackage(ScanBoardOperate.Instance.GetRegGoups(card, false), 0x1b000000, 0, 0, 0, 0), isPublicD, listEquip, isBroad, 30 * 1000);
        }

        /// <summary>
        /// 发送0200800地址的数据
        /// </summary>
        /// <param name="chip"></param>
        /// <param name="sendData"></param>
        /// <param name="isPublicD"></param>
        /// <param name="listEquip"></param>
        /// <param name="isBroad"></param>
        private void Send02000800AdressData(IChipCommon chip, byte[] sendData, bool isPublicD = true, List<AbstractEquipment> listEquip = null, bool isBroad = false)
        {
            // At least 1024 bytes are required even though the highest index read is 546; shorter
            // or null data is logged and nothing is sent.
            if (sendData == null || sendData.Length < 1024)
            {
                LogHelper.WriteLog(new MsgInfo { Caption = "Send02000800AdressData", Content = "0200800地址的数据异常", ErrLevel = ErrLevel.Info });
                return;
            }

            var xbitResult = GetXBitMagnitude(chip);//g2695多屏需要上级分屏同步下发
            if (xbitResult != null && xbitResult.Item4 > 0)
            {
                // A positive fourth xbit value overwrites byte 546 of the caller's array in place,
                // so the display data kept on the card changes too.
                sendData[546] = xbitResult.Item4;
            }
            //获取01 寄存器相关的参数下发
            var senddData01 = new byte[513];
            var senddData03 = new byte[3];
            var senddData06 = new byte[1];
            // Offsets map onto register addresses: offset 522 (0x20A) gives 0x02000800 + 0x20A =
            // 0x02000A0A, and offset 546 (0x222) gives 0x02000A22.
            Array.Copy(sendData, 0, senddData01, 0, senddData01.Length);
            Array.Copy(sendData, 522, senddData03, 0, senddData03.Length);
            Array.Copy(sendData, 546, senddData06, 0, senddData06.Length);
            SendPackage(GetPackage(senddData01, 0x02000800, 0, 0, 0, 0), isPublicD, listEquip, isBroad, 30 * 1000);
            SendPackage(GetPackage(senddData03, 0x02000A0A, 0, 0, 0, 0), isPublicD, listEquip, isBroad, 30 * 1000);
            SendPackage(GetPackage(senddData06, 0x02000A22, 0, 0, 0, 0), isPublicD, listEquip, isBroad, 30 * 1000);
        }

        //发送CBB芯片生成的一批00000201地址的数据
        private void Send02AdressDataIgnoreAutoAdjustAdress(IChipCommon chip, bool isPublicD = true, List<AbstractEquipment> listEquip = null, bool isBroad = false)
        {
            //获取需要发送的地址保存的byte数组，下发到调试，箱体启动
            var groupDatas = ScanBoardOperate.Instance.GetGroupDataList(card, true, false, true, false, true);
            // Without group data nothing is sent, including the xbit and unit-correction
            // parameters computed later.
            if (groupDatas == null || groupDatas.Count <= 0)
            {
                return;
            }

            // The three checks below run in order, and a later match overwrites the flag from an
            // earlier one. The default 0x00 is kept only if none match.
            byte tempCalibrationInfoflag = 0x00;//不带黑点检测
            if (card.TempCalibrationInfo != null && card.TempCalibrationInfo.Data != null && card.TempCalibrationInfo.Data.Length > 0 && !string.IsNullOrEmpty(card.TempCalibrationInfo.FileName))
            {
                tempCalibrationInfoflag = (card.TempCalibrationInfo.ThermaCalEn);//temp生成的黑点检测
                // The low-gray rule sets or clears bit 1. For example, ThermaCalEn 0x51 with
                // LowGrayCorrectEn becomes 0x53, and without it stays 0x51.
                tempCalibrationInfoflag = ((card?.ConstData?.CabinetConstructionInfo?.PropertySet?.FourthCorrectParameter?.LowGrayCorrectEn??false)) ? (byte)(0x02 | tempCalibrationInfoflag) : (byte)(0xFD & tempCalibrationInfoflag);//低灰矫正        
            }
            //带注册体黑点信息
            if (card.TemperatureCalibrationInfoNew != null && card.TemperatureCalibrationInfoNew.CalcSuccess)
            {
                TemperatureCalibrationInfoNew temp = card.TemperatureCalibrationInfoNew;
                tempCalibrationInfoflag = temp.IsSwitch ? (byte)0x51 : (byte)0x50;
                tempCalibrationInfoflag = ((card?.ConstData?.CabinetConstructionInfo?.PropertySet?.FourthCorrectParameter?.LowGrayCorrectEn ?? false)) ? (byte)(0x02 | tempCalibrationInfoflag) : (byte)(0xFD & tempCalibrationInfoflag);//低灰矫
            }
            //工厂修正生成的黑点检测
            if (card.TempCalibrationInfo != null && card.TempCalibrationInfo.Data == null && card.TemperatureCalibrationInfoNew != null && card.TemperatureCalibrationInfoNew.Data == null)
            {
                // This case applies when both calibration infos exist but neither carries data;
                // either enable flag selects 0x51, otherwise 0x50.
                int mode = (card.TempCalibrationInfo.IsThermaCalEn || card.TemperatureCalibrationInfoNew.IsSwitch) ? 0x51 : 0x50;//黑点填充
                tempCalibrationInfoflag = (byte)mode;//工厂修正没有实际的低灰
                tempCalibrationInfoflag = ((card?.ConstData?.CabinetConstructionInfo?.PropertySet?.FourthCorrectParameter?.LowGrayCorrectEn ?? false)) ? (byte)(0x02 | tempCalibrationInfoflag) : (byte)(0xFD & tempCalibrationInfoflag);//低灰矫正
            }
            // 译码芯片提供的辅助地址数据块
            var tempPacks = new List<SelnoTor.Bin.Block>();
            // Auxiliary blocks come from the chip's selected decode chip when it implements
            // ICommunication2; a null result becomes an empty list, so the loop below runs zero
            // times.
            if (chip != null && chip.CodeChipList?.Count > 0 && chip.CodeChipList[chip.SelectIndex] is ICommunication2 chipCommctr)
            {
                tempPacks = chipCommctr.GetPackages<SelnoTor.Bin.Block>();
                tempPacks = tempPacks == null ? new List<SelnoTor.Bin.Block>() : tempPacks;
            }

            // The first group is patched in place, so the edits below change the array held in the
            // group list.
            var group02 = groupDatas[0];
            ReplaceFrequencyVersion(chip, group02.Data);//替换00 02中的频率参数
            // These match the values written to 0x02000101 and 0x02000102 at the start of
            // SendFrequencyData.
            group02.Data[0x0101] = 0x20;  //默认初始化参数先0X20,等中间发送已经进入指定版本号再设置回
            group02.Data[0x0102] = 0xFF;  //默认初始化参数先0XFF,等中间发送已经进入指定版本号再设置回
            group02.Data[0x01F9] = tempCalibrationInfoflag;//补黑挖黑标志
                                                           //一次性发完，辅助02地址
            foreach (SelnoTor.Bin.Block packData in tempPacks)
            {
                byte[] data = packData.Data;
                // The low 12 bits of the register address become the offset. For example,
                // 0x020001A0 copies its block to offset 0x1A0 of group02.Data.
                int startAddress = (int)(packData.RegisterAddr & 0xFFF);
                int length = data == null ? 0 : data.Length;
                // Only blocks whose address has 0x0200 in bits 16 to 31 are merged; all other
                // blocks are ignored.
                if (IsAddrStartWith0200(packData.RegisterAddr))
                {
                    Array.Copy(data, 0, group02.Data, startAddress, length);
                }
            }
            ReplaceXbitSwtich(group02.Data);
            ReplaceColorGamut(group02.Data);
            //特殊处理，拆分单元校正发送和常规发送
            byte[] sendDataForUnitCorrection = null;
            // With MG20 support only the 0x1E2 decode byte changes, and only when a 20-bit or
            // 22-bit link is supported. Otherwise the xbit result fills 0x1DA onward and 0x1E2 and
            // may supply separate unit-correction data.
            if (ConstFunctionList.Instance.IsSupportMG20)
            {
                if (ConstFunctionList.Instance.IsSupport20BitLink)
                {
                    group02.Data[0x01E2] = 0x07;//0x1e2数据解码参数切换为20BIT
                }
                else if (ConstFunctionList.Instance.IsSupport22BitLink)
                {
                    group02.Data[0x01E2] = 0x17;//0x1e2数据解码参数切换为22bit
                }
            }
            else
            {
                var xbitResult = GetXBitMagnitude(chip);
                if (xbitResult.Item1 != null)
                {
                    Array.Copy(xbitResult.Item1, 0, group02.Data, 0x1DA, xbitResult.Item1.Length);
                }
                sendDataForUnitCorrection = xbitResult.Item2;
                group02.Data[0x01E2] = xbitResult.Item3;//0x1e2数据解码参数切换
            }
            // The four slices cover offsets 0x000–0x138, 0x14A–0x14C, 0x14F–0x1A9 and 0x1CA–0x1FF
            // (0x1CA + 54 = 0x200). Together they include the patched bytes at 0x101, 0x102,
            // 0x1DA, 0x1E2 and 0x1F9, and each slice goes to 0x02000000 plus its start offset.
            var sendData01 = new byte[313];
            var sendData03 = new byte[3];
            var sendData04 = new byte[91];
            var sendData06 = new byte[54];
            Array.Copy(group02.Data, 0, sendData01, 0, sendData01.Length);
            Array.Copy(group02.Data, 0x14A, sendData03, 0, sendData03.Length);
            Array.Copy(group02.Data, 0x14F, sendData04, 0, sendData04.Length);
            Array.Copy(group02.Data, 0x1CA, sendData06, 0, sendData06.Length);
            //发送数据
            SendPackage(GetPackage(sendData01, 0x02000000, 50, 0, 0, 0), isPublicD, listEquip, isBroad, 30 * 1000);
            SendPackage(GetPackage(sendData03, 0x0200014A, 50, 0, 0, 0), isPublicD, listEquip, isBroad, 30 * 1000);
            SendPackage(GetPackage(sendData04, 0x0200014F, 50, 0, 0, 0), isPublicD, listEquip, isBroad, 30 * 1000);
            SendPackage(GetPackage(sendData06, 0x020001CA, 50, 0, 0, 0), isPublicD, listEquip, isBroad, 30 * 1000);
            // Unit-correction xbit data exists only on the non-MG20 path and is sent separately to
            // 0x02000537.
            if (sendDataForUnitCorrection != null)
            {
                //单元校正Xbit参数独立下发
                SendPackage(GetPackage(sendDataForUnitCorrection, 0x02000537, 50, 0, 0, 0), isPublicD, listEquip, isBroad, 30 * 1000);
            }
        }

        /// <summary>
        /// 02频率版本区替换
        /// </summary>
        /// <param name="chip"></param>
        /// <param name="datas"></param>
        private void ReplaceFrequencyVersion(IChipCommon chip, byte[] datas)
        {
            // Byte 130 is the one written, so arrays shorter than 131 bytes are left alone.
            if (chip == null || datas == null || datas.Length < 131)
            {
                return;
            }
            Dictionary<FreVerionEnum, byte> freVersionConvert = new Dictionary<FreVerionEnum, byte>
            {
                { FreVerionEnum.Simple_80K_8Bit, 0x02 },//8bit
                { FreVerionEnum.Simple_80K_16Bit, 0x01 },//16bit
                { FreVerionEnum.Vsync_1B, 0x03 },
                { FreVerionEnum.Single_IC_Gamma, 0x05 },
                { FreVerionEnum.ScanCBB, 0x06 },
            };
            // Versions missing from the map leave byte 130 as it was, and then whatever the group
            // data held is sent.
            if (freVersionConvert.ContainsKey(chip.ChipPlugin.VsFreqVersion))
            {
                datas[130] = freVersionConvert[chip.ChipPlugin.VsFreqVersion];//替换频率版本
            }
        }
        //判断是否是0200开头。
        private bool IsAddrStartWith0200(long addr)
        {
            // Shift binds tighter than AND, so this tests bits 16–31. For example, 0x020001F9 >>
            // 16 is 0x0200, which is 512, so it returns true.
            return ((addr >> 16 & 0XFFFF) == 512);
        }
    }
}
