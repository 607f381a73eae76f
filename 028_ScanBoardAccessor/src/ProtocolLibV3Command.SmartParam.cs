/*
 * Builds and sends the register packages that push scan-board parameters to a receiver card, plus
 * a set of single-register setters used during smart setting. SendScanBordSmartParam sets the
 * isSaveFile flag, clears binPackAge, and calls SendPackage in a fixed order: blanking, fixed
 * packages, base and size parameters, gamma and P615 data, the recorded package lists held by the
 * ThirdGenerationScanBoardAccessorNew singleton, then a recompute, reset and brightness restore.
 * After building the sequence it takes one of three paths. It returns for the NCP path, sends
 * binPackAge as one bin page over a WIFI connection, or otherwise sends each collected package in
 * turn. Most setters log, send one package on the public path and return the send result.
 */
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Common.Log;
using Common.Params;
using Common.SmartSetting;
using Common.SmartSetting.Interface;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ChipManager;
using Nova.DMLayer.Object.ScanBoard;
using SyveTra.GigabitSystem.DataClass;
using Nova.SampleFrameWork.Common;
using Nova.SILayer.HardwareWrapper;
using SelnoTor.Bin;
using ProtocalLibComomon;
using ScanBoardAccessor.CommonMode;
using ScanBoardAccessor.Opration;
using Singleton;
using SI.ControllerMode;
using SI.ControllerMode.Equipment;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ScanBoardAccessor
{
    public partial class ProtocolLibV3Command : IParamCommand
    {
        #region 智能设置总入口

        /// <summary>
        /// Pushes the full parameter set for the selected chip model. It returns an early failure
        /// code, Success for the NCP path, or the result of the final transport step. isPublicD,
        /// listEquip and isBroad are passed through to most SendPackage calls, but the gamma send
        /// and the final per-package loop use fixed arguments instead.
        /// </summary>
        public PackageResult SendScanBordSmartParam(bool isSmart, bool isPublicD = true, List<AbstractEquipment> listEquip = null, bool isBroad = false, bool isNCP = false, bool isChannel = false)
        {
            // A card without chips stops here, before isSaveFile or binPackAge are touched.
            if (card == null || card.ChipList == null || card.ChipList.Count <= 0)
                return PackageResult.ReceiverCardChipIsNull;
            // isSaveFile stays true until one of the exits below. Every return after this point
            // clears it first, either directly or through RestoreDisplayAfterAbort.
            isSaveFile = true;
            binPackAge.Clear();

            // All four views are `as` casts of the same selected chip entry, so each is null when
            // that chip does not implement the interface. gammFunction is checked before use,
            // while specialInfo and ics are handed on as they are.
            var cbbInfo = card.ChipList[card.SelectChipModelIndex] as IChipCommon;
            var specialInfo = card.ChipList[card.SelectChipModelIndex] as IGetICSpecialPackages;

            var gammFunction = card.ChipList[card.SelectChipModelIndex] as ICommonCbbInterface;
            var ics = card.ChipList[card.SelectChipModelIndex] as ICommunication2;

            #region 先发送设置节点的命令

            IDecodeCbbInterface decodeCbbInterface = null;
            // The decoder interface is taken only from the code chip at cbbInfo.SelectIndex, and
            // only when the code chip list is non-empty. Otherwise decodeCbbInterface stays null
            // and the RAM table rewrite below is skipped.
            if (cbbInfo.CodeChipList.Any() && cbbInfo.CodeChipList[cbbInfo.SelectIndex] is IDecodeCbbInterface)
                decodeCbbInterface = cbbInfo.CodeChipList[cbbInfo.SelectIndex] as IDecodeCbbInterface;

            #region 先黑屏
            // The three logged sends write zero to the two brightness registers labelled as
            // blanking and two bytes to the over-drive register, so the screen is dark before
            // parameters change. The same three packages are sent again after the direct-write
            // package below.
            LogHelper.WriteLog(new MsgInfo() { Caption = "YM>>智能全设置", Content = string.Format("设置亮度黑屏：{0}>>>>{1}", 0x02000001.ToString("X8"), 0), ErrLevel = ErrLevel.Fatal });
            SendPackage(GetPackage(new byte[1], 0x02000001, 0, 0, 0, 0), isPublicD, listEquip, isBroad,30000);
            LogHelper.WriteLog(new MsgInfo() { Caption = "YM>>智能全设置", Content = string.Format("设置亮度扩展黑屏：{0}>>>>{1}", 0x020001E6.ToString("X8"), 0), ErrLevel = ErrLevel.Fatal });
            SendPackage(GetPackage(new byte[1], 0x020001E6, 0, 0, 0, 0), isPublicD, listEquip, isBroad,30000);
            LogHelper.WriteLog(new MsgInfo() { Caption = "YM>>智能全设置", Content = string.Format("设置亮度超驱动：{0}>>>>{1}", 0x020004A2.ToString("X8"), new byte[] { 0, 0x40 }), ErrLevel = ErrLevel.Fatal });
            SendPackage(GetPackage(new byte[] { 0, 0x40 }, 0x020004A2, 0, 0, 0, 0), isPublicD, listEquip, isBroad,30000);
            // Chip properties come only from the driver chip type of the first module in the
            // cabinet.
            var moduleInfo = ChipManager.Instance.GetChipBaseProp((ModuleChipType)card.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);
            // A module with SupportCbb true counts only if the function list's IsSupportScanCbb is
            // also true. P615 support likewise needs both SupportP615 and IsSupportScanP615. A
            // null moduleInfo gives false.
            var supportCBB = (moduleInfo != null && ((moduleInfo.SupportCbb && ConstFunctionList.Instance.IsSupportScanCbb) || (moduleInfo.SupportP615 && ConstFunctionList.Instance.IsSupportScanP615)));
            if (supportCBB && gammFunction != null)
            {
                gammFunction.SetRegisterBadPoint(true);
            }
            #endregion


            // Collects the RAM tables and other scan-board data for this card. An empty RamTable
            // list aborts the whole setting with ReceiverCardChipIsNull.
            var allDataList = ScanBoardOperate.Instance.GetAllScanDBSendData(card, false, isSmart, false, true, true, isChannel);

            if (allDataList.RamTable.Count == 0)
            {
                RestoreDisplayAfterAbort(isPublicD, listEquip, isBroad);
                return PackageResult.ReceiverCardChipIsNull;
            }

            // Finds the decode chip marker whose ChipCode equals the cabinet's module decode chip
            // type. FirstOrDefault yields null when nothing matches, which skips the consistency
            // check.
            var decodeTypeIsCbb = ArrayChipMarker.Instance.GetDecodeChipInfo().FirstOrDefault(marker => marker.ChipCode == card.ConstData.CabinetConstructionInfo.ModuleDecodeChipType);
            if (moduleInfo != null && decodeTypeIsCbb != null)
            {
                // Example: moduleInfo.SupportCbb true with a marker whose IsDecodeTypeCbb is false
                // and ChipCode 5 returns ModuleDecodeTypeIsNotMatchChip. A marker with ChipCode 0
                // never fails the check.
                if (moduleInfo.SupportCbb != decodeTypeIsCbb.IsDecodeTypeCbb && decodeTypeIsCbb.ChipCode != 0)
                {
                    RestoreDisplayAfterAbort(isPublicD, listEquip, isBroad);
                    return PackageResult.ModuleDecodeTypeIsNotMatchChip;
                }
            }
            // The table at slot 3 is decoded once and the result is written to slots 3, 9, 15 and
            // 21, six apart. This runs only when a decoder interface was found and the table count
            // reaches SCANCBB_RAMTABLE_COUNT.
            if (decodeCbbInterface != null && allDataList.RamTable.Count >= SCANCBB_RAMTABLE_COUNT)
            {
                var ramData = decodeCbbInterface.GetDecodeRamTable(allDataList.RamTable[3], true);
                allDataList.RamTable[3] = ramData;
                allDataList.RamTable[9] = ramData;
                allDataList.RamTable[15] = ramData;
                allDataList.RamTable[21] = ramData;
            }

            #region 发送固定包
            // Address 0x010000C6 receives 0 here and 1 near the end of the method, so every
            // parameter package in between falls inside that pair.
            SendPackage(GetPackage(new byte[1], 0x010000C6, 50, 0, 0, 0), isPublicD, listEquip, isBroad,30000);  //直写模式关闭


            // Blanking is repeated here, after the direct-write package, with the same values as
            // the logged sends above.
            SendPackage(GetPackage(new byte[1], 0x02000001, 0, 0, 0, 0), isPublicD, listEquip, isBroad,30000);
            SendPackage(GetPackage(new byte[1], 0x020001E6, 0, 0, 0, 0), isPublicD, listEquip, isBroad,30000);
            SendPackage(GetPackage(new byte[] { 0, 0x40 }, 0x020004A2, 0, 0, 0, 0), isPublicD, listEquip, isBroad,30000);

            //前面的基础参数发送
            card.Scanboard02Info.SendDataDisplay = ReceiverCardOperate.Instance.ScanboardCbbData(card, isSmart);
            //下面的参数宽高等发送
            ScanBoardOperate.Instance.ScanDBSendPackageList(allDataList, card, isSmart, false, true, isNCP, isChannel);

            //发送GAMMA
            if (card.Scanboard02Info.SendDataDisplay != null && supportCBB && gammFunction != null)
            {
                // The gamma data built by ScanboardCbbData is passed to IReplacecbbAddress and
                // then sent to 0x02000800 with fixed public-path arguments, whatever the caller's
                // isPublicD, listEquip and isBroad are.
                gammFunction.IReplacecbbAddress(card.Scanboard02Info.SendDataDisplay, isSmart);
                SendPackage(GetPackage(card.Scanboard02Info.SendDataDisplay, 0x02000800, 0, 0, 0, 0), true, null, false, 30000);

            }
            // P615 registers depend only on the function-list flag, not on supportCBB, so they are
            // sent even when the module's chip properties were not found.
            if (ConstFunctionList.Instance.IsSupportScanP615)
            {
                SendPackage(GetPackage(card.ConstData.P615Info.P615Regs, 0x2D030000, 50, 0, 0, 0), isPublicD, listEquip, isBroad, 30000);
            }

            #endregion

            #region 仅LCT10B需要发送的数据包不进行删除
            // The `?.Count` comparison is false when the list is null, so a missing list skips the
            // loop. Entries addressed from 0x37000000 up to 0x37FFFFFF are never sent here.
            for (int i = 0; i < Singleton.NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.ScanBoardRecordNoSendParamsList?.Count; i++)
            {
                if (Singleton.NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.ScanBoardRecordNoSendParamsList[i].ScanBdAddr >= 0x37000000
                    && Singleton.NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.ScanBoardRecordNoSendParamsList[i].ScanBdAddr < 0x38000000)
                    continue;
                // The 500 ms after-over time is written into the singleton's own entry, so it
                // stays set for later calls that read the same list.
                if (Singleton.NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.ScanBoardRecordNoSendParamsList[i].ScanBdAddr == 0x01000013)
                {
                    Singleton.NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.ScanBoardRecordNoSendParamsList[i].AfterOverMillisecond = 500;  //LCTBUG-3300问题修改ccb缓存失败,缓存失败不生效问题
                }
                SendPackage(GetPackage(Singleton.NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.ScanBoardRecordNoSendParamsList[i].ParamsData,
                       Singleton.NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.ScanBoardRecordNoSendParamsList[i].ScanBdAddr,
                       Singleton.NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.ScanBoardRecordNoSendParamsList[i].DelayMillisecond,
                       Singleton.NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.ScanBoardRecordNoSendParamsList[i].OverMillisecond,
                       Singleton.NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.ScanBoardRecordNoSendParamsList[i].AfterOverMillisecond, 0), isPublicD, listEquip, isBroad,30000);
            }
            #endregion

            #region 参数发送

            SetDecodeParam(cbbInfo);
            SetICSpecialPackage(specialInfo);
            // isBigData records whether any big-data entry carried a non-empty payload, and it
            // decides below whether the recompute command is sent.
            var isBigData = false;
            for (int i = 0; i < Singleton.NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.BigDataNoSendParamsList?.Count; i++)
            {
                LogHelper.WriteLog(new MsgInfo() { Caption = "YM>>智能全设置", Content = string.Format("异形箱体包{2}：{0}>>>>{1}", Singleton.NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.BigDataNoSendParamsList[i].ScanBdAddr.ToString("X8"), string.Join("-", Singleton.NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.BigDataNoSendParamsList[i].ParamsData ?? new byte[0]), i), ErrLevel = ErrLevel.Fatal });
                // The mainboard entry gets a 10000 ms over time written back into the shared list
                // entry. With isChannel set, the grouping-complete package to 0x010000EE goes out
                // right before the mainboard package itself.
                if (Singleton.NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.BigDataNoSendParamsList[i].ScanBdAddr == 0x04000000)  //主板参数
                {
                    Singleton.NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.BigDataNoSendParamsList[i].OverMillisecond = 10000;
                    if (isChannel)
                        SendPackage(GetPackage(new byte[] { 0x5a }, 0x010000EE, 0, 500, 0, 0), isPublicD, listEquip, isBroad,30000);  //主板完成分组操作
                }

                // Entries with a null or empty payload are logged but not sent, and they do not
                // set isBigData.
                if (Singleton.NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.BigDataNoSendParamsList[i].ParamsData != null
                    && Singleton.NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.BigDataNoSendParamsList[i].ParamsData.Length != 0)
                {
                    SendPackage(GetPackage(Singleton.NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.BigDataNoSendParamsList[i].ParamsData,
                           Singleton.NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.BigDataNoSendParamsList[i].ScanBdAddr,
                           Singleton.NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.BigDataNoSendParamsList[i].DelayMillisecond,
                           Singleton.NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.BigDataNoSendParamsList[i].OverMillisecond,
                           Singleton.NormalSingleton<ThirdGenerationScanBoardAccessorNew>.Instance.BigDataNoSendParamsList[i].AfterOverMillisecond, 0), isPublicD, listEquip, isBroad,30000);
                    isBigData = true;
                }
            }
            // Example: a non-smart run that sent no big-data payload sends the recompute package
            // with a 5000 ms delay. A smart run, or any run that sent big data, skips it.
            if (!isSmart && !isBigData)
            {
                LogHelper.WriteLog(new MsgInfo() { Caption = "YM>>智能全设置", Content = string.Format("重算：{0}>>>>{1}", 0x01000012.ToString("X8"), 0), ErrLevel = ErrLevel.Fatal });
                SendPackage(GetPackage(new byte[1], 0x01000012, 5000, 0, 0, 0), isPublicD, listEquip, isBroad,30000);
            }

            #endregion

            // Closing order is the reset command, then brightness from the card's stored
            // BrightPercent, then 1 to 0x010000C6, which closes the pair opened before the fixed
            // packages.
            SetResetCommandOnReset(card, ics, isPublicD, listEquip, isBroad);
            SendNomalBright(card.VarData.DisplayParam.BrightPercent, false);
            SendPackage(GetPackage(new byte[] { 0x01 }, 0x010000C6, 0, 0, 0, 0), isPublicD, listEquip, isBroad,30000);
            #endregion
            // SaveCommand runs for every path that reaches this point. The NCP path then returns
            // Success without this method sending binPackAge itself.
            SaveCommand(string.Empty);
            if (isNCP) // 新C协议方式
            {
                isSaveFile = false;
                return PackageResult.Success;
            }
            var res = PackageResult.Unknown;

            //这要调用一下P的接口来更新状态
            if (Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentConnectionMode == EquipmentConnectionMode.WIFIConnection)
            {
                // Over WIFI, all collected packages in binPackAge are packed into one bin page and
                // sent as a single package with address 0. A failure is returned at once and
                // UpdateState is skipped.
                var data = new BinOperate().GetBinPage(binPackAge);
                isSaveFile = false;
                res = dataAccessor.SendBinData(GetPackage(data, 0, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                if (res != PackageResult.Success)
                    return res;

                // UpdateState is called unless the connected device name contains "M3".
                if (!Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.ConnectionDevice.Contains("M3"))
                    UpdateState();

            }
            else
            {
                isSaveFile = false;
                // The connection is checked both before and after the loop, so a link lost during
                // sending returns ConnectNotOpen instead of a package result.
                if (!IsConnected(isPublicD, listEquip, ref res))
                {
                    return PackageResult.ConnectNotOpen;
                }
                foreach (var package in binPackAge)
                {
                    // Packages go out in the order they were collected. The first failure is
                    // logged with its scan-board address and stops the loop, so res then holds
                    // that failure.
                    res = dataAccessor.SendDataSmartSetting(package, true, null, false);
                    if (res != PackageResult.Success)
                    {
                        LogHelper.WriteLog(new MsgInfo() { Caption = "libv3 SendScanBordSmartParam", ErrLevel = ErrLevel.None, Content = $"res当前的值变成了{res},地址为：{package.ScanboardAddr}" });
                        break;
                    }
                }
                if (!IsConnected(isPublicD, listEquip, ref res))
                {
                    return PackageResult.ConnectNotOpen;
                }
            }
            return res;
        }

        /// <summary>
        /// Leaves save mode when the full setting stops early. The blanking packages were only
        /// queued, never dispatched, so there is nothing on the card to bring back.
        /// </summary>
        private void RestoreDisplayAfterAbort(bool isPublicD, List<AbstractEquipment> listEquip, bool isBroad)
        {
            // Clearing the flag set at the start of SendScanBordSmartParam is all this does. Both
            // early returns that follow the blanking sends call it.
            isSaveFile = false;
        }

        /// <summary>
        /// 设置智能设置模式
        /// </summary>
        public PackageResult SetSmartMode(SmartSetMode smartMode)
        {
            // AutoMode is written as 0 and every other SmartSetMode as 2, in both the log and the
            // package.
            LogHelper.WriteLog(new MsgInfo() { Caption = "YM>>智能设置", Content = string.Format("设置接收卡智能设置模式：{0}>>>>{1}", 0x02000104.ToString("X8"), smartMode == SmartSetMode.AutoMode ? 0 : 2), ErrLevel = ErrLevel.Fatal });
            return SendPackage(GetPackage(new byte[] { (byte)(smartMode == SmartSetMode.AutoMode ? 0 : 2) }, 0x02000104, 0, 0, 0,0), true);
        }

        /// <summary>
        /// Writes the OE polarity register on the public path, sending 1 for Positive and 0 for any
        /// other value.
        /// </summary>
        public PackageResult SetOEPority(ModuleOEPolarityType OEPority)
        {
            LogHelper.WriteLog(new MsgInfo() { Caption = "YM>>智能设置", Content = string.Format("设置OE极性：{0}>>>>{1}", 0x0200000E.ToString("X8"), OEPority == ModuleOEPolarityType.Positive ? 1 : 0), ErrLevel = ErrLevel.Fatal });
            return SendPackage(GetPackage(new byte[] { (byte)(OEPority == ModuleOEPolarityType.Positive ? 1 : 0) }, 0x0200000E, 0, 0, 0,0), true);
        }
        /// <summary>
        /// 设置屏体的模式,kill 模式的设置
        /// </summary>
        public PackageResult SetKillMode(KillMode killMode)
        {
            // Only a KillMode whose integer value is 255 is sent as 255; all other values are sent
            // as 0.
            LogHelper.WriteLog(new MsgInfo() { Caption = "YM>>智能设置", Content = string.Format("设置屏体模式：{0}>>>>{1}", 0x02000100.ToString("X8"), (int)killMode == 255 ? 255 : 0), ErrLevel = ErrLevel.Fatal });
            return SendPackage(GetPackage(new byte[] { (byte)((int)killMode == 255 ? 255 : 0) }, 0x02000100, 0, 0, 0, 0), true);
        }

        /// <summary>
        /// Sends first and logs afterwards, so the log line carries the send result along with the
        /// byte.
        /// </summary>
        public PackageResult SetSerialRGBCode(byte data)
        {
            PackageResult result = SendPackage(GetPackage(new byte[] { data }, 0x020000DF, 0, 0, 0, 0), true);
            LogHelper.WriteLog(new MsgInfo() { Caption = "YM>>智能设置", Content = string.Format("设置串行灯板的RGBCode：{0}>>>>{1}>>>>{2}", 0x020000DF.ToString("X8"), string.Join("-", data), result), ErrLevel = ErrLevel.Fatal });
            return result;
        }

        /// <summary>
        /// Logs at debug level on entry and records a stack trace after sending, without logging
        /// the value itself.
        /// </summary>
        public PackageResult SetConcurrentRGBCode(byte data)
        {
            LogHelper.WriteLog("ProtocolLibV3Command.SetConcurrentRGBCode","进入智能设置发送0200005C，测试大发送卡死日志",ErrLevel.Debug);
            PackageResult result = SendPackage(GetPackage(new byte[] { data }, 0x0200005C, 0, 0, 0, 0), true);
            LogHelper.LogStackTrace("SetConcurrentRGBCode");
            return result;
        }

        /// <summary>
        /// Sends the byte to 0x0200087E without any logging.
        /// </summary>
        public PackageResult SetScancbbRGBCode(byte data)
        {
                return SendPackage(GetPackage(new byte[] { data }, 0x0200087E, 0, 0, 0, 0), true);
        }

        /// <summary>
        /// Writes the data-group count as a single unchanged byte.
        /// </summary>
        public PackageResult SetDataGroupInModule(byte dataGroup)
        {
            LogHelper.WriteLog(new MsgInfo() { Caption = "YM>>智能设置", Content = string.Format("设置灯板的数据组数：{0}>>>>{1}", 0x02000010.ToString("X8"), string.Join("-", dataGroup)), ErrLevel = ErrLevel.Fatal });
            return SendPackage(GetPackage(new byte[] { dataGroup }, 0x02000010, 0, 0, 0, 0), true);
        }

        public PackageResult ReloadScanParamFromSpiFlash()
        {
            LogHelper.WriteLog(new MsgInfo() { Caption = "YM>>智能设置", Content = string.Format("从Flash区域加载参数：{0}>>>>{1}", 0x01000010.ToString("X8"), string.Join("-", 0)), ErrLevel = ErrLevel.Fatal });

            // A missing card or cabinet info falls back to 512 for both width and height, which
            // also sets the delay below.
            int height = card?.ConstData?.CabinetConstructionInfo?.Height ?? 512;
            int width = card?.ConstData?.CabinetConstructionInfo?.Width ?? 512;

            // Pixel count times 4 is divided by 2048 rounding up, and each block adds 15 ms to a
            // 5000 ms base. Example: 512 x 512 gives 1048576 bytes, 512 blocks and 7680 ms, so
            // extraDelay is 12680. 100 x 100 gives 40000 bytes and 20 blocks, so extraDelay is
            // 5300.
            int extraDelay = 5000 + (width * height * 4 + 2048 - 1) / 2048 * 15;

            // Uses the five-argument GetPackage overload, with a 1000 ms delay, the computed over
            // time and a 100 ms after-over time.
            return SendPackage(GetPackage(new byte[1], 0x01000010, 1000, extraDelay, 100), true);
        }

        /// <summary>
        /// Packs up to eight group indices into four bytes, two per byte, with the even index in
        /// the low nibble. Example: {1, 2, 3} is padded to {1,2,3,0,0,0,0,0} and sent as 0x21,
        /// 0x03, 0x00, 0x00. Input beyond eight bytes is dropped, and null or empty input returns
        /// ParamIsNull.
        /// </summary>
        public PackageResult SetDataGroupSequenceInModule(byte[] dataGroupSequence)
        {
            if (dataGroupSequence == null || dataGroupSequence.Length == 0)
                return PackageResult.ParamIsNull;

            var temData = new byte[8];
            if (dataGroupSequence.Length > 8)
                Array.Copy(dataGroupSequence, temData, temData.Length);
            else
                Array.Copy(dataGroupSequence, temData, dataGroupSequence.Length);

            var data = new byte[temData.Length / 2];
            for (var i = 0; i < data.Length; i++)
            {
                // A value above 15 in an odd slot loses its high bits to the byte cast, and one in
                // an even slot ORs into the neighbour's high nibble.
                data[i] = (byte)(temData[i * 2] | (temData[i * 2 + 1] << 4));//解码芯片0x0115068B，根据解码芯片文档，这个寄存器是由低到高依次组成;
            }
            LogHelper.WriteLog(new MsgInfo() { Caption = "YM>>智能设置", Content = string.Format("设置灯板内数据组的驱动顺序：{0}>>>>{1}", 0x02000011.ToString("X8"), string.Join("-", data)), ErrLevel = ErrLevel.Fatal });
            return SendPackage(GetPackage(data, 0x02000011, 0, 0, 0, 0), true);
        }

        /// <summary>
        /// Always sends exactly eight bytes: longer input is cut to its first eight and shorter
        /// input is padded with zeros. Null or empty input returns ParamIsNull without sending.
        /// </summary>
        public PackageResult SetRowsCtrlByDataGroupInModule(byte[] rowsCtrlByDataGroup)
        {
            if (rowsCtrlByDataGroup == null || rowsCtrlByDataGroup.Length == 0)
                return PackageResult.ParamIsNull;

            var temData = new byte[8];
            if (rowsCtrlByDataGroup.Length > 8)
                Array.Copy(rowsCtrlByDataGroup, temData, temData.Length);
            else
                Array.Copy(rowsCtrlByDataGroup, temData, rowsCtrlByDataGroup.Length);
            LogHelper.WriteLog(new MsgInfo() { Caption = "YM>>智能设置", Content = string.Format("设置灯板内每组数据带载的行/列数：{0}>>>>{1}", 0x02000047.ToString("X8"), string.Join("-", temData)), ErrLevel = ErrLevel.Fatal });
            return SendPackage(GetPackage(temData, 0x02000047, 0, 0, 0, 0), true);
        }

        /// <summary>
        /// Same eight-byte cut-and-pad rule as the row-count setter, applied to start positions at
        /// 0x02000083.
        /// </summary>
        public PackageResult SetStartPositionOfDataGroupInModule(byte[] startPositionOfDataGroup)
        {
            if (startPositionOfDataGroup == null || startPositionOfDataGroup.Length == 0)
                return PackageResult.ParamIsNull;

            var temData = new byte[8];
            if (startPositionOfDataGroup.Length > 8)
                Array.Copy(startPositionOfDataGroup, temData, temData.Length);
            else
                Array.Copy(startPositionOfDataGroup, temData, startPositionOfDataGroup.Length);
            LogHelper.WriteLog(new MsgInfo() { Caption = "YM>>智能设置", Content = string.Format("设置灯板内每组数据带载的起始的行/列的位置：{0}>>>>{1}", 0x02000083.ToString("X8"), string.Join("-", temData)), ErrLevel = ErrLevel.Fatal });
            return SendPackage(GetPackage(temData, 0x02000083, 0, 0, 0, 0), true);
        }

        /// <summary>
        /// The data array goes out unchecked, with a 1000 ms over time and a 500 ms after-over
        /// time.
        /// </summary>
        public PackageResult SendTimeReset(byte[] data)
        {
            return SendPackage(GetPackage(data, 0xFA05004B, 0, 1000, 500, 0), true);//发送时序重置
        }
        /// <summary>
        /// Same timing as SendTimeReset, on a different register.
        /// </summary>
        public PackageResult SendStartCount(byte[] data)
        {
            return SendPackage(GetPackage(data, 0xFA05004A, 0, 1000, 500, 0), true);
        }

        /// <summary>
        /// 灯板内数据组的驱动方向
        /// </summary>
        public PackageResult SeModuleDataDirectionType(ModuleDataDirectionType dataDirectionType)
        {
            // LeftToRight is sent as 0 and every other direction as 1.
            LogHelper.WriteLog(new MsgInfo() { Caption = "YM>>智能设置", Content = string.Format("设置灯板内数据组的驱动方向：{0}>>>>{1}", 0x02000009.ToString("X8"), string.Join("-", dataDirectionType == ModuleDataDirectionType.LeftToRight ? 0 : 1)), ErrLevel = ErrLevel.Fatal });
            return SendPackage(GetPackage(new byte[] { (byte)(dataDirectionType == ModuleDataDirectionType.LeftToRight ? 0 : 1) },
                0x02000009, 0, 0, 0, 0), true);
        }


        /// <summary>
        /// The point table is logged at Debug level, unlike the Fatal level of the neighbouring
        /// setters, and sent as one package to 0x03000000.
        /// </summary>
        public PackageResult SetModulePointTable(byte[] data)
        {
            if (data == null || data.Length == 0)
                return PackageResult.ParamIsNull;
            LogHelper.WriteLog(new MsgInfo() { Caption = "YM>>智能设置", Content = string.Format("设置小表：{0}>>>>{1}", 0x03000000.ToString("X8"), string.Join("-", data)), ErrLevel = ErrLevel.Debug });
            return SendPackage(GetPackage(data, 0x03000000, 0, 0, 0, 0), true);
        }
        /// <summary>
        /// Sends the recompute package to 0x01000013 with a 2000 ms over time and a 250 ms
        /// after-over time. SendScanBordSmartParam gives the same address a 500 ms after-over time
        /// when it appears in the recorded list.
        /// </summary>
        public PackageResult SetSmartModeGenerateLineTable()
        {
            LogHelper.WriteLog(new MsgInfo() { Caption = "YM>>智能设置", Content = string.Format("发送智能设置重算命令：{0}>>>>{1}", 0x01000013.ToString("X8"), string.Join("-", 0)), ErrLevel = ErrLevel.Fatal });
            return SendPackage(GetPackage(new byte[1], 0x01000013, 0, 2000, 250), true);
        }
        /// <summary>
        /// Takes the packages from the first chip in ChipList, not the selected model used by
        /// SendScanBordSmartParam. A missing factory or an empty list returns
        /// ReceiverCardChipIsNull.
        /// </summary>
        public PackageResult SendParamBeforeDistribute(bool isPublicD = true, List<AbstractEquipment> listEquip = null, bool isBroad = false)
        {
            if (card == null || card.ChipList == null || card.ChipList.Count <= 0)
                return PackageResult.ReceiverCardChipIsNull;
            var factory = card.ChipList[0] as IChipSmartSettingStepFactory;
            if (factory == null)
                return PackageResult.ReceiverCardChipIsNull;
            var packages = factory.GetPackagesEnterDistributePoint<Block>();
            if (packages == null || packages.Count <= 0)
                return PackageResult.ReceiverCardChipIsNull;
            // Each package is sent with its own sleep, over and after-over times. Individual send
            // results are not checked, so the method returns Success once the loop ends.
            for (int i = 0; i < packages.Count; i++)
            {
                LogHelper.WriteLog(new MsgInfo() { Caption = "YM>>智能设置", Content = string.Format("描点前数据包{2}：{0}>>>>{1}", packages[i].RegisterAddr.ToString("X8"), string.Join("-", packages[i].Data), i), ErrLevel = ErrLevel.Fatal });
                SendPackage(GetPackage(packages[i].Data, packages[i].RegisterAddr, packages[i].SleepTime,
                        packages[i].OverTime, packages[i].AfterOverTime), isPublicD, listEquip, isBroad, 30000);
            }
            return PackageResult.Success;
        }
        #endregion
        /// <summary>
        /// 固化命令
        /// </summary>
        public PackageResult SolidParam(bool isPublicD = true, List<AbstractEquipment> listEquip = null, bool isBroad = false, byte[] data = null)
        {
            // Without data, a single zero byte is sent with a 15000 ms over time; supplied data
            // gets 2000 ms.
            int overTime = 0;
            if (data == null)
            {
                data = new byte[1];
                overTime = 15000;
            }
            else
            {
                overTime = 2000;
            }

            LogHelper.WriteLog(new MsgInfo() { Caption = "YM>>智能设置", Content = string.Format("固化：{0}>>>>{1}", 0x01000011.ToString("X8"), string.Join("-", data)), ErrLevel = ErrLevel.Fatal });
            // Sent on the public path with fixed arguments and a 15000 timeout, whatever
            // isPublicD, listEquip and isBroad were passed.
            return SendPackage(GetPackage(data, 0x01000011, 1000, overTime, 1000, 0), true, null, false, 15000);
        }
    }
}
