/*
 * Builds and sends parameter packets for third-generation scan boards. Most private helpers read
 * values from the receiver card in the `card` field or a passed card. They pack those values into
 * small byte arrays, mostly low byte first, and send them through GetPackage and SendPackage to
 * fixed addresses. SetMutiModeData is the main path: it sets isSaveFile and clears binPackAge,
 * issues a long fixed sequence of these sends, writes binPackAge to a text file, then transmits it
 * as one bin page or package by package. The choice depends on the selected connection mode.
 * SaveCommand and SaveMergeCommand append a readable dump of packages to a file under CommandFile
 * when IsSaveCMD is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Log;
using ProtocalLibComomon;
using ScanBoardAccessor.CommonMode;
using ScanBoardAccessor.Opration;
using SCConstManager = Nova.DMLayer.Object.ChipManager.ChipManager;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SILayer.HardwareWrapper;
using ThirdGenProtocolLib;
using Nova.SampleFrameWork.Common;
using Singleton;
using Commom.Helper;
using Common.Params;
using SI.ControllerMode.Equipment;
using Common.ImageQuality.CommonData;
using Nova.DMLayer.Object.ChipManager;
using System.Threading;
using Nova.DMLayer.Object.TemperatureCalibration;
using Nova.DMLayer.Object.CabinetPropertySet;
using ChipCommon.Interfaces;

namespace ScanBoardAccessor
{
    /// <summary>
    /// 3代协议库操作接口
    /// </summary>
    public partial class ProtocolLibV3Command : IParamCommand
    {
        #region 对外提供的三代设置参数方法

        /// <summary>
        /// Sends two temperature packages built from a newly created TemperatureCalibrationInfoNew,
        /// not from the card's stored one. The first goes to 0x45000200 and is built by
        /// SendDataToTemp. The second goes to 0x45000000 and is the prediction table as raw bytes.
        /// </summary>
        private void SendDefultHotTemp(bool isNCP, bool isPublicD = true, List<SI.ControllerMode.Equipment.AbstractEquipment> listEquip = null, bool isBroad = false, bool isSendData = true)
        {
            // The size check below allows at most 256 entries, so the 512-slot ushort buffer is
            // always large enough for the copy loop.
            TemperatureCalibrationInfoNew tempCalib = new TemperatureCalibrationInfoNew();
            // Stays as 512 zero bytes when the table is too long, so the 0x45000000 package is
            // still sent, but with zeros.
            byte[] TempArr1 = new byte[512];
            if (tempCalib.correctionParm.InDivisionLutRdData.Length > 256)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "文件内容错误",
                    Content = "校正传入的温度预测数据长度大于0x200",
                    ErrLevel = ErrLevel.Warning,
                });
            }
            else
            {
                ushort[] array1 = new ushort[512];
                for (int i = 0; i < tempCalib.correctionParm.InDivisionLutRdData.Length; i++)
                {
                    // Keeps only the low 16 bits of each entry; for example, 0x12345 becomes
                    // 0x2345.
                    array1[i] = (ushort)(tempCalib.correctionParm.InDivisionLutRdData[i] & 0xffff);
                }
                // Sized to two bytes per entry, so BlockCopy copies only the filled part of
                // array1. For example, 3 entries give a 6-byte array, and an empty table gives a
                // 0-byte array.
                TempArr1 = new byte[tempCalib.correctionParm.InDivisionLutRdData.Length * 2];

                // BlockCopy writes each ushort in the machine's byte order.
                System.Buffer.BlockCopy(array1, 0, TempArr1, 0, TempArr1.Length);
            }
            // The flag passed to SendDataToTemp is the negation of CalcSuccess on the card's own
            // calibration info.
            SendPackage(GetPackage(SendDataToTemp(tempCalib, !card.TemperatureCalibrationInfoNew.CalcSuccess, isNCP), 0x45000200, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
            SendPackage(GetPackage(TempArr1, 0x45000000, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
        }

        /// <summary>
        /// 下发动态引擎
        /// </summary>
        private void SendDynamicEngine( bool isPublicD = true, List<SI.ControllerMode.Equipment.AbstractEquipment> listEquip = null, bool isBroad = false)
        {
            // Either feature flag selects the branch that sends the card's BrightGain; otherwise a
            // fixed value goes to the same address 0x02000460.
            if (ConstFunctionList.Instance.IsSupportDynEngineV12|| ConstFunctionList.Instance.IsSupportPeakBrightness)
            {
                var peakDataConvert = new byte[2];

                // Low byte first, then high byte. A BrightGain of 0x0203 becomes 0x03, 0x02; bits
                // above 16 are dropped.
                peakDataConvert[0] = (byte)(card.NcpSpace.BrightGain & 0xff);
                peakDataConvert[1] = (byte)((card.NcpSpace.BrightGain >> 8) & 0xff);
                SendPackage(GetPackage(peakDataConvert, 0x02000460, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
            }
            else
            {
                var UnperSensitive = new byte[2];

                // Read low byte first, these two bytes form the fixed value 0x1000.
                UnperSensitive[0] = 0;
                UnperSensitive[1] = 0x10;
                SendPackage(GetPackage(UnperSensitive, 0x02000460, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
            }
        }

        /// <summary>
        /// Sends four 16-bit thresholds to 0x02000401. The values come from the card's fourth
        /// correction parameter when it is enabled, and a fixed table is sent otherwise. This
        /// method reads the `card` parameter, which hides the field of the same name.
        /// </summary>
        private void SendCardLowGaryData(ReceiverCard card, bool isPublicD = true, List<SI.ControllerMode.Equipment.AbstractEquipment> listEquip = null, bool isBroad = false)
        {
            CabinetCorrectionThreshold cabinetCorrectionThreshold = card.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold;
            if (card.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.Enable)
            {
                var blackData = new byte[8];
                // Each threshold takes two bytes, low then high, in the order R, G, B, V. A YRHigh
                // of 5000 (0x1388) gives 0x88, 0x13.
                blackData[0] = (byte)(cabinetCorrectionThreshold.YRHigh);
                blackData[1] = (byte)(cabinetCorrectionThreshold.YRHigh >> 8);
                blackData[2] = (byte)(cabinetCorrectionThreshold.YGHigh);
                blackData[3] = (byte)(cabinetCorrectionThreshold.YGHigh >> 8);
                blackData[4] = (byte)(cabinetCorrectionThreshold.YBHigh);
                blackData[5] = (byte)(cabinetCorrectionThreshold.YBHigh >> 8);
                blackData[6] = (byte)(cabinetCorrectionThreshold.YVHigh);
                blackData[7] = (byte)(cabinetCorrectionThreshold.YVHigh >> 8);
                SendPackage(GetPackage(blackData, 0x02000401, 0, 0, 0, 0), isPublicD, listEquip, isBroad);

            }
            else
            {
                var blackData = new byte[8];
                // Read as low/high pairs, the fixed table holds 0x1388 three times and then
                // 0x1288.
                blackData[0] = 0x88;
                blackData[1] = 0x13;
                blackData[2] = 0x88;
                blackData[3] = 0x13;
                blackData[4] = 0x88;
                blackData[5] = 0x13;
                blackData[6] = 0x88;
                blackData[7] = 0x12;
                // Unlike the enabled branch, this send passes 50 as the third GetPackage argument.
                SendPackage(GetPackage(blackData, 0x02000401, 50, 0, 0, 0), isPublicD, listEquip, isBroad);
            }
        }

        /// <summary>
        /// Sends six wash-paint gamma limits, low R/G/B then high R/G/B, as 12 bytes to 0x0200044C.
        /// When the feature is off, all 12 bytes are zero and 50 is passed as the third GetPackage
        /// argument.
        /// </summary>
        private void SendWashPaintParamData(ReceiverCard card, bool isPublicD = true, List<SI.ControllerMode.Equipment.AbstractEquipment> listEquip = null, bool isBroad = false)
        {
            CabinetCorrectionThreshold cabinetCorrectionThreshold = card.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold;
            if (cabinetCorrectionThreshold.WashPaintCorrctionEn)
            {
                var data = new byte[12];
                // Each gamma limit is divided by 4 (its two low bits are dropped) before packing.
                // For example, 1000 >> 2 = 250, which packs as 0xFA, 0x00.
                int WashPaintLowR = cabinetCorrectionThreshold.GammaWashPaintLowR >> 2;
                int WashPaintLowG = cabinetCorrectionThreshold.GammaWashPaintLowG >> 2;
                int WashPaintLowB = cabinetCorrectionThreshold.GammaWashPaintLowB >> 2;
                int WashPaintHighR = cabinetCorrectionThreshold.GammaWashPaintHighR >> 2;
                int WashPaintHighG = cabinetCorrectionThreshold.GammaWashPaintHighG >> 2;
                int WashPaintHighB = cabinetCorrectionThreshold.GammaWashPaintHighB >> 2;
                data[0] = (byte)WashPaintLowR;
                data[1] = (byte)(WashPaintLowR >> 8);
                data[2] = (byte)WashPaintLowG;
                data[3] = (byte)(WashPaintLowG >> 8);
                data[4] = (byte)WashPaintLowB;
                data[5] = (byte)(WashPaintLowB >> 8);
                data[6] = (byte)WashPaintHighR;
                data[7] = (byte)(WashPaintHighR >> 8);
                data[8] = (byte)WashPaintHighG;
                data[9] = (byte)(WashPaintHighG >> 8);
                data[10] = (byte)WashPaintHighB;
                data[11] = (byte)(WashPaintHighB >> 8);
                SendPackage(GetPackage(data, 0x0200044C, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
            }
            else
            {
                var data = new byte[12];
                SendPackage(GetPackage(data, 0x0200044C, 50, 0, 0, 0), isPublicD, listEquip, isBroad);
            }
        }


        /// <summary>
        /// Sends colour gamut data only when the image quality entry has both a target and an LED
        /// gamut and the conversion returns coefficients. Any exception is logged and swallowed, so
        /// a failure here does not stop the caller's sequence.
        /// </summary>
        private void SetColorGamutInfo()
        {
            try
            {
                var cripper = Helper.GetImageQualityList(card);
                if (cripper.Value?.ColorGamutInfo?.TargetColorGamnut != null && cripper.Value?.ColorGamutInfo?.LEDColorGamnut != null)
                {
                    // Item1 of the returned tuple holds the matrix coefficients that are split
                    // into low and high bytes below.
                    var temp = ColorManagerCoefConvert.GetICCMatrixCoef(cripper.Value.ColorGamutInfo);
                    if (temp != null && temp.Item1 != null && temp.Item1.Length > 0)
                    {
                        // byte1 has one extra leading byte for the switch flag, so the coefficient
                        // low bytes start at index 1. byte2 holds only the high bytes.
                        byte[] byte1 = new byte[temp.Item1.Length + 1];
                        byte[] byte2 = new byte[temp.Item1.Length];
                        for (int i = 0; i < temp.Item1.Length; i++)
                        {
                            byte1[i + 1] = (byte)temp.Item1[i];
                            // A coefficient of 0x1234 puts 0x34 in byte1 and 0x12 in byte2 at the
                            // matching position.
                            byte2[i] = (byte)(temp.Item1[i] >> 0x08);
                        }
                        byte1[0] = (byte)(ON_OFF_State.Instance.ColorIndex == 0 ? 0 : 0x4);//色域开关
                        // These three sends always use the public device, no equipment list, no
                        // broadcast and a 2000 timeout, whatever the caller was using.
                        SendPackage(GetPackage(byte1, 0x02000030, 0, 0, 0, 0), true, null, false, 2000);
                        SendPackage(GetPackage(byte2, 0x0200007D, 0, 0, 0, 0), true, null, false, 2000);
                        // Sends the configured Colorindex as one byte, or 0 when the config or the
                        // value is missing.
                        SendPackage(GetPackage(new byte[1] { (byte)(cripper.Value?.ImageQualityConfig?.Colorindex.GetValueOrDefault() ?? 0) }, 0x020000E7, 0, 0, 0, 0), true, null, false, 2000);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ProtocolLibV3Command.SetColorGamutInfo", ex);
            }
        }

        private void SetResetCommandOnReset(ReceiverCard receiverCard, ICommunication2 chip, bool isPublicD, List<SI.ControllerMode.Equipment.AbstractEquipment> listEquip, bool isBroad)
        {
            // The chip type is taken from the first module of the `card` field, not from the
            // receiverCard parameter.
            ChipBaseProp chipBase = NormalSingleton<SCConstManager>.Instance.GetChipBaseProp((ModuleChipType)card.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);

            if (chipBase != null && chipBase.SupportReset)
            {
                //【IC复位控制位】：
                //IC复位控制位(该脉冲包的下一包才生效)： 
                //0x00 表示IC处于工作状态；
                //0x01表示IC处于复位状态；
                //省电模式，置0x10表示保存目前当前图像；0x00表示关闭IC输出，其余状态无效；
                //测试图模式，置0x20表示切换测试图；0x00等表示恢复扫描工作模式，其余状态无效
                SendPackage(GetPackage(new byte[1] { 1 }, 0x01000090, 100, 10000, 0, 0), isPublicD, listEquip, isBroad);
            }
        }

        /// <summary>
        /// Sends the airspace/jitter switches and the bit-width byte for the selected chip mode. It
        /// runs only when the card has image quality chips and the new 22-bit feature is enabled,
        /// and it returns quietly when no common model parameters exist.
        /// </summary>
        private void Send22bitPlus(IChipCommon chip, bool isPublicD = true, List<SI.ControllerMode.Equipment.AbstractEquipment> listEquip = null, bool isBroad = false, bool ismode = false)
        {
            IEnumerable<KeyValuePair<CollectModelParent, ImageEngineCollectInfo>> imageTemp;

            if ((card.ChipListImageQuality?.Count > 0 && ConstFunctionList.Instance.IsSupportNew22bit))
            {
                var list = ImageQuiltyHelper.GetConfigByJson(card);
                // Keeps the config entries whose key has a ModeName property matching the card's
                // selected mode. The property is read by reflection because the key is typed as
                // CollectModelParent. The query is lazy and runs each time FirstOrDefault is
                // called on it.
                imageTemp = list.Where(x => x.Key.GetType().GetProperty("ModeName")?.GetValue(x.Key, null).ToString() == card.Modes[card.SelectChipModelIndex]);
                List<Tuple<string, ModelCommonParam>> commonlist = new List<Tuple<string, ModelCommonParam>>();
                ImageQuiltyHelper.GetModelCommonParams(card, ref commonlist);
                if (commonlist == null || !commonlist.Any())
                {
                    return;
                }
                // The mode name comes from the first entry in imageTemp whose ModeName equals the
                // selected mode. An empty sequence gives a null mode name.
                var model = commonlist.FirstOrDefault(x => x.Item1 == imageTemp.FirstOrDefault().Key?.ModeName);
                if (model?.Item2 != null)
                {
                    // Each flag is sent as 85 when set and 0 when clear, as two bytes to
                    // 0x020003C3.
                    SendPackage(GetPackage(new byte[2] { (byte)(model.Item2.IsCheckAirspace ? 85 : 0), (byte)(model.Item2.PhaseJitter ? 85 : 0) }, 0x020003C3, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                    var scancbbData = NormalSingleton<ReceiverCardOperate>.Instance.Scanboard02Data(card, false, false);

                    //第六bit作为22bit位宽使能bit，FF3C排序：
                    int colorindex = imageTemp?.FirstOrDefault().Value?.ImageQualityConfig?.SelectBitWide ?? 6;
                    // Keeps the low three bits of byte 412 and places the bit width from bit 4
                    // upward. For example, 0xAD & 0x07 = 0x05, and with width 6 that gives 0x05 |
                    // 0x60 = 0x65. Widths above 15 lose their high bits in the byte cast.
                    int temp2 = scancbbData[412] & 0X07 | (byte)(colorindex << 4);
                    SendPackage(GetPackage(new byte[1] { (byte)(temp2) }, 0x0200009C, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                }

            }
        }


        /// <summary>
        /// Sends each non-empty table of the six-item tuple to its own address in item order. A
        /// null tuple returns RESP_TYPE_WRONG before anything is sent. The results of the
        /// individual sends are not checked, so any non-null tuple returns RESP_OK.
        /// </summary>
        public PackageResult Set18BitGammaTable(Tuple<byte[],byte[],byte[],byte[],byte[],byte[]> gammaTable, bool isPublicDevice = true, List<AbstractEquipment> listEquipment = null, bool isBroadcast = false, int clientTimeout = 30000)
        {
            if (gammaTable == null)
            {
                return PackageResult.RESP_TYPE_WRONG;
            }
            if (gammaTable.Item1 != null && gammaTable.Item1.Length > 0)
            {
                SendPackage(GetPackage(gammaTable.Item1, 0x2A000000, 0, 0, 0, 0), isPublicDevice, listEquipment, isBroadcast, clientTimeout);
            }

            if (gammaTable.Item2 != null && gammaTable.Item2.Length > 0)
            {
                SendPackage(GetPackage(gammaTable.Item2, 0x2A000200, 0, 0, 0, 0), isPublicDevice, listEquipment, isBroadcast, clientTimeout);
            }
            if (gammaTable.Item3 != null && gammaTable.Item3.Length > 0)
            {
                SendPackage(GetPackage(gammaTable.Item3, 0x2A000400, 0, 0, 0, 0), isPublicDevice, listEquipment, isBroadcast, clientTimeout);
            }
            if (gammaTable.Item4 != null && gammaTable.Item4.Length > 0)
            {
                SendPackage(GetPackage(gammaTable.Item4, 0x2A000800, 0, 0, 0, 0), isPublicDevice, listEquipment, isBroadcast, clientTimeout);
            }
            if (gammaTable.Item5 != null && gammaTable.Item5.Length > 0)
            {
                SendPackage(GetPackage(gammaTable.Item5, 0x2A000A00, 0, 0, 0, 0), isPublicDevice, listEquipment, isBroadcast, clientTimeout);
            }
            if (gammaTable.Item6 != null && gammaTable.Item6.Length > 0)
            {
                SendPackage(GetPackage(gammaTable.Item6, 0x2A000C00, 0, 0, 0, 0), isPublicDevice, listEquipment, isBroadcast, clientTimeout);
            }
            return PackageResult.RESP_OK;
        }

        /// <summary>
        /// 判断接收卡是否联通
        /// </summary>
        /// <param name="isPublicD">是否是共享设备.</param>
        /// <param name="listEquip">设备列表.</param>
        /// <param name="res">结果</param>
        /// <returns>
        ///   <c>true</c> if the specified is public d is connected; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsConnected(bool isPublicD, List<SI.ControllerMode.Equipment.AbstractEquipment> listEquip, ref PackageResult res)
        {
            // The first check always runs against the default scanner. For a non-public device it
            // is repeated against the first entry of listEquip, and that second result replaces
            // the first.
            var b = NormalSingleton<ProtocalLibComomon.Logic.PollingScannerLogic>.Instance.CheckOneScannerState(50, 100);
            if (!isPublicD)
            {
                b = NormalSingleton<ProtocalLibComomon.Logic.PollingScannerLogic>.Instance.CheckOneScannerState(50, 100, 0, listEquip?[0]);
            }

            if (!b)
            {
                // res is only written on failure; on success the caller's value is left as it was.
                res = PackageResult.RESP_COMM_ERROR;
            }

            return b;
        }

        
        /// <summary>
        /// 保存指令内容
        /// </summary>
        /// <param name="filename">文件名</param>
        public void SaveCommand(string filename = "")
        {
            if (IsSaveCMD)      //如果不允许保存指令，则退出
            {
                try
                {
                    // A blank name falls back to CommandThree.txt. Every name is joined to
                    // CommandFile with a backslash, so a name given with a directory part is still
                    // placed under CommandFile.
                    if (string.IsNullOrWhiteSpace(filename))
                    {
                        filename = CommandFile + @"\" + "CommandThree.txt";
                    }
                    else
                    {
                        filename = CommandFile + @"\" + filename;
                    }

                    if (!System.IO.Directory.Exists(CommandFile))
                    {
                        System.IO.Directory.CreateDirectory(CommandFile);
                    }

                    if (!System.IO.File.Exists(filename))
                    {
                        // Close is called at once so the handle from Create does not block the
                        // appends below.
                        System.IO.File.Create(filename).Close();
                    }
                    LogHelper.WriteLog(new MsgInfo
                    {
                        Caption = "KL>>保存命令",
                        Content = $"保存命令：{filename}",
                        ErrLevel = ErrLevel.Info,
                    });
                    // The header records the time and the number of packages currently in
                    // binPackAge.
                    System.IO.File.AppendAllText(filename, string.Format("时间：{0}，指令总数：{1}\r\n\r\n", DateTime.Now.ToString(), binPackAge.Count));

                    string dataString = "";
                    foreach (PackageRequestV3 item in binPackAge)
                    {
                        // Reset for each package, so a package whose data is too long is written
                        // with an empty Data field instead of the previous package's bytes.
                        dataString = "";
                        //Data域长度不超过设置上限值时，才保存Data域
                        if (item.DataThree.Length <= CommandDataLength)
                        {
                            // Each byte is written as two lowercase hex digits separated by
                            // spaces; for example, {0x01, 0xAB} becomes "01 ab".
                            dataString = string.Join(" ", ((from r in item.DataThree select r.ToString("x2")).ToList<String>()).ToArray());
                        }
                        // One line per package: the address and data length in uppercase hex, then
                        // the sleep, timeout, after-timeout and spend times in decimal.
                        System.IO.File.AppendAllText(filename, "Addr:"
                           + item.ScanboardAddr.ToString("x").ToUpper()
                           + "\tData.length:"
                           + item.DataThree.Length.ToString("x").ToUpper()
                           + string.Format("\tSleepTime:{0}", item.SleepTime)
                           + string.Format("\tOverTime:{0}", item.Timeout)
                           + string.Format("\tAfterOverTime:{0}", item.AfterTimeout)
                           + string.Format("\tSpendTime:{0}", item.SpendTime)
                           + "\tData:"
                           + dataString
                           + "\n");
                    }

                    System.IO.File.AppendAllText(filename, "时间：" + DateTime.Now.ToString() + "，指令完结\r\n");
                }
                catch (Exception ex)
                {
                    //对上层提供的方法，出现异常，则打印异常信息
                    LogHelper.WriteLog(new Common.Log.MsgInfo
                    {
                        Caption = "SaveCommand",
                        Content = "保存指令出现异常，异常信息为" + ex.Message,
                        ErrLevel = ErrLevel.Error,
                    });
                }
            }
        }

        /// <summary>
        /// 保存指令内容
        /// </summary>
        /// <param name="filename">文件名</param>
        public void SaveMergeCommand(PackageRequestV3 package = null,string filename = "")
        {
            // A null package returns before any file or log work, even when saving is enabled.
            if (package == null)
            {
                return;
            }

            if (IsSaveCMD)      //如果不允许保存指令，则退出
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(filename))
                    {
                        filename = CommandFile + @"\" + "CommandThree.txt";
                    }
                    else
                    {
                        filename = CommandFile + @"\" + filename;
                    }

                    if (!System.IO.Directory.Exists(CommandFile))
                    {
                        System.IO.Directory.CreateDirectory(CommandFile);
                    }

                    if (!System.IO.File.Exists(filename))
                    {
                        System.IO.File.Create(filename).Close();
                    }
                    LogHelper.WriteLog(new MsgInfo
                    {
                        Caption = "KL>>保存命令",
                        Content = $"保存命令：{filename}",
                        ErrLevel = ErrLevel.Info,
                    });
                    // Same layout as SaveCommand, but the header always reports a count of 1 and
                    // the closing line has no timestamp.
                    System.IO.File.AppendAllText(filename, "时间：" + DateTime.Now.ToString() + "，Merge指令总数：1\r\n\r\n");

                    string dataString = "";
                    dataString = "";
                    //Data域长度不超过设置上限值时，才保存Data域
                    if (package.DataThree.Length <= CommandDataLength)
                    {
                        dataString = string.Join(" ", ((from r in package.DataThree select r.ToString("x2")).ToList<String>()).ToArray());
                    }
                    System.IO.File.AppendAllText(filename, "Addr:"
                       + package.ScanboardAddr.ToString("x").ToUpper()
                       + "\tMergeData.length:"
                       + package.DataThree.Length.ToString("x").ToUpper()
                       + string.Format("\tSleepTime:{0}", package.SleepTime)
                       + string.Format("\tOverTime:{0}", package.Timeout)
                       + string.Format("\tAfterOverTime:{0}", package.AfterTimeout)
                       + string.Format("\tSpendTime:{0}", package.SpendTime)
                       + "\tData:"
                       + dataString
                       + "\n");
                    System.IO.File.AppendAllText(filename, "指令完结\r\n");
                }
                catch (Exception ex)
                {
                    //对上层提供的方法，出现异常，则打印异常信息
                    LogHelper.WriteLog(new Common.Log.MsgInfo
                    {
                        Caption = "SaveMergeCommand",
                        Content = "保存指令出现异常，异常信息为" + ex.Message,
                        ErrLevel = ErrLevel.Error,
                    });
                }
            }
        }

        /// <summary>
        /// 设置多MODE数据
        /// 设置Mode数据时，保存首发数据，由扫描板来生成MODE数据
        /// </summary>
        /// <returns>下发结果</returns>
        public PackageResult SetMutiModeData(bool isNCP = false, bool isPublicD = true, List<SI.ControllerMode.Equipment.AbstractEquipment> listEquip = null, bool isBroad = false)
        {
            // isSaveFile is set and binPackAge is emptied before the sequence, so binPackAge holds
            // only what this call adds before it is saved and transmitted below.
            isSaveFile = true;
            binPackAge.Clear();
            // Each `as` cast gives null when the selected chip does not implement that interface.
            // The helpers below receive these values as they are.
            var chip = card.ChipList[card.SelectChipModelIndex] as ChipCommon.Interfaces.IChipCommon;
            var commication = card.ChipList[card.SelectChipModelIndex] as Nova.SILayer.HardwareWrapper.ICommunication2;
            var chipBPExtend = card.ChipList[card.SelectChipModelIndex] as IChipBPExtendCommunication;
            var icSpecial = card.ChipList[card.SelectChipModelIndex] as ChipCommon.Interfaces.IGetICSpecialPackages;
            var d = card.ChipList[card.SelectChipModelIndex] as ChipCommon.Interfaces.IDecodeChipCommunication;
            var b = card.ChipList[card.SelectChipModelIndex] as ICommonCbbInterface;
            IDecodeCbbInterface decodeCbbInterface = null;
            ChipBaseProp chipBase = NormalSingleton<SCConstManager>.Instance.GetChipBaseProp((ModuleChipType)card.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);
            // True when the driver chip supports CBB with the scan-CBB feature enabled, or P615
            // with the scan-P615 feature enabled.
            bool SupportCbb = (chipBase != null && ((chipBase.SupportCbb && ConstFunctionList.Instance.IsSupportScanCbb) || (chipBase.SupportP615 && ConstFunctionList.Instance.IsSupportScanP615)));
            // The decode RAM table conversion below is used only when the selected code chip
            // implements IDecodeCbbInterface.
            if (chip.CodeChipList != null && chip.CodeChipList.Count > 0 && chip.CodeChipList[chip.SelectIndex] is IDecodeCbbInterface)
            {
                decodeCbbInterface = chip.CodeChipList[chip.SelectIndex] as IDecodeCbbInterface;
            }
            if (card.Program.IniInfo != null && card.Program.IniInfo.FunctionBytes != null)
            {
                FunctionHelper.ConvertToFunctionByByte(card.Program.IniInfo.FunctionBytes);
            }
            if (b != null)
            {
                b.SetRegisterBadPoint(false);
            }
            // The new format needs the scan-CBB feature itself, so a chip that qualifies for
            // SupportCbb only through P615 takes the old-format branch.
            if (SupportCbb&& ConstFunctionList.Instance.IsSupportScanCbb)
            {
                //扫描CBBV2新格式
                var ScanboardAllData = NormalSingleton<Opration.ScanBoardOperate>.Instance.GetAllScanDBSendData(card, isNCP, false, true, true, false, false);
                ReplaceXbitSwtich(ScanboardAllData.GroupDataList[0].Data);
                // In the new format, the RAM table must also have at least SCANCBB_RAMTABLE_COUNT
                // entries before entry 3 is used.
                if (decodeCbbInterface != null && ScanboardAllData.RamTable!=null&& ScanboardAllData.RamTable.Count>= SCANCBB_RAMTABLE_COUNT)
                {
                    // Entry 3 is converted once, and the result is copied into entries 9, 15 and
                    // 21, every sixth slot.
                    var encodeRamTable1 = decodeCbbInterface.GetDecodeRamTable(ScanboardAllData.RamTable[3]);

                    ScanboardAllData.RamTable[3] = encodeRamTable1;
                    ScanboardAllData.RamTable[9] = encodeRamTable1;
                    ScanboardAllData.RamTable[15] = encodeRamTable1;
                    ScanboardAllData.RamTable[21] = encodeRamTable1;
                }
                NormalSingleton<Opration.ScanBoardOperate>.Instance.ScanDBSendPackageList(ScanboardAllData, card, false, isNCP, false);
            }
            else
            {
                //扫描CBBV1老格式
                var ScanboardAllData = NormalSingleton<Opration.ScanBoardOperate>.Instance.GetAllScanDBSendData(card, isNCP, false, true, false, false, false);
                ReplaceXbitSwtich(ScanboardAllData.GroupDataList[0].Data);
                if (decodeCbbInterface != null)
                {
                    // In the old format, the RAM table size is not checked before entry 3 is read,
                    // and false is passed as the second argument.
                    var encodeRamTable1 = decodeCbbInterface.GetDecodeRamTable(ScanboardAllData.RamTable[3], false);

                    ScanboardAllData.RamTable[3] = encodeRamTable1;
                    ScanboardAllData.RamTable[9] = encodeRamTable1;
                    ScanboardAllData.RamTable[15] = encodeRamTable1;
                    ScanboardAllData.RamTable[21] = encodeRamTable1;
                }
                NormalSingleton<Opration.ScanBoardOperate>.Instance.ScanDBSendPackageList(ScanboardAllData, card, false, isNCP, false);
            }

            // The pre-processing packet is sent here before the parameter sequence and again near
            // the end of the method.
            var res = SendPackage(GetPackage(new byte[1] { 1 }, (int)DATA_FUNC_ID.IC_PRE_PROCESSING_DATA, 50, 0, 0, 0), isPublicD, listEquip, isBroad);

            // Returns early only when isSaveFile has been cleared and the send gave a non-zero
            // result.
            if (!isSaveFile && (int)res != 0)
            {
                return res;
            }

            if (!isNCP)
            {
                //关闭帧延时
                SendPackage(GetPackage(new byte[1] { 1 }, (int) DATA_FUNC_ID.FUN_ICFRAMEDELAY, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                //关闭色彩管理
                SendPackage(GetPackage(new byte[1] { 0 }, (int) DATA_FUNC_ID.FUN_SET_ICC, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
            }
            // Runs for every path, after the non-NCP frame delay and colour management packets.
            SetFreqDataErasure(chip);
            //初始化芯片MODE切换控制
            SendPackage(GetPackage(new byte[1] { 0x20 }, (int)DATA_FUNC_ID.IC_UPDATE_FPGA, 0, 0, 0, 0), isPublicD, listEquip, isBroad);


            if (SupportCbb)
            {
                // This send and the two after it pass only the public-device flag, so the caller's
                // equipment list and broadcast choice are not used for them.
                SendPackage(GetPackage(card.Scanboard02Info.SendDataDisplay, (int)DATA_FUNC_ID.FUN_AMOLED_SET, 0, 0, 0, 0), true);
            }

            SendPackage(GetPackage(NormalSingleton<CommonMode.ThirdGenerationScanBoardAccessorNew>.Instance.imageCorrectionBytes, 0x3F2200), true);

            SendPackage(GetPackage(new byte[1] { (byte)card.ConstData.CabinetConstructionInfo.PropertySet.devCtrAttribute }, 0x3F230A, 0, 0, 0, 0), true);

            SetColorGamutInfo();

            // Each recorded command is sent with its own address, delay and overtime values, in
            // list order.
            var ncpData = NormalSingleton<CommonMode.ThirdGenerationScanBoardAccessorNew>.Instance.ScanBoardRecordNoSendParamsList;
            //下发扫描板属性、扫描板B、DeCode小G、DeCode大G
            foreach (var commandInfo in ncpData)
            {
                SendPackage(GetPackage(commandInfo.ParamsData, commandInfo.ScanBdAddr, commandInfo.DelayMillisecond, commandInfo.OverMillisecond, 0, 0), isPublicD, listEquip, isBroad);
            }
            // The setup steps are called in a fixed order; each is given true as its last
            // argument.
            SetNcpSpace(true, null,false, true);
            SetSetp1(chip, commication, true);
            SetDecodeParam(chip, d, true);
            SetSetpBPDataGroupExtend(chipBPExtend, true);
            SetICSpecialPackage(icSpecial, true);
            //下发屏幕温度预测
            SendThermal(isNCP, isPublicD, listEquip, isBroad);

            //发送全域电源状态
            SendPowerCollectInfo(chip, isPublicD, listEquip, isBroad);

            // MG2.0 needs both chip support and the feature flag. When it is unavailable, the
            // 22-bit and image quality switch packets are sent instead.
            bool SupportMG2Feature = (chipBase != null && (chipBase.SupportMG2_0 && ConstFunctionList.Instance.IsSupportMG20));
            if (SupportMG2Feature)
            {
                SetMGMagicGray(isNCP, SupportCbb, true, null, false, true);
            }
            else
            {
                Send22bitPlus(chip, true, null, false, true);
                SetImageQulitySwitch(isNCP, true, null, false, true);
            }

            // Sends the reset control byte 1 when the driver chip supports reset, using 100, 2000
            // and 100 as the timing arguments.
            if (chipBase != null && chipBase.SupportReset)
            {
                SendPackage(GetPackage(new byte[1] { 1 }, (int)DATA_FUNC_ID.IC_RESET_CTRL, 100,2000, 100, 0), isPublicD, listEquip, isBroad);
            }

            SetSetp2(chip, true);
            if (!isNCP)
            {
                 // For non-NCP runs, the same FUN_ICFRAMEDELAY packet sent at the start is sent
                 // again here, now with 50 as the third argument.
                 SendPackage(GetPackage(new byte[1] { 1 }, (int)DATA_FUNC_ID.FUN_ICFRAMEDELAY, 50, 0, 0, 0), isPublicD, listEquip, isBroad);
            }
            SendNomalBright(card.VarData.DisplayParam.BrightPercent, false);
            if (isNCP)
            {
                // For NCP runs, two factory-area requests follow, 0x05 and then 0x01. Their timing
                // values come from GetFactoryAreaOverTime and GetFactoryAreaTheoryTime for this
                // card.
                SendPackage(GetPackage(new byte[1] { 0x05 }, (int)DATA_FUNC_ID.IC_FACTORY_REQUEST, 0, GetFactoryAreaOverTime(card), 200, 0), isPublicD, listEquip, isBroad);
                SendPackage(GetPackage(new byte[1] { 0x01 }, (int)DATA_FUNC_ID.IC_FACTORY_REQUEST, GetFactoryAreaTheoryTime(card), GetFactoryAreaOverTime(card), 1000, 0), isPublicD, listEquip, isBroad);
            }

            SendPackage(GetPackage(new byte[1] { 1 }, (int)DATA_FUNC_ID.IC_PRE_PROCESSING_DATA, 50, 0, 0, 0), isPublicD, listEquip, isBroad);

            // The dump is written while isSaveFile is still set, so Mode_Three.txt reflects the
            // package list before any transmission.
            SaveCommand(filename: "Mode_Three.txt");

            // An NCP run clears isSaveFile and returns OK here, without the transmission steps or
            // SendGrayDepth below.
            if (isNCP)
            {
                isSaveFile = false;
                return PackageResult.RESP_OK;
            }
            // In this connection mode, binPackAge is merged into one page by BinOperate and sent
            // in a single SendBinData call.
            if (Singleton.NormalSingleton<SI.ControllerMode.Equipment.SelectedEquipmentManager>.Instance.SelectedEquipmentConnectionMode == SI.ControllerMode.EquipmentConnectionMode.GigabitCommunicationAndDualScanBoardEndiannessCorrect)
            {
                //百兆卡一次性下发完整数据包
                var binPage = new BinOperate().GetBinPage(binPackAge);

                //一次性下发数据包
                isSaveFile = false;
                // After this call, the method waits 2000 ms and then calls UpdateState.
                res = dataAccessor.SendBinData(GetPackage(binPage, 0), isPublicD, listEquip, isBroad, true);
                //百兆卡通信较卡顿，适当延长等待
                Thread.Sleep(2000);
                //更新数据查询
                UpdateState();
            }
            else
            {
                isSaveFile = false;
                // The link is checked before and after the per-package loop. A failed check
                // returns RESP_COMM_ERROR immediately.
                if (!IsConnected(isPublicD, listEquip, ref res))
                {
                    return PackageResult.RESP_COMM_ERROR;
                }
                //由于帧等待导致数据太快会导致部分扫描板数据没有来得及下发，改回单包下发
                //遍历整包，分包进行首发
                foreach (var dataPackage in binPackAge)
                {
                    // Packages are sent one by one in list order, and the loop stops at the first
                    // non-zero result.
                    res = (PackageResult)dataAccessor.SendData(dataPackage, true);
                    if ((int)res != 0)
                    {
                        break;
                    }
                }
                // If the loop stopped on an error but the link is still up, res keeps that error
                // and the method goes on to SendGrayDepth.
                if (!IsConnected(isPublicD, listEquip, ref res))
                {
                    return PackageResult.RESP_COMM_ERROR;
                }
            }

            // Runs after either transmission path has finished, then the last send result is
            // returned.
            SendGrayDepth(SupportCbb, isPublicD: isPublicD, listEquip: listEquip, isBroad: isBroad);
            //返回结果值
            return res;
        }
        #endregion
    }
}
