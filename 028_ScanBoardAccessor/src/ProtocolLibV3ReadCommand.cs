using ProtocalLibComomon;
using SI.ControllerMode.Equipment;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Nova.DMLayer.Object.ScanBoard;
using Nova.DMLayer.Object.Cabinet;
using SelnoTor;
using SelnoTor.LibManage;
using Common.Public.Models;
using Common.Public.Enums;
using System.Threading;
using ThirdGenProtocolLib;
using ScanBoardAccessor.Opration;
using Nova.DMLayer.Object.ChipManager;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.SILayer.CommunicationProtocol;
using Newtonsoft.Json;
using SI.ControllerMode.XxController.XCenter;
using SI.ControllerNetworkLayer.XCenter;
using System.Threading.Tasks;
using Nova.SampleFrameWork.Common;
using Singleton;
using SI.ControllerMode.XxController;
using System.Collections.Concurrent;
using Log = Common.Log;
using TemperatureCalibration = Nova.DMLayer.Object.TemperatureCalibration;
using CabinetConstruction = Nova.DMLayer.Object.CabinetConstruction;
using ModuleFlash = Nova.DMLayer.Object.ModuleFlash;
using RegValue = Nova.DMLayer.Object.RegValue;

namespace ScanBoardAccessor
{
    /// <summary>
    /// Implements IParamReadCommand for the V3 protocol. The instance keeps state between calls:
    /// each card read replaces _receiverCard and _receiverCardReadParam, and the private helpers
    /// called during that read take their inputs from those two fields rather than from parameters.
    /// </summary>
    public class ProtocolLibV3ReadCommand : IParamReadCommand
    {
        /// <summary>
        /// 数据读取器
        /// </summary>
        public IDataAccessor dataAccessor = SendScanBoardParameters.Instance.Accessor;

        /// <summary>
        /// 接收卡实体类
        /// </summary>
        private ReceiverCard _receiverCard = CommonConstValue.Instance.ReceiverCardInstance;

        /// <summary>
        /// Holds the raw byte blocks gathered during one card read together with the fields decoded
        /// from the capability block, such as DriverChipID, DoorCount, TotalPointInTable and
        /// AutoFreVerion. It is recreated at the start of every read and passed to the
        /// ReceiverCardDataReadOperate helpers, which turn it into card settings.
        /// </summary>
        private CabinetConvertHelper.RecviverCardReadParam _receiverCardReadParam;

        /// <summary>
        /// 接收卡实体类
        /// </summary>
        public ReceiverCard card
        {
            // SetReceiverCardParam writes the peak brightness gain through this getter, so that
            // write lands on the same object as _receiverCard. The setter only swaps the field and
            // does not touch the shared CommonConstValue instance.
            get { return _receiverCard; }
            set { _receiverCard = value; }
        }

        /// <summary>
        /// 批量读取程序版本
        /// </summary>
        /// <param name="equip"></param>
        /// <returns></returns>
        public bool ReadProgramVerInfo(MxControllerEquipment equip)
        {
            // Reads two 256-byte blocks from equip, the FPGA block at 0x08000000 and then the MCU
            // block at 0x09000000, through one reused request object. A missing reply, or one
            // shorter than 128 bytes, is logged and gives false.
            try
            {
                var programInfo = new ProgramVerInfo();
                // Set before any read, so after a failed read equip.ProgramInfo holds a new object
                // that is only partly filled.
                equip.ProgramInfo = programInfo;
                programInfo.OutputId = (int)equip.OutputId;
                programInfo.Index = (int)equip.Index;

                //获取FPGA版本并输出字符串
                PackageRequestV3 packageV3Request = new PackageRequestV3
                {
                    Length = 256,
                    ScanboardAddr = 0x08000000
                };
                var resultV3 = dataAccessor.ReadData(packageV3Request, false, equip);
                // At least 128 bytes are needed because the note below is taken from bytes 8
                // through 127 (offset 8, count 120). A shorter buffer would make GetString throw.
                if (resultV3?.Data == null || resultV3.Data.Length < 128)
                {
                    Log.LogHelper.WriteLog(new Log.MsgInfo
                    {
                        Content = string.Format("读取FPGA版本信息失败：数据为空或长度不足(期望至少128字节，实际:{0}字节)",
                            resultV3?.Data?.Length ?? 0)
                    });
                    return false;
                }
                packageV3Request.DataThree = resultV3.Data;

                // Trim only strips whitespace, and NUL is not whitespace, so NUL padding is
                // removed by Replace afterwards. Example: "V1.0\0\0" stays the same after Trim and
                // becomes "V1.0" after Replace, while "V1.0 \0\0" ends as "V1.0 " with the space
                // kept.
                programInfo.FPGANote = Encoding.ASCII.GetString(packageV3Request.DataThree, 8, 120).Trim().Replace("\0", "");

                if (packageV3Request.DataThree.Length >= 8)
                {
                    // Each of bytes 4 to 7 is printed as lowercase hex with no padding and joined
                    // with dots. Example: 0x01, 0x0A, 0x00, 0x1F gives "1.a.0.1f".
                    programInfo.FPGAVersion = packageV3Request.DataThree[4].ToString("x") + "." + packageV3Request.DataThree[5].ToString("x") + "." +
                                               packageV3Request.DataThree[6].ToString("x") + "." + packageV3Request.DataThree[7].ToString("x");
                }


                //获取MCU版本并输出字符串
                packageV3Request.ScanboardAddr = 0x09000000;
                // Only the address changes on the reused request. Length stays 256 and the MCU
                // block goes through the same 128-byte check.
                var resultV4 = dataAccessor.ReadData(packageV3Request, false, equip);
                if (resultV4?.Data == null || resultV4.Data.Length < 128)
                {
                    Log.LogHelper.WriteLog(new Log.MsgInfo
                    {
                        Content = string.Format("读取MCU版本信息失败：数据为空或长度不足(期望至少128字节，实际:{0}字节)",
                            resultV4?.Data?.Length ?? 0)
                    });
                    return false;
                }
                packageV3Request.DataThree = resultV4.Data;

                programInfo.MCUNote = Encoding.ASCII.GetString(packageV3Request.DataThree, 8, 120).Trim().Replace("\0", "");
                if (packageV3Request.DataThree.Length >= 8)
                {
                    programInfo.MCUVersion = packageV3Request.DataThree[4].ToString("x") + "." + packageV3Request.DataThree[5].ToString("x") + "." +
                                             packageV3Request.DataThree[6].ToString("x") + "." + packageV3Request.DataThree[7].ToString("x");
                }

                // Copied to equip only after both reads have passed. If the MCU read fails, equip
                // keeps its older FPGA and MCU fields, while equip.ProgramInfo already holds the
                // new FPGA values.
                equip.FPGANote = programInfo.FPGANote;
                equip.FPGAVersion = programInfo.FPGAVersion;
                equip.MCUNote = programInfo.MCUNote;
                equip.MCUVersion = programInfo.MCUVersion;
            }
            catch (Exception e)
            {
                // Any exception thrown by ReadData or by the decoding is logged with its message
                // and stack trace, and the method gives false.
                Log.LogHelper.WriteLog(new Log.MsgInfo { Content = $"读取失败-{e.Message}\n{e.StackTrace}" });
                return false;
            }
            return true;
        }

        /// <summary>
        /// 批量读取程序主版本信息
        /// </summary>
        /// <param name="equip"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool ReadProgramMainVerInfo(MxControllerEquipment equip, out ProgramVerInfo info)
        {
            Log.LogHelper.WriteLog(new Log.MsgInfo { Caption = "ProtocolLibV3ReadCommand.ReadProgramMainVerInfo Start", ErrLevel = Log.ErrLevel.Debug });
            // Assigned before the try block so that the out parameter is set on every path,
            // including failure.
            info = new ProgramVerInfo();
            // Same two reads as ReadProgramVerInfo, but the replies are not checked first. A null
            // or short reply makes GetString or the indexing throw, and the catch turns that into
            // false. Only equip.ProgramInfo is set here; equip's own FPGA and MCU fields are left
            // alone.
            try
            {
                equip.ProgramInfo = info;
                info.OutputId = (int)equip.OutputId;
                info.Index = (int)equip.Index;

                //获取FPGA版本并输出字符串
                PackageRequestV3 packageV3Request = new PackageRequestV3
                {
                    Length = 256,
                    ScanboardAddr = 0x08000000
                };
                packageV3Request.DataThree = dataAccessor.ReadData(packageV3Request, false, equip).Data;
                info.FPGANote = Encoding.ASCII.GetString(packageV3Request.DataThree, 8, 120).Trim().Replace("\0", "");
                info.FPGAVersion = packageV3Request.DataThree[4].ToString("x") + "." + packageV3Request.DataThree[5].ToString("x") + "." +
                                                          packageV3Request.DataThree[6].ToString("x") + "." + packageV3Request.DataThree[7].ToString("x");
                //获取MCU版本并输出字符串
                packageV3Request.ScanboardAddr = 0x09000000;
                packageV3Request.DataThree = dataAccessor.ReadData(packageV3Request, false, equip).Data;
                info.MCUNote = Encoding.ASCII.GetString(packageV3Request.DataThree, 8, 120).Trim().Replace("\0", "");
                info.MCUVersion = packageV3Request.DataThree[4].ToString("x") + "." + packageV3Request.DataThree[5].ToString("x") + "." +
                                                           packageV3Request.DataThree[6].ToString("x") + "." + packageV3Request.DataThree[7].ToString("x");
            }
            catch (Exception e)
            {
                // Only the stack trace is logged here, without the exception message.
                Log.LogHelper.WriteLog(new Log.MsgInfo { Content = "读取失败-" + e.StackTrace });
                return false;
            }
            return true;

        }

        /// <summary>
        /// 读取功能列表
        /// </summary>
        /// <returns></returns>
        public Tuple<PackageResult, byte[]> ReadFunctionList()
        {
            // Reads 0x40 bytes at 0x02000220 from the accessor's default target (true, no
            // equipment). State and data are returned whether or not the read worked.
            // SetReceiverCardParam reaches this method through
            // SendScanBoardParameters.Instance.ParamRead and uses the bytes only when the read
            // succeeded and is non-empty.
            var packageResult = dataAccessor.ReadData(new PackageRequestV3
            {
                ScanboardAddr = 0x02000220,
                Length = 0x40
            }, true);
            return new Tuple<PackageResult, byte[]>(packageResult.State, packageResult.Data);
        }

        /// <summary>
        /// 读取视频源类型
        /// </summary>
        /// <returns></returns>
        public PackageReadResult ReadVideoSourceFormat()
        {
            // One byte at 0x02000107 from the default target. The state is always copied; Data is
            // copied only on success, so on failure Data is whatever a new PackageReadResult
            // holds.
            PackageReadResult result = new PackageReadResult();
            PackageReadResult packageResult = dataAccessor.ReadData(new PackageRequestV3
            {
                ScanboardAddr = 0x02000107,
                Length = 0x01
            }, true);
            result.State = packageResult.State;
            if (packageResult.State == PackageResult.SuccessFul)
            {
                result.Data = packageResult.Data;
            }
            return result;
        }

        /// <summary>
        /// One byte at 0x06000208, read from the given equipment rather than the default target,
        /// with the same copy-on-success pattern.
        /// </summary>
        public PackageReadResult ReadNCPCabinetType(AbstractEquipment abstractEquipment)
        {
            PackageReadResult result = new PackageReadResult();
            PackageReadResult packageResult = dataAccessor.ReadData(new PackageRequestV3
            {
                ScanboardAddr = 0x06000208,
                Length = 0x01
            }, false, abstractEquipment);
            result.State = packageResult.State;
            if (packageResult.State == PackageResult.SuccessFul)
            {
                result.Data = packageResult.Data;
            }
            return result;
        }

        /// <summary>
        /// 读取低效电平
        /// </summary>
        /// <returns></returns>
        public PackageReadResult ReadLow_Effect()
        {
            // One byte at 0x020001D9 from the default target, copied the same way as
            // ReadVideoSourceFormat.
            PackageReadResult result = new PackageReadResult();
            PackageReadResult packageResult = dataAccessor.ReadData(new PackageRequestV3
            {
                ScanboardAddr = 0x020001D9,
                Length = 0x01
            }, true);
            result.State = packageResult.State;
            if (packageResult.State == PackageResult.SuccessFul)
            {
                result.Data = packageResult.Data;
            }
            return result;
        }

        /// <summary>
        /// Reads from the device, with no file name and type ReceiverRcfgx, so the software-space
        /// precheck in the main overload always runs for this call.
        /// </summary>
        public PackageReadResult ReadReceiverCardParam(AbstractEquipment abstractEquipment)
        {
            return ReadReceiverCardParam(null, ImportFileType.ReceiverRcfgx, abstractEquipment);
        }

        /// <summary>
        /// 读取接收卡参数
        /// </summary>
        /// <returns></returns>
        public PackageReadResult ReadReceiverCardParam(string fileName, ImportFileType type, AbstractEquipment abstractEquipment = null)
        {
            // Both the read parameter and the shared card are replaced, so every read starts from
            // a blank ReceiverCard. _receiverCard then takes the new shared reference, so both
            // names refer to one object.
            _receiverCardReadParam = new CabinetConvertHelper.RecviverCardReadParam();

            CommonConstValue.Instance.ReceiverCardInstance = new ReceiverCard();
            _receiverCard = CommonConstValue.Instance.ReceiverCardInstance;
            RcfgxFileHelper.RcfgxFileReadParam param;
            // Only the ReceiverRcfgx type runs the software-space precheck against the device.
            // Every other type takes IsIrRegularNew from the global IsIrRegularCabinet flag.
            if (type == ImportFileType.ReceiverRcfgx)//读接收卡判断
            {
                // The three-argument overload always reads from the device. Exactly 512 bytes are
                // required; a failed read, no data or any other length ends as ReadNcpParamFaild
                // before anything else is read.
                Tuple<PackageResult, byte[]> isRcfgx = ReadReceiverData(ThirdGenerationAddressMappingScanBoard.SoftWareSpaceOccupancy, ThirdGenerationAddressMappingScanBoard.SoftWareSpaceAddr, abstractEquipment);
                if (!(isRcfgx.Item1 == PackageResult.SuccessFul && isRcfgx.Item2 != null && isRcfgx.Item2.Length == 512))
                {
                    return new PackageReadResult()
                    {
                        State = PackageResult.Failed,
                        Data = null,
                        ReadFailParamType = ReadFailType.ReadNcpParamFaild
                    };
                }
                else
                {
                    byte[] tempByte = isRcfgx.Item2;
                    // Byte 8 of the 512-byte software space equal to 0x05 marks the new
                    // irregular-cabinet format. The same test sets IsIrRegularNew when a bin is
                    // parsed. Connected through XCenter, the whole card is then rebuilt from the bin
                    // and rcfgx2 JSON fetched through the XCenter service, and no register reads are
                    // made here; on another route (the device service) the card's registers are read.
                    if (tempByte[8] == 0x05 && Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.IsXCenter)
                    {
                        // The card's Id is the only entry in the request list. The XCenter entry
                        // used is the one whose Ip equals the selected connection device.
                        var readResultList = new List<ulong> { abstractEquipment.Id };
                        var controllerFind = Singleton.NormalSingleton<XCenterService>.Instance.ControllerXCenters.FirstOrDefault(r => r.Ip == Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.ConnectionDevice);
                        var irregularXRcfgx = Singleton.NormalSingleton<XCenterService>.Instance.GetCabinetBinRcfgx2(controllerFind, readResultList);
                        // A null or empty reply from GetCabinetBinRcfgx2 is logged and reported as
                        // a failure with ReadFailType.NonePackage.
                        if (irregularXRcfgx == null || irregularXRcfgx.Count == 0)// 发送主站 获取异形箱体bin和Rcfgx2
                        {
                            Log.LogHelper.WriteLog(new Log.MsgInfo { Caption = "XCenterService.Instance.GetCabinetBinRcfgx2", ErrLevel = Log.ErrLevel.Error, Content = "获取箱体bin和RCFGX2失败" });
                            return new PackageReadResult()
                            {
                                State = PackageResult.Failed,
                                Data = null,
                                ReadFailParamType = ReadFailType.NonePackage
                            };
                        }
                        else
                        {
                            // Only the first reply entry is used. Rcfgx2Data and BinData are
                            // Base64 text; the rcfgx2 bytes are decoded as UTF-8 JSON.
                            // AddBinToRcfgx2 gives null when its chip or decode checks fail, and
                            // that becomes WriteChipNotExist.
                            byte[] rcfgx2Array = Convert.FromBase64String(irregularXRcfgx[0].Rcfgx2Data.ToString());
                            string rcfgx2Str = System.Text.Encoding.UTF8.GetString(rcfgx2Array);
                            if (AddBinToRcfgx2(rcfgx2Str, Convert.FromBase64String(irregularXRcfgx[0].BinData.ToString())) == null)
                            {
                                return new PackageReadResult()
                                {
                                    State = PackageResult.Failed,
                                    Data = null,
                                    ReadFailParamType = ReadFailType.WriteChipNotExist
                                };
                            }
                            // Success with no data. The card has already been rebuilt in the
                            // shared instance by AddBinToRcfgx2, and none of the register reads in
                            // SetReceiverCardParam run on this path.
                            return new PackageReadResult()
                            {
                                State = PackageResult.SuccessFul,
                                Data = null,
                                ReadFailParamType = ReadFailType.NonePackage
                            };
                        }
                    }
                    else
                    {
                        // When the format byte is not the new one, or the connection does not go
                        // through XCenter, the card's flag is cleared. The global flag mirrors it,
                        // except that an IrregularApp always forces the global flag to true.
                        _receiverCard.Scanboard02Info.IsIrRegularNew = false;
                        Common.Params.ConstValue.Instance.IsIrRegularCabinet = _receiverCard.Scanboard02Info.IsIrRegularNew;
                        if (Common.Params.ConstValue.Instance.AppType == Common.Params.AppTypeEnum.IrregularApp)
                        {
                            Common.Params.ConstValue.Instance.IsIrRegularCabinet = true;
                        }
                    }
                }
            }
            else
            {
                // For types other than ReceiverRcfgx the card's flag is copied from the global
                // setting, with no device read.
                _receiverCard.Scanboard02Info.IsIrRegularNew = Common.Params.ConstValue.Instance.IsIrRegularCabinet;
            }
            //读取.rcfgx文件
            param = RcfgxFileHelper.ReadRcfgxFile(fileName);
            // A result marked as an rcfgx file but missing either its bin or its xml part ends as
            // NoRcfgxTempleteFile. When IsRcfgxFile is false, SetReceiverCardParam reads from the
            // device instead.
            if(param.IsRcfgxFile && (param.binData == null || param.xmlData == null))
            {
                return new PackageReadResult()
                {
                    State = PackageResult.Failed,
                    ReadFailParamType = ReadFailType.NoRcfgxTempleteFile
                };
            }
            // The equipment is passed along because all device reads in SetReceiverCardParam
            // target it.
            return SetReceiverCardParam(param, abstractEquipment);
        }


        /// <summary>
        /// 读取接收卡参数
        /// </summary>
        /// <returns></returns>
        public PackageReadResult ReadReceiverCardParam(byte[] bin)
        {
            // Wraps raw bin bytes as an in-memory rcfgx read parameter. IsRcfgxFile set to true
            // sends every ReadReceiverData call to the parsed bin dictionary. The empty xml array
            // is there only so that the parameter is not missing its xml part.
            RcfgxFileHelper.RcfgxFileReadParam param = new RcfgxFileHelper.RcfgxFileReadParam();
            param.IsRcfgxFile = true;
            param.binData = RcfgxFileHelper.ParseBinData(bin);
            param.xmlData = new byte[0];
            return ReadReceiverCardParam(param);
        }

        /// <summary>
        /// 读取接收卡参数
        /// </summary>
        /// <returns></returns>
        private PackageReadResult ReadReceiverCardParam(RcfgxFileHelper.RcfgxFileReadParam rcfgxFileReadParam)
        {
            // Unlike the public overload, a shared card whose Is3thApp is set is kept and filled
            // in place. Any other shared card is replaced by a new one.
            _receiverCardReadParam = new CabinetConvertHelper.RecviverCardReadParam();

            if (!CommonConstValue.Instance.ReceiverCardInstance.Is3thApp)
            {
                CommonConstValue.Instance.ReceiverCardInstance = new ReceiverCard();
            }
            _receiverCard = CommonConstValue.Instance.ReceiverCardInstance;
            return SetReceiverCardParam(rcfgxFileReadParam); ;
        }

        /// <summary>
        /// 将bin添加到rcfgx2中，并输出接收卡
        /// </summary>
        /// <param name="rcfgx2Data">rcfgx2json文件内容</param>
        /// <param name="binData">baen数据</param>
        /// <returns></returns>
        public ReceiverCard AddBinToRcfgx2(string rcfgx2Data, byte[] binData)
        {
            // Maps each bin package's ScanboardAddr to its DataThree bytes. When an address
            // appears more than once, the first package wins and later ones are skipped.
            Dictionary<uint, byte[]> dic = new Dictionary<uint, byte[]>();
            var packagesFromBin = NormalSingleton<DataAccessorMars>.Instance.ChangeBinToPackages(binData);
            foreach (var item in packagesFromBin)
            {
                if (dic.Keys.Contains((item as PackageRequestV3).ScanboardAddr))
                {
                    continue;
                }
                dic.Add((item as PackageRequestV3).ScanboardAddr, (item as PackageRequestV3).DataThree);
            }
            // Same reset as the other entry points, so the card built here replaces the shared
            // instance.
            _receiverCardReadParam = new CabinetConvertHelper.RecviverCardReadParam();
            CommonConstValue.Instance.ReceiverCardInstance = new ReceiverCard();
            _receiverCard = CommonConstValue.Instance.ReceiverCardInstance;
            // The capability block must be present in the bin; the Dictionary indexer throws
            // KeyNotFoundException when it is missing.
            _receiverCardReadParam.Address200Data = dic[ThirdGenerationAddressMappingScanBoard.ScannerCapabilityParamAddr];
            // When the capability entry is not exactly 512 bytes, a 512-byte block is rebuilt from
            // every package whose lowercase hex address starts with "20000" and whose data ends at
            // or below 0x02000400. Each one is copied at its offset from 0x02000000; for example,
            // 32 bytes at 0x02000100 fill positions 256 to 287.
            if (_receiverCardReadParam.Address200Data.Length != 512)
            {
                byte[] scannerCapabilityParam200Data = new byte[512];
                foreach (var item in packagesFromBin)
                {
                    PackageRequestV3 temp = item as PackageRequestV3;
                    if (!temp.ScanboardAddr.ToString("x").StartsWith("20000"))
                    {
                        continue;
                    }
                    if ((long)temp.ScanboardAddr + temp.DataThree.Length > 0x02000400)
                    {
                        continue;
                    }
                    // The copy length is capped at the space left in the 512-byte buffer after the
                    // package's offset.
                    Array.Copy(temp.DataThree, 0, scannerCapabilityParam200Data, temp.ScanboardAddr - 0x02000000, Math.Min(temp.DataThree.Length, scannerCapabilityParam200Data.Length - (int)(temp.ScanboardAddr - 0x02000000)));
                }
                _receiverCardReadParam.Address200Data = scannerCapabilityParam200Data;
            }
            // The capability block is decoded into the read parameter first, giving DriverChipID,
            // DecodeType and similar fields, and then into the card. The final false flag here
            // takes the place of IsRcfgxFile, which SetReceiverCardParam passes.
            NormalSingleton<ReceiverCardDataReadOperate>.Instance.ScanBoardParamFromBytes(_receiverCardReadParam.Address200Data, ref _receiverCardReadParam);
            NormalSingleton<ReceiverCardOperate>.Instance.Address200DataToScanBoard(_receiverCardReadParam.Address200Data, ref _receiverCard, true, false);
            _receiverCard.TempCalibrationInfo?.BytesToTemperatureCalibrationInfo(dic[ThirdGenerationAddressMappingScanBoard.ScannerCapabilityParamAddr]);
            // The same four chip and decode checks as SetReceiverCardParam, except that the
            // chip-plus-DriverTypePro check is not limited to rcfgx files here. Any failed check
            // returns null, which the XCenter caller reports as WriteChipNotExist.
            var isChipExists = ChipCommon.Factory.ChipFactoryHelper.IsChipExists(new ModuleChipType(_receiverCardReadParam.DriverChipID), _receiverCardReadParam.DriverChipID);
            var isRcfgxChipNotExists = !ChipCommon.Factory.ChipFactoryHelper.IsChipExists((int)_receiverCardReadParam.DriverChipID, _receiverCardReadParam.DriverTypePro);
            var isDecodeTypeDefined = Enum.IsDefined(typeof(ModuleDecodeType), (int)_receiverCardReadParam.DecodeType);
            var isDecodeChipInfoExists = ChipCommon.Model.ArrayChipMarker.Instance.GetAllDecodeChipInfo().Exists(p => p.DecodeTypePro == _receiverCardReadParam.DecodeTypePro && p.ChipCode == _receiverCardReadParam.DecodeType);
            if (!isChipExists || isRcfgxChipNotExists || !isDecodeTypeDefined || !isDecodeChipInfoExists)
            {
                return null;
            }

            // The 0x02000400 block is optional. Without it the transition thresholds stay unset
            // and LowGrayCorrectEn below becomes false.
            if (dic.ContainsKey(0x02000400))
            {
                _receiverCardReadParam.Address200Offset400Data = dic[0x02000400];
            }
            // Bytes 193 to 195 of that block give the R, G and B transition thresholds, used only
            // when the transition-range function is enabled.
            if (Nova.DMLayer.Object.ScanBoard.Mode.FunctionConfigHelper.ControlParam.IsTransitionRangeEnable && _receiverCardReadParam.Address200Offset400Data != null)
            {
                _receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.TransitionR = (ushort)_receiverCardReadParam.Address200Offset400Data[193];
                _receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.TransitionG = (ushort)_receiverCardReadParam.Address200Offset400Data[194];
                _receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.TransitionB = (ushort)_receiverCardReadParam.Address200Offset400Data[195];
            }
            // Stays 0 when the bin has no software space. Otherwise it takes byte 394, which
            // decides IsChannelScan and IsSupportPixEdit for every module further down.
            byte isChannelScan = 0x00;
            if (dic.ContainsKey(ThirdGenerationAddressMappingScanBoard.SoftWareSpaceAddr))
            {
                _receiverCardReadParam.SoftWareSpaceData = dic[ThirdGenerationAddressMappingScanBoard.SoftWareSpaceAddr];
                _receiverCard.NcpSpace = Opration.CovertOperate.ConvertDataToNcpSpace(_receiverCardReadParam.SoftWareSpaceData);
                Opration.CovertOperate.UpdateSoftWareInfoToCard(_receiverCard);
                // Byte 342 equal to 0x05 turns on module thresholds. Voltages are byte / 10 (0x32,
                // that is 50, gives 5.0). Temperatures use bit 7 as a sign: 0x8A (138) gives -10
                // and 0x3C gives 60.
                if (_receiverCardReadParam.SoftWareSpaceData[342] == 0x05)
                {
                    _receiverCard.ControlParam.ModuleThreshodeConfig = new Nova.DMLayer.Object.ScanBoard.Mode.ModuleThreshodeParam()
                    {
                        VoltageFaultMinVal = (double)(_receiverCardReadParam.SoftWareSpaceData[343] / 10.0M),
                        VoltageFaultMaxVal = (double)(_receiverCardReadParam.SoftWareSpaceData[344] / 10.0M),
                        TempFaultMinVal = _receiverCardReadParam.SoftWareSpaceData[345] >= 128 ? (int)-(_receiverCardReadParam.SoftWareSpaceData[345] - 128) : _receiverCardReadParam.SoftWareSpaceData[345],
                        TempFaultMaxVal = _receiverCardReadParam.SoftWareSpaceData[346] >= 128 ? (int)-(_receiverCardReadParam.SoftWareSpaceData[346] - 128) : _receiverCardReadParam.SoftWareSpaceData[346],
                        TempWarnMinVal = _receiverCardReadParam.SoftWareSpaceData[347] >= 128 ? (int)-(_receiverCardReadParam.SoftWareSpaceData[347] - 128) : _receiverCardReadParam.SoftWareSpaceData[347],
                        TempWarnMaxVal = _receiverCardReadParam.SoftWareSpaceData[348] >= 128 ? (int)-(_receiverCardReadParam.SoftWareSpaceData[348] - 128) : _receiverCardReadParam.SoftWareSpaceData[348],
                    };
                }
                isChannelScan = _receiverCardReadParam.SoftWareSpaceData[394];
                // Same new-format test as the precheck, now taken from the bin's software space.
                // The global flag follows the card's flag unless the app is an IrregularApp, which
                // forces true.
                _receiverCard.Scanboard02Info.IsIrRegularNew = (_receiverCardReadParam.SoftWareSpaceData[8] == 0x05);
                Common.Params.ConstValue.Instance.IsIrRegularCabinet = _receiverCard.Scanboard02Info.IsIrRegularNew;
                if (Common.Params.ConstValue.Instance.AppType == Common.Params.AppTypeEnum.IrregularApp)
                {
                    Common.Params.ConstValue.Instance.IsIrRegularCabinet = true;
                }
            }
            // The point table, scan sequence and irregular-cabinet blocks must all be in the bin;
            // the indexer throws when any of them is missing.
            _receiverCardReadParam.ModulePointTable = dic[ThirdGenerationAddressMappingScanBoard.ModuleRunLineTableAddr];
            _receiverCardReadParam.ModuleScanSequence = dic[ThirdGenerationAddressMappingScanBoard.Module_ScanSequenceInfoAddr];
            _receiverCardReadParam.IrCabinetData = dic[ThirdGenerationAddressMappingScanBoard.ScannerIrCanbinetCfgAddr];
            // The null-conditional makes a missing software space compare unequal to 0x05, so such
            // bins take the older conversion path.
            if (_receiverCardReadParam.SoftWareSpaceData?[8] == 0x05)
            {
                CabinetConstruction.CabinetConstructionInfo constructionInfo = _receiverCard.ConstData.CabinetConstructionInfo;
                // The new format converts the irregular-cabinet bytes together with the capability
                // block straight into the card's construction info.
                CabinetConvertHelper.IrRegularCabinetToCabinet(_receiverCardReadParam.IrCabinetData, _receiverCardReadParam.Address200Data, ref constructionInfo);
            }
            else
            {
                //老的异形箱体读取方式
                if (!NormalSingleton<ReceiverCardDataReadOperate>.Instance.IrregularCabinetDataToReceiverCard(_receiverCardReadParam, ref _receiverCard))
                {
                    Log.LogHelper.WriteLog(new Log.MsgInfo { Caption = "ProtocolLibV3ReadCommand=>ReadReceiverCardParam", Content = "箱体信息解析失败！", ErrLevel = Log.ErrLevel.Error });
                }
            }
            // DriverChipID and DriverTypePro are copied back from the converted construction info.
            // They replace the values decoded from the capability block, and the register-length
            // lookup below depends on module 0's chip type.
            _receiverCardReadParam.DriverChipID = (ushort)_receiverCard.ConstData.CabinetConstructionInfo.ModuleDriverChipType;
            _receiverCardReadParam.DriverTypePro = _receiverCard.ConstData.CabinetConstructionInfo.ModuleDriverTypePro;
            // Only ModulePointInfoStr is taken from the JSON card. It is copied onto every module
            // with the same ModuleTypeId; entries with a blank string are skipped, and modules
            // with no matching entry keep their own string.
            ReceiverCard newReceiverCard = JsonConvert.DeserializeObject<ReceiverCard>(rcfgx2Data);
            foreach (CabinetConstruction.ModuleInfo item in newReceiverCard.ConstData.CabinetConstructionInfo.ModuleInfos)
            {
                if (string.IsNullOrWhiteSpace(item.ModulePointInfoStr))
                {
                    continue;
                }
                _receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos.Where(r => r.ModuleTypeId == item.ModuleTypeId).ToList().
                    ForEach(k => k.ModulePointInfoStr = item.ModulePointInfoStr);
            }
            // Every module re-parses its point info and takes the channel-scan byte. Pixel editing
            // stays allowed unless that byte is 0x05; for example, the default 0 gives true.
            foreach (CabinetConstruction.ModuleInfo item in _receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos)
            {
                item.FromModulePointInfoStr(null);
                item.IsChannelScan = isChannelScan;
                item.IsSupportPixEdit = isChannelScan != 0x05 ? true : false;
            }
            // The flash info is created when missing, because the topology bytes, which must be
            // present in the bin, are decoded into it next.
            if (_receiverCard.ConstData.ModuleFlashInfo == null)
            {
                _receiverCard.ConstData.ModuleFlashInfo = new ModuleFlash.ModuleFlashInfo();
            }
            _receiverCard.ConstData.ModuleFlashInfo.BytesToLightPlankFlashTopology(dic[ThirdGenerationAddressMappingScanBoard.LightPlankFlashTopologyAddr]);
            {
                // Register data is used only when GetChipRegisterReadLength is positive for module
                // 0's chip. When the bin has no non-empty register entry, RegGroupCnt empty groups
                // are allocated instead.
                int chipRegisterReadLen = GetChipRegisterReadLength();
                if (chipRegisterReadLen > 0)
                {
                    if (dic.ContainsKey(ThirdGenerationAddressMappingScanBoard.Register5359Addres) && dic[ThirdGenerationAddressMappingScanBoard.Register5359Addres] != null && dic[ThirdGenerationAddressMappingScanBoard.Register5359Addres].Length != 0)
                    {
                        _receiverCardReadParam.ChipRegGoupsData = dic[ThirdGenerationAddressMappingScanBoard.Register5359Addres];
                        Common.Log.LogHelper.WriteLog(new Common.Log.MsgInfo() { Caption = $"AddBinToRcfgx2读取1B000000寄存器个数>0：{_receiverCardReadParam.ChipRegGoupsData?.Length}", ErrLevel = Common.Log.ErrLevel.Error });
                    
                        NormalSingleton<ReceiverCardDataReadOperate>.Instance.UpdateScanBoardChipRegister(_receiverCardReadParam, _receiverCard);

                    }
                    else
                    { 
                        // chipBaseProp is not null here, because the same lookup returning null
                        // would have made the read length 0 and skipped this branch.
                        ChipBaseProp chipBaseProp = NormalSingleton<ChipManager>.Instance.GetChipBaseProp(_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);
                        _receiverCard.ConstData.ChipRegisterGroups = new RegValue.RegValueGroup[chipBaseProp.RegGroupCnt];
                        for (int i = 0; i < chipBaseProp.RegGroupCnt; i++)
                        {
                            _receiverCard.ConstData.ChipRegisterGroups[i] = new RegValue.RegValueGroup();
                        }
                    }
                }
            }
            var fourthParam = _receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter;
            // Taken from byte 158 of the 0x02000400 block, and false when that block was not in
            // the bin. The device path reads a separate LowGrayCorrectEnAddr byte instead.
            fourthParam.LowGrayCorrectEn = _receiverCardReadParam.Address200Offset400Data?[158] == 0x05;

            // The color gamut and the R, G and B precise gray coefficient blocks are each stored
            // only when present and non-empty; missing ones stay unset without failing.
            if (dic.ContainsKey(ThirdGenerationAddressMappingScanBoard.ColorAdjustDataAddr) && dic[ThirdGenerationAddressMappingScanBoard.ColorAdjustDataAddr]?.Length!=0)
            {
                _receiverCardReadParam.ColorGamutData = dic[ThirdGenerationAddressMappingScanBoard.ColorAdjustDataAddr];
            }
            if (dic.ContainsKey(ThirdGenerationAddressMappingScanBoard.RGrayScaleCoefAddr) && dic[ThirdGenerationAddressMappingScanBoard.RGrayScaleCoefAddr]?.Length != 0)
            {
                _receiverCardReadParam.RPreciseGrayCoefData = dic[ThirdGenerationAddressMappingScanBoard.RGrayScaleCoefAddr];
            }
            if (dic.ContainsKey(ThirdGenerationAddressMappingScanBoard.GGrayScaleCoefAddr) && dic[ThirdGenerationAddressMappingScanBoard.GGrayScaleCoefAddr]?.Length != 0)
            {
                _receiverCardReadParam.GPreciseGrayCoefData = dic[ThirdGenerationAddressMappingScanBoard.GGrayScaleCoefAddr];
            }
            if (dic.ContainsKey(ThirdGenerationAddressMappingScanBoard.BGrayScaleCoefAddr) && dic[ThirdGenerationAddressMappingScanBoard.BGrayScaleCoefAddr]?.Length != 0)
            {
                _receiverCardReadParam.BPreciseGrayCoefData = dic[ThirdGenerationAddressMappingScanBoard.BGrayScaleCoefAddr];
            }

            // Created before the RAM lookup table and calibration blocks are decoded into it,
            // because a new card may not have one.
            if (_receiverCard.TemperatureCalibrationInfoNew == null)
            {
                _receiverCard.TemperatureCalibrationInfoNew = new TemperatureCalibration.TemperatureCalibrationInfoNew();
            }

            if (dic.ContainsKey(ThirdGenerationAddressMappingScanBoard.TemperatureCalibrationInfoNewRamAddr) && dic[ThirdGenerationAddressMappingScanBoard.TemperatureCalibrationInfoNewRamAddr]?.Length != 0)
            {
                _receiverCardReadParam.DivisionLutRAMNewData = dic[ThirdGenerationAddressMappingScanBoard.TemperatureCalibrationInfoNewRamAddr];
                _receiverCard.TemperatureCalibrationInfoNew.BytesToInDivisionLutRdData(dic[ThirdGenerationAddressMappingScanBoard.TemperatureCalibrationInfoNewRamAddr]);
            }
            if (dic.ContainsKey(ThirdGenerationAddressMappingScanBoard.TemperatureCalibrationInfoNewAddr) && dic[ThirdGenerationAddressMappingScanBoard.TemperatureCalibrationInfoNewAddr]?.Length != 0)
            {
                _receiverCardReadParam.TempCalibrationNewData = dic[ThirdGenerationAddressMappingScanBoard.TemperatureCalibrationInfoNewAddr];
                _receiverCard.TemperatureCalibrationInfoNew.BytesToTemperatureCalibrationInfoNew(dic[ThirdGenerationAddressMappingScanBoard.TemperatureCalibrationInfoNewAddr]);
            }

            // AutoMode comes from byte 339 of the software space (0x01 gives true). A missing
            // software space gives false. The device path reads one byte at 0x06000353 instead.
            if (_receiverCardReadParam.SoftWareSpaceData?[339] == 0x01)
            {
                _receiverCard.TemperatureCalibrationInfoNew.AutoMode = true;
            }
            else
            {
                _receiverCard.TemperatureCalibrationInfoNew.AutoMode = false;
            }

            // The bin's auto-frequency entry is used only when the version byte maps to a known
            // length. The entry is then taken whole, without being cut to that length.
            int length = GetAutoFrequencyDataReadLength(_receiverCardReadParam);
            if (length > 0 && dic.ContainsKey(ThirdGenerationAddressMappingScanBoard.NewAutoFrequencyAddr) && dic[ThirdGenerationAddressMappingScanBoard.NewAutoFrequencyAddr]?.Length != 0)
            {
                _receiverCardReadParam.ChipAutoAdjustRefreshData = dic[ThirdGenerationAddressMappingScanBoard.NewAutoFrequencyAddr];
            }

            // When present, the program version block is stored and applied to the card through
            // the read helper.
            if (dic.ContainsKey(ThirdGenerationAddressMappingScanBoard.ScannerInfoAddr) && dic[ThirdGenerationAddressMappingScanBoard.ScannerInfoAddr]?.Length != 0)
            {
                _receiverCardReadParam.ProgramVerData = dic[ThirdGenerationAddressMappingScanBoard.ScannerInfoAddr];
                NormalSingleton<ReceiverCardDataReadOperate>.Instance.UpdateProgramVersionInfoToReceiverCard(_receiverCardReadParam, _receiverCard);
            }
            // The hub mappings are reset and the auto-frequency parameters applied only when
            // Is3thApp is not set. The helper's bool result is not checked here, and the card is
            // returned either way.
            if (!_receiverCard.Is3thApp)
            {
                _receiverCard.VarData.HubMappingInfos = new List<Nova.DMLayer.Object.CabinetConstruction.HubMappingInfo>();
                NormalSingleton<ReceiverCardDataReadOperate>.Instance.UpdateScanBoardChipAutoFreParam(_receiverCardReadParam, _receiverCard);
            }

            return _receiverCard;
        }

        /// <summary>
        /// 设置接收卡参数
        /// </summary>
        /// <param name="rcfgxFileReadParam"></param>
        /// <param name="abstractEquipment"></param>
        /// <returns></returns>
        private PackageReadResult SetReceiverCardParam(RcfgxFileHelper.RcfgxFileReadParam rcfgxFileReadParam, AbstractEquipment abstractEquipment = null)
        {
            // The capability block is read first because later lengths and branches depend on the
            // fields it fills: TotalPointInTable, DoorCount, IsIrregular, the point and scan
            // counts, AutoFreVerion and the chip IDs. A failed or empty read ends as
            // ReadCoreParmFaild with the read's own state.
            Tuple<PackageResult, byte[]> tuple = ReadReceiverData(ThirdGenerationAddressMappingScanBoard.ScannerCapabilityParamOccupancy, ThirdGenerationAddressMappingScanBoard.ScannerCapabilityParamAddr, rcfgxFileReadParam, abstractEquipment);
            if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length > 0)
            {
                // A 0xFF at byte 103 is set to 0x00 before decoding. The change is made in the
                // array that is then stored as Address200Data.
                if (tuple.Item2[103] == 0xFF)
                    tuple.Item2[103] = 0x00;
                _receiverCardReadParam.Address200Data = tuple.Item2;
                NormalSingleton<ReceiverCardDataReadOperate>.Instance.ScanBoardParamFromBytes(tuple.Item2, ref _receiverCardReadParam);
                // Only logs when module 0's chip type differs from the chip ID just read; neither
                // object is changed.
                CheckChipType(_receiverCard, _receiverCardReadParam);
                NormalSingleton<ReceiverCardOperate>.Instance.Address200DataToScanBoard(_receiverCardReadParam.Address200Data, ref _receiverCard, true, rcfgxFileReadParam.IsRcfgxFile);
                _receiverCard.TempCalibrationInfo?.BytesToTemperatureCalibrationInfo(tuple.Item2);
                Log.LogHelper.WriteLog(new Log.MsgInfo
                {
                    ErrLevel = Log.ErrLevel.Debug,
                    Caption = "ReadReceiverCardParam",
                    Content = $"_receiverCardReadParam.DriverChipID-{_receiverCardReadParam.DriverChipID},_receiverCardReadParam.DriverTypePro-{_receiverCardReadParam.DriverTypePro},rcfgxFileReadParam.IsRcfgxFile={rcfgxFileReadParam.IsRcfgxFile}" +
                    $"_receiverCardReadParam.DecodeTypePro={_receiverCardReadParam.DecodeTypePro},_receiverCardReadParam.DecodeType={_receiverCardReadParam.DecodeType}"
                });
                // Four checks: the driver chip is known; for rcfgx files, the chip and
                // DriverTypePro pair also exists; DecodeType is defined in ModuleDecodeType; and a
                // decode chip entry has the same DecodeTypePro and code. Any failure returns
                // WriteChipNotExist with the raw capability block as Data.
                var isChipExists = ChipCommon.Factory.ChipFactoryHelper.IsChipExists(new ModuleChipType(_receiverCardReadParam.DriverChipID), _receiverCardReadParam.DriverChipID);
                var isRcfgxChipNotExists = rcfgxFileReadParam.IsRcfgxFile && !ChipCommon.Factory.ChipFactoryHelper.IsChipExists((int)_receiverCardReadParam.DriverChipID, _receiverCardReadParam.DriverTypePro);
                var isDecodeTypeDefined = Enum.IsDefined(typeof(ModuleDecodeType), (int)_receiverCardReadParam.DecodeType);
                var isDecodeChipInfoExists = ChipCommon.Model.ArrayChipMarker.Instance.GetAllDecodeChipInfo().Exists(p => p.DecodeTypePro == _receiverCardReadParam.DecodeTypePro && p.ChipCode == _receiverCardReadParam.DecodeType);
                if (!isChipExists || isRcfgxChipNotExists || !isDecodeTypeDefined || !isDecodeChipInfoExists)
                {
                    Log.LogHelper.WriteLog(new Log.MsgInfo { ErrLevel = Log.ErrLevel.Debug, Caption = "ReadReceiverCardParam", Content = $"isChipExists-{isChipExists},isRcfgxChipNotExists={isRcfgxChipNotExists},isDecodeTypeDefined={isDecodeTypeDefined},isDecodeChipInfoExists={isDecodeChipInfoExists}" });
                    return new PackageReadResult() { State = PackageResult.Failed, Data = tuple.Item2, ReadFailParamType = ReadFailType.WriteChipNotExist };
                }
            }
            else
            {
                Log.LogHelper.WriteLog(new Log.MsgInfo { Caption = "ProtocolLibV3ReadCommand=>ReadReceiverCardParam", Content = "读取接收卡02000000地址失败！", ErrLevel = Log.ErrLevel.Error });
                return new PackageReadResult()
                {
                    State = tuple.Item1,
                    Data = tuple.Item2,
                    ReadFailParamType = ReadFailType.ReadCoreParmFaild
                };
            }
            // The function list exists only on a device. When it reads back non-empty, its bytes
            // are converted into function settings before the blocks below are handled.
            if (!rcfgxFileReadParam.IsRcfgxFile)
            {
                tuple = SendScanBoardParameters.Instance.ParamRead.ReadFunctionList();
                if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
                {
                    Commom.Helper.FunctionHelper.ConvertToFunctionByByte(tuple.Item2);
                }
            }

            // 768 bytes at 0x02000400. Bytes 193 to 195 give the transition thresholds when that
            // function is enabled, and byte 199 equal to 0x05 sets ShutterFitMode to 1, otherwise
            // 0. The block is also kept for byte 244, tested in the wash-paint step at the end.
            tuple = ReadReceiverData(768, 0x02000400u, rcfgxFileReadParam, abstractEquipment);
            if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
            {
                _receiverCardReadParam.Address200Offset400Data = tuple.Item2;

                if (Nova.DMLayer.Object.ScanBoard.Mode.FunctionConfigHelper.ControlParam.IsTransitionRangeEnable)
                {
                    _receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.TransitionR = (ushort)tuple.Item2[193];
                    _receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.TransitionG = (ushort)tuple.Item2[194];
                    _receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.TransitionB = (ushort)tuple.Item2[195];
                }
                _receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.ShutterFitMode = tuple.Item2[199] == 0x05 ? (byte)0x01 : (byte)0x00;
			}

            // 12 bytes at 0x02000537, stored as raw compression coefficients; a failed read leaves
            // them unset.
            tuple = ReadReceiverData(12, 0x02000537u, rcfgxFileReadParam, abstractEquipment);
            if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
            {
                _receiverCardReadParam.CoeffcientOfCompress = tuple.Item2;
            }

            // The software space builds NcpSpace, is logged as JSON, is applied to the card and
            // sets the cabinet file ID. Its bytes 342 to 348 follow the same threshold rules as in
            // AddBinToRcfgx2, for example 0x8A giving -10.
            tuple = ReadReceiverData(ThirdGenerationAddressMappingScanBoard.SoftWareSpaceOccupancy, ThirdGenerationAddressMappingScanBoard.SoftWareSpaceAddr, rcfgxFileReadParam, abstractEquipment);
            if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
            {
                _receiverCardReadParam.SoftWareSpaceData = tuple.Item2;
                _receiverCard.NcpSpace = Opration.CovertOperate.ConvertDataToNcpSpace(_receiverCardReadParam.SoftWareSpaceData);
                Log.LogHelper.WriteLog(new Log.MsgInfo()
	            {
		            Content = "回读-箱体信息" + _receiverCard.NcpSpace.ToJson(),
                    ErrLevel = Log.ErrLevel.Debug
	            });
                Opration.CovertOperate.UpdateSoftWareInfoToCard(_receiverCard);
                if (tuple.Item2[342] == (byte)0x05)
                {
                    _receiverCard.ControlParam.ModuleThreshodeConfig = new Nova.DMLayer.Object.ScanBoard.Mode.ModuleThreshodeParam()
                    {
                        VoltageFaultMinVal = (double)(tuple.Item2[343] / 10.0M),
                        VoltageFaultMaxVal = (double)(tuple.Item2[344] / 10.0M),
                        TempFaultMinVal = tuple.Item2[345] >= 128 ? (int)-(tuple.Item2[345] - 128) : tuple.Item2[345],
                        TempFaultMaxVal = tuple.Item2[346] >= 128 ? (int)-(tuple.Item2[346] - 128) : tuple.Item2[346],
                        TempWarnMinVal = tuple.Item2[347] >= 128 ? (int)-(tuple.Item2[347] - 128) : tuple.Item2[347],
                        TempWarnMaxVal = tuple.Item2[348] >= 128 ? (int)-(tuple.Item2[348] - 128) : tuple.Item2[348],
                    };

                }
                Nova.DMLayer.Object.Helper.FileIdHelper.SetCabinetFileId(ref _receiverCard, true);
            }

            // The point table is TotalPointInTable × 2 bytes, so 1000 points read 2000 bytes. A
            // failed read is only logged and ModulePointTable stays unset. A bin that has no
            // listed entry for the address reports success with null data.
            tuple = ReadReceiverData(_receiverCardReadParam.TotalPointInTable * 2, ThirdGenerationAddressMappingScanBoard.ModuleRunLineTableAddr, rcfgxFileReadParam, abstractEquipment);
            if (tuple.Item1 != PackageResult.SuccessFul)//不强制获取
            {
                Log.LogHelper.WriteLog(new Log.MsgInfo { Caption = "ProtocolLibV3ReadCommand=>ReadReceiverCardParam", Content = "箱体小表信息解析失败！", ErrLevel = Log.ErrLevel.Error });
            }
            else
            {
                _receiverCardReadParam.ModulePointTable = tuple.Item2;
            }

            // For rcfgx files with no scan-sequence entry, the sequence is taken from bytes 256 to
            // 383 of the 1024-byte block at 0x1C000000, which must hold at least 384 bytes.
            tuple = ReadReceiverData(ThirdGenerationAddressMappingScanBoard.Module_ScanSequenceInfoOccupancy, ThirdGenerationAddressMappingScanBoard.Module_ScanSequenceInfoAddr, rcfgxFileReadParam, abstractEquipment);
            if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
            {
                _receiverCardReadParam.ModuleScanSequence = tuple.Item2;
            }
            else if (rcfgxFileReadParam.IsRcfgxFile)
            {
                tuple = ReadReceiverData(1024, 0x1C000000, rcfgxFileReadParam, abstractEquipment);
                if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length >= 384)
                {
                    byte[] tempByte = new byte[128];
                    Array.Copy(tuple.Item2, 256, tempByte, 0, 128);
                    _receiverCardReadParam.ModuleScanSequence = tempByte;
                }
            }
            // Stored as Address3720ffset1280Data before the common parameters are applied from all
            // the blocks gathered so far.
            tuple = ReadReceiverData(ThirdGenerationAddressMappingScanBoard.NewOEHighTableOccupancy, ThirdGenerationAddressMappingScanBoard.ScanCbbModeAddr, rcfgxFileReadParam, abstractEquipment);
            if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
            {
                _receiverCardReadParam.Address3720ffset1280Data = tuple.Item2;
            }
            ChipCommon.Helper.ReadScanBoardParamHelper.RCFGXCommonParamsToReceiverCard(_receiverCardReadParam, _receiverCard);

            // Only irregular cabinets with a door count of 1, 2 or more than 4 need the
            // irregular-cabinet block; counts of 3 and 4 skip it. A failed read stops the whole
            // read unless Is3thApp is set, in which case whatever data came back, possibly null,
            // is kept.
            if (_receiverCardReadParam.IsIrregular && (_receiverCardReadParam.DoorCount == 1 || _receiverCardReadParam.DoorCount == 2 ||
                _receiverCardReadParam.DoorCount > 4))
            {
                tuple = ReadReceiverData(ThirdGenerationAddressMappingScanBoard.ScannerIrCanbinetCfgOccupancy, ThirdGenerationAddressMappingScanBoard.ScannerIrCanbinetCfgAddr, rcfgxFileReadParam, abstractEquipment);
                if (tuple.Item1 != PackageResult.SuccessFul && !_receiverCard.Is3thApp)
                {
                    return new PackageReadResult()
                    {
                        State = tuple.Item1,
                        Data = tuple.Item2,
                        ReadFailParamType = ReadFailType.ReadIrCanbinetCfgFailed
                    };
                }
                else
                {
                    _receiverCardReadParam.IrCabinetData = tuple.Item2;
                }
            }
            // The conversion runs for every card, irregular or not. A failure is only logged.
            if (!NormalSingleton<ReceiverCardDataReadOperate>.Instance.IrregularCabinetDataToReceiverCard(_receiverCardReadParam, ref _receiverCard))
            {
                Log.LogHelper.WriteLog(new Log.MsgInfo { Caption = "ProtocolLibV3ReadCommand=>ReadReceiverCardParam", Content = "箱体信息解析失败！", ErrLevel = Log.ErrLevel.Error });
            }

            // When a driver chip version with a main version above 0 is present, every module gets
            // it, converted to the module chip version form.
            if (_receiverCard.ConstData.DriverChipVersion != null && _receiverCard.ConstData.DriverChipVersion.MainVer > 0)
            {
                foreach (var item in _receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos)
                {
                    item.DriverChipVersion = ChipCommon.Helper.ChipVersionHelper.ConverToModuleChipVersion(_receiverCard.ConstData.DriverChipVersion);
                }
            }
            // The chip ID, type pro and screen driver type from the capability block are written
            // back after the conversion, so they win over whatever it set. Module 0 has to exist
            // for the indexing to work.
            _receiverCard.ConstData.CabinetConstructionInfo.ModuleDriverChipType = _receiverCardReadParam.DriverChipID;
            _receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType = _receiverCardReadParam.DriverChipID;
            _receiverCard.ConstData.CabinetConstructionInfo.ModuleDriverTypePro = _receiverCardReadParam.DriverTypePro;
            _receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScreenDriverType = _receiverCardReadParam.ModuleScreenDriverType;
            _receiverCard.ConstData.CabinetConstructionInfo.ModuleScreenDriverType = (int)_receiverCardReadParam.ModuleScreenDriverType;
            if (_receiverCardReadParam.IsIrregular && (_receiverCardReadParam.DoorCount == 1 || _receiverCardReadParam.DoorCount == 2 ||
                _receiverCardReadParam.DoorCount > 4))
            {
                // Table length = data groups × points per drive × scan count × 4 bytes. For
                // example, 16 × 128 × 32 × 4 = 262144 bytes, which a device read fetches as four
                // 64 KB requests. A failure stops the read unless Is3thApp is set.
                int length = GetCardPointTableReadLength(_receiverCardReadParam);
                if (length > 0)
                {
                    tuple = ReadReceiverDataScanBoardRunLineTableOffload(length, ThirdGenerationAddressMappingScanBoard.ScanBoardRunLineTableAddr, rcfgxFileReadParam, abstractEquipment);
                    if (tuple.Item1 != PackageResult.SuccessFul && !_receiverCard.Is3thApp)
                    {
                        Log.LogHelper.WriteLog(new Log.MsgInfo { Caption = "ProtocolLibV3ReadCommand=>ReadReceiverCardParam", Content = "读取04000000大表数据失败！", ErrLevel = Log.ErrLevel.Error });
                        return new PackageReadResult()
                        {
                            State = tuple.Item1,
                            Data = tuple.Item2,
                            ReadFailParamType = ReadFailType.ReadRunLineTableFailed
                        };
                    }
                    _receiverCardReadParam.ScanBDPointTable = tuple.Item2;
                    // The module point tables are rebuilt from the large run-line table just read.
                    NormalSingleton<ReceiverCardDataReadOperate>.Instance.UpdateMoudlePointTableFromScanRunLine(_receiverCardReadParam, _receiverCard.ConstData.CabinetConstructionInfo);
                }
            }

            // The flash topology creates ModuleFlashInfo when it is missing. The non-smart
            // topology that follows is decoded only when ModuleFlashInfo already exists from this
            // step or from before.
            tuple = ReadReceiverData(ThirdGenerationAddressMappingScanBoard.LightPlankFlashTopologyOccupancy, ThirdGenerationAddressMappingScanBoard.LightPlankFlashTopologyAddr, rcfgxFileReadParam, abstractEquipment);
            if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
            {
                if (_receiverCard.ConstData.ModuleFlashInfo == null)
                {
                    _receiverCard.ConstData.ModuleFlashInfo = new ModuleFlash.ModuleFlashInfo();
                }
                _receiverCard.ConstData.ModuleFlashInfo.BytesToLightPlankFlashTopology(tuple.Item2);
            }
            tuple = ReadReceiverData(ThirdGenerationAddressMappingScanBoard.NoSmartModuleLightPlankFlashTopologyOccupancy, ThirdGenerationAddressMappingScanBoard.NoSmartModuleLightPlankFlashTopologyAddr, rcfgxFileReadParam, abstractEquipment);
            if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
            {
                if (_receiverCard.ConstData.ModuleFlashInfo != null)
                {
                    _receiverCard.ConstData.ModuleFlashInfo.BytesToNoSmartModuleLightPlankFlashTopology(tuple.Item2);
                }
            }

            // Registers are read only when the chip has a positive register length. A failed read
            // allocates RegGroupCnt empty groups, so later code still finds one entry per group.
            int readLength = GetChipRegisterReadLength();
            if (readLength > 0)
            {
                tuple = ReadReceiverData(GetChipRegisterReadLength(), ThirdGenerationAddressMappingScanBoard.Register5359Addres, rcfgxFileReadParam, abstractEquipment);
                if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
                {
                    _receiverCardReadParam.ChipRegGoupsData = tuple.Item2;
                    Common.Log.LogHelper.WriteLog(new Common.Log.MsgInfo() { Caption = $"SetReceiverCardParam读取1B000000寄存器个数>0：{_receiverCardReadParam.ChipRegGoupsData?.Length}", ErrLevel = Common.Log.ErrLevel.Error });

                    NormalSingleton<ReceiverCardDataReadOperate>.Instance.UpdateScanBoardChipRegister(_receiverCardReadParam, _receiverCard);
                }
                else

                {
                    ChipBaseProp chipBaseProp = NormalSingleton<ChipManager>.Instance.GetChipBaseProp(_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);
					Common.Log.LogHelper.WriteLog(new Common.Log.MsgInfo() { Caption = $"SetReceiverCardParam读取1B000000寄存器个数<=0：{chipBaseProp?.RegGroupCnt}", ErrLevel = Common.Log.ErrLevel.Error });
					_receiverCard.ConstData.ChipRegisterGroups = new RegValue.RegValueGroup[chipBaseProp.RegGroupCnt];
                    for (int i = 0; i < chipBaseProp.RegGroupCnt; i++)
                    {
                        _receiverCard.ConstData.ChipRegisterGroups[i] = new RegValue.RegValueGroup();
                    }
                }
            }

            // Point-correction data at 0x10000000 is read only for chips whose base properties
            // mark them IsLSChip; the length is the fixed LSChipPMDataOccupancy.
            int readLSLength = GetLSChipPMDataLength();
            if (readLSLength > 0)
            {
                tuple = ReadReceiverData(readLSLength, 0x10000000u, rcfgxFileReadParam, abstractEquipment);
                if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
                {
                    _receiverCardReadParam.LSChipPMData = tuple.Item2;
                }
            }

            // Byte 0 equal to 0x05 turns the flag on. A failed read leaves the flag unchanged.
            tuple = ReadReceiverData(ThirdGenerationAddressMappingScanBoard.LowGrayCorrectEnOccupancy, ThirdGenerationAddressMappingScanBoard.LowGrayCorrectEnAddr, rcfgxFileReadParam, abstractEquipment);
            if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
            {
                _receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.LowGrayCorrectEn = tuple.Item2[0] == 0x05;
            }

            tuple = ReadReceiverData(ThirdGenerationAddressMappingScanBoard.Scanner_2038SBlankOptimizationLevelOccupancy, ThirdGenerationAddressMappingScanBoard.Scanner_2038SBlankOptimizationLevelAddr1, rcfgxFileReadParam, abstractEquipment);
            if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
            {
                _receiverCardReadParam.Address0E00Data = tuple.Item2;
            }
            // Each one-byte flag is set to true only when the byte is 0x05. DoublePowerBackup
            // comes from 0xFA050400 and ReceiverCardBackup from 0x060003E6; a failed read leaves
            // the flag unchanged.
            tuple = ReadReceiverData(1, 0xFA050400u, rcfgxFileReadParam, abstractEquipment);
            if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
            {
                _receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.DoublePowerBackup = tuple.Item2[0] == 0x05;
            }

            tuple = ReadReceiverData(1, 0x060003E6u, rcfgxFileReadParam, abstractEquipment);
            if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
            {
                _receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.ReceiverCardBackup = tuple.Item2[0] == 0x05;
            }

            // The remaining reads exist only on a device. The single byte 0x01 is sent to
            // 0x010000A5 on this equipment alone, with SleepTime 1000 and a client timeout of
            // 2000, before the color and gray coefficient reads that follow.
            if (!rcfgxFileReadParam.IsRcfgxFile)
            {
                SendPackage(GetPackage(new byte[] { 0x01 }, 0x010000A5, 1000), false, new List<AbstractEquipment>() { abstractEquipment }, false, 2000);
                // These reads call the device overload directly, so they never look in a bin.
                tuple = ReadReceiverData(ThirdGenerationAddressMappingScanBoard.ColorAdjustDataOccupancy, ThirdGenerationAddressMappingScanBoard.ColorAdjustDataAddr, abstractEquipment);
                if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
                {
                    _receiverCardReadParam.ColorGamutData = tuple.Item2;
                }

                tuple = ReadReceiverData(ThirdGenerationAddressMappingScanBoard.RGrayScaleCoefOccupancy, ThirdGenerationAddressMappingScanBoard.RGrayScaleCoefAddr, abstractEquipment);
                if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
                {
                    _receiverCardReadParam.RPreciseGrayCoefData = tuple.Item2;
                }
                // The R, G and B extension blocks all share the length
                // GrayScaleCoefOccupancyExtendLen and are each kept only when they read back
                // non-empty.
                tuple = ReadReceiverData(ThirdGenerationAddressMappingScanBoard.GrayScaleCoefOccupancyExtendLen, ThirdGenerationAddressMappingScanBoard.RGrayScaleCoefExtendAddr, abstractEquipment);
                if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
                {
                    _receiverCardReadParam.RPreciseGrayCoefExtendData = tuple.Item2;
                }
                tuple = ReadReceiverData(ThirdGenerationAddressMappingScanBoard.GGrayScaleCoefOccupancy, ThirdGenerationAddressMappingScanBoard.GGrayScaleCoefAddr, abstractEquipment);
                if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
                {
                    _receiverCardReadParam.GPreciseGrayCoefData = tuple.Item2;
                }
                tuple = ReadReceiverData(ThirdGenerationAddressMappingScanBoard.GrayScaleCoefOccupancyExtendLen, ThirdGenerationAddressMappingScanBoard.GGrayScaleCoefExtendAddr, abstractEquipment);
                if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
                {
                    _receiverCardReadParam.GPreciseGrayCoefExtendData = tuple.Item2;
                }
                tuple = ReadReceiverData(ThirdGenerationAddressMappingScanBoard.BGrayScaleCoefOccupancy, ThirdGenerationAddressMappingScanBoard.BGrayScaleCoefAddr, abstractEquipment);
                if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
                {
                    _receiverCardReadParam.BPreciseGrayCoefData = tuple.Item2;
                }
                tuple = ReadReceiverData(ThirdGenerationAddressMappingScanBoard.GrayScaleCoefOccupancyExtendLen, ThirdGenerationAddressMappingScanBoard.BGrayScaleCoefExtendAddr, abstractEquipment);
                if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
                {
                    _receiverCardReadParam.BPreciseGrayCoefExtendData = tuple.Item2;
                }
                // The calibration object is made sure to exist between the RAM read and its
                // decoding, so decoding never meets a missing object.
                tuple = ReadReceiverData(ThirdGenerationAddressMappingScanBoard.TemperatureCalibrationInfoNewRamOccupancy, ThirdGenerationAddressMappingScanBoard.TemperatureCalibrationInfoNewRamAddr, abstractEquipment);
                if (_receiverCard.TemperatureCalibrationInfoNew == null)
                {
                    _receiverCard.TemperatureCalibrationInfoNew = new TemperatureCalibration.TemperatureCalibrationInfoNew();
                }
                if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
                {
                    _receiverCardReadParam.DivisionLutRAMNewData = tuple.Item2;
                    _receiverCard.TemperatureCalibrationInfoNew.BytesToInDivisionLutRdData(tuple.Item2);
                }
                tuple = ReadReceiverData(ThirdGenerationAddressMappingScanBoard.TemperatureCalibrationInfoNewOccupancy, ThirdGenerationAddressMappingScanBoard.TemperatureCalibrationInfoNewAddr, abstractEquipment);
                if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
                {
                    _receiverCardReadParam.TempCalibrationNewData = tuple.Item2;
                    _receiverCard.TemperatureCalibrationInfoNew.BytesToTemperatureCalibrationInfoNew(tuple.Item2);
                }

                // AutoMode is true only when the byte is 0x01. A failed read keeps the value the
                // card already had.
                tuple = ReadReceiverData(1, 0x06000353u, abstractEquipment);
                if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
                {
                    _receiverCard.TemperatureCalibrationInfoNew.AutoMode = tuple.Item2[0] == 0x01;
                }

                // The temperature correction coefficients are read only when the switch is
                // enabled, and the raw bytes replace TempCalibrationInfo.Data.
                if (_receiverCard.TempCalibrationInfo.IsSwitchEnable)
                {
                    tuple = ReadReceiverData(ThirdGenerationAddressMappingScanBoard.TemptureCorrectCoefOccupancy, ThirdGenerationAddressMappingScanBoard.TemptureCorrectCoefAddr, abstractEquipment);
                    if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
                    {
                        _receiverCard.TempCalibrationInfo.Data = tuple.Item2;
                    }
                }

                //获取有效行列数，根据当前行列数类型获取自适应表长度
                int readlen = GetAutoFrequencyDataReadLength(_receiverCardReadParam);
                if (readlen > 0)
                {
                    tuple = ReadReceiverData(readlen, ThirdGenerationAddressMappingScanBoard.NewAutoFrequencyAddr, abstractEquipment);
                    if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
                    {
                        _receiverCardReadParam.ChipAutoAdjustRefreshData = tuple.Item2;
                    }
                    else
                    {
                        return new PackageReadResult() { State = tuple.Item1, Data = tuple.Item2, ReadFailParamType = ReadFailType.ReadAutoFreParamFaild };
                    }
                }
                // The gray extension is 1536 bytes per frequency times the version's maximum
                // frequency count. A failed read is ignored.
                readlen = GetAutoFrequencyGrayExtendDataReadLength(_receiverCardReadParam);
                //获取有效行列数，根据当前行列数类型获取自适应表长度
                if (readlen > 0)
                {
                    tuple = ReadReceiverData(readlen, ThirdGenerationAddressMappingScanBoard.NewAutoFrequencyExtendGrayAddr, abstractEquipment);
                    if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
                    {
                        _receiverCardReadParam.ChipAutoAdjustRefreshGrayExtendData = tuple.Item2;
                    }
                }

                // The PAM and PWM lookup tables, and the MG20 coefficient extension after them,
                // are optional; each is stored raw only when it reads back non-empty.
                tuple = ReadReceiverData(ThirdGenerationAddressMappingScanBoard.PAMLUT_ROccupancy, ThirdGenerationAddressMappingScanBoard.PAMLUT_RAddr, abstractEquipment);
                if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
                {
                    _receiverCardReadParam.PAMLUT_R = tuple.Item2;
                }
                tuple = ReadReceiverData(ThirdGenerationAddressMappingScanBoard.PAMLUT_GOccupancy, ThirdGenerationAddressMappingScanBoard.PAMLUT_GAddr, abstractEquipment);
                if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
                {
                    _receiverCardReadParam.PAMLUT_G = tuple.Item2;
                }
                tuple = ReadReceiverData(ThirdGenerationAddressMappingScanBoard.PAMLUT_BOccupancy, ThirdGenerationAddressMappingScanBoard.PAMLUT_BAddr, abstractEquipment);
                if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
                {
                    _receiverCardReadParam.PAMLUT_B = tuple.Item2;
                }
                tuple = ReadReceiverData(ThirdGenerationAddressMappingScanBoard.PAMLUTOccupancy, ThirdGenerationAddressMappingScanBoard.PAMLUTAddr, abstractEquipment);
                if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
                {
                    _receiverCardReadParam.PAMLUT = tuple.Item2;
                }
                tuple = ReadReceiverData(ThirdGenerationAddressMappingScanBoard.PWMLUTOccupancy, ThirdGenerationAddressMappingScanBoard.PWMLUTAddr, abstractEquipment);
                if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
                {
                    _receiverCardReadParam.PWMLUT = tuple.Item2;
                }
                tuple = ReadReceiverData(ThirdGenerationAddressMappingScanBoard.OddPWMLUTOccupancy, ThirdGenerationAddressMappingScanBoard.OddPWMLUTAddr, abstractEquipment);
                if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
                {
                    _receiverCardReadParam.OddPWMLUT = tuple.Item2;
                }
                tuple = ReadReceiverData(ThirdGenerationAddressMappingScanBoard.EvenPWMLUTOccupancy, ThirdGenerationAddressMappingScanBoard.EvenPWMLUTAddr, abstractEquipment);
                if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
                {
                    _receiverCardReadParam.EvenPWMLUT = tuple.Item2;
                }

                tuple = ReadReceiverData(ThirdGenerationAddressMappingScanBoard.AutoFrequencyMG20CoefExtendOccupany, ThirdGenerationAddressMappingScanBoard.AutoFrequencyMG20CoefExtendAddr, abstractEquipment);
                if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
                {
                    _receiverCardReadParam.FreqSpaceExtendMGCoef = tuple.Item2;
                }


                // The gain is a little-endian 16-bit value divided by 16384, rounded to two
                // decimals and multiplied by 100. For example, bytes 0x00, 0x40 give 16384, then
                // 1.00, then 100, and bytes 0x00, 0x50 give 20480, then 1.25, then 125.
                tuple = ReadReceiverData(ThirdGenerationAddressMappingScanBoard.PeakCaliGammaOccupy, ThirdGenerationAddressMappingScanBoard.PeakCaliGammaAddr, abstractEquipment);
                if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
                {//读取5960适应峰值亮度增益
                    _receiverCardReadParam.PeakCaliGamma = tuple.Item2;
                    card.NcpSpace.MaxBrihtGain = (ushort)(Math.Round((tuple.Item2[1] << 8 | tuple.Item2[0]) / 16384.0, 2) * 100);
                }
                // Program is cleared on both the device and the file path.
                _receiverCard.Program = null;
            }
            else
            {
                // File path: cabinet information comes from the bin with no equipment. NcpSpace is
                // rebuilt from it, and the modified version and amendment number are reset to 0.
                tuple = ReadReceiverData(ThirdGenerationAddressMappingScanBoard.CabinetOccupancy, ThirdGenerationAddressMappingScanBoard.CabinetAddr, rcfgxFileReadParam, null);
                if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
                {
                    _receiverCardReadParam.CabinetInfomation = tuple.Item2;
                    _receiverCard.NcpSpace = Opration.CovertOperate.ConvertDataToNcpSpaceByBin(_receiverCardReadParam.CabinetInfomation);
                    Opration.CovertOperate.UpdateSoftWareInfoToCard(_receiverCard);
                }
                _receiverCard.NcpSpace.NcpModifiedVerSion = 0;
                _receiverCard.ConstData.CabinetConstructionInfo.FilePropertySet.AmendmentNum = 0;
                _receiverCard.Program = null;
                // Every module is renamed to the file's ModuleName. A DC05 module with four serial
                // colors and 1, 8 or 16 dots per color is rejected as TempleteLightPointErr.
                if (_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos.Length != 0)
                {
                    foreach (var mo in CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos)
                    {
                        mo.Name = rcfgxFileReadParam.ModuleName;
                    }
                    var module = _receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0];
                    if (module.ScreenDriverType == ModuleScreenDriverType.DC05 && module.SerialColorNum == 4 && (module.SerialDotsNumPerColor == 0x01 || module.SerialDotsNumPerColor == 0x08 ||
                                module.SerialDotsNumPerColor == 0x10))
                    {
                        return new PackageReadResult()
                        {
                            State = PackageResult.Failed,
                            Data = tuple.Item2,
                            ReadFailParamType = ReadFailType.TempleteLightPointErr
                        };
                    }
                }
                //获取CBB数据
                var chipbaseProp = NormalSingleton<ChipManager>.Instance.GetChipBaseProp(_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);
                // For chips whose base properties say SupportCbb, the 1024-byte block at
                // 0x37000000 is stored in ChipAutoAdjustRefreshData and applied to the card.
                if (chipbaseProp != null && chipbaseProp.SupportCbb)
                {
                    tuple = ReadReceiverData(1024, 0x37000000u, rcfgxFileReadParam, abstractEquipment);
                    if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
                    {
                        _receiverCardReadParam.ChipAutoAdjustRefreshData = tuple.Item2;
                        NormalSingleton<ReceiverCardOperate>.Instance.AddressCbbDataToScanBoard(tuple.Item2, ref _receiverCard, false);
                    }
                }

                // Fixed default thresholds are written after the bin's cabinet information, so
                // they replace any values it held, and the result is applied to the card again.
                if (_receiverCard.NcpSpace == null)
                {
                    _receiverCard.NcpSpace = new Nova.DMLayer.Object.ScanBoard.Mode.NcPSoftSpaceMode();
                }
                _receiverCard.NcpSpace.RvCardPhyTemperatureAlarmMin = 0x94;
                _receiverCard.NcpSpace.RvCardPhyTemperatureAlarmMax = 0x50;
                _receiverCard.NcpSpace.RvCardPhyTemperatureErrorMin = 0x9E;
                _receiverCard.NcpSpace.RvCardPhyTemperatureErrorMax = 0x64;
                _receiverCard.NcpSpace.CabinetHumidityAlarmMin = 0x14;
                _receiverCard.NcpSpace.CabinetHumidityAlarmMax = 0x50;
                _receiverCard.NcpSpace.CabinetTemperatureAlarmMax = 0x3C;
                _receiverCard.NcpSpace.CabinetTemperatureAlarmMin = 0x94;
                _receiverCard.NcpSpace.CabinetTemperatureErrorMax = 0x46;
                _receiverCard.NcpSpace.CabinetTemperatureErrorMin = 0x9e;
                _receiverCard.NcpSpace.CabinetVolltageAlarmMin = 30;
                _receiverCard.NcpSpace.CabinetVolltageAlarmMax = 60;
                _receiverCard.NcpSpace.RvCardTemperatureAlarmMin = 0x94;
                _receiverCard.NcpSpace.RvCardTemperatureAlarmMax = 0x46;
                _receiverCard.NcpSpace.RvCardTemperatureErrorMin = 0x9E;
                _receiverCard.NcpSpace.RvCardTemperatureErrorMax = 0x55;
                _receiverCard.NcpSpace.PowerApplyNum = 0x02;
                Opration.CovertOperate.UpdateSoftWareInfoToCard(_receiverCard);
            }

            // 18 bytes at 0x0200054C, of which bytes 0 to 11 are used. They hold six little-endian
            // 16-bit values, each shifted left by 2; for example, 0x10, 0x02 gives 0x0210 = 528,
            // and 528 << 2 = 2112. Each value is then mapped to the nearest gray level in the
            // gamma table.
            tuple = ReadReceiverData(18, 0x0200054Cu, rcfgxFileReadParam, abstractEquipment);
            if (tuple.Item1 == PackageResult.SuccessFul && tuple.Item2 != null && tuple.Item2.Length != 0)
            {
                var correctionThreshold = _receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold;
                var gammaTable = GammaOperate.Get18GrayDepthGammaTable();
                correctionThreshold.GammaWashPaintLowR = ((((tuple.Item2[1] << 8) | tuple.Item2[0]) << 2));
                correctionThreshold.GammaWashPaintLowG = ((((tuple.Item2[3] << 8) | tuple.Item2[2]) << 2));
                correctionThreshold.GammaWashPaintLowB = ((((tuple.Item2[5] << 8) | tuple.Item2[4]) << 2));
                correctionThreshold.GammaWashPaintHighR = ((((tuple.Item2[7] << 8) | tuple.Item2[6]) << 2));
                correctionThreshold.GammaWashPaintHighG = ((((tuple.Item2[9] << 8) | tuple.Item2[8]) << 2));
                correctionThreshold.GammaWashPaintHighB = ((((tuple.Item2[11] << 8) | tuple.Item2[10]) << 2));
                // Enabled only when all bits of mask 0x45 are set in byte 244 of the 0x02000400
                // block. For example, 0x45 or 0xC7 gives true and 0x41 gives false. A block that
                // was not read gives false.
                correctionThreshold.WashPaintCorrctionEn = ((_receiverCardReadParam.Address200Offset400Data?[244]) & 0x45) == 0x45;
                correctionThreshold.GrayWashPaintLowR = GetGrayFromGammaTable(gammaTable, correctionThreshold.GammaWashPaintLowR);
                correctionThreshold.GrayWashPaintLowG = GetGrayFromGammaTable(gammaTable, correctionThreshold.GammaWashPaintLowG);
                correctionThreshold.GrayWashPaintLowB = GetGrayFromGammaTable(gammaTable, correctionThreshold.GammaWashPaintLowB);
                correctionThreshold.GrayWashPaintHighR = GetGrayFromGammaTable(gammaTable, correctionThreshold.GammaWashPaintHighR);
                correctionThreshold.GrayWashPaintHighG = GetGrayFromGammaTable(gammaTable, correctionThreshold.GammaWashPaintHighG);
                correctionThreshold.GrayWashPaintHighB = GetGrayFromGammaTable(gammaTable, correctionThreshold.GammaWashPaintHighB);
            }

            // Auto-frequency parameters are applied when Is3thApp is not set; a false result
            // becomes NotKeepStaticParMode. For Is3thApp cards the LCT update runs and its result
            // is not checked.
            if (!_receiverCard.Is3thApp)
            {
                _receiverCard.VarData.HubMappingInfos = new List<Nova.DMLayer.Object.CabinetConstruction.HubMappingInfo>();
                bool result = NormalSingleton<ReceiverCardDataReadOperate>.Instance.UpdateScanBoardChipAutoFreParam(_receiverCardReadParam, _receiverCard);
                if (!result)
                {
                    return new PackageReadResult()
                    {
                        State = PackageResult.Failed,
                        Data = null,
                        ReadFailParamType = ReadFailType.NotKeepStaticParMode
                    };
                }
            }
            else
            {
                bool result = NormalSingleton<ReceiverCardDataReadOperate>.Instance.LCTUpdateScanBoardChipParam(_receiverCardReadParam, _receiverCard);
            }

            // Cards built from rcfgx files start with an empty file-version list, and their author
            // is the license user name, or null when there is no license file.
            if (rcfgxFileReadParam.IsRcfgxFile)
            {
                _receiverCard.CabinetFileVersionInfo = new List<Nova.DMLayer.Object.ScanBoard.Mode.CabinetFileVersionInfo>();
                _receiverCard.ConstData.CabinetConstructionInfo.FilePropertySet.Author = Common.Params.ConstValue.Instance.LicenseFile?.UserName;
            }
            return new PackageReadResult()
            {
                State = PackageResult.SuccessFul,
                Data = null,
                ReadFailParamType = ReadFailType.NonePackage
            };
        }

        /// <summary>
        /// Gives 60 unless the connection mode is Controller2 or Gigabit. In those modes the first
        /// screen entry reported for the first equipment's IP supplies CurrentFrameRate. An empty
        /// equipment dictionary gives a null IP through ?., and a reply that is not a List of
        /// XServerScreenInfo turns into null through as, so both fall back to 60.
        /// </summary>
        public double GetDeviceFrameRate()
        {
            double deviceFramRate = 60;
            if (Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentConnectionMode == SI.ControllerMode.EquipmentConnectionMode.Controller2 ||
                Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentConnectionMode == SI.ControllerMode.EquipmentConnectionMode.Gigabit)
            {
                var readServer = new ProtocolLibV3Command();
                var equipments = Singleton.NormalSingleton<SI.ControllerMode.EquipmentManagerService>.Instance.GetEquipmentDic();
                var infos = readServer.GetScreenInfo(equipments.FirstOrDefault().Value?.IpAddress) as List<XServerScreenInfo>;
                if (infos == null || infos.FirstOrDefault() == null)
                    return deviceFramRate;
                deviceFramRate = infos[0].CurrentFrameRate;
            }
            return deviceFramRate;
        }

        /// <summary>
        /// Gives the gray level (0 to 255) whose gamma entry is nearest to gamma. The table must
        /// hold at least 256 entries in ascending order, because indexes 0 and 255 are read
        /// directly.
        /// </summary>
        private int GetGrayFromGammaTable(uint[] gammaTable, int gamma)
        {
            if (gammaTable == null || gammaTable.Length == 0)
                return 0;

            if (gamma <= gammaTable[0])
                return 0;

            if (gamma >= gammaTable[255])
                return 255;

            // 二分查找最近的值
            int low = 0, high = 255;
            int result = 0;
            uint minDiff = uint.MaxValue;

            // Binary search that remembers the closest index seen. uint minus int is computed as
            // long, so the difference does not wrap before Math.Abs.
            while (low <= high)
            {
                int mid = low + (high - low) / 2;
                uint current = gammaTable[mid];
                uint diff = (uint)Math.Abs(current - gamma);

                if (diff < minDiff)
                {
                    minDiff = diff;
                    result = mid;
                }

                if (current == gamma)
                    return mid;
                else if (current < gamma)
                    low = mid + 1;
                else
                    high = mid - 1;
            }

            // 返回最接近的灰阶
            if (result > 0)
            {
                // Both neighbors of the best index are checked afterwards. Example: if entries 100
                // and 101 are 4000 and 4100 and gamma is 4060, the result is 101 (a difference of
                // 40 against 60). On a tie the earlier-found index is kept.
                uint leftDiff = (uint)Math.Abs(gammaTable[result - 1] - gamma);
                if (leftDiff < minDiff)
                {
                    result--;
                    minDiff = leftDiff;
                }
            }
            if (result < 255)
            {
                uint rightDiff = (uint)Math.Abs(gammaTable[result + 1] - gamma);
                if (rightDiff < minDiff)
                {
                    result++;
                }
            }
            return result;
        }

        /// <summary>
        /// 读取大表数据，从下位机读取时放到单独的线程中执行
        /// </summary>
        /// <param name="readLength"></param>
        /// <param name="scanboardAddr"></param>
        /// <param name="rcfgxFileReadParam"></param>
        /// <param name="abstractEquipment"></param>
        /// <returns></returns>
        private Tuple<PackageResult, byte[]> ReadReceiverDataScanBoardRunLineTableOffload(int readLength, uint scanboardAddr, RcfgxFileHelper.RcfgxFileReadParam rcfgxFileReadParam, AbstractEquipment abstractEquipment)
        {
            // Bin reads run inline. Device reads run on a thread-pool task, but Result blocks the
            // calling thread until the read finishes, and an exception from the read comes back
            // wrapped in an AggregateException.
            if (rcfgxFileReadParam != null && rcfgxFileReadParam.IsRcfgxFile)
            {
                return ReadReceiverData(readLength, scanboardAddr, rcfgxFileReadParam, abstractEquipment);
            }

            var task = Task.Factory.StartNew(() =>
            {
                return ReadReceiverData(readLength, scanboardAddr, rcfgxFileReadParam, abstractEquipment);
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
            return task.Result;
        }

        /// <summary>
        /// Device read. Up to 0x10000 bytes go out as one request; larger lengths go out as 64 KB
        /// chunks at increasing addresses, so 150000 bytes become 65536, 65536 and 18928 bytes at
        /// +0, +0x10000 and +0x20000. A failed chunk returns its state with the bytes gathered so
        /// far, or null when none were gathered.
        /// </summary>
        private Tuple<PackageResult, byte[]> ReadReceiverData(int readLength, uint scanboardAddr, AbstractEquipment abstractEquipment)
        {
            List<byte> result = new List<byte>();
            int index = 0;
            PackageReadResult packageResult = new PackageReadResult();
            const int maxReadLength = 0x10000;//控制器下发一个包64K
            if (readLength > maxReadLength)
            {
                var remainLength = readLength;
                int realAdd = 0;
                while (remainLength > 0)
                {
                    var realLength = remainLength > maxReadLength ? maxReadLength : remainLength;
                    packageResult = dataAccessor.ReadData(new PackageRequestV3
                    {
                        ScanboardAddr = (uint)(scanboardAddr + realAdd),
                        Length = realLength,
                    }, false, abstractEquipment);
                    if (packageResult.State != PackageResult.SuccessFul || packageResult.Data == null)
                    {
                        return new Tuple<PackageResult, byte[]>(packageResult.State, result.Count > 0 ? result.ToArray() : null);
                    }

                    result.AddRange(packageResult.Data);
                    realAdd += realLength;
                    remainLength -= realLength;
                }
                return new Tuple<PackageResult, byte[]>(PackageResult.SuccessFul, result.ToArray());
            }
            packageResult = dataAccessor.ReadData(new PackageRequestV3
            {
                ScanboardAddr = (uint)(scanboardAddr + index),
                Length = readLength,
            }, false, abstractEquipment);
            return new Tuple<PackageResult, byte[]>(packageResult.State, packageResult.Data);
        }

        /// <summary>
        /// Bin read. Only addresses in AddressList are looked up: a listed address with no entry
        /// gives Failed, and an unlisted address gives SuccessFul with null data. A found entry is
        /// copied into a zeroed buffer of readLength, so a 100-byte entry read as 256 bytes ends in
        /// 156 zero bytes.
        /// </summary>
        private Tuple<PackageResult, byte[]> ReadReceiverData(int readLength, uint scanboardAddr, Dictionary<uint, byte[]> binData)
        {
            PackageReadResult packageResult = new PackageReadResult();
            if (RcfgxFileHelper.RcfgxFileReadParam.AddressList.Contains(scanboardAddr))
            {
                if (binData.ContainsKey(scanboardAddr))
                {
                    byte[] tempByte = new byte[readLength];
                    int length = binData[scanboardAddr].Length;
                    Array.Copy(binData[scanboardAddr], tempByte, readLength > length ? length : readLength);
                    packageResult.Data = tempByte;
                    packageResult.State = PackageResult.SuccessFul;
                }
                else
                {
                    packageResult.State = PackageResult.Failed;
                }
            }
            else
            {
                packageResult.State = PackageResult.SuccessFul;
            }
            return new Tuple<PackageResult, byte[]>(packageResult.State, packageResult.Data);
        }

        /// <summary>
        /// 读取数据，区分读bin和下位机
        /// </summary>
        /// <param name="readLength"></param>
        /// <param name="scanboardAddr"></param>
        /// <param name="rcfgxFileReadParam"></param>
        /// <param name="abstractEquipment"></param>
        /// <returns></returns>
        private Tuple<PackageResult, byte[]> ReadReceiverData(int readLength, uint scanboardAddr,
            RcfgxFileHelper.RcfgxFileReadParam rcfgxFileReadParam, AbstractEquipment abstractEquipment = null)
        {
            // A null read parameter, or one not marked as an rcfgx file, sends the read to the
            // device.
            if (rcfgxFileReadParam != null && rcfgxFileReadParam.IsRcfgxFile)
            {
                return ReadReceiverData(readLength, scanboardAddr, rcfgxFileReadParam.binData);
            }
            else
            {
                return ReadReceiverData(readLength, scanboardAddr, abstractEquipment);
            }
        }

        /// <summary>
        /// 获取大表长度
        /// </summary>
        /// <returns></returns>
        private int GetCardPointTableReadLength(CabinetConvertHelper.RecviverCardReadParam cardReadParam)
        {
            // Example: 8 groups × 64 points × 16 scans × 4 = 32768 bytes. A zero in any factor
            // gives 0, and the caller then skips the read.
            return cardReadParam.LogicalTotalDataGroupNum * cardReadParam.PointNumPerDrive * cardReadParam.ScanCount * 0x4;
        }

        /// <summary>
        /// 获取自适应表长度
        /// </summary>
        /// <returns></returns>
        private int GetAutoFrequencyDataReadLength(CabinetConvertHelper.RecviverCardReadParam cardReadParam)
        {
            // Length = per-frequency data length × maximum frequency count for version codes 0x01,
            // 0x03, 0x05 and 0x06. Any other code gives 0, so callers skip the auto-frequency
            // read.
            if (cardReadParam.AutoFreVerion == 0x01)//V2版本
            {
                return Common.Params.ConstValue.Instance.OneFrequencyDataLenghtOfV2 * Common.Params.ConstValue.Instance.MaxFrequencyCountOfV2;
            }
            else if (cardReadParam.AutoFreVerion == 0x03)//V3版本
            {
                return Common.Params.ConstValue.Instance.OneFrequencyDataLenghtOfV3 * Common.Params.ConstValue.Instance.MaxFrequencyCountOfV3;
            }
            else if (cardReadParam.AutoFreVerion == 0x05)//V2.1版本
            {
                return Common.Params.ConstValue.Instance.OneFrequencyDataLenghtOfV2_1 * Common.Params.ConstValue.Instance.MaxFrequencyCountOfV2_1;
            }
            else if (cardReadParam.AutoFreVerion == 0x06)//V3.1版本
            {
                return Common.Params.ConstValue.Instance.OneFrequencyDataLenghtOfV3_1 * Common.Params.ConstValue.Instance.MaxFrequencyCountOfV3_1;
            }
            return 0;
        }

        private int GetAutoFrequencyGrayExtendDataReadLength(CabinetConvertHelper.RecviverCardReadParam cardReadParam)
        {
            // Fixed 48 × 32 = 1536 bytes per frequency, multiplied by the same per-version maximum
            // count as above; unknown versions give 0.
            int tempOneFrequencyCount = 48 * 32;
            if (cardReadParam.AutoFreVerion == 0x01)//V2版本
            {
                return tempOneFrequencyCount * Common.Params.ConstValue.Instance.MaxFrequencyCountOfV2;
            }
            else if (cardReadParam.AutoFreVerion == 0x03)//V3版本
            {
                return tempOneFrequencyCount * Common.Params.ConstValue.Instance.MaxFrequencyCountOfV3;
            }
            else if (cardReadParam.AutoFreVerion == 0x05)//V2.1版本
            {
                return tempOneFrequencyCount * Common.Params.ConstValue.Instance.MaxFrequencyCountOfV2_1;
            }
            else if (cardReadParam.AutoFreVerion == 0x06)//V3.1版本
            {
                return tempOneFrequencyCount * Common.Params.ConstValue.Instance.MaxFrequencyCountOfV3_1;
            }
            return 0;
        }


        /// <summary>
        /// 获取芯片寄存器读取长度
        /// </summary>
        /// <returns></returns>
        private int GetChipRegisterReadLength()
        {
            // Uses module 0's driver chip. A chip with no base properties gives 0. Two chips have
            // fixed lengths, 776 and 112; every other chip gives groups × bytes per group, or
            // groups × 8 when bytes per group is not positive, so 20 groups give 160.
            var chipBaseProp = NormalSingleton<ChipManager>.Instance.GetChipBaseProp(_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);
            if (chipBaseProp == null)
            {
                return 0;
            }
            if ((ModuleChipType)_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType == ModuleChipType.Chip_SM16389SF)
            {
                return 776;
            }
            else if ((ModuleChipType)_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType == ModuleChipType.Chip_MBI5850)
            {
                return 112;
            }
            else
            {
                if (chipBaseProp.OneGroupRegisterBytes > 0)
                {
                    return chipBaseProp.RegGroupCnt * chipBaseProp.OneGroupRegisterBytes;
                }
                else
                {
                    return chipBaseProp.RegGroupCnt * 8;
                }
            }
        }

        /// <summary>
        /// 获取点修正数据的长度
        /// </summary>
        /// <returns></returns>
        private int GetLSChipPMDataLength()
        {
            // Positive only for chips whose base properties mark them IsLSChip, so other chips
            // skip the read at 0x10000000.
            var chipBaseProp = NormalSingleton<ChipManager>.Instance.GetChipBaseProp(_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);
            if (chipBaseProp == null || !chipBaseProp.IsLSChip)
            {
                return 0;
            }
            return ThirdGenerationAddressMappingScanBoard.LSChipPMDataOccupancy;
        }

        /// <summary>
        /// Logs the card's module 0 chip type, the chip ID just read and the decode type when the
        /// two chip values differ. A null read parameter or a card with no modules is skipped
        /// silently.
        /// </summary>
        private void CheckChipType(ReceiverCard receiverCard, CabinetConvertHelper.RecviverCardReadParam readParam)
        {
            if (readParam == null)
                return;
            var modules = receiverCard?.ConstData?.CabinetConstructionInfo?.ModuleInfos;
            if (modules == null || modules.Length == 0) return;
            if (modules[0].DriverChipType != readParam.DriverChipID)
            {
                int memoryValue = modules[0].DriverChipType;
                ushort readValue = readParam.DriverChipID;

                Log.MsgInfo msgInfo = new Log.MsgInfo();
                msgInfo.Caption = "ReadChipMismatch";
                msgInfo.Content = $"memory={memoryValue}({(string)(ModuleChipType)memoryValue}), read={readValue}({(string)(ModuleChipType)readValue}), decode={readParam.DecodeType}";
                msgInfo.ErrLevel = Log.ErrLevel.Error;
                Log.LogHelper.WriteLog(msgInfo);
            }
        }
        /// <summary>
        /// Passes straight through to dataAccessor.SendData; by default it goes to the public
        /// device, not broadcast, with a 30 second client timeout.
        /// </summary>
        private void SendPackage(IPackage package, bool isPublicDevice = true, List<AbstractEquipment> listEquipment = null, bool isBroadcast = false, int clientTimeout = 30000)
        {
            dataAccessor.SendData(package, isPublicDevice, listEquipment, isBroadcast, clientTimeout);
        }

        /// <summary>
        /// Builds a V3 request whose ScanboardAddr is the tag and whose DataThree is the payload.
        /// All timing fields default to 0.
        /// </summary>
        private PackageRequestV3 GetPackage(byte[] data, uint tag, int sleepTime = 0, int timeout = 0, int afterTimeOut = 0, int scanboardindex = 0)
        {
            return new PackageRequestV3
            {
                DataThree = data,
                ScanboardAddr = tag,
                Timeout = timeout,
                SleepTime = sleepTime,
                ScanBoardIndex = scanboardindex,
                AfterTimeout = afterTimeOut
            };
        }
    

        /// <summary>
        /// 读取读卡模组内部cabId和batId
        /// No code of the program names the register of the module's cabId and batId: null.
        /// </summary>
        public Tuple<string, string> ReadCabIdBatId()
        {
            return null;
        }

        /// <summary>
        /// 读取接收卡节目版本
        /// The card's program version at 0x08000000, bytes 4-7 printed as ReadProgramVerInfo prints
        /// them ("1.a.0.1f"); null when the read fails or is shorter than 8 bytes.
        /// </summary>
        public string ReadModuleProgramVersion()
        {
            PackageReadResult packageResult = dataAccessor.ReadData(new PackageRequestV3
            {
                ScanboardAddr = 0x08000000,
                Length = 256
            }, true);
            if (packageResult.State != PackageResult.SuccessFul || packageResult.Data == null || packageResult.Data.Length < 8)
            {
                return null;
            }
            byte[] data = packageResult.Data;
            return data[4].ToString("x") + "." + data[5].ToString("x") + "." + data[6].ToString("x") + "." + data[7].ToString("x");
        }

        /// <summary>
        /// 读取接收卡内部编码
        /// No code of the program names the register of the module's inner code: null.
        /// </summary>
        public string ReadModuleId()
        {
            return null;
        }

        /// <summary>
        /// 是否支持下拉
        /// 0: the program holds no register that says the card takes a module flash or program.
        /// </summary>
        public byte IsSupportFlashOrProgram()
        {
            return 0;
        }

        /// <summary>
        /// 下拉回读检验
        /// The flash write-back has no register in the program (SendFlashCheck): notSupport.
        /// </summary>
        public PackageReadResult ReadFlashCheck()
        {
            return new PackageReadResult { State = PackageResult.notSupport };
        }
    }
}
