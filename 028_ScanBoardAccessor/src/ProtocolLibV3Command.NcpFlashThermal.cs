/*
 * Builds byte payloads from the card's state and sends each one with GetPackage and SendPackage,
 * passing isPublicD, listEquip and isBroad through unchanged. SetNcpSpace fills NewGammaParam for
 * the selected chip mode and serializes NcpSpace into one buffer. It then sends slices of that
 * buffer, plus brightness, low-gray, chip version and MG20 flags, in a fixed order.
 * SetFlashPackage and SetFlashExtendPackage write the module flash table, in a fixed or a variable
 * record size, to the same address. SendThermal sends temperature calibration data and keeps the
 * last decompressed table in ConstValue.TempCalibrationData, so it can tell when the table has
 * changed.
 */
using Nova.SelnoTor.Plugins.ChipCommon.Helper.ImageQuality;
using Common.ImageQuality.Helper;
using Nova.DMLayer.Object;
using Nova.DMLayer.Common;
using System;
using System.Collections.Generic;
using ProtocalLibComomon;
using Nova.DMLayer.Object.ScanBoard;
using Nova.DMLayer.Object.ModuleFlash;
using ScanBoardAccessor.Opration;
using Nova.SampleFrameWork.Utilities;
using Common.Log;
using SI.ControllerMode.Equipment;
using Singleton;
using Common.Params;
using Common.SmartSetting;
using Nova.DMLayer.Object.TemperatureCalibration;
using Nova.DMLayer.Object.ChipManager;
using Nova.SampleFrameWork.Common;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using ChipCommon.Interfaces;
using Common.ImageQuality;
using Common.ImageQuality.CommonData;
using System.Linq;
using static ScanBoardAccessor.Opration.ImageQuiltyHelper;
using System.Runtime.InteropServices.ComTypes;

namespace ScanBoardAccessor
{
    public partial class ProtocolLibV3Command : IParamCommand
    {
        /// <summary>
        /// Returns at once when card.NcpSpace is null. isSend reaches only ConvertSpacetoData; the
        /// other three arguments go to every SendPackage call below.
        /// </summary>
        private void SetNcpSpace(bool isPublicD = true, List<SI.ControllerMode.Equipment.AbstractEquipment> listEquip = null, bool isBroad = false, bool isSend = true)
        {
            if (card.NcpSpace == null)
                return;

            CovertOperate.UpdateCardSoft(card);

            // The 22-bit branch runs only when IsFromOther is false and IsSupportNew22bit is set.
            // Otherwise gamma_comp is reset to 0 and lowgray_set to 2, and NcpSpace's 22-bit
            // fields are left as they are.
            if (!Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.IsFromOther && ConstFunctionList.Instance.IsSupportNew22bit)
            {
                List<Tuple<string, ModelCommonParam>> allModelParams = new List<Tuple<string, ModelCommonParam>>();
                ImageQuiltyHelper.GetModelCommonParams(card, ref allModelParams);
                var imageList = ImageQuiltyHelper.GetConfigByJson(card);

                // Reads a "ModeName" property on each key by reflection and compares it with the
                // selected mode name. If nothing matches, FirstOrDefault gives a default pair with
                // a null Value, and the check below skips the block.
                var imageTemp = imageList.FirstOrDefault(x => x.Key.GetType().GetProperty("ModeName")?.GetValue(x.Key, null).ToString() == card.Modes[card.SelectChipModelIndex]);
                ImageEngineCollectInfo imageCollectConfig = imageTemp.Value;

                if (imageCollectConfig != null && allModelParams != null && allModelParams.Any())
                {
                    // Pairs the model parameters with the config by mode name. GrayNumber becomes
                    // gamma_comp and GrayCoefficient becomes lowgray_set. Both are also stored in
                    // NcpSpace as ushort before NcpSpace is serialized below.
                    var modelTemp = allModelParams.FirstOrDefault(x => x.Item1 == imageTemp.Key.ModeName);
                    if (modelTemp != null && modelTemp.Item2 != null)
                    {
                        NewGammaParam.gamma_comp = modelTemp.Item2.GrayNumber;
                        if (imageCollectConfig.ImageQualityConfig == null)
                        {
                            // Without an ImageQualityConfig, the fixed value 0x12 is used as the
                            // bit depth. Otherwise SelectBitDepth from the config is used.
                            NewGammaParam.data_path_bit_depth = 0x12;
                        }
                        else
                        {
                            NewGammaParam.data_path_bit_depth = imageCollectConfig.ImageQualityConfig.SelectBitDepth;
                        }

                        NewGammaParam.lowgray_set = modelTemp.Item2.GrayCoefficient;
                        card.NcpSpace.Open22bitGrayCoefficient = (ushort)NewGammaParam.lowgray_set;
                        card.NcpSpace.Open22bitGrayNumber = (ushort)NewGammaParam.gamma_comp;
                    }
                }
            }
            else
            {
                NewGammaParam.gamma_comp = 0;
                NewGammaParam.lowgray_set = 2;
            }

            // NcpSpace is serialized once, and each helper cuts its own section out of the same
            // buffer. The sections are sent one by one, each to its own address, in the order
            // written.
            byte[] buffer = CovertOperate.ConvertSpacetoData(card.NcpSpace, isSend);
            byte[] cabinetdata = CovertOperate.GetCabnietData(buffer);
            byte[] Commondata = CovertOperate.CommonData(buffer);
            byte[] UtfData = CovertOperate.UTFData(buffer);
            byte[] brightnessData = CovertOperate.GetBrightnessInfo(buffer);
            byte[] new22bitData = CovertOperate.Get22bitNewInfo(buffer);
            byte[] lS_GammaData = CovertOperate.GetLSGammaData(buffer);

            SendPackage(GetPackage(cabinetdata, 0x06000200, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
            SendPackage(GetPackage(Commondata, 0x060003FF, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
            SendPackage(GetPackage(UtfData, 0x060003CA, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
            SendPackage(GetPackage(brightnessData, 0x060003CC, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
            SendPackage(GetPackage(new22bitData, 0x060003D1, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
            // The LS gamma section is optional and is sent only when the helper returns a
            // non-empty array. A null array also skips it, because the lifted comparison null > 0
            // is false. It goes to the 22-bit address plus 0xD.
            if (lS_GammaData?.Length > 0)
            {
                SendPackage(GetPackage(lS_GammaData, 0x060003D1 + 0xD, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
            }

            // Stays two zero bytes when over-drive data is missing, switched off, or the selected
            // mode index is out of range. When set, the value is little-endian, so BrightnessCur
            // 0x1234 is sent as {0x34, 0x12}.
            byte[] brightness = new byte[2];
            if (card.MutiModeBrightnessOverDive != null && card.MutiModeBrightnessOverDive.BrightnessOverDiveList != null)
            {
                if (card.SelectChipModelIndex < card.MutiModeBrightnessOverDive.BrightnessOverDiveList.Count)
                {
                    var overdivedata = card.MutiModeBrightnessOverDive.BrightnessOverDiveList[card.SelectChipModelIndex].BrightnessOverDive;
                    if (overdivedata.IsBrightnessOverDive)
                    {
                        brightness = new byte[]
                        {
                            (byte)(overdivedata.BrightnessCur & 0xFF), (byte)(overdivedata.BrightnessCur >> 0x8 & 0xFF)
                        };
                    }
                }
            }
            SendPackage(GetPackage(brightness, 0x060003FD, 0, 0, 0, 0), isPublicD, listEquip, isBroad);

            // Only the first module's driver chip type is looked up, so ModuleInfos must have at
            // least one entry. The chip's IsLowGrayCorrection flag picks the byte 0x85 or 0x80.
            var imageCollectInfo = Singleton.NormalSingleton<Nova.DMLayer.Object.ChipManager.ChipManager>.Instance.GetChipBaseProp((Nova.DMLayer.Common.ModuleChipType)card.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);
            byte[] bufferLowOn = new byte[] { (byte)(imageCollectInfo.IsLowGrayCorrection ? 0x85 : 0x80) };
            SendPackage(GetPackage(bufferLowOn, 0x060003DD, 0, 0, 0, 0), isPublicD, listEquip, isBroad);

            // 灰阶芯片版本信息下发
            if (card.ConstData.DriverChipVersion != null)
            {
                // Three bytes, with 80 added to the main version. For example, version 2.3.1 is
                // sent as {82, 3, 1}. The casts keep only the low byte of each value.
                byte[] bytes = new byte[]
                {
                   (byte)(80 + card.ConstData.DriverChipVersion.MainVer),
                   (byte)card.ConstData.DriverChipVersion.SubVer,
                   (byte)card.ConstData.DriverChipVersion.Revision,
                };
                SendPackage(GetPackage(bytes, 0x06000387, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
            }

            if (ImageEngineHelper.IsMG20Link())
            {
                // The flag byte is 0x02 only when three conditions all hold, and 0x00 otherwise.
                // Every chip's image quality must report MG20 collected; an empty collection
                // counts as yes, because All is true on empty, and a null one counts as no. The
                // selected chip must be an ITBSChipCommon with PAM open. The first collect info
                // that has MagicGrayInfo must have IsOMagicGray set.
                bool isAllMagicBrigntnessYes = card?.ChipListImageQuality?.Values?.All(i => i.CheckMG20Collected()) == true;
                ITBSChipCommon chipTBS = card.ChipList[card.SelectChipModelIndex] as ITBSChipCommon;
                var imageColInfo = ImageEngineHelper.GetImageEngineCollectInfosFromCard().FirstOrDefault(x => x.MagicGrayInfo != null);
                bool isPAMOpen = chipTBS != null ? chipTBS.IsPAMOpen() : false;
                bool isOMagicGray = imageColInfo != null && imageColInfo.ImageQualityConfig?.IsOMagicGray == true;
                byte[] mgbytes = new byte[] { (byte)(isAllMagicBrigntnessYes && isPAMOpen && isOMagicGray ? 0x02 : 0x00) };
                SendPackage(GetPackage(mgbytes, 0x060003E1, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
            }

            // This single 0x01 byte is always the last write, after all the sections and flags
            // above.
            SendPackage(GetPackage(new byte[] { 0x01 }, 0x060003E5, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
        }

        /// <summary>
        /// Writes a 16-byte header followed by one 16-byte record per flash message, sorted by
        /// FlashX, then FlashY. Any exception, including one raised while sending, is logged and
        /// not rethrown.
        /// </summary>
        private void SetFlashPackage(bool isPublicD = true, List<SI.ControllerMode.Equipment.AbstractEquipment> listEquip = null, bool isBroad = false)
        {
            if (card.ConstData.ModuleFlashInfo.FlashMessages == null)
                return;
            try
            {
                List<FlashMessageInfo> newList = card.ConstData.ModuleFlashInfo.FlashMessages.AsEnumerable().OrderBy(r => r.FlashX).ThenBy(r => r.FlashY).ToList();

                // One record per message plus the header; for example, 3 messages give 3 * 16 + 16
                // = 64 bytes.
                var contentLen = newList.Count * 16 + 16;
                int flashNum = 0;
                byte[] content = new byte[contentLen];

                content[0] = (byte)card.ConstData.ModuleFlashInfo.TopOInfoValidL;
                content[1] = (byte)card.ConstData.ModuleFlashInfo.TopOInfoValidH;
                // Header byte 2 counts only messages whose BusIndex is not 255. Those messages
                // still get a record in the loop below. The cast keeps only the low byte, so a
                // count of 256 or more wraps.
                foreach (var mess in card.ConstData.ModuleFlashInfo.FlashMessages)
                {
                    if (mess.BusIndex == 255)
                        continue;
                    flashNum++;
                }
                content[2] = (byte)flashNum;
                for (int i = 0; i < newList.Count; i++)
                {
                    // Record layout: byte 0 is 5 when FlashExist is set, else 0; byte 3 is
                    // BusIndex; bytes 4 to 15 hold the data groups.
                    content[16 * (i + 1)] = (byte)(newList[i].FlashExist ? 5 : 0);
                    content[16 * (i + 1) + 3] = (byte)newList[i].BusIndex;
                    for (int ii = 0; ii < newList[i].AllDataGroups.Count; ii++)
                    {
                        content[16 * (i + 1) + 4 + ii] = (byte)newList[i].AllDataGroups[ii];
                    }
                    // Fills the unused group slots with 255. For example, 3 groups fill bytes 4 to
                    // 6 and leave bytes 7 to 15 at 255. When there are 12 or more groups, this
                    // loop does not run.
                    for (int ii = 0; ii < 12 - newList[i].AllDataGroups.Count; ii++)
                    {
                        content[16 * (i + 1) + 4 + newList[i].AllDataGroups.Count + ii] = 255;
                    }
                }
                SendPackage(GetPackage(content, 0x03005000, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo() { Caption = "SetFlashPackage", Content = ex.Message });
            }
        }

        /// <summary>
        /// Same table as SetFlashPackage, written to the same address, but each record is
        /// maxGroupLen + 4 bytes long and header byte 3 carries maxGroupLen. With no messages, Max
        /// throws, and the exception is caught and logged without anything being sent.
        /// </summary>
        private void SetFlashExtendPackage(bool isPublicD = true, List<SI.ControllerMode.Equipment.AbstractEquipment> listEquip = null, bool isBroad = false)
        {
            if (card.ConstData.ModuleFlashInfo.FlashMessages == null)
                return;
            try
            {
                List<FlashMessageInfo> newList = card.ConstData.ModuleFlashInfo.FlashMessages.AsEnumerable().OrderBy(r => r.FlashX).ThenBy(r => r.FlashY).ToList();
                // The record width comes from the largest GroupNum of all messages, not from
                // AllDataGroups.Count, which the loops below use to fill the record.
                var maxGroupLen = card.ConstData.ModuleFlashInfo.FlashMessages.ToList().Select(x => x.GroupNum).Max();
                if (maxGroupLen % 4 != 0)
                {
                    // Rounds up to a multiple of 4. For example, a maximum of 10 becomes 12,
                    // giving 16-byte records, and 13 becomes 16, giving 20-byte records.
                    maxGroupLen = (byte)(Math.Ceiling(maxGroupLen / 4f) * 4);
                }
                var contentLen = newList.Count * (maxGroupLen + 4) + 16;
                int flashNum = 0;
                byte[] content = new byte[contentLen];

                content[0] = (byte)card.ConstData.ModuleFlashInfo.TopOInfoValidL;
                content[1] = (byte)card.ConstData.ModuleFlashInfo.TopOInfoValidH;
                foreach (var mess in card.ConstData.ModuleFlashInfo.FlashMessages)
                {
                    if (mess.BusIndex == 255)
                        continue;
                    flashNum++;
                }
                content[2] = (byte)flashNum;
                content[3] = maxGroupLen;
                for (int i = 0; i < newList.Count; i++)
                {
                    content[16 + i * (maxGroupLen + 4)] = (byte)(newList[i].FlashExist ? 5 : 0);
                    content[16 + i * (maxGroupLen + 4) + 3] = (byte)newList[i].BusIndex;
                    for (int ii = 0; ii < newList[i].AllDataGroups.Count; ii++)
                    {
                        content[16 + i * (maxGroupLen + 4) + 4 + ii] = (byte)newList[i].AllDataGroups[ii];
                    }
                    // Pads each record with 255 up to maxGroupLen, so shorter messages keep the
                    // shared record width.
                    for (int ii = 0; ii < maxGroupLen - newList[i].AllDataGroups.Count; ii++)
                    {
                        content[16 + i * (maxGroupLen + 4) + 4 + newList[i].AllDataGroups.Count + ii] = 255;
                    }
                }
                SendPackage(GetPackage(content, 0x03005000, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
            }
            catch (Exception ex)
            {
                // The caption is the same one SetFlashPackage uses.
                LogHelper.WriteLog(new MsgInfo() { Caption = "SetFlashPackage", Content = ex.Message });
            }
        }

        /// <summary>
        /// Does nothing unless TemperatureCalibrationInfoNew and its Data are both set. isSendData
        /// only controls the two-byte writes to 0x20001F9.
        /// </summary>
        private void SendThermal(bool isNcp, bool isPublicD = true, List<SI.ControllerMode.Equipment.AbstractEquipment> listEquip = null, bool isBroad = false, bool isSendData = true)
        {
            if (card.TemperatureCalibrationInfoNew != null && card.TemperatureCalibrationInfoNew.Data != null)
            {
                var tempInfo = card.TemperatureCalibrationInfoNew;
                var tempZipFiles = ZipUtils.DecompressionData(tempInfo.Data);

                // The first decompressed entry is compared with the cached table, and the cache is
                // replaced when they differ. An empty archive makes isSameData false, so the
                // framing writes below are still sent, without any file.
                bool isSameData = tempZipFiles.Count > 0 && Helper.ByteArraysEqual(tempZipFiles.ElementAt(0).Value, ConstValue.TempCalibrationData);
                if (tempZipFiles.Count > 0 && !isSameData)
                {
                    ConstValue.TempCalibrationData = tempZipFiles.ElementAt(0).Value;
                }

                // The big table is resent when isNcp is true, either ConstValue send flag is set,
                // or the data changed. The 0x05 and 0x00 writes to the same address wrap the file
                // transfer and the execute command sent between them.
                if (isNcp || ConstValue.IsFirstSendBigTable || ConstValue.IsSendBigTable || !isSameData)
                {
                    SendPackage(GetPackage(new byte[] { 0x05 }, 0x01000075, 10, 0, 0, 0), isPublicD, listEquip, isBroad);
                    // Send file data
                    if (tempZipFiles.Count > 0)
                    {
                        SendPackage(GetPackage(tempZipFiles.ElementAt(0).Value, 0x2C000000, 0, 0, 0, 0), isPublicD, listEquip, isBroad);

                        //执行
                        SendPackage(GetPackage(new byte[1], 0x010000F0, 300, 1700, 1000, 0), isPublicD, listEquip, isBroad);
                    }
                    SendPackage(GetPackage(new byte[] { 0x0 }, 0x01000075, 10, 0, 0, 0), isPublicD, listEquip, isBroad);
                }

                // new temp cali
                if (!card.TemperatureCalibrationInfoNew.CalcSuccess)
                    tempInfo = new TemperatureCalibrationInfoNew();

                // When CalcSuccess is false, tempInfo has already been replaced by a new default
                // instance. The cabinet data and the prediction data are then built from those
                // defaults, and the negated flag is passed along. The correctionParm flags choose
                // which builder is used.
                byte[] cabData = (tempInfo.correctionParm.IsCabinetCorrect || tempInfo.correctionParm.IsCabinetCorrect3_1FromFile)
                                    ? SendDataToTemp(tempInfo, !card.TemperatureCalibrationInfoNew.CalcSuccess, isNcp)
                                    : SendDataToTempFor3_0(tempInfo, !card.TemperatureCalibrationInfoNew.CalcSuccess);

                //predict
                byte temp = (byte)((ConstFunctionList.Instance.ThermalV3 && tempInfo.IsSwitch) ? 0x51 : 0x50);

                // Starts from 0x50, or 0x51 when ThermalV3 is on and IsSwitch is set. Bit 1 is
                // then set or cleared according to low-gray correction. For example, 0x51 with low
                // gray on becomes 0x53.
                if (ConstFunctionList.Instance.IsSupportLowCorrection && card?.ConstData?.CabinetConstructionInfo?.PropertySet?.FourthCorrectParameter?.LowGrayCorrectEn == true)
                {
                    temp = (byte)(0x2 | temp);
                }
                else
                {
                    temp = (byte)(~0x2 & temp);
                }

                // Stays 512 zero bytes when the LUT has more than 256 entries, and that case is
                // logged. Otherwise each entry keeps its low 16 bits and is packed as 2 bytes in
                // the platform's byte order; for example, 100 entries give 200 bytes.
                byte[] predu16Data = new byte[512];
                if (tempInfo.correctionParm.InDivisionLutRdData.Length > 256)
                {
                    LogHelper.WriteLog(new MsgInfo() { Caption = "文件内容错误", Content = $"校正传入的温度预测数据长度大于0x200", ErrLevel = ErrLevel.High });
                }
                else
                {
                    ushort[] inDivUshortArr = new ushort[512];
                    for (int i = 0; i < tempInfo.correctionParm.InDivisionLutRdData.Length; i++)
                    {
                        inDivUshortArr[i] = (ushort)(tempInfo.correctionParm.InDivisionLutRdData[i] & 0xFFFF);
                    }
                    predu16Data = new byte[tempInfo.correctionParm.InDivisionLutRdData.Length * sizeof(ushort)];
                    System.Buffer.BlockCopy(inDivUshortArr, 0, predu16Data, 0, predu16Data.Length);
                }

                // Cabinet data and the prediction LUT are sent whether or not the calculation
                // succeeded.
                SendPackage(GetPackage(cabData, 0x45000200, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                SendPackage(GetPackage(predu16Data, 0x45000000, 0, 0, 0, 0), isPublicD, listEquip, isBroad);

                // On success, the blend mode and the 0x05 enable are sent. The predict command
                // carries ThermaCalBlendPara as its second byte only when IsPullRod is set. The
                // version byte is 0x02 for an empty or "3.1" version, otherwise 0.
                if (card.TemperatureCalibrationInfoNew.CalcSuccess)
                {
                    SendPackage(GetPackage(new byte[] { (byte)tempInfo.BlendMode }, 0x06000353, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                    SendPackage(GetPackage(new byte[] { 0x05 }, 0x0600034E, 0, 0, 0, 0), isPublicD, listEquip, isBroad);

                    if (isSendData)
                        SendPackage(GetPackage(new byte[] { temp, (bool)tempInfo.IsPullRod ? tempInfo.ThermaCalBlendPara : (byte)0 }, (uint)0x20001F9, 100, 0, 0, 0), isPublicD, listEquip, isBroad);

                    if (string.IsNullOrEmpty(tempInfo.correctionParm.Version) || string.Equals(tempInfo.correctionParm.Version, "3.1"))
                        SendPackage(GetPackage(new byte[] { 0x02 }, 0x06000394, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                    else
                        SendPackage(GetPackage(new byte[] { 0x0 }, 0x06000394, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                }
                else
                {
                    // Without a successful calculation, a legacy TempCalibrationInfo that has both
                    // data and a file name gets the enable writes. Otherwise all three registers
                    // are zeroed, and the predict command is sent with a zero second byte.
                    if (card.TempCalibrationInfo.Data != null && card.TempCalibrationInfo.Data.Length > 0 && !string.IsNullOrEmpty(card.TempCalibrationInfo?.FileName))
                    {
                        SendPackage(GetPackage(new byte[] { 0x05 }, 0x0600034E, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                        SendPackage(GetPackage(new byte[] { 0xC0 }, 0x45000200, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                        SendPackage(GetPackage(new byte[] { 0x01 }, 0x06000394, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                    }
                    else
                    {
                        SendPackage(GetPackage(new byte[] { 0x0 }, 0x0600034E, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                        SendPackage(GetPackage(new byte[] { 0x0 }, 0x06000353, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                        SendPackage(GetPackage(new byte[] { 0x0 }, 0x06000394, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                        if (isSendData)
                            SendPackage(GetPackage(new byte[] { temp, 0x00 }, (uint)0x20001F9, 100, 0, 0, 0), isPublicD, listEquip, isBroad);
                    }
                }
            }
        }
    }
}
