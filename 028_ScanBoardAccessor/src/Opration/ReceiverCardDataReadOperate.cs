/*
 * Decodes parameter bytes read back from a scan board and writes them into the receiver card
 * model: cabinet geometry, driver and decode chip identity, chip register groups, per-frequency
 * precise-grayscale and color coefficients, and the matching firmware program entry.
 * ScanBoardParamFromBytes fills a RecviverCardReadParam from one fixed-layout block.
 * IrregularCabinetDataToReceiverCard builds an irregular-cabinet model into the shared field, and
 * UpdateMoudlePointTableFromScanRunLine reads that field, so it must run afterwards.
 * UpdateScanBoardChipRegister fills ChipRegisterGroups, which UpdateScanBoardChipAutoFreParam
 * reads for MBI5754B chips; that method then maps the frequency version, builds chip objects and
 * sends the coefficient data to a parser chosen by version. While chip data is being parsed, the
 * singleton flag CommonConstValue.Instance.IsReadParamFromScan is set to true, and it is set back
 * to false on each exit after that point.
 */
using SyveTra.GigabitSystem.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Nova.DMLayer.Common;

using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SampleFrameWork.Common;
using Singleton;
using Common.Params;
using ConstValue = Common.Params.ConstValue;
using SyveTra.GigabitSystem.Common;
using Nova.DMLayer.Object.Cabinet;
using Nova.SILayer.CommunicationProtocol;
using static SyveTra.GigabitSystem.Common.CustomTransform;
using Common.Log;
using Nova.DMLayer.Object.RegValue;
using Common.Public.Enums;
using SelnoTor.LibManage.Provider;
using Nova.DMLayer.Object.CabinetConstruction;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.SampleFrameWork.Utilities;
using Nova.DMLayer.Object.ChipManager;
using ChipCommon.Interfaces;
using ChipCommon.Helper;
using Newtonsoft.Json;
using Commom.Helper;
using ProgramInfo.Entity;
using ChipCommon.Factory;
using Common.ImageQuality.Enum;

namespace ScanBoardAccessor.Opration
{
    /// <summary>
    /// Holds one piece of state between calls, the irregular-cabinet model. All other data passes
    /// through the RecviverCardReadParam and ReceiverCard arguments.
    /// </summary>
    public class ReceiverCardDataReadOperate : AbstractService<ReceiverCardDataReadOperate>
    {
        /// <summary>
        /// Set by each call to IrregularCabinetDataToReceiverCard, which replaces the previous
        /// model. It is null until that method runs. UpdateMoudlePointTableFromScanRunLine passes
        /// whatever is stored here to OperatePumpLinesInfo.
        /// </summary>
        private IrRegularCabinetProperty _lctIrIrRegularCabinet = null;

        /// <summary>
        /// Reads fixed byte offsets of one parameter block into cardReadParam. Two-byte values are
        /// little-endian, with the low byte first. The parameter is ref so that, when the caller
        /// passes null, the newly created instance is returned to the caller.
        /// </summary>
        public void ScanBoardParamFromBytes(byte[] data, ref CabinetConvertHelper.RecviverCardReadParam cardReadParam)
        {
            // The highest offset read is 504, so requiring 512 bytes keeps every index in range. A
            // shorter or null block leaves cardReadParam unchanged, even if it is null.
            if (data == null || data.Length < 512)
                return;
            if (cardReadParam == null)
            {
                cardReadParam = new CabinetConvertHelper.RecviverCardReadParam();
            }

            #region 箱体信息
            // Single-byte counts are widened to ushort. The two-byte fields below combine a low
            // byte with a high byte shifted left by 8.
            cardReadParam.PhysicalDataGroupNum = (ushort)data[27];
            cardReadParam.LogicalTotalDataGroupNum = (ushort)data[34];
            // Example: data[29]=0x40 and data[30]=0x01 give 0x40 + 0x0100 = 320 points.
            cardReadParam.TotalPointInTable = (ushort)(data[29] + (data[30] << 8));
            cardReadParam.PointNumPerDrive = (ushort)(data[31] + (data[32] << 8));
            cardReadParam.ScanCount = (ushort)data[13];
            // Copies the 33 bytes at offsets 183 to 215 as the group swap table.
            cardReadParam.GroupSwapInfoData = new byte[33];
            // Array.Copy throws if the source is too short, but the 512-byte guard above covers
            // offset 215.
            Array.Copy(data, 183, cardReadParam.GroupSwapInfoData, 0, cardReadParam.GroupSwapInfoData.Length);
            //异形屏标志位
            cardReadParam.IsIrregular = (data[33] & 0x0001) > 0 ? true : false;
            // 模组数据
            cardReadParam.ModuelCols = (byte)data[21];
            // The cabinet width and height are stored as little-endian pixel counts at offsets
            // 23–24 and 25–26.
            cardReadParam.ModuelRows = (byte)data[22];
            // Example: data[23]=0x80 and data[24]=0x00 give a width of 128.
            cardReadParam.CabinetWidth = (ushort)(data[23] + (data[24] << 8));
            cardReadParam.CabinetHeight = (ushort)(data[25] + (data[26] << 8));
            cardReadParam.GroupNumInModule = (ushort)data[16];

            // This raw version byte is mapped to a FreVerionEnum later, in
            // UpdateScanBoardChipAutoFreParam.
            cardReadParam.AutoFreVerion = data[130];

            // A value of 0xFF at offset 12 is an escape. Any smaller value is the chip ID itself.
            if (data[12] < 0xFF)
            {
                cardReadParam.DriverChipID = (ushort)data[12];
            }
            else
            {
                // The extended ID is 0xFF plus the little-endian word at offsets 503–504. Example:
                // 503=0x02 and 504=0x00 give 255 + 2 = 257.
                cardReadParam.DriverChipID = (ushort)(0xFF + (data[503] + (data[504] << 8)));
            }
            // Byte 103 packs two nibbles: the low nibble is the driver type and the high nibble is
            // the decode type. Example: 0x21 gives DriverTypePro 1 and DecodeTypePro 2.
            cardReadParam.DriverTypePro = (byte)(data[103] & 0x0F);
            cardReadParam.DecodeTypePro = (byte)((data[103] >> 4) & 0x0F);

            // ICND2165 with driver type 2 is stored as ICND1069 with type 0. This remap runs
            // before the ChipManager lookup below, so ChipChannelCount comes from the remapped
            // chip.
            if ((ModuleChipType)cardReadParam.DriverChipID == ModuleChipType.Chip_ICND2165 && cardReadParam.DriverTypePro == 2)
            {
                cardReadParam.DriverChipID = (ushort)ModuleChipType.Chip_ICND1069.ChipCode;
                cardReadParam.DriverTypePro = 0;
            }
            // Likewise, CFD555B with driver type 1 becomes CFD535A with type 0.
            if ((ModuleChipType)cardReadParam.DriverChipID == ModuleChipType.Chip_CFD555B && cardReadParam.DriverTypePro == 1)
            {
                cardReadParam.DriverChipID = (ushort)ModuleChipType.Chip_CFD535A.ChipCode;
                cardReadParam.DriverTypePro = 0;
            }

            // Raw decode type from offset 15. IrregularCabinetDataToReceiverCard reads the same
            // offset from Address200Data.
            cardReadParam.DecodeType = data[15];

            // Values not defined in ModuleCascadeDiretion leave ModuleCasDiretion at its previous
            // value instead of throwing.
            int cascadeDirection = data[28];
            if (Enum.IsDefined(typeof(ModuleCascadeDiretion), cascadeDirection))
            {
                // Enum.Parse on the decimal string yields the member with that number. IsDefined
                // has already ensured the member exists.
                cardReadParam.ModuleCasDiretion = (ModuleCascadeDiretion)Enum.Parse(typeof(ModuleCascadeDiretion), cascadeDirection.ToString());
            }

            //门数记录在Address 98的Bit0，1为兼容奇数门
            if ((data[98] & 0x01) > 0)
            {
                // Bit 0 of byte 98 takes priority over the door nibble in byte 33.
                cardReadParam.DoorCount = 2; //兼容奇数门
            }
            else
            {
                // The high nibble of byte 33 selects the door count: 1 gives 4 doors, 2 gives 3,
                // and any other value, including 0, gives 1. Example: data[33]=0x21 sets
                // IsIrregular (bit 0) and gives nibble 2, so 3 doors.
                int doorCount = (data[33] >> 4);
                if (doorCount == 1)
                    cardReadParam.DoorCount = 4;
                else if (doorCount == 2)
                    cardReadParam.DoorCount = 3;
                else
                    cardReadParam.DoorCount = 1;
            }

            //带载量参数
            cardReadParam.Magnitude = new byte[9];
            // Copies the 9 load bytes at offsets 474 to 482. The image-quality parsers later use
            // them as the Magnitude coefficients.
            Array.Copy(data, 474, cardReadParam.Magnitude, 0, cardReadParam.Magnitude.Length);

            //兼容大载荷bit0=1是兼容1台 bit4 = 1兼容2台 
            cardReadParam.IsLargePayLoad = ((data[251] & 0x01) == 0x01 || (data[251] & 0x10) == 0x10) ? true : false;
            // 驱动芯片
            var chipBaseProp = NormalSingleton<ChipManager>.Instance.GetChipBaseProp((ModuleChipType)(cardReadParam.DriverChipID));
            // If ChipManager does not know the chip, ChipChannelCount keeps whatever value the
            // reused cardReadParam already had.
            if (chipBaseProp != null)
            {
                cardReadParam.ChipChannelCount = (ushort)chipBaseProp.ChannelCnt;
            }
            // Extension mode is taken directly from offset 36.
            cardReadParam.DExtendMode = (ushort)data[36];

            // The cascadeDirection variable is reused here to hold the driver type byte at offset
            // 7. Undefined values leave ModuleScreenDriverType unchanged.
            cascadeDirection = data[7];
            if (Enum.IsDefined(typeof(ModuleScreenDriverType), cascadeDirection))
            {
                // Same IsDefined-then-Parse pattern as the cascade direction above.
                cardReadParam.ModuleScreenDriverType = (ModuleScreenDriverType)Enum.Parse(typeof(ModuleScreenDriverType), cascadeDirection.ToString());
            }

            #endregion




        }


        /// <summary>
        /// Builds an irregular-cabinet model and converts it into receiverCard's
        /// CabinetConstructionInfo. It returns false only when no model could be built; otherwise
        /// it returns the conversion result. It also sets IsNeedReadScanBoardLineTable: true when
        /// the model came from stored irregular data, false when it was converted from regular
        /// parameters.
        /// </summary>
        public bool IrregularCabinetDataToReceiverCard(CabinetConvertHelper.RecviverCardReadParam cardReadParam, ref ReceiverCard receiverCard)
        {

            #region  异形扫描板搜索点映射
            // Stored irregular-cabinet bytes take priority. A null or empty array falls through to
            // converting the regular cabinet parameters.
            byte[] irCabinetData = cardReadParam.IrCabinetData;
            if (irCabinetData != null && irCabinetData.Length > 0)
            {
                IrRegularCabinetProperty loadedData;
                // If the stored bytes cannot be loaded, the else branch falls back to the regular
                // conversion, the same as when no data is stored.
                if (LoadIrCabinetPropFromData(irCabinetData, out loadedData))
                {
                    _lctIrIrRegularCabinet = loadedData;
                    // A model loaded from stored data needs the scan board's line table read as
                    // well.
                    cardReadParam.IsNeedReadScanBoardLineTable = true;

                    // Uses the same block offsets as ScanBoardParamFromBytes: 15 for decode type,
                    // 12 and 503–504 for the chip ID, and 103 for the type nibbles.
                    int decodeType = cardReadParam.Address200Data[15];
                    // Byte 92 holds four 2-bit fields, lowest bits first. Example: 0xE4 (binary 11
                    // 10 01 00) gives rgbCode {0, 1, 2, 3}.
                    byte[] rgbCode = new byte[4];
                    for (int i = 0; i < 4; i++)
                        rgbCode[i] = (byte)((cardReadParam.Address200Data[92] >> (i * 2)) & 0x03);

                    // Byte 223 is split the same way into the serial RGB order.
                    byte[] serialRgbCode = new byte[4];
                    for (int i = 0; i < 4; i++)
                        serialRgbCode[i] = (byte)((cardReadParam.Address200Data[223] >> (i * 2)) & 0x03);
                    // If the decode type byte is not a defined DecodeType, the whole per-module
                    // loop is skipped and the modules keep the values loaded from stored data.
                    if (Enum.IsDefined(typeof(DecodeType), decodeType))
                        for (var i = 0; i < _lctIrIrRegularCabinet.ModuleListInCabinet.Count; i++)
                        {
                            // Every module in the cabinet receives the same decode and driver
                            // settings from the one parameter block.
                            var moduleProperty = _lctIrIrRegularCabinet.ModuleListInCabinet[i].ModuleProperty;
                            moduleProperty.DecType = (DecodeType)Enum.Parse(typeof(DecodeType), decodeType.ToString());
                            moduleProperty.DecodeTypePro = (byte)((cardReadParam.Address200Data[103] >> 4) & 0x0F);
                            if (cardReadParam.Address200Data[12] < 0xFF)
                            {
                                // ChipType is built from the single-byte ID when it is below the
                                // 0xFF escape.
                                moduleProperty.DriverChipType = new ChipType(cardReadParam.Address200Data[12], false);
                            }
                            else
                            {
                                // Extended ID: 0xFF plus the little-endian word at offsets
                                // 503–504, the same rule as in ScanBoardParamFromBytes.
                                moduleProperty.DriverChipType = new ChipType(0xFF + (cardReadParam.Address200Data[503] + (cardReadParam.Address200Data[504] << 8)), false);
                            }
                            // Low nibble of byte 103, matching DriverTypePro in
                            // ScanBoardParamFromBytes.
                            moduleProperty.DriverTypePro = (byte)(cardReadParam.Address200Data[103] & 0x0F);

                            // All modules are assigned the same two array instances, so changing
                            // one module's RGBCode contents changes them for every module.
                            moduleProperty.RGBCode = rgbCode;
                            moduleProperty.SerialRGBCode = serialRgbCode;
                        }
                }
                else
                {
                    // 转化为异形
                    _lctIrIrRegularCabinet = Nova.DMLayer.Object.Cabinet.CabinetConvertHelper.LCTRegularCabinetToIrRegular(cardReadParam);
                    // A model converted from regular parameters has no scan-board line table to
                    // read.
                    cardReadParam.IsNeedReadScanBoardLineTable = false;
                }
            }
            else
            {
                // 转化为异形
                _lctIrIrRegularCabinet = Nova.DMLayer.Object.Cabinet.CabinetConvertHelper.LCTRegularCabinetToIrRegular(cardReadParam);
                // Same regular-cabinet fallback, used when no stored irregular data exists.
                cardReadParam.IsNeedReadScanBoardLineTable = false;
            }

            // A null model returns false and leaves receiverCard's construction info untouched.
            if (_lctIrIrRegularCabinet == null)
            {
                return false;
            }
            else
            {
                #region 转化为标准 
                // The construction info is read into a local so it can be passed by ref to the
                // conversion.
                var constructionInfo = receiverCard.ConstData.CabinetConstructionInfo;
                // The channel count is written to a static on the helper before the conversion
                // call, so it is shared with every other user of CabinetConvertHelper.
                Nova.DMLayer.Object.Cabinet.CabinetConvertHelper.ChipChannelCount = (int)cardReadParam.ChipChannelCount;

                // The result of the conversion becomes this method's return value.
                return CabinetConvertHelper.LCTIrRegularCabinetToCabinet(_lctIrIrRegularCabinet, ref constructionInfo);
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// Applies pump-line data and rebuilds module point tables, using the model stored by
        /// IrregularCabinetDataToReceiverCard. Exceptions are logged and not rethrown, so a failure
        /// partway through can leave constructionInfo partly updated.
        /// </summary>
        public void UpdateMoudlePointTableFromScanRunLine(CabinetConvertHelper.RecviverCardReadParam cardReadParam, CabinetConstructionInfo constructionInfo)
        {

            try
            {
                // Uses the shared field, which is null if IrregularCabinetDataToReceiverCard has
                // not run.
                CabinetConvertHelper.OperatePumpLinesInfo(_lctIrIrRegularCabinet, constructionInfo);

                // A value of 5 at index 8 of SoftWareSpaceData selects the _New run-line update. A
                // null array or any other value selects the older routine.
                if (cardReadParam.SoftWareSpaceData != null && cardReadParam.SoftWareSpaceData[8] == 5)
                {
                    CabinetConvertHelper.UpdateMoudlePointTableFromScanRunLine_New(cardReadParam, constructionInfo);
                }
                else
                {
                    CabinetConvertHelper.UpdateMoudlePointTableFromScanRunLine(cardReadParam, constructionInfo);
                }

                // The general point-table update runs after whichever run-line variant was chosen.
                CabinetConvertHelper.UpdateMoudlePointTable(cardReadParam, constructionInfo);
            }
            catch (Exception ex) 
            {
                // Only the exception message is logged, under this class name as caption.
                Common.Log.LogHelper.WriteLog(new MsgInfo() { Caption = "ReceiverCardDataReadOperate", Content = "UpdateMoudlePointTableFromScanRunLine=>" + ex.Message, ErrLevel = ErrLevel.Error });
            }
        }

        /// <summary>
        /// Decodes ChipRegGoupsData into ChipRegisterGroups, choosing the layout from the first
        /// module's driver chip. Only ModuleInfos[0] is consulted.
        /// </summary>
        public void UpdateScanBoardChipRegister(CabinetConvertHelper.RecviverCardReadParam cardReadParam, ReceiverCard receiverCard)
        {
            // MBI5850 and CFD656A have their own layouts, handled by dedicated converters at the
            // end of this class.
            if ((ModuleChipType)(receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType) == ModuleChipType.Chip_MBI5850)
            {
                ConvertChipMBI5850RegisterData(cardReadParam, receiverCard);
            }
            else if ((ModuleChipType)(receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType) == ModuleChipType.Chip_CFD656A)
            {
                ConvertChipCFD656ARegisterData(cardReadParam, receiverCard);
            }
            else
            {
                var oneChipRegisterBellas = NormalSingleton<ChipManager>.Instance.GetChipBaseProp((ModuleChipType)(receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType));
                // The default group size is 8 bytes. A chip with a positive OneGroupRegisterBytes
                // overrides it.
                int oneRegisterBytes = 8;
                if (oneChipRegisterBellas != null && oneChipRegisterBellas.OneGroupRegisterBytes > 0)
                {
                    oneRegisterBytes = oneChipRegisterBellas.OneGroupRegisterBytes;
                }

                // The group count is the integer quotient, so trailing bytes that do not fill a
                // whole group are ignored. Example: 50 bytes with 8-byte groups give 6 groups, and
                // the last 2 bytes are dropped.
                receiverCard.ConstData.ChipRegisterGroups = new RegValueGroup[cardReadParam.ChipRegGoupsData.Length / oneRegisterBytes];
                for (int i = 0; i < receiverCard.ConstData.ChipRegisterGroups.Length; i++)
                {
                    var regValue = new RegValueGroup();
                    // Each colour value is a little-endian 16-bit word. Example: bytes 0x34 0x12
                    // give Red = 0x1234.
                    regValue.Red = (uint)(cardReadParam.ChipRegGoupsData[i * oneRegisterBytes + 1] << 8 | cardReadParam.ChipRegGoupsData[i * oneRegisterBytes]);
                    regValue.Green = (uint)(cardReadParam.ChipRegGoupsData[i * oneRegisterBytes + 3] << 8 | cardReadParam.ChipRegGoupsData[i * oneRegisterBytes + 2]);
                    regValue.Blue = (uint)(cardReadParam.ChipRegGoupsData[i * oneRegisterBytes + 5] << 8 | cardReadParam.ChipRegGoupsData[i * oneRegisterBytes + 4]);
                    // VRed is read only for 8-byte groups. With any other group size it keeps
                    // RegValueGroup's default.
                    if (oneRegisterBytes == 8)
                    {
                        regValue.VRed = (uint)(cardReadParam.ChipRegGoupsData[i * oneRegisterBytes + 7] << 8 | cardReadParam.ChipRegGoupsData[i * oneRegisterBytes + 6]);
                    }
                    receiverCard.ConstData.ChipRegisterGroups[i] = regValue;
                }
            }
        }
        /// <summary>
        /// Main readback step for chip parameters. It maps the frequency version, recreates chip
        /// objects through the chip factory, then parses chip data, calibration coefficients,
        /// image-engine and common parameters. Finally it serializes the root chip to JSON. It
        /// returns true only when the factory reports success and no exception occurs.
        /// </summary>
        public bool UpdateScanBoardChipAutoFreParam(CabinetConvertHelper.RecviverCardReadParam cardReadParam, ReceiverCard receiverCard)
        {
            // ConstData and CabinetConstructionInfo are dereferenced without checks. Only the
            // module array and the two arguments are tested.
            if (cardReadParam == null || receiverCard == null || receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos == null || receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos.Length == 0)
            {
                LogHelper.WriteLog(new MsgInfo() { Caption="ChipParamUpdateFail", Content="reason=PreconditionFail", ErrLevel = ErrLevel.Warn});
                return false;
            }

            // Version byte mapping: 1 → AutoFreVersion1, 3 → AutoFreVersion2, 5 →
            // AutoFreVersion1Crypt1, 6 → AutoFreVersion1Crypt2. Any other value, including 2 and
            // 4, maps to None.
            if (cardReadParam.AutoFreVerion == 1)
            {
                receiverCard.FreqVersion = FreVerionEnum.AutoFreVersion1;
            }
            else if (cardReadParam.AutoFreVerion == 3)
            {
                receiverCard.FreqVersion = FreVerionEnum.AutoFreVersion2;
            }
            else if (cardReadParam.AutoFreVerion == 5)
            {
                receiverCard.FreqVersion = FreVerionEnum.AutoFreVersion1Crypt1;
            }
            else if (cardReadParam.AutoFreVerion == 6)
            {
                receiverCard.FreqVersion = FreVerionEnum.AutoFreVersion1Crypt2;
            }
            else
            {
                receiverCard.FreqVersion = FreVerionEnum.None;
            }
            
            try
            {
                // Both chip references are cleared before the factory call. The code below reads
                // receiverCard.ChipList[0] once isOK is true, so ChipList has to be filled again
                // by then.
                receiverCard.Chip = null;
                receiverCard.ChipList = null;
                 
                var oneChipRegisterBellas = NormalSingleton<ChipManager>.Instance.GetChipBaseProp((ModuleChipType)(receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType));
                // GetChipBaseProp is not null-checked here. For a chip it returns null for, the
                // dereference throws, the catch block logs it, and the method returns false.
                if (oneChipRegisterBellas.SupportCbb)
                {
                    // Chips that support CBB take their decode chip type from the raw byte read
                    // back, on both the cabinet and the first module.
                    receiverCard.ConstData.CabinetConstructionInfo.ModuleDecodeChipType = cardReadParam.DecodeType;
                    receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].DecodeChipType = (ModuleDecodeType)cardReadParam.DecodeType;
                }

                var chipType = (ModuleChipType)receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType;
                var decodeChip = receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].DecodeChipType;
                // This flag stays true through all parsing below. Each of the three later returns
                // sets it back to false.
                CommonConstValue.Instance.IsReadParamFromScan = true;

                // Depends on UpdateScanBoardChipRegister having filled at least five register
                // groups. Bits 8–9 of group 4's Red equal to 2 select three-colour mode; example:
                // Red = 0x0200 gives (0x02 & 3) = 2, so ThreeColor.
                if ((ModuleChipType)receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType == ModuleChipType.Chip_MBI5754B)
                {
                    receiverCard.ChipModlEnum = (receiverCard.ConstData.ChipRegisterGroups[4].Red >> 8 & 0x03) == 2 ? Nova.SampleFrameWork.UI.Wpf.ChipMode.ThreeColor : Nova.SampleFrameWork.UI.Wpf.ChipMode.TwoColor;
                }
                // If the chip does not support the mapped version, the chip's latest version is
                // used instead. This runs before CreateUserControl, so the chip objects are built
                // for the final version.
                if (!ChipCommon.Factory.ChipFactoryHelper.IsSupportFreVersion((string)chipType, (FreVerionEnum)receiverCard.FreqVersion, false))
                {
                    receiverCard.FreqVersion = ChipCommon.Factory.ChipFactoryHelper.GetLastFrequencyVersion(chipType);
                }

                bool isOK;
                // The factory is called with the chip and decode chip names and reports success
                // through isOK. The returned control is not kept.
                ChipCommon.Factory.ChipFactoryHelper.CreateUserControl((string)chipType, decodeChip.ToString(), ChipCommon.Enums.TransferState.Undefine, out isOK, false);
                if (isOK)
                {
                    receiverCard.Version = Common.ConfigAPPSet.AppConfigHelp.GetReceiveCardVer();
                    // The root chip parses its own data from the read parameters when it
                    // implements the conversion interface.
                    if (receiverCard.ChipList[0] is IConvertChipReadDataFromScanBoard)
                    {
                        (receiverCard.ChipList[0] as IConvertChipReadDataFromScanBoard).AnalysisChipRelatedData(cardReadParam, ref receiverCard);
                    }

                    #region 读取回调色域、精准灰色系数

                    // The MG2.0 coefficient layout is used only when the global feature switch and
                    // the chip's own support flag are both set.
                    if (ConstFunctionList.Instance.IsSupportMG20 && oneChipRegisterBellas.SupportMG2_0)
                    {
                        AnalysisScanBoardMG20Coef(cardReadParam, receiverCard);
                    }
                    else
                    {
                        AnalysisScanBoardImageQualityCoef(cardReadParam, receiverCard);
                    }
                    #endregion

                    #region 读取回扫描板刷新频率

                    // rootChip is null when ChipList[0] is not an IChipCommon. The check covers
                    // only the frequency assignment.
                    var rootChip = receiverCard.ChipList[0] as IChipCommon;
                    if (rootChip != null && receiverCard.FreqVersion == FreVerionEnum.None)
                    {
                        // With no auto-frequency version there is a single frequency, and it takes
                        // the card's NCP frequency setting.
                        rootChip.FrequencyDefaults[0].FixedValue = (float)receiverCard.NcpSpace.NCPFreqPerSet;
                    }
                    #endregion

                    // Decode chips attached to the root chip also parse their data, but only those
                    // implementing both IDecodeChipCommon and the conversion interface.
                    if (rootChip.CodeChipList != null && rootChip.CodeChipList.Count > 0)
                    {
                        for (int i = 0; i < rootChip.CodeChipList.Count; i++)
                        {
                            if (rootChip.CodeChipList[i] is IDecodeChipCommon)
                            {
                                if ((rootChip.CodeChipList[i] is IConvertChipReadDataFromScanBoard))
                                {
                                    (rootChip.CodeChipList[i] as IConvertChipReadDataFromScanBoard).AnalysisChipRelatedData(cardReadParam, ref receiverCard);
                                }
                            }
                        }
                    }

                    //寄存器组扩充数据
                    if(receiverCard.ChipList[0] is IChipBPExtendCommunication && ConstFunctionList.Instance.IsBPDataGroupExtend)
                    {
                        (receiverCard.ChipList[0] as IChipBPExtendCommunication).AnalysisDataGroupExtendData(cardReadParam, receiverCard);
                    }

                    // Image-engine and common module parameters are copied after chip-specific
                    // parsing.
                    ReadScanBoardParamHelper.ConvertImageEngineInfoToReceiverCard(cardReadParam, receiverCard);
                    ReadScanBoardParamHelper.ConvertModelCommonParamsToReceiverCard(cardReadParam, receiverCard);

                    #region JSON序列化
                    // ChipList[0] is replaced by its JSON string. Every use of it as a chip object
                    // therefore has to come before this line.
                    receiverCard.ChipList[0] = JsonHelper.ToJson(receiverCard.ChipList[0], false);
                    #endregion

                    // Hub mapping is set for new-style irregular cabinets and, otherwise, when the
                    // application type is NormalGigMatrix. Other cases leave the mapping
                    // unchanged.
                    if (receiverCard.Scanboard02Info.IsIrRegularNew)//新异形用这方法设置映射关系
                    {
                        CabinetLibProvider.SetHubMapping(ref receiverCard);
                    }
                    else if (ConstValue.Instance.AppType == Common.Params.AppTypeEnum.NormalGigMatrix)
                    {
                        CabinetLibProvider.SetHubMapping(ref receiverCard);
                    }

                    CommonConstValue.Instance.IsReadParamFromScan = false;
                    return true;
                }
                else
                {
                    // The failure log records chip, decode chip, final frequency version and the
                    // raw version byte.
                    LogHelper.WriteLog(new MsgInfo() { Caption="ChipParamUpdateFail", Content=string.Format("reason=CreateUserControlFail, chip={0}, decode={1}, freVer={2}, autoFre={3}", chipType, decodeChip, receiverCard.FreqVersion, cardReadParam.AutoFreVerion), ErrLevel = ErrLevel.Error});
                    CommonConstValue.Instance.IsReadParamFromScan = false;
                    return false;
                }
            }
            catch (Exception ex)
            {
                // The catch block uses null-conditional access so that logging still works when
                // the card, its data or the module list is missing.
                var cabinetInfo = receiverCard?.ConstData?.CabinetConstructionInfo;
                string driverChipType = (cabinetInfo!=null && cabinetInfo.ModuleInfos?.Length>0)? cabinetInfo.ModuleInfos[0]?.DriverChipType.ToString() : "null";
                LogHelper.WriteLog(new MsgInfo() { Caption = "ChipParamUpdateFail", Content = string.Format("reason=Exception, chip={0}, freVer={1}, autoFre={2}, ex={3}", driverChipType, receiverCard?.FreqVersion, cardReadParam?.AutoFreVerion, ex.ToString()), ErrLevel = ErrLevel.Error });
                // A second log call records the full exception under this method's name.
                LogHelper.WriteLog("ReceiverCardDataReadOperate.UpdateScanBoardChipAutoFreParam", ex, ErrLevel.Error, PathEnum.Log);
                CommonConstValue.Instance.IsReadParamFromScan = false;
                return false;
            }

        }

        #region 精准灰度颜色校正系数

        /// <summary>
        /// 解析回读精准灰度颜色校正系数
        /// </summary>
        /// <param name="cardReadParam"></param>
        /// <param name="receiverCard"></param>
        private void AnalysisScanBoardImageQualityCoef(CabinetConvertHelper.RecviverCardReadParam cardReadParam, ReceiverCard receiverCard)
        {
            // The single-set path is used when there is no auto-frequency version, or when the
            // root chip cannot convert scan-board data. The else branch hands the data to a parser
            // chosen by frequency version.
            if (receiverCard.FreqVersion == FreVerionEnum.None || !(receiverCard.ChipList[0] is IConvertChipReadDataFromScanBoard))
            {
                if (receiverCard.MutiModeCalibrationInfo == null)
                {
                    receiverCard.MutiModeCalibrationInfo = new MutiModeCalibrationInfo();
                }
                if (receiverCard.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList == null)
                {
                    receiverCard.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList = new List<OneMutiModePreciseGrayscaleCoef>();
                }
                // The list is cleared so that each readback replaces the previous coefficients
                // instead of appending to them.
                receiverCard.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList.Clear();
                var preciseCoefsList = new List<PreciseGrayscaleCoef>();
                ImageLink imageLink = default(ImageLink);
                // Derives the image link type from the read parameters. It decides how the
                // Magnitude bytes are patched below.
                ReadScanBoardParamHelper.HandleImageLinkData(cardReadParam, out imageLink);
                // Only FrequencyDefaults[0] is used, since this path produces a single coefficient
                // set.
                var preciseGrayscaleCoef = ReadScanBoardParamHelper.ConvertImageEngineData(((IChipCommon)receiverCard.ChipList[0]).FrequencyDefaults[0], cardReadParam.RPreciseGrayCoefData, cardReadParam.GPreciseGrayCoefData, cardReadParam.BPreciseGrayCoefData, cardReadParam.Magnitude ,cardReadParam.ColorGamutData, (int)imageLink);
                
                //16.4压缩系数变为了12个
                if (imageLink == ImageLink.CR || imageLink == ImageLink.BCR)
                {
                    // For CR and BCR links, Magnitude byte 8 is replaced by the first compression
                    // coefficient.
                    preciseGrayscaleCoef.Magnitude[8] = cardReadParam.CoeffcientOfCompress[0];
                }
                else if (imageLink == ImageLink.CRHD)
                {
                    // For CRHD, Magnitude24bit is 21 bytes: the 9 load bytes followed by 12
                    // compression bytes.
                    preciseGrayscaleCoef.Magnitude24bit = new byte[21];
                    Array.Copy(cardReadParam.Magnitude, 0, preciseGrayscaleCoef.Magnitude24bit, 0, 9);
                    // With fewer than 12 compression bytes, positions 9 to 20 stay zero.
                    if (cardReadParam.CoeffcientOfCompress.Length >= 12)
                        Array.Copy(cardReadParam.CoeffcientOfCompress, 0, preciseGrayscaleCoef.Magnitude24bit, 9, 12);
                }

                if (preciseGrayscaleCoef != null)
                {
                    #region 新增数据                
                    // The low 7 bits of offsets 472 and 473 give the RGB gray depth and the
                    // compressed gray depth.
                    var rgbGrayDepth = cardReadParam.Address200Data[472] & 0x7F;
                    var rgbCompressGrayValue = cardReadParam.Address200Data[473] & 0x7F;
                    var channalBitDepth = ImageQualityHelper.GetIntImageLinkBit(imageLink);
                    // Example: depth 16, compressed 12, channel width 16. GammaBitMax = min(12 +
                    // 8, 16) = 16, GrayExtendBit = 16 − 12 = 4, CollectGrayDepth = 12.
                    var gammaBitMaxSet = Math.Min(rgbCompressGrayValue + 8, channalBitDepth);//展示的bdm不能大于驱动数据位宽
                    preciseGrayscaleCoef.GammaBitMax = new int[] { gammaBitMaxSet };
                    preciseGrayscaleCoef.GrayExtendBit = rgbGrayDepth - rgbCompressGrayValue;
                    preciseGrayscaleCoef.CollectGrayDepth = rgbCompressGrayValue;
                    #endregion
                    preciseCoefsList.Add(preciseGrayscaleCoef);
                }

                // Coefficients are wrapped as a single mode named "Mode1", matching every other
                // parser in this class.
                if (preciseCoefsList.Count > 0)
                {
                    OneMutiModePreciseGrayscaleCoef oneModePreciseGrayscaleCoefList = new OneMutiModePreciseGrayscaleCoef();
                    oneModePreciseGrayscaleCoefList.ModeName = "Mode1";
                    oneModePreciseGrayscaleCoefList.PreciseGrayscaleCoefsList = preciseCoefsList;
                    receiverCard.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList.Add(oneModePreciseGrayscaleCoefList);
                }
            }
            else
            {
                // The versions map to parsers with different names: AutoFreVersion2 → V3,
                // AutoFreVersion1 → V2, and any other version, such as the two Crypt versions, →
                // V2_1.
                if (receiverCard.FreqVersion == FreVerionEnum.AutoFreVersion2)
                {
                    AnalysisChipRelatedDataV3(cardReadParam, ref receiverCard);
                }
                else if (receiverCard.FreqVersion == FreVerionEnum.AutoFreVersion1)
                {
                    AnalysisChipRelatedDataV2(cardReadParam, ref receiverCard);
                }
                else
                {
                    AnalysisChipRelatedDataV2_1(cardReadParam, ref receiverCard);
                }
            }
        }

        /// <summary>
        /// 解析回读MG2.0校正系数
        /// </summary>
        /// <param name="cardReadParam"></param>
        /// <param name="receiverCard"></param>
        private void AnalysisScanBoardMG20Coef(CabinetConvertHelper.RecviverCardReadParam cardReadParam, ReceiverCard receiverCard)
        {
            // Same branch rule as the image-quality parser, but with the MG2.0 data layout, which
            // also carries extended R/G/B coefficient arrays.
            if (receiverCard.FreqVersion == FreVerionEnum.None || !(receiverCard.ChipList[0] is IConvertChipReadDataFromScanBoard))
            {
                if (receiverCard.MutiModeCalibrationInfo == null)
                {
                    receiverCard.MutiModeCalibrationInfo = new MutiModeCalibrationInfo();
                }
                if (receiverCard.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList == null)
                {
                    receiverCard.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList = new List<OneMutiModePreciseGrayscaleCoef>();
                }
                receiverCard.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList.Clear();
                var preciseCoefsList = new List<PreciseGrayscaleCoef>();
                // Builds one coefficient set from the base and extended R/G/B arrays plus the peak
                // calibration gamma.
                var preciseGrayscaleCoef = ReadScanBoardParamHelper.ConvertMG20CoefData(cardReadParam.RPreciseGrayCoefData, cardReadParam.GPreciseGrayCoefData, cardReadParam.BPreciseGrayCoefData,
                    cardReadParam.RPreciseGrayCoefExtendData, cardReadParam.GPreciseGrayCoefExtendData, cardReadParam.BPreciseGrayCoefExtendData, cardReadParam.PeakCaliGamma);

                // The range, fixed value and frequency type come from the first default frequency
                // of the root chip.
                var chip = (IChipCommon)receiverCard.ChipList[0];
                var oneFrequencyModel = chip.FrequencyDefaults[0];
                preciseGrayscaleCoef.RangeValueMax = oneFrequencyModel.RangeValueMax;
                preciseGrayscaleCoef.RangeValueMin = oneFrequencyModel.RangeValueMin;
                preciseGrayscaleCoef.FixedValue = oneFrequencyModel.FixedValue;
                preciseGrayscaleCoef.FrequencyType = oneFrequencyModel.FrequencyType;

                var colorGamutData = cardReadParam.ColorGamutData;
                // The colour gamut bytes are copied into a new array of the same length.
                preciseGrayscaleCoef.ColorManageData = new byte[colorGamutData.Length];
                Array.Copy(colorGamutData, preciseGrayscaleCoef.ColorManageData, colorGamutData.Length);
                // Gamut and precise-gray support are each marked by the value 5, in bytes 0 and 1
                // of ColorGamutData.
                preciseGrayscaleCoef.IsHaveColorGamut = colorGamutData[0] == 5;
                preciseGrayscaleCoef.IsHavePreciseGray = colorGamutData[1] == 5;

                if (preciseGrayscaleCoef != null)
                {
                    #region 新增数据                
                    // Same depth bytes as the image-quality path. This path sets no GammaBitMax.
                    var rgbGrayDepth = cardReadParam.Address200Data[472] & 0x7F;
                    var rgbCompressGrayValue = cardReadParam.Address200Data[473] & 0x7F;                 
                    preciseGrayscaleCoef.GrayExtendBit = rgbGrayDepth - rgbCompressGrayValue;
                    preciseGrayscaleCoef.CollectGrayDepth = rgbCompressGrayValue;
                    #endregion
                    preciseCoefsList.Add(preciseGrayscaleCoef);
                }

                if (preciseCoefsList.Count > 0)
                {
                    OneMutiModePreciseGrayscaleCoef oneModePreciseGrayscaleCoefList = new OneMutiModePreciseGrayscaleCoef();
                    oneModePreciseGrayscaleCoefList.ModeName = "Mode1";
                    oneModePreciseGrayscaleCoefList.PreciseGrayscaleCoefsList = preciseCoefsList;
                    receiverCard.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList.Add(oneModePreciseGrayscaleCoefList);
                }
            }
            else
            {
                // Both buffers must hold at least one frequency's worth of data. Otherwise the
                // method returns and the existing calibration info is left as it was, not cleared.
                if (cardReadParam == null || cardReadParam.ChipAutoAdjustRefreshData == null || cardReadParam.ChipAutoAdjustRefreshData.Length < ConstValue.Instance.OneFrequencyDataLenghtOfV2_1)
                {
                    return;
                }
                if (cardReadParam == null || cardReadParam.FreqSpaceExtendMGCoef == null || cardReadParam.FreqSpaceExtendMGCoef.Length < ThirdGenerationAddressMappingScanBoard.AutoFrequencyMG20CoefExtendOccupany)
                {
                    return;
                }

                byte[] datas = cardReadParam.ChipAutoAdjustRefreshData;
                byte[] extendData = cardReadParam.FreqSpaceExtendMGCoef;
                if (receiverCard.MutiModeCalibrationInfo == null)
                {
                    receiverCard.MutiModeCalibrationInfo = new MutiModeCalibrationInfo();
                }
                if (receiverCard.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList == null)
                {
                    receiverCard.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList = new List<OneMutiModePreciseGrayscaleCoef>();
                }
                receiverCard.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList.Clear();
                var preciseCoefsList = new List<PreciseGrayscaleCoef>();
                // The frequency count is the integer quotient of the data length by the V2_1
                // per-frequency length.
                for (int k = 0; k < datas.Length / ConstValue.Instance.OneFrequencyDataLenghtOfV2_1; k++)
                {
                    byte[] colorCoefsAndHeader = new byte[ConstValue.Instance.OneFrequencyDataLenghtOfV2_1];
                    byte[] extendDatas = new byte[ConstValue.Instance.OneFrequencyMGExtendLenghtOfV2_1];
                    byte[] header = new byte[8];
                    byte[] RGBPrecise = new byte[1024];
                    byte[] rPreciseGrayCoef = new byte[2048];
                    byte[] gPreciseGrayCoef = new byte[2048];
                    byte[] bPreciseGrayCoef = new byte[2048];
                    byte[] rPreciseGrayCoefExtend = new byte[2048];
                    byte[] gPreciseGrayCoefExtend = new byte[2048];
                    byte[] bPreciseGrayCoefExtend = new byte[2048];
                    // Base blocks are read at a stride of 8192 bytes per frequency, extended
                    // blocks at 24576. The copy lengths come from ConstValue.
                    Array.Copy(datas, k * 8192, colorCoefsAndHeader, 0, colorCoefsAndHeader.Length);
                    Array.Copy(extendData, k * 24576, extendDatas, 0, extendDatas.Length);

                    // The 8-byte header and RGBPrecise overlap: RGBPrecise is the first 1024
                    // bytes, header included.
                    Array.Copy(colorCoefsAndHeader, 0, header, 0, 8);
                    Array.Copy(colorCoefsAndHeader, 0, RGBPrecise, 0, 1024);
                    // Base R, G and B coefficients are 2048 bytes each, at block offsets 2048,
                    // 4096 and 6144.
                    Array.Copy(colorCoefsAndHeader, 2048, rPreciseGrayCoef, 0, rPreciseGrayCoef.Length);
                    Array.Copy(colorCoefsAndHeader, 4096, gPreciseGrayCoef, 0, gPreciseGrayCoef.Length);
                    Array.Copy(colorCoefsAndHeader, 6144, bPreciseGrayCoef, 0, bPreciseGrayCoef.Length);
                    // Extended R, G and B arrays start at offsets 0, 4096 and 8192 of the extended
                    // block, 2048 bytes each.
                    Array.Copy(extendDatas, 0, rPreciseGrayCoefExtend, 0, rPreciseGrayCoefExtend.Length);
                    Array.Copy(extendDatas, 4096, gPreciseGrayCoefExtend, 0, gPreciseGrayCoefExtend.Length);
                    Array.Copy(extendDatas, 8192, bPreciseGrayCoefExtend, 0, bPreciseGrayCoefExtend.Length);
                    // A frame whose header fails the check is skipped. k still advances, so
                    // FrequencyDefaults[k] stays aligned with the frame position.
                    if (!ReadScanBoardParamHelper.VerifyHead(header, receiverCard.FreqVersion))
                        continue;
                    var preciseGrayscaleCoef = ReadScanBoardParamHelper.ConvertMG20CoefData(rPreciseGrayCoef, gPreciseGrayCoef, bPreciseGrayCoef,
                        rPreciseGrayCoefExtend, gPreciseGrayCoefExtend, bPreciseGrayCoefExtend, cardReadParam.PeakCaliGamma);

                    var chip = (IChipCommon)receiverCard.ChipList[0];
                    // Frequency settings are matched to the frame index k.
                    var oneFrequencyModel = chip.FrequencyDefaults[k];
                    preciseGrayscaleCoef.RangeValueMax = oneFrequencyModel.RangeValueMax;
                    preciseGrayscaleCoef.RangeValueMin = oneFrequencyModel.RangeValueMin;
                    preciseGrayscaleCoef.FixedValue = oneFrequencyModel.FixedValue;
                    preciseGrayscaleCoef.FrequencyType = oneFrequencyModel.FrequencyType;

                    var colorGamutData = cardReadParam.ColorGamutData;
                    preciseGrayscaleCoef.ColorManageData = new byte[colorGamutData.Length];
                    Array.Copy(colorGamutData, preciseGrayscaleCoef.ColorManageData, colorGamutData.Length);
                    preciseGrayscaleCoef.IsHaveColorGamut = colorGamutData[0] == 5;
                    preciseGrayscaleCoef.IsHavePreciseGray = colorGamutData[1] == 5;
                    if (preciseGrayscaleCoef != null)
                    {
                        #region 新增数据                
                        // Within RGBPrecise, the depth bytes are at 0x222 (546) and 0x200 (512).
                        // These are the same offsets the V2_1 parser uses.
                        var rgbGrayDepth = RGBPrecise[0x222] & 0x7F;
                        var rgbCompressGrayValue = RGBPrecise[0x200] & 0x7F;
                        preciseGrayscaleCoef.GrayExtendBit = rgbGrayDepth - rgbCompressGrayValue;
                        preciseGrayscaleCoef.CollectGrayDepth = rgbCompressGrayValue;
                        #endregion
                        preciseCoefsList.Add(preciseGrayscaleCoef);
                    }
                }

                if (preciseCoefsList.Count > 0)
                {
                    OneMutiModePreciseGrayscaleCoef oneModePreciseGrayscaleCoefList = new OneMutiModePreciseGrayscaleCoef();
                    oneModePreciseGrayscaleCoefList.ModeName = "Mode1";
                    oneModePreciseGrayscaleCoefList.PreciseGrayscaleCoefsList = preciseCoefsList;
                    receiverCard.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList.Add(oneModePreciseGrayscaleCoefList);
                }
            }
        }

        /// <summary>
        /// Parses 8192-byte frames, one per frequency, each with an 8-byte header and R/G/B
        /// coefficients at offsets 2048, 4096 and 6144. Verified frames become one coefficient set
        /// each, stored under "Mode1".
        /// </summary>
        public void AnalysisChipRelatedDataV2_1(CabinetConvertHelper.RecviverCardReadParam readScanBoardParam, ref ReceiverCard card)
        {
            // Missing data, or data shorter than one frame, returns without touching the
            // calibration info.
            if (readScanBoardParam == null || readScanBoardParam.ChipAutoAdjustRefreshData == null || readScanBoardParam.ChipAutoAdjustRefreshData.Length < ConstValue.Instance.OneFrequencyDataLenghtOfV2_1)
            {
                return;
            }



            byte[] datas = readScanBoardParam.ChipAutoAdjustRefreshData;
            if (card.MutiModeCalibrationInfo == null)
            {
                card.MutiModeCalibrationInfo = new MutiModeCalibrationInfo();
            }
            if (card.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList == null)
            {
                card.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList = new List<OneMutiModePreciseGrayscaleCoef>();
            }
            card.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList.Clear();
            var preciseCoefsList = new List<PreciseGrayscaleCoef>();

            // Set per frame by HandleImageDataV2_1, so each frame can have its own link type.
            int imageLink = 0;
            for (int k = 0; k < datas.Length / ConstValue.Instance.OneFrequencyDataLenghtOfV2_1; k++)
            {
                byte[] colorCoefsAndHeader = new byte[ConstValue.Instance.OneFrequencyDataLenghtOfV2_1];
                byte[] header = new byte[8];
                byte[] RGBPrecise = new byte[1024];
                #region ==提取区域== 
                byte[] rPreciseGrayCoef = new byte[2048];
                byte[] gPreciseGrayCoef = new byte[2048];
                byte[] bPreciseGrayCoef = new byte[2048];
                byte[] colorGamutData = new byte[9];
                #endregion
                // Frame k starts at k × 8192.
                Array.Copy(datas, k * 8192, colorCoefsAndHeader, 0, colorCoefsAndHeader.Length);
                Array.Copy(colorCoefsAndHeader, 0, header, 0, 8);
                Array.Copy(colorCoefsAndHeader, 0, RGBPrecise, 0, 1024);


                Array.Copy(colorCoefsAndHeader, 2048, rPreciseGrayCoef, 0, rPreciseGrayCoef.Length);
                Array.Copy(colorCoefsAndHeader, 4096, gPreciseGrayCoef, 0, gPreciseGrayCoef.Length);
                Array.Copy(colorCoefsAndHeader, 6144, bPreciseGrayCoef, 0, bPreciseGrayCoef.Length);
                // The 9 colour gamut bytes are at RGBPrecise offsets 513 to 521.
                Array.Copy(RGBPrecise, 513, colorGamutData, 0, colorGamutData.Length);


                // Frames with an invalid header are skipped. k still advances, so later frames
                // keep their own frequency index.
                if (!ReadScanBoardParamHelper.VerifyHead(header, card.FreqVersion))
                    continue;

                // The coefficient arrays are passed by ref, so the helper may replace them. It
                // also reports the image link for frame k.
                ReadScanBoardParamHelper.HandleImageDataV2_1(readScanBoardParam, k, ref rPreciseGrayCoef, ref gPreciseGrayCoef, ref bPreciseGrayCoef, out imageLink);
                var preciseGrayscaleCoef = ReadScanBoardParamHelper.ConvertImageEngineData(((IChipCommon)card.ChipList[0]).FrequencyDefaults[k], rPreciseGrayCoef, gPreciseGrayCoef, bPreciseGrayCoef, colorGamutData, readScanBoardParam.ColorGamutData, imageLink); //不能用压缩系数部分数据，用了大载荷会导致寄存器过定义

                if (preciseGrayscaleCoef != null)
                {
                    //16.4压缩系数变为了12个
                    if ((ImageLink)imageLink == ImageLink.CR || (ImageLink)imageLink == ImageLink.BCR)
                    {
                        // For CR and BCR links, Magnitude byte 8 comes from RGBPrecise[533].
                        preciseGrayscaleCoef.Magnitude[8] = RGBPrecise[533];
                    }
                    else if ((ImageLink)imageLink == ImageLink.CRHD)
                    {
                        // For CRHD: 9 gamut bytes, then the 12 bytes at RGBPrecise offsets 533 to
                        // 544.
                        preciseGrayscaleCoef.Magnitude24bit = new byte[21];
                        Array.Copy(colorGamutData, 0, preciseGrayscaleCoef.Magnitude24bit, 0, 9);
                        Array.Copy(RGBPrecise, 533, preciseGrayscaleCoef.Magnitude24bit, 9, 12);
                    }

                    #region 新增数据
                    // Example: RGBPrecise[546]=0x90 and RGBPrecise[512]=0x0C give depth 16 and
                    // compressed 12, so GrayExtendBit is 4.
                    int rgbGrayValue = RGBPrecise[546] & 0x7F;
                    int collectGrayDepth = RGBPrecise[512] & 0x7F;
                    var channalBitDepth = ImageQualityHelper.GetIntImageLinkBit((ImageLink)imageLink);
                    int gammaBitMaxSet = Math.Min(collectGrayDepth + 8, channalBitDepth);//展示的bdm不能大于驱动数据位宽
                    preciseGrayscaleCoef.GammaBitMax = new int[] { gammaBitMaxSet };
                    preciseGrayscaleCoef.GrayExtendBit = rgbGrayValue - collectGrayDepth;
                    preciseGrayscaleCoef.CollectGrayDepth = collectGrayDepth;
                    #endregion

                    preciseCoefsList.Add(preciseGrayscaleCoef);
                }

            }

            if (preciseCoefsList.Count > 0)
            {
                OneMutiModePreciseGrayscaleCoef oneModePreciseGrayscaleCoefList = new OneMutiModePreciseGrayscaleCoef();
                oneModePreciseGrayscaleCoefList.ModeName = "Mode1";
                oneModePreciseGrayscaleCoefList.PreciseGrayscaleCoefsList = preciseCoefsList;
                card.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList.Add(oneModePreciseGrayscaleCoefList);
            }
        }

        /// <summary>
        /// Parses 10240-byte frames, one per frequency, each with a 16-byte header followed by 512
        /// bytes of settings. R, G and B coefficients sit at frame offsets 4096, 6144 and 8192.
        /// </summary>
        public void AnalysisChipRelatedDataV2(CabinetConvertHelper.RecviverCardReadParam readScanBoardParam, ref ReceiverCard card)
        {
            // The guard compares against the V2_1 per-frequency length, while the loop below uses
            // the V2 length.
            if (readScanBoardParam == null || readScanBoardParam.ChipAutoAdjustRefreshData == null || readScanBoardParam.ChipAutoAdjustRefreshData.Length < ConstValue.Instance.OneFrequencyDataLenghtOfV2_1)
            {
                return;
            }

            byte[] datas = readScanBoardParam.ChipAutoAdjustRefreshData;
            if (card.MutiModeCalibrationInfo == null)
            {
                card.MutiModeCalibrationInfo = new MutiModeCalibrationInfo();
            }
            if (card.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList == null)
            {
                card.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList = new List<OneMutiModePreciseGrayscaleCoef>();
            }
            card.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList.Clear();
            var preciseCoefsList = new List<PreciseGrayscaleCoef>();

            int preciseCount = 0;
            int imageLink = 0;
            // The frame count is the integer quotient of the data length by the V2 per-frequency
            // length.
            for (int k = 0; k < datas.Length / ConstValue.Instance.OneFrequencyDataLenghtOfV2; k++)
            {
                byte[] colorCoefsAndHeader = new byte[ConstValue.Instance.OneFrequencyDataLenghtOfV2];
                byte[] header = new byte[16];
                byte[] RGBPrecise = new byte[512];
                #region ==提取区域== 
                byte[] rPreciseGrayCoef = new byte[2048];
                byte[] gPreciseGrayCoef = new byte[2048];
                byte[] bPreciseGrayCoef = new byte[2048];
                byte[] colorGamutData = new byte[9];
                #endregion
                // Frame k starts at k × 10240.
                Array.Copy(datas, k * 10240, colorCoefsAndHeader, 0, colorCoefsAndHeader.Length);
                Array.Copy(colorCoefsAndHeader, 0, header, 0, 16);
                // RGBPrecise holds frame bytes 16 to 527, so RGBPrecise index n is frame offset n
                // + 16.
                Array.Copy(colorCoefsAndHeader, 0x10, RGBPrecise, 0, 512);


                Array.Copy(colorCoefsAndHeader, 4096, rPreciseGrayCoef, 0, rPreciseGrayCoef.Length);
                Array.Copy(colorCoefsAndHeader, 6144, gPreciseGrayCoef, 0, gPreciseGrayCoef.Length);
                Array.Copy(colorCoefsAndHeader, 8192, bPreciseGrayCoef, 0, bPreciseGrayCoef.Length);
                // The 9 gamut bytes are at RGBPrecise 474 to 482, which is frame offset 490.
                Array.Copy(RGBPrecise, 474, colorGamutData, 0, colorGamutData.Length);


                // A failed header check skips to the next frame without reaching preciseCount++.
                // FrequencyDefaults is therefore indexed by the number of verified frames, not by
                // k.
                if (!ReadScanBoardParamHelper.VertifyAutoFre2Head(header))
                    continue;

                ReadScanBoardParamHelper.HandleImageDataV2_1(readScanBoardParam, k, ref rPreciseGrayCoef, ref gPreciseGrayCoef, ref bPreciseGrayCoef, out imageLink);

                //20160322 扫描板新增快速抓取图像芯片用户的精准灰度
                var preciseGrayscaleCoef = ReadScanBoardParamHelper.ConvertImageEngineData(((IChipCommon)card.ChipList[0]).FrequencyDefaults[preciseCount], rPreciseGrayCoef, gPreciseGrayCoef, bPreciseGrayCoef, colorGamutData, readScanBoardParam.ColorGamutData, imageLink);

                if (preciseGrayscaleCoef != null)
                {
                    if ((ImageLink)imageLink == ImageLink.CR || (ImageLink)imageLink == ImageLink.BCR)
                    {
                        // For CR and BCR links, Magnitude byte 8 comes from frame offset 1351.
                        preciseGrayscaleCoef.Magnitude[8] = colorCoefsAndHeader[1351];
                    }
                    else if ((ImageLink)imageLink == ImageLink.CRHD)
                    {
                        //12bits压缩系数
                        preciseGrayscaleCoef.Magnitude24bit = new byte[21];
                        Array.Copy(colorGamutData, 0, preciseGrayscaleCoef.Magnitude24bit, 0, 9);
                        // The 12 compression bytes at frame offsets 1351 to 1362 are copied only
                        // when the frame is longer than 1363 bytes. Otherwise they stay zero.
                        if (colorCoefsAndHeader.Length > 1363)
                            Array.Copy(colorCoefsAndHeader, 1351, preciseGrayscaleCoef.Magnitude24bit, 9, 12);
                    }

                    #region 新增数据
                    // The module's chip properties decide where the RGB gray depth byte sits. The
                    // result is not null-checked.
                    var deviceInfo = NormalSingleton<ChipManager>.Instance.GetChipBaseProp((ModuleChipType)(card.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType));
                    //如果为XM的芯片则无需偏移
                    var decodeOffset = deviceInfo.IsXMChipFrequency ? 0 : 37; 

                    // The offset is 0 for XM-frequency chips and 37 otherwise. Example: a non-XM
                    // chip reads RGBPrecise[37], which is frame offset 53.
                    int rgbGrayValue = RGBPrecise[decodeOffset] & 0x7F;
                    int collectGrayDepth = RGBPrecise[472] & 0x7F;
                    var channalBitDepth = ImageQualityHelper.GetIntImageLinkBit((ImageLink)imageLink);
                    int gammaBitMaxSet = Math.Min(collectGrayDepth + 8, channalBitDepth);//展示的bdm不能大于驱动数据位宽
                    preciseGrayscaleCoef.GrayExtendBit = rgbGrayValue - collectGrayDepth;
                    preciseGrayscaleCoef.GammaBitMax = new int[] { gammaBitMaxSet };
                    preciseGrayscaleCoef.CollectGrayDepth = collectGrayDepth;
                    #endregion

                    preciseCoefsList.Add(preciseGrayscaleCoef);
                }

                preciseCount++;
            }

            if (preciseCoefsList.Count > 0)
            {
                OneMutiModePreciseGrayscaleCoef oneModePreciseGrayscaleCoefList = new OneMutiModePreciseGrayscaleCoef();
                oneModePreciseGrayscaleCoefList.ModeName = "Mode1";
                oneModePreciseGrayscaleCoefList.PreciseGrayscaleCoefsList = preciseCoefsList;
                card.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList.Add(oneModePreciseGrayscaleCoefList);
            }
        }

        /// <summary>
        /// Parses 65536-byte frames, one per frequency, through ParseFre3OneFrequencyData. It stops
        /// at the first frame that cannot be parsed or fails the header check.
        /// </summary>
        public void AnalysisChipRelatedDataV3(CabinetConvertHelper.RecviverCardReadParam readScanBoardParam, ref ReceiverCard card)
        {
            // The V3 per-frequency length sets both the minimum data size and the frame count.
            var chipAutoFreAdjustDataLength = ConstValue.Instance.OneFrequencyDataLenghtOfV3;

            if (readScanBoardParam == null || readScanBoardParam.ChipAutoAdjustRefreshData == null || readScanBoardParam.ChipAutoAdjustRefreshData.Length < chipAutoFreAdjustDataLength)
            {
                return;
            }

            var datas = readScanBoardParam.ChipAutoAdjustRefreshData;
            if (card.MutiModeCalibrationInfo == null)
            {
                card.MutiModeCalibrationInfo = new MutiModeCalibrationInfo();
            }
            if (card.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList == null)
            {
                card.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList = new List<OneMutiModePreciseGrayscaleCoef>();
            }

            card.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList.Clear();
            var preciseCoefsList = new List<PreciseGrayscaleCoef>();
            // The image link is derived once, from the load and compression bytes, and applies to
            // every frame.
            var imageLink = ReadScanBoardParamHelper.GetImageLinkFromCoefData(readScanBoardParam.Magnitude, readScanBoardParam.CoeffcientOfCompress);
            if (imageLink == ImageLink.CR || imageLink == ImageLink.BCR)
            {
                // This writes into readScanBoardParam.Magnitude in place, so later readers of the
                // parameter object see the modified byte 8.
                readScanBoardParam.Magnitude[8] = readScanBoardParam.CoeffcientOfCompress[0];
            }

            ChipCommon.Model.AddFrequencyModel headFrequencyModel = null;
            // Frame k starts at k × 65536.
            for (var frequencyIndex = 0; frequencyIndex < datas.Length / chipAutoFreAdjustDataLength; frequencyIndex++)
            {
                var oneFrequencyData = new byte[chipAutoFreAdjustDataLength];
                Array.Copy(datas, frequencyIndex * 65536, oneFrequencyData, 0, oneFrequencyData.Length);

                var splitData = ReadScanBoardParamHelper.ParseFre3OneFrequencyData(oneFrequencyData);
                if (splitData == null)
                {
                    // Unlike the V2 parsers, a bad frame stops the loop, so later frames are never
                    // read.
                    break;
                }
                if (!ReadScanBoardParamHelper.VertifyAutoFre3Head(splitData.Item1, out headFrequencyModel))
                {
                    break;
                }

                PreciseGrayscaleCoef preciseGrayscaleCoef = null;
                // Items 4 to 7 of the parsed tuple are the R, G and B coefficients and the gamut
                // bytes.
                byte[] rPreciseGrayCoef = splitData.Item4;
                byte[] gPreciseGrayCoef = splitData.Item5;
                byte[] bPreciseGrayCoef = splitData.Item6;
                byte[] colorGamutData = splitData.Item7;

                if (imageLink == ImageLink.CR || imageLink == ImageLink.BCR)
                {
                    // Only CR and BCR frames get hybrid channel data merged into the coefficient
                    // arrays.
                    HandleImageDataV3((int)imageLink, oneFrequencyData, ref rPreciseGrayCoef, ref gPreciseGrayCoef, ref bPreciseGrayCoef);
                }

                //20160322 扫描板新增快速抓取图像芯片用户的精准灰度
                preciseGrayscaleCoef = ReadScanBoardParamHelper.ConvertImageEngineData(((IChipCommon)card.ChipList[0]).FrequencyDefaults[frequencyIndex], rPreciseGrayCoef, gPreciseGrayCoef, bPreciseGrayCoef, colorGamutData, readScanBoardParam.ColorGamutData, (int)imageLink);
                if (preciseGrayscaleCoef != null)
                {
                    if (imageLink == ImageLink.CR || imageLink == ImageLink.BCR)
                    {
                        // For CR and BCR, byte 9 of the coefficient set's own Magnitude is copied
                        // into byte 8.
                        preciseGrayscaleCoef.Magnitude[8] = preciseGrayscaleCoef.Magnitude[9];
                    }
                    else if (imageLink == ImageLink.CRHD)
                    {
                        #region 16bit
                        preciseGrayscaleCoef.Magnitude24bit = new byte[21];
                        // For CRHD: 16 gamut bytes, then 5 bytes from frame offsets 8255 to 8259,
                        // copied only when the frame is longer than 8260 bytes.
                        Array.Copy(colorGamutData, 0, preciseGrayscaleCoef.Magnitude24bit, 0, 16);
                        if (oneFrequencyData.Length > 8260)
                            Array.Copy(oneFrequencyData, 8255, preciseGrayscaleCoef.Magnitude24bit, 16, 5);
                        #endregion
                    }
                    #region 新增数据
                    // The compressed-depth byte sits at a chip-dependent offset. Example: a
                    // returned value of 2 reads frame offset 2 × 8 + 32 = 48.
                    int deviceIDAddr = ChipCommon.Helper.SendPackageHelper.GetV3GrayDepthOffset(card.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);
                    // The RGB gray depth is the low 7 bits of frame offset 8209.
                    int rgbGrayValue = oneFrequencyData[8209] & 0x7F;
                    int collectGrayDepth = oneFrequencyData[deviceIDAddr * 8 + 32] & 0x7F;
                    var channalBitDepth = ImageQualityHelper.GetIntImageLinkBit(imageLink);
                    int gammaBitMaxSet = Math.Min(collectGrayDepth + 8, channalBitDepth);//展示的bdm不能大于驱动数据位宽
                    preciseGrayscaleCoef.GrayExtendBit = rgbGrayValue - collectGrayDepth;
                    preciseGrayscaleCoef.GammaBitMax = new int[] { gammaBitMaxSet };
                    preciseGrayscaleCoef.CollectGrayDepth = collectGrayDepth;
                    #endregion
                    preciseCoefsList.Add(preciseGrayscaleCoef);
                }
            }

            if (preciseCoefsList.Count > 0)
            {
                OneMutiModePreciseGrayscaleCoef oneModePreciseGrayscaleCoefList = new OneMutiModePreciseGrayscaleCoef();
                oneModePreciseGrayscaleCoefList.ModeName = "Mode1";
                oneModePreciseGrayscaleCoefList.PreciseGrayscaleCoefsList = preciseCoefsList;
                card.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList.Add(oneModePreciseGrayscaleCoefList);
            }
        }

        /// <summary>
        /// For integer link values other than 2 or 3, the arrays are returned unchanged.
        /// </summary>
        private void HandleImageDataV3(int imageLink, byte[] oneFrequencyData, ref byte[] rGrayCoefData, ref byte[] gGrayCoefData, ref byte[] bGrayCoefData)
        {
            if (imageLink == 3 || imageLink == 2)
            {
                byte[] hybridChannelR = new byte[512];//一个RGB区域组包
                byte[] hybridChannelG = new byte[512];
                byte[] hybridChannelB = new byte[512];

                // Three consecutive 512-byte channel regions start at frame offsets 12288, 12800
                // and 13312, so the frame must be at least 13824 bytes long.
                Array.Copy(oneFrequencyData, 12288, hybridChannelR, 0, hybridChannelR.Length);
                Array.Copy(oneFrequencyData, 12800, hybridChannelG, 0, hybridChannelG.Length);
                Array.Copy(oneFrequencyData, 13312, hybridChannelB, 0, hybridChannelB.Length);

                // MergeGrayData combines the channel regions into the coefficient arrays. They are
                // passed by ref, so it may replace them.
                ReadScanBoardParamHelper.MergeGrayData((ImageLink)imageLink, hybridChannelR, hybridChannelG, hybridChannelB, ref rGrayCoefData, ref gGrayCoefData, ref bGrayCoefData);
            }
        }

        #endregion

        /// <summary>
        /// 通过驱动芯片类型去获取相应对象
        /// </summary>
        /// <param name="cardReadParam"></param>
        /// <param name="receiverCard"></param>
        public bool LCTUpdateScanBoardChipParam(CabinetConvertHelper.RecviverCardReadParam cardReadParam, ReceiverCard receiverCard)
        {
            // Returns false immediately if either argument is null or the first module's list is
            // missing or empty.
            if (cardReadParam == null || receiverCard == null || receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos == null || receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos.Length == 0)
            {
                return false;
            }
            try
            {
                var chipType = (ModuleChipType)(receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);
                var decodeChip = (receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].DecodeChipType);

                bool isOK = true;
                // chipVer stays −1 when the card has no ChipVersion. Otherwise it is the
                // sub-version read back from the board.
                var chipVer = -1;
                if (receiverCard.ChipVersion != null)
                {
                    chipVer = cardReadParam.DriverChipVersion.SubVer;
                }
                // The factory runs only when the shared receiver card instance has no chip list.
                // Otherwise isOK stays true and the existing chip objects are used.
                if (CommonConstValue.Instance.ReceiverCardInstance.ChipList == null)
                {
                    ChipCommon.Interfaces.IChipUserControl chipUserControl = ChipCommon.Factory.ChipFactoryHelper.CreateUserControl((string)chipType, decodeChip.ToString(), ChipCommon.Enums.TransferState.Undefine, out isOK, true);
                }

                if (isOK)
                {
                    // IsEditing stays true until AfterInitParam finishes. IsReadParamFromScan
                    // covers only InitParam, so the analysis calls below run with it false.
                    Common.Params.ConstValue.Instance.IsEditing = true;
                    CommonConstValue.Instance.IsReadParamFromScan = true;
                    var rootChip = receiverCard.ChipList[0] as IChipCommon;
                    // InitParam is called with WillParamAssign before any read-back data is
                    // applied to the chip.
                    rootChip.InitParam(ChipCommon.Enums.TransferState.WillParamAssign);
                    CommonConstValue.Instance.IsReadParamFromScan = false;
                    #region ESEE扫描芯片参数 MottPattern, 与回读的带载水平等分布

                    // The root chip parses its own data first, then the decode chips, then the
                    // extended register groups.
                    if (receiverCard.ChipList[0] is IConvertChipReadDataFromScanBoard)
                    {
                        (receiverCard.ChipList[0] as IConvertChipReadDataFromScanBoard).AnalysisChipRelatedData(cardReadParam, ref receiverCard);
                    }
                    #endregion
                    // 解决代码层驱动芯片与译码芯片默认版本不一致时BDM界面显示问题
                    if (rootChip.CodeChipList != null && rootChip.CodeChipList.Count > 0)
                    {
                        for (int i = 0; i < rootChip.CodeChipList.Count; i++)
                        {
                            if (rootChip.CodeChipList[i] is IDecodeChipCommon)
                            {
                                if ((rootChip.CodeChipList[i] is IConvertChipReadDataFromScanBoard))
                                {
                                    (rootChip.CodeChipList[i] as IConvertChipReadDataFromScanBoard).AnalysisChipRelatedData(cardReadParam, ref receiverCard);
                                }
                            }
                        }

                    }
                    //寄存器组扩充数据
                    if (receiverCard.ChipList[0] is IChipBPExtendCommunication && ConstFunctionList.Instance.IsBPDataGroupExtend)
                    {
                        (receiverCard.ChipList[0] as IChipBPExtendCommunication).AnalysisDataGroupExtendData(cardReadParam, receiverCard);
                    }


                    // AfterInitParam runs only after all read-back data has been applied.
                    rootChip.AfterInitParam();

                    Common.Params.ConstValue.Instance.IsEditing = false;

                    return true;
                }
                else
                {
                    return false;

                }


            }
            catch (Exception ex)
            {
                // On exception the scan flag is cleared and the method returns false.
                LogHelper.WriteLog("ReceiverCardDataReadOperate.LCTUpdateScanBoardChipParam", ex, ErrLevel.Error, PathEnum.Log);
                CommonConstValue.Instance.IsReadParamFromScan = false;
                return false;
            }
        }




        /// <summary>
        /// Finds the locally stored firmware package whose version and module ID match the values
        /// read from the card. It sets receiverCard.Program to a copy of that package's details, or
        /// to null when none matches.
        /// </summary>
        public void UpdateProgramVersionInfoToReceiverCard(CabinetConvertHelper.RecviverCardReadParam cardReadParam, ReceiverCard receiverCard)
        {
            // A null or empty version block, or a null card, returns without clearing the existing
            // Program.
            if (cardReadParam == null || cardReadParam.ProgramVerData == null || cardReadParam.ProgramVerData.Length == 0 || receiverCard == null)
            {
                return;
            }
            //read from device
            byte[] datas = cardReadParam.ProgramVerData;
            // The chip ID is a little-endian word formatted as four uppercase hex digits. Example:
            // bytes 0x34 0x12 give "1234".
            var chipID = (datas[0x01] << 8 | datas[0x00]).ToString("X4");
            var tempVer = new byte[] { datas[6], datas[7], datas[8], datas[9] };
            // Bytes 6 to 9 become a dotted hex version string.
            string devicVersion = BytesToString(tempVer);
            LogHelper.WriteLog(new MsgInfo() { Content = "回读-接收卡固件信息-" + devicVersion, ErrLevel = ErrLevel.Info });

            var filesCollect = SelnoTor.LibManage.ScanProvider.Operation.GetInstance().fileOp.ScanFiles;
            // Cleared first, so a read with no matching package leaves Program null.
            receiverCard.Program = null;
            for (int i = 0; i < filesCollect.Count; i++)
            {
                //处理防止文件名对应版本带V
                ProgramFile file = filesCollect[i];
                // Leading and trailing V or v characters are removed from both ends, and the
                // trimmed value is written back into the shared file entry.
                file.Version = file.Version.Trim('V', 'v');
                // Both comparisons are exact, case-sensitive string equality. A module ID written
                // in lowercase hex would not match the uppercase chip ID.
                if (file.Version.Equals(devicVersion) && chipID.Equals(file.IniInfo.basicInfo.moduleID))
                {
                    LogHelper.WriteLog(new MsgInfo() { Content = "回读-接收卡固件信息-本机存在相同固件包", ErrLevel = ErrLevel.Info });
                    receiverCard.Program = new Program();
                    receiverCard.Program.FileModel = file.FileModel;
                    receiverCard.Program.FileTypeStr = file.FileTypeStr;
                    // IniInfo is cloned. The other fields are copied straight from the file entry.
                    receiverCard.Program.IniInfo = (ScanCardIni)file.IniInfo.CloneObject();
                    receiverCard.Program.Number = file.Number;
                    receiverCard.Program.ProgramFilePath = file.FilePath;
                    receiverCard.Program.ProgramIniFilePath = file.FileIniPath;
                    receiverCard.Program.ProgramName = file.FileName;
                    receiverCard.Program.PrograTime = file.ModifyTime;
                    receiverCard.Program.Version = file.Version;
                    receiverCard.Program.ProgramNameWithExtension = Path.GetFileName(file.FilePath);
                    // The first matching file wins.
                    break;
                }
            }
            return;
        }

        /// <summary>
        /// Formats the first four bytes as hex parts joined by dots. Arrays shorter than four bytes
        /// give an empty string.
        /// </summary>
        private string BytesToString(byte[] bytesData)
        {
            if (bytesData == null || bytesData.Length < 4)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < 4; i++)
            {
                // Values above 0x0F use two digits and others use one, without a leading zero.
                // Example: {0x01, 0x02, 0x1A, 0x00} gives "1.2.1A.0".
                if (bytesData[i] > 0x0f)
                {
                    sb.Append(bytesData[i].ToString("X2") + ".");
                }
                else
                {
                    sb.Append(bytesData[i].ToString("X1") + ".");
                }
            }
            return sb.ToString().TrimEnd('.');
        }

        private static void ConvertChipMBI5850RegisterData(CabinetConvertHelper.RecviverCardReadParam cardReadParam, ReceiverCard receiverCard)
        {
            if (cardReadParam == null || cardReadParam.ChipRegGoupsData == null)
            {
                return;
            }
            // Eight groups are allocated before the length check. With fewer than 48 bytes, the
            // card ends up with eight null groups.
            receiverCard.ConstData.ChipRegisterGroups = new RegValueGroup[8];
            var datas = cardReadParam.ChipRegGoupsData;
            if (datas.Length < 48)
            {
                return;
            }
            //常规两组寄存器
            for (int i = 0; i < 2; i++)
            {
                var regValue = new RegValueGroup();
                // The two standard groups are 6 bytes each, little-endian R, G, B, covering bytes
                // 0 to 11.
                regValue.Red = (uint)(datas[i * 6 + 1] << 8 | datas[i * 6]);
                regValue.Green = (uint)(datas[i * 6 + 3] << 8 | datas[i * 6 + 2]);
                regValue.Blue = (uint)(datas[i * 6 + 5] << 8 | datas[i * 6 + 4]);
                receiverCard.ConstData.ChipRegisterGroups[i] = regValue;
            }
            //alid寄存器组
            for (int i = 0; i < 6; i++)
            {
                var regValue = new RegValueGroup();
                // The six remaining groups take one little-endian word each from the red region
                // (bytes 12–23), the green region (24–35) and the blue region (36–47). Example:
                // group 2 Red is datas[13] << 8 | datas[12].
                regValue.Red = (uint)(datas[12 + i * 2 + 1] << 8 | datas[12 + i * 2]);
                regValue.Green = (uint)(datas[24 + i * 2 + 1] << 8 | datas[24 + i * 2]);
                regValue.Blue = (uint)(datas[36 + i * 2 + 1] << 8 | datas[36 + i * 2]);
                receiverCard.ConstData.ChipRegisterGroups[i + 2] = regValue;
            }

            // Sixteen 32-bit values start at offset 48. Entries whose four bytes are not all
            // present stay 0.
            receiverCard.ConstData.ICVLED = new uint[16];
            for (int i = 0; i < 16; i++)
            {
                if ((48 + i * 4 + 3) < datas.Length)
                {
                    // The byte order is 2, 3, 0, 1, most significant first. Example: bytes 01 02
                    // 03 04 give 0x03040102.
                    receiverCard.ConstData.ICVLED[i] = (uint)(datas[48 + i * 4 + 2] << 24 | datas[48 + i * 4 + 3] << 16 | datas[48 + i * 4] << 8 | datas[48 + i * 4 + 1]);
                }
            }
        }

        private static void ConvertChipCFD656ARegisterData(CabinetConvertHelper.RecviverCardReadParam cardReadParam, ReceiverCard receiverCard)
        {
            if (cardReadParam == null || cardReadParam.ChipRegGoupsData == null)
            {
                return;
            }
            // Seventeen slots are allocated before the length check. With fewer than 48 bytes,
            // they all stay null.
            receiverCard.ConstData.ChipRegisterGroups = new RegValueGroup[17];
            var datas = cardReadParam.ChipRegGoupsData;
            if (datas.Length < 48)
            {
                return;
            }

            List<RegValueGroup> regValueGroups = new List<RegValueGroup>();
            // Six 8-byte blocks each yield three groups holding only Red, which makes 18 groups in
            // total.
            for (int i = 0; i < 48; i += 8)
            {
                RegValueGroup regValue = new RegValueGroup() { Red = (uint)(datas[i + 1] << 8 | datas[i]), Green = 0, Blue = 0, VRed = 0 };
                RegValueGroup regValueGOrB = new RegValueGroup() { Red = (uint)(datas[i + 3] << 8 | datas[i + 2]), Green = 0, Blue = 0, VRed = 0 };
                RegValueGroup regValueBAndGOrB = new RegValueGroup() { Red = (uint)(datas[i + 5] << 8 | datas[i + 4]), Green = 0, Blue = 0, VRed = 0 };
                // Only the first block's bytes 6–7 are read, into the first group's VRed. Example:
                // block 01 00 02 00 03 00 04 00 gives Reds 1, 2 and 3, and VRed 4 on the first
                // group.
                if (i == 0)
                {
                    regValue.VRed = (uint)(datas[i + 7] << 8 | datas[i + 6]);//前面已赋值Red
                }
                regValueGroups.Add(regValue);
                regValueGroups.Add(regValueGOrB);
                regValueGroups.Add(regValueBAndGOrB);
            }
            // Copying stops at 17 slots, so the last group, from bytes 44–45, is not stored.
            for (int i = 0; i < regValueGroups.Count && i < receiverCard.ConstData.ChipRegisterGroups.Length; i++)
            {
                receiverCard.ConstData.ChipRegisterGroups[i] = regValueGroups[i];
            }
        }
    }
}
