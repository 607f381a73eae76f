/*
 * Converts a receiver card's settings into fixed-layout byte blocks and reads such blocks back
 * into a card. Scanboard02Data fills a 512-byte block and ScanboardCbbData a 1024-byte block,
 * mostly low byte first. They read the card, its first module, chip-manager lookups keyed by that
 * module's driver chip type, and global feature switches. Address200DataToScanBoard and
 * AddressCbbDataToScanBoard read the same offsets back, creating the card when it is null. Both
 * builders also write to the card they are given (payload and layout flags, group counts,
 * IsHighValid, a MaxGamma clamp), and ScanboardCbbData outside smart mode rebuilds the 512-byte
 * block to copy its byte 412. Smaller helpers pack flash topology, IC register groups, RGB
 * brightness and the output order of data groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nova.SampleFrameWork.Common;
using Singleton;
using Nova.DMLayer.Object.ScanBoard;
using Common.Log;

namespace ScanBoardAccessor
{
    /// <summary>
    /// ReceiverCardOperate
    /// </summary>
    public class ReceiverCardOperate : AbstractService<ReceiverCardOperate>
    {
        #region public fields & properties

        /// <summary>
        /// 参数数据长度
        /// </summary>
        public const uint ParamDataLength = 1024;

        #endregion

        #region public methods

        /// <summary>
        /// 获取灯板Flash数据
        /// </summary>
        /// <param name="scanboard">ReceiverCard</param>
        /// <returns>灯板Flash数据</returns>
        public byte[] GetLightPlankFlashDataFourth(ReceiverCard scanboard)
        {
            // When the flash info or its message list is missing or empty, the caller gets 16 zero
            // bytes, not null. Null is returned only when packing throws in the try block below.
            byte[] retData = new byte[16];

            var flash = scanboard.ConstData.ModuleFlashInfo;
            if (flash == null || flash.FlashMessages == null || flash.FlashMessages.Length == 0)
            {
                return retData;
            }

            retData = new byte[16];
            // Entry capacity is the larger of the message count and 64, so at least 64 slots are
            // reserved. Ten messages give 64*13+3 = 835 bytes, with slots 10 to 63 left zero;
            // seventy messages give 70*13+3 = 913 bytes.
            int max = Math.Max(flash.FlashMessages.Length, 64);
            // Only the marker pair TopOInfoValidL 2 and TopOInfoValidH 5 gets the full entry
            // table. Any other pair returns the 16-byte array with only the three header bytes
            // filled.
            if (flash.TopOInfoValidL == 2 && flash.TopOInfoValidH == 5 && flash.FlashMessages != null)
            {
                retData = new byte[max * 13 + 3];
            }
            // The three-byte header holds the high marker, the flash row count and the flash
            // column count. Entries start right after it at offset 3.
            retData[0] = (byte)flash.TopOInfoValidH;
            retData[1] = flash.FlashRows;
            retData[2] = flash.FlashCols;
            int i = 0;
            try
            {
                if (flash.TopOInfoValidL == 2 && flash.TopOInfoValidH == 5 && flash.FlashMessages != null)
                {
                    // Entries are sorted by FlashX and then FlashY, so slot order follows position
                    // and not the order of the source array.
                    List<Nova.DMLayer.Object.ModuleFlash.FlashMessageInfo> topoList = flash.FlashMessages.ToList().OrderBy(r => r.FlashX).ThenBy(r => r.FlashY).ToList();
                    foreach (Nova.DMLayer.Object.ModuleFlash.FlashMessageInfo item in topoList)
                    {
                        // Each entry takes 13 bytes at 3 + 13*i: presence as 5 or 0, bus index,
                        // flashes on the bus, number on the bus, then X, Y, width and height as
                        // low-byte-first 16-bit values, then the group number. Entry 2, for
                        // example, starts at byte 29 and its X sits at bytes 33 and 34.
                        retData[3 + 13 * i] = item.FlashExist ? (byte)5 : (byte)0;
                        retData[3 + 13 * i + 1] = item.BusIndex;
                        retData[3 + 13 * i + 2] = item.TotalFlashInBus;
                        retData[3 + 13 * i + 3] = item.NumOnThisBus;
                        retData[3 + 13 * i + 4] = (byte)item.FlashX;
                        retData[3 + 13 * i + 5] = (byte)(item.FlashX >> 8);
                        retData[3 + 13 * i + 6] = (byte)item.FlashY;
                        retData[3 + 13 * i + 7] = (byte)(item.FlashY >> 8);
                        retData[3 + 13 * i + 8] = (byte)item.Width;
                        retData[3 + 13 * i + 9] = (byte)(item.Width >> 8);
                        retData[3 + 13 * i + 10] = (byte)item.Height;
                        retData[3 + 13 * i + 11] = (byte)(item.Height >> 8);
                        retData[3 + 13 * i + 12] = item.GroupNum;
                        i++;
                    }
                }
                return retData;
            }
            catch (Exception e)
            {
                // Any exception while packing is logged at error level, and the caller gets null
                // instead of a partly filled block.
                LogHelper.WriteLog("ReceiverCardOperate.GetLightPlankFlashDataFourth", e, ErrLevel.ERROR, PathEnum.DeBug);
                return null;
            }
        }


        #region scanboard02 datagram

        /// <summary>
        /// scanboard02
        /// </summary>
        /// <param name="scan">scan</param>
        /// <param name="isSmartMode">是否是智能焊接模式</param>
        /// <param name="isChannel"></param>
        /// <returns>byte[]</returns>
        public byte[] Scanboard02Data(ReceiverCard scan, bool isSmartMode = false, bool isChannel = false)
        {
            // Returns null when the card, its cabinet info or its module array is missing; every
            // module field below comes from ModuleInfos[0]. Later steps copy earlier bytes (0,
            // 0x25, 0x40), and the helpers at the end replace bytes 12, 490 and 493, so moving an
            // offset can change more than one field.
            if (scan == null || scan.ConstData.CabinetConstructionInfo == null || scan.ConstData.CabinetConstructionInfo.ModuleInfos == null)
            {
                return null;
            }
            // Both chip lookups key on the first module's driver chip type and may return null.
            // The code checks chipDrive before byte 0x23 and extendData before the 18-bit path and
            // byte 473.
            var chipDrive = Singleton.NormalSingleton<Nova.DMLayer.Object.ChipManager.ChipManager>.Instance.GetChipBaseProp((Nova.DMLayer.Common.ModuleChipType)scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);
            var extendData = Singleton.NormalSingleton<Nova.DMLayer.Object.ChipManager.ChipManager>.Instance.GetChipXBitData((Nova.DMLayer.Common.ModuleChipType)scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);
            // In normal mode the card itself changes: large payload and irregular layout are
            // switched on, and both VarData group counts take the cabinet's logical count, which
            // bytes 0x1b and 0x22 then carry. Smart mode turns both flags off and leaves the
            // counts as they were.
            if (!isSmartMode)
            {
                scan.ConstData.CabinetConstructionInfo.IsLargePayLoad = true;
                scan.Scanboard02Info.IsIrRegular = true;
                scan.VarData.PhysicalDataGroupCount = (ushort)scan.ConstData.CabinetConstructionInfo.LogicalDataGroupCount;
                scan.VarData.LogicalDataGroupCount = (ushort)scan.ConstData.CabinetConstructionInfo.LogicalDataGroupCount;
            }
            else
            {
                scan.ConstData.CabinetConstructionInfo.IsLargePayLoad = false;
                scan.Scanboard02Info.IsIrRegular = false;
            }
            var data02 = new byte[512];

            // Byte 0 is gamma: 0xFE marks a custom curve; otherwise red gamma times ten, with bit
            // 6 set when the scaled value has a fraction of at least 0.05. Gamma 2.25 gives 22.5,
            // so 22 | 0x40 = 86, which the 200-block reader turns back into 2.2 + 0.05.
            if (scan.VarData.DisplayParam.Gamma.IsCustomGamma)
            {
                data02[0] = 0b1111_1110;
            }
            else
            {
                float gamma = scan.VarData.DisplayParam.Gamma.RGammaInfo.Value;
                data02[0] = (byte)(gamma * 10);
                // Every fraction from 0.05 upward sets the same bit, so only half steps are kept:
                // 2.23 and 2.27 both become 22 with bit 6, the same byte as 2.25.
                if ((gamma * 10) - (byte)(gamma * 10) >= 0.05)
                {
                    data02[0] |= 0b0100_0000;
                }
            }

            // Overall brightness is scaled from percent to 12 bits (0 to 4095), and the top eight
            // bits go here. 100% gives 4095 >> 4 = 255 and 50% gives 2047 >> 4 = 127; the lower
            // bits go to byte 486 further down.
            data02[1] = (byte)((uint)(scan.VarData.DisplayParam.BrightPercent * 4095 / 100) >> 4 & 0xff);
            // Red, green and blue percentages use the same 12-bit scale and shift into bytes 2 to
            // 4. Byte 5 then repeats the red value already in byte 2.
            data02[2] = (byte)((scan.VarData.DisplayParam.RGBBrightness.RBrightpercent * 4095 / 100) >> 4 & 0xff);
            data02[3] = (byte)((scan.VarData.DisplayParam.RGBBrightness.GBrightpercent * 4095 / 100) >> 4 & 0xff);
            data02[4] = (byte)((scan.VarData.DisplayParam.RGBBrightness.BBrightpercent * 4095 / 100) >> 4 & 0xff);
            data02[5] = (byte)(data02[2]);

            // Four 2-bit fields are packed from the lowest bits up, so 3 | 3<<2 | 3<<4 | 0<<6
            // gives 0x3F.
            byte[] colorList = { 3, 3, 3, 0 };
            data02[6] = (byte)(colorList[0] | (colorList[1] << 2) | (colorList[2] << 4) | (colorList[3] << 6));
            data02[7] = (byte)(int)scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScreenDriverType;

            // Bit 7 is forced on above the ratio; the 200-block reader masks byte 8 with 0x7F to
            // get the ratio back.
            data02[8] = (byte)(scan.ConstData.CapabilityParam.DclkHighRatio | 0b1000_0000);

            data02[9] = (byte)(int)scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DataDirectionType;
            data02[10] = (byte)scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].PixelCols;
            data02[11] = (byte)scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].PixelRows;
            data02[12] = (byte)scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType;
            data02[13] = (byte)(int)scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            data02[14] = (byte)(int)scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].OePolarity;
            data02[15] = (byte)(int)scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DecodeChipType;
            data02[16] = (byte)scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DataGroupCount;
            // The data group sequence is stored as nibble pairs from byte 17: element 2i in the
            // low nibble and 2i+1 in the high one, so 0,1,2,3 gives 0x10 and 0x32. Bytes from 0x15
            // (21) on are written afterwards, so only the first four pairs remain.
            int count = scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DataGroupSequence.Length / 2;
            for (int i = 0; i < count; i++)
            {
                data02[i + 17] = (byte)(scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DataGroupSequence[i * 2] + (scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DataGroupSequence[i * 2 + 1] << 4));
            }

            // Module grid counts, then cabinet width and height split into low and high bytes; a
            // width of 320 gives 0x40 and 0x01.
            data02[0x15] = scan.VarData.ModuleCols;
            data02[0x16] = scan.VarData.ModuleRows;
            data02[0x17] = (byte)(scan.VarData.Width & 0xff);
            data02[0x18] = (byte)((scan.VarData.Width >> 8) & 0xff);
            data02[0x19] = (byte)(scan.VarData.Height & 0xff);
            data02[0x1a] = (byte)((scan.VarData.Height >> 8) & 0xff);
            data02[0x1b] = (byte)scan.VarData.PhysicalDataGroupCount;
            data02[0x1c] = (byte)(int)scan.VarData.ModCascadeType;
            // Total points in the table and points per driver, each as a 16-bit low-byte-first
            // pair at 0x1d..0x20.
            data02[0x1d] = (byte)(scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].TotalPointInTable & 0xff);
            data02[0x1e] = (byte)((scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].TotalPointInTable >> 8) & 0xff);
            data02[0x1f] = (byte)(scan.ConstData.CapabilityParam.PointCountPerDriver & 0xff);
            data02[0x20] = (byte)((scan.ConstData.CapabilityParam.PointCountPerDriver >> 8) & 0xff);

            data02[0x21] = (byte)(scan.Scanboard02Info.IsIrRegular ? (byte)1 : (byte)0);
            data02[0x22] = (byte)scan.VarData.LogicalDataGroupCount;
            // Chip function byte from the chip manager; it stays 0 when the lookup failed. For an
            // LS chip only the low nibble is kept and bit 6 is set, so 0x23 becomes 0x43.
            if (chipDrive != null)
            {
                data02[0x23] = chipDrive.ChipFunction;
                if (chipDrive.IsLSChip)
                {
                    data02[0x23] = (byte)((data02[0x23] & 15) | 1 << 6);
                }
            }
            data02[0x24] = (byte)scan.ConstData.CapabilityParam.AddrExtendData;
            // The 18-bit path needs chip extension data and both global switches. Gray depth is
            // raised by 2 and capped at 16 (14 and 15 both give 16), and byte 412 gets 5, the
            // value the 200-block reader tests to read gray depth from byte 473 instead of 0x25.
            if (extendData != null && Common.ImageQuality.CommonData.ON_OFF_State.Instance.Bit18Switch && Common.Params.ConstFunctionList.Instance.IsSupport18BitV2)
            {
                data02[0x25] = (byte)((scan.ConstData.CapabilityParam.GrayDepth + 2) > 16 ? 16 : scan.ConstData.CapabilityParam.GrayDepth + 2);
                data02[412] = 5;
            }
            else
            {
                // Otherwise 0x25 carries the plain gray depth and byte 412 is built from the
                // image-quality config whose ModeName, read by reflection, equals the card's
                // selected chip mode name.
                data02[0x25] = (byte)scan.ConstData.CapabilityParam.GrayDepth;
                byte grayTmp = 0;
                var imageTemp = Opration.ImageQuiltyHelper.GetConfigByJson(scan).Where(x => x.Key.GetType().GetProperty("ModeName")?.GetValue(x.Key, null).ToString() == scan.Modes[scan.SelectChipModelIndex]);
                var modelCommonList = new List<Tuple<string, Common.ImageQuality.CommonData.ModelCommonParam>>();
                Opration.ImageQuiltyHelper.GetModelCommonParams(scan, ref modelCommonList);
                // The common parameter list, filled through the ref argument, is matched by the
                // mode name of the first filtered config.
                var commonParam = modelCommonList?.FirstOrDefault(x => x.Item1 == imageTemp.First().Key.ModeName);

                // With no matching common parameter byte 412 stays 0. Otherwise the low bits are 5
                // with the Xbit switch on and 4 with it off, and the bit width sits in the high
                // nibble: width 6 with Xbit on gives 5 | 6<<4 = 0x65.
                if (commonParam?.Item2 != null)
                {
                    int selectBitWide = 6;
                    // A configured SelectBitWide replaces the default 6 only when the new 22-bit
                    // feature is supported and the matched entry is an ImageEngineCollectInfo; a
                    // null config there keeps 6.
                    if (Common.Params.ConstFunctionList.Instance.IsSupportNew22bit && imageTemp?.FirstOrDefault().Value is Common.ImageQuality.CommonData.ImageEngineCollectInfo imageSetting)
                    {
                        var imageQualityConfig = imageSetting.ImageQualityConfig;
                        selectBitWide = imageQualityConfig != null ? imageQualityConfig.SelectBitWide : 6;
                    }
                    grayTmp = (byte)((Common.ImageQuality.CommonData.ON_OFF_State.Instance.IsXbitEN ? 5 : 4) | (selectBitWide << 4));
                }
                data02[412] = grayTmp;
            }
            // Byte 380 is written only on an MG20 link: 128 when both the Xbit and gray
            // coefficient switches are on, otherwise 0.
            if (Common.ImageQuality.Helper.ImageEngineHelper.IsMG20Link())
            {
                bool isEnable = Common.ImageQuality.CommonData.ON_OFF_State.Instance.IsXbitEN && Common.ImageQuality.CommonData.ON_OFF_State.Instance.IsGrayCoefficientEN;
                data02[380] = (byte)(isEnable ? 128 : 0);
            }
            data02[0x26] = (byte)(int)scan.ConstData.CapabilityParam.GrayModeType;
            // RefNumPerVs low byte goes to 0x27 and its high byte shifted left once, bit 0 clear,
            // to 0x28. 300 (0x12C) gives 0x2C and 0x02; the reader shifts byte 40 right again and
            // gets 300 back.
            data02[0x27] = (byte)(scan.ConstData.CapabilityParam.RefNumPerVs & 0xff);
            data02[0x28] = (byte)((scan.ConstData.CapabilityParam.RefNumPerVs >> 8) << 1 & 0xfe);
            // Minimum index of the first module's ABCD scan code, as computed by Helper, fits in
            // one byte.
            data02[0x29] = (byte)Helper.GetModuleScanABCDCodeMinIndex(scan.ConstData.CabinetConstructionInfo.ModuleInfos[0]);
            data02[0x2a] = (byte)(scan.ConstData.CapabilityParam.BlankUintNumPerScan & 0xff);
            data02[0x2b] = (byte)((scan.ConstData.CapabilityParam.BlankUintNumPerScan >> 8) & 0xff);
            data02[0x2c] = (byte)(scan.ConstData.CapabilityParam.RowChangePoint & 0xff);
            data02[0x2d] = (byte)((scan.ConstData.CapabilityParam.RowChangePoint >> 8) & 0xff);
            // Roll-over flag in bit 0 of 0x2e; the reader tests bit 0 of byte 46.
            data02[0x2e] = (byte)(scan.Scanboard02Info.ABCDRollOver ? (byte)1 : (byte)0);
            data02[0x2f] = (byte)(scan.ConstData.CapabilityParam.GclkCountPerScan & 0xff);
            data02[0x30] = (byte)((scan.ConstData.CapabilityParam.GclkCountPerScan >> 8) & 0xff);
            data02[0x31] = (byte)scan.ConstData.CapabilityParam.LightTimeRation;
            data02[0x32] = (byte)(scan.ConstData.CapabilityParam.ShiftUnitCount & 0xff);
            data02[0x33] = (byte)((scan.ConstData.CapabilityParam.ShiftUnitCount >> 8) & 0xff);
            data02[0x34] = (byte)(scan.ConstData.CapabilityParam.TotalUnitCount & 0xff);
            data02[0x35] = (byte)((scan.ConstData.CapabilityParam.TotalUnitCount >> 8) & 0xff);
            data02[0x36] = (byte)(scan.ConstData.CapabilityParam.LightTime & 0xff);
            data02[0x37] = (byte)((scan.ConstData.CapabilityParam.LightTime >> 8) & 0xff);
            data02[0x38] = (byte)scan.ConstData.CapabilityParam.DclkUnitCycle;
            data02[0x39] = (byte)scan.ConstData.CapabilityParam.DclkPhase;
            data02[0x3a] = (byte)scan.ConstData.CapabilityParam.DclkHigh;
            data02[0x3b] = (byte)scan.ConstData.CapabilityParam.GclkUnitCycle;
            data02[0x3c] = (byte)scan.ConstData.CapabilityParam.GclkPhase;
            data02[0x3d] = (byte)scan.ConstData.CapabilityParam.GclkHigh;
            data02[0x3e] = (byte)scan.ConstData.CapabilityParam.SubFields;
            // Sub-field parts are copied from 0x3f for the whole array. The 200-block reader
            // copies eight bytes back, ending at 0x46, right before the rows-per-group bytes at
            // 0x47.
            for (int i = 0; i < scan.ConstData.CapabilityParam.SubFieldPart.Length; i++)
            {
                data02[0x3f + i] = scan.ConstData.CapabilityParam.SubFieldPart[i];
            }

            // At most eight rows-per-data-group bytes are copied to 0x47..0x4e; longer arrays are
            // cut and shorter ones leave the rest zero.
            if (scan.ConstData.CabinetConstructionInfo.ModuleInfos != null
                && scan.ConstData.CabinetConstructionInfo.ModuleInfos.Length != 0
                && scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].RowsCtrlByDataGroup != null
                && scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].RowsCtrlByDataGroup.Length != 0)
            {
                byte[] rowsCtrlByGroup = scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].RowsCtrlByDataGroup;
                int length = Math.Min(8, rowsCtrlByGroup.Length);
                for (int i = 0; i < length; i++)
                {
                    data02[0x47 + i] = rowsCtrlByGroup[i];
                }
            }

            data02[0x4f] = (byte)(scan.ConstData.CapabilityParam.TotalGclkUintCountPerScan & 0xff);
            data02[0x50] = (byte)((scan.ConstData.CapabilityParam.TotalGclkUintCountPerScan >> 8) & 0xff);
            // Flag byte 0x51 (81): bit 0 when chroma or brightness correction is on, bit 1 for
            // chroma, bit 3 when edge correction is off, bits 4 and 6 only with dynamic correction
            // V2 or all-gray support. The reader decodes the same bits, reading low bits 3 as
            // chroma and 1 as brightness only.
            byte tmp = 0;

            if (!(!scan.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.ChromaCorrectEn && !scan.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.BrightnessEn))
            {
                tmp = 1;
            }

            // Each SetBitsValue call names one bit position twice and a value 0 or 1; the reader's
            // masks 0x02, 0x08, 0x10 and 0x40 on byte 81 match positions 1, 3, 4 and 6.
            tmp = scan.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.ChromaCorrectEn ? Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.SetBitsValue(tmp, 1, 1, 1) : Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.SetBitsValue(tmp, 1, 1, 0);
            // Edge correction is stored inverted: switching it on writes 0 at bit 3, and the
            // reader treats a clear bit 3 as on.
            tmp = scan.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.EdgeCorrectionSwitch ? Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.SetBitsValue(tmp, 3, 3, 0) : Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.SetBitsValue(tmp, 3, 3, 1);
            if (Common.Params.ConstFunctionList.Instance.DynamicCorrectionV2 || Common.Params.ConstFunctionList.Instance.IsSupportAllGray)
            {
                tmp = scan.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.GrayCorrectEn ? Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.SetBitsValue(tmp, 4, 4, 1) : Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.SetBitsValue(tmp, 4, 4, 0);//比特[4]：允许低灰修正
                // Bit 6 needs both DynamicCorrectionV2 and AutoCorrectionWEn; when only all-gray
                // support opened this block, the bit is cleared.
                tmp = (Common.Params.ConstFunctionList.Instance.DynamicCorrectionV2 && scan.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.AutoCorrectionWEn) ? Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.SetBitsValue(tmp, 6, 6, 1) : Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.SetBitsValue(tmp, 6, 6, 0);
            }

            data02[0x51] = tmp;

            if (scan != null && scan.ConstData != null && scan.ConstData.CabinetConstructionInfo != null
                && scan.ConstData.CabinetConstructionInfo.PropertySet != null && scan.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet != null)
            {
                // Picture status fills bits 0-1 and the no-DVI status bits 2-3, each taken as its
                // enum number; the reader splits byte 83 into the same two 2-bit fields.
                data02[0x53] = (byte)((scan.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.PictureStatus.GetHashCode()) + (scan.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.NoDviPictureStatus.GetHashCode() << 2));
            }

            if (scan.ConstData.CabinetConstructionInfo.ModuleInfos != null && scan.ConstData.CabinetConstructionInfo.ModuleInfos.Length != 0)
            {
                // One ABCD byte per pair of scan codes. With the MBI5042 decoder the first
                // ceil(min(count, ScanType)/2) bytes alternate 0xDE (14 + 13<<4) and 0x7B (11 +
                // 7<<4).
                byte[] scanABCDCount = new byte[scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanABCDCode.Length / 2];
                byte[] scanABCDCode = { 14, 13, 11, 7 };
                int minCount = Math.Min(scanABCDCount.Length, (byte)(int)scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType);
                // Halves and rounds up: a minimum of 5 gives 3 bytes, a minimum of 4 gives 2.
                minCount = minCount / 2 + (minCount % 2 == 0 ? 0 : 1);
                if (scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DecodeChipType == Nova.DMLayer.Common.ModuleDecodeType.Chip_MBI5042)
                {
                    for (int i = 0; i < minCount; i++)
                    {
                        scanABCDCount[i] = (byte)((scanABCDCode[(i % 2) * 2] & 0xf) + ((scanABCDCode[(i % 2) * 2 + 1] & 0xf) << 4));
                    }
                }
                else
                {
                    // Other decoders get ascending index pairs, i in the low nibble and i+1 in the
                    // high one. With ScanType value 4 and four slots it writes 0x10, 0x32, 0x54
                    // and then stops, since 5 reaches 4, leaving the fourth slot 0.
                    for (int i = 0, j = 0; j < scanABCDCount.Length; j++)
                    {
                        scanABCDCount[j] = (byte)(((byte)i & 0x0f) + (((byte)(i + 1) & 0x0f) << 4));
                        if ((i + 1) >= (int)scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType)
                        {
                            break;
                        }
                        i += 2;
                    }
                }
                // Copied to byte 84 (0x54), at most eight bytes, so they end before 0x5c.
                if (scanABCDCount.Length > 8)
                {
                    Array.Copy(scanABCDCount, 0, data02, 84, 8);
                }
                else
                {
                    Array.Copy(scanABCDCount, 0, data02, 84, scanABCDCount.Length);
                }
            }

            if (scan.ConstData.CabinetConstructionInfo != null
                && scan.ConstData.CabinetConstructionInfo.ModuleInfos != null
                && scan.ConstData.CabinetConstructionInfo.ModuleInfos.Length != 0
                && scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode != null
                && scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode.Length == 4)
            {

                // The RGB order is packed as four 2-bit codes with the first in bits 0-1. The
                // logged value is the one written here, before the COBRA override further down.
                byte[] rgbCode = scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode;
                data02[0x5c] = (byte)(rgbCode[0] | rgbCode[1] << 2 | rgbCode[2] << 4 | rgbCode[3] << 6);

                LogHelper.WriteLog(new Common.Log.MsgInfo() { Content = string.Format("灯板RGB：{0}", data02[0x5c]), ErrLevel = Common.Log.ErrLevel.INFO });

            }
            // The clamp writes back to the card, so the stored MaxGamma itself becomes 65535, not
            // only the sent bytes.
            if (scan.ConstData.CapabilityParam.MaxGamma > 65535)
            {
                scan.ConstData.CapabilityParam.MaxGamma = 65535;
            }
            data02[0x5d] = (byte)(scan.ConstData.CapabilityParam.MaxGamma & 0xff);
            data02[0x5e] = (byte)((scan.ConstData.CapabilityParam.MaxGamma >> 8) & 0xff);
            // BlankFinetuning goes to 0x60 only for the MBI5026 and MBI5025 decoders; the reader
            // applies the same test before reading byte 96.
            if (scan.ConstData.CabinetConstructionInfo.ModuleDecodeChipType == (ushort)Nova.DMLayer.Common.ModuleDecodeType.Chip_MBI5026 ||
                    scan.ConstData.CabinetConstructionInfo.ModuleDecodeChipType == (ushort)Nova.DMLayer.Common.ModuleDecodeType.Chip_MBI5025)
            {
                data02[0x60] = (byte)scan.ConstData.CapabilityParam.BlankFinetuning;
            }

            data02[0x62] = (byte)(scan.Scanboard02Info.ISSymmetricalOutputMode ? 1 : 0);


            // 0x63 is 5 for shortened synchronization, 0x64 and 0x65 hold the two low-gray
            // compensation values, and 0x66 is 160 (0xA0) when compensation is on, the value the
            // reader looks for at byte 102.
            data02[0x63] = (byte)(scan.ControlParam.ShortenSynchronizationTime ? 5 : 0);
            data02[0x64] = (byte)scan.ConstData.CapabilityParam.LowAshCompensationOne;
            data02[0x65] = (byte)scan.ConstData.CapabilityParam.LowAshCompensationTwo;
            if (scan.ConstData.CapabilityParam.IsOpenLowAshCompensation)
            {
                data02[0x66] = 160;
            }
            else
            {
                data02[0x66] = 0;
            }
            //Chip_MY9758芯片色阶配置
            data02[0x67] = (byte)((scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverTypePro & 0xF) | ((scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DecodeTypePro & 0xF) << 4));

            // Bad point data needs at least eight bytes, filling 0x6a..0x71. Its last byte, 0x71,
            // is replaced just below when the third register is present.
            if (scan.Scanboard02Info.BadPointData != null && scan.Scanboard02Info.BadPointData.Length >= 8)
            {
                for (int i = 0; i < 8; i++)
                {
                    data02[0x6a + i] = scan.Scanboard02Info.BadPointData[i];
                }
            }

            // Third register: three 16-bit words at 0x71..0x76 and two zero bytes after them; a
            // fourth element is not sent here.
            if (scan.Scanboard02Info.ThirdConfigRegister != null && scan.Scanboard02Info.ThirdConfigRegister.Length >= 3)
            {
                data02[0x71] = (byte)scan.Scanboard02Info.ThirdConfigRegister[0];
                data02[0x72] = (byte)(scan.Scanboard02Info.ThirdConfigRegister[0] >> 8);
                data02[0x73] = (byte)scan.Scanboard02Info.ThirdConfigRegister[1];
                data02[0x74] = (byte)(scan.Scanboard02Info.ThirdConfigRegister[1] >> 8);
                data02[0x75] = (byte)scan.Scanboard02Info.ThirdConfigRegister[2];
                data02[0x76] = (byte)(scan.Scanboard02Info.ThirdConfigRegister[2] >> 8);
                data02[0x77] = 0;
                data02[0x78] = 0;
            }
            // Brightness slow rise is sent as 5 in 0x79; the reader compares byte 121 with 0x05.
            if (scan.ConstData.CabinetConstructionInfo.PropertySet != null && scan.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet != null && scan.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.BrightnessSlowRiseSwitch == true)
            {
                data02[0x79] = 5;
            }
            else
            {
                data02[0x79] = 0;
            }

            // EMC levels 1, 2 and 3 become 5, 21 and 37 (0x05, 0x15, 0x25) in 0x7a; the reader
            // maps those three back and anything else to 0. Without EMC10 support or the property
            // sets the byte is 0.
            if (scan.ConstData.CabinetConstructionInfo.PropertySet != null && scan.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet != null && Common.Params.ConstFunctionList.Instance.IsSupportEmc10)
            {
                if (scan.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.EMCIndex == 1)
                {
                    data02[0x7a] = 5;
                }
                else if (scan.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.EMCIndex == 2)
                {
                    data02[0x7a] = 21;
                }
                else if (scan.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.EMCIndex == 3)
                {
                    data02[0x7a] = 37;
                }
                else
                {
                    data02[0x7a] = 0;
                }
            }
            else
            {
                data02[0x7a] = 0;
            }

            // Data group start positions are copied from 0x83 for the whole array. 0x8d is the
            // first register byte, so ten entries fit before it.
            for (int i = 0; i < scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].StartPositionOfDataGroup.Length; i++)
            {
                data02[0x83 + i] = scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].StartPositionOfDataGroup[i];
            }

            // The first register needs at least three words, at 0x8d..0x92, with a fourth at
            // 0x93..0x94 when present; the reader takes four words back from byte 141 (0x8d).
            if (scan.Scanboard02Info.FirstConfigRegister != null && scan.Scanboard02Info.FirstConfigRegister.Length > 2)
            {
                data02[0x8d] = (byte)scan.Scanboard02Info.FirstConfigRegister[0];
                data02[0x8e] = (byte)(scan.Scanboard02Info.FirstConfigRegister[0] >> 8);
                data02[0x8f] = (byte)scan.Scanboard02Info.FirstConfigRegister[1];
                data02[0x90] = (byte)(scan.Scanboard02Info.FirstConfigRegister[1] >> 8);
                data02[0x91] = (byte)scan.Scanboard02Info.FirstConfigRegister[2];
                data02[0x92] = (byte)(scan.Scanboard02Info.FirstConfigRegister[2] >> 8);
                if (scan.Scanboard02Info.FirstConfigRegister.Length > 3)
                {
                    data02[0x93] = (byte)scan.Scanboard02Info.FirstConfigRegister[3];
                    data02[0x94] = (byte)(scan.Scanboard02Info.FirstConfigRegister[3] >> 8);
                }
                // For ICND2055 and ICN2065 the first three words are replaced by 170 each,
                // whatever the array held; the fourth word stays as copied.
                if ((Nova.DMLayer.Common.ModuleChipType)scan.ConstData.CabinetConstructionInfo.ModuleDriverChipType == Nova.DMLayer.Common.ModuleChipType.Chip_ICND2055 || (Nova.DMLayer.Common.ModuleChipType)scan.ConstData.CabinetConstructionInfo.ModuleDriverChipType == Nova.DMLayer.Common.ModuleChipType.Chip_ICN2065)
                {
                    data02[0x8d] = 170;
                    data02[0x8e] = 0;
                    data02[0x8f] = 170;
                    data02[0x90] = 0;
                    data02[0x91] = 170;
                    data02[0x92] = 0;
                }
            }
            // Byte 0x95 (149) starts at 0, gets 32 when the afterglow switch is off and adds 5
            // when polarity is off, so both off gives 37. The reader tests the high nibble for 2
            // and the low nibble for 5.
            data02[0x95] = 0;
            if (scan.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet != null)
            {
                if (!scan.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.CaAfterglowSwitch)
                {
                    data02[0x95] = 32;
                }
                if (!scan.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.CaAfterglowPolarity)
                {
                    data02[0x95] += 5;
                }
                // Byte 153 is written only when the flag set exists; the reader takes bit 0 of it.
                data02[153] = (byte)(scan.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.IndicatorLightSwitch ? 0xff : 0x00);//是否使能指示灯，0xFF使能，0x00不使能
            }
            // 0x96 is fixed at 1 and 0x9b carries the rotation, which the reader takes from byte
            // 155.
            data02[0x96] = 1;
            data02[0x9b] = scan.Scanboard02Info.RotationDegree;
            // With thresholds disabled the values are zero and the R, G and B coefficient high
            // bytes are 8, i.e. 0x0800 = 2048, which the reader divides into 1.0. Bytes 171-172
            // for V are not written in this branch and stay zero.
            if (!scan.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.Enable)
            {
                data02[157] = 0;
                data02[158] = 0;
                data02[159] = 0;
                data02[160] = 0;
                data02[161] = 0;
                data02[162] = 0;
                data02[163] = 0;
                data02[164] = 0;
                data02[165] = 0;
                data02[166] = 8;
                data02[167] = 0;
                data02[168] = 8;
                data02[169] = 0;
                data02[170] = 8;
            }
            else
            {
                // Thresholds go as 16-bit words. Coefficients are scaled by 2048 into 16-bit fixed
                // point: 1.0 becomes 2048 (high byte 8) and 0.5 becomes 1024 (high byte 4); the
                // reader rounds them back to three decimals.
                data02[157] = (byte)scan.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.R;
                data02[158] = (byte)(scan.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.R >> 8);
                data02[159] = (byte)scan.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.G;
                data02[160] = (byte)(scan.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.G >> 8);
                data02[161] = (byte)scan.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.B;
                data02[162] = (byte)(scan.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.B >> 8);
                data02[163] = (byte)scan.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.V;
                data02[164] = (byte)(scan.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.V >> 8);
                data02[165] = (byte)(scan.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.RCoef * 2048);
                data02[166] = (byte)(((ushort)(scan.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.RCoef * 2048)) >> 8);
                data02[167] = (byte)(scan.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.GCoef * 2048);
                data02[168] = (byte)(((ushort)(scan.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.GCoef * 2048)) >> 8);
                data02[169] = (byte)(scan.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.BCoef * 2048);
                data02[170] = (byte)(((ushort)(scan.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.BCoef * 2048)) >> 8);
                data02[171] = (byte)(scan.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.VCoef * 2048);
                data02[172] = (byte)(((ushort)(scan.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.VCoef * 2048)) >> 8);
            }

            // Control end point as a low/high pair at 173-174, then group exchange at 183, address
            // extend at 181 and MBI515x timing at 220.
            data02[173] = (byte)(scan.ConstData.CapabilityParam.CtrlEndPoint & 0xff);
            data02[174] = (byte)((scan.ConstData.CapabilityParam.CtrlEndPoint >> 8) & 0xff);

            data02[183] = (byte)(scan.Scanboard02Info.GroupExchangeEn ? (byte)1 : (byte)0);
            data02[181] = scan.ConstData.CapabilityParam.AddrExtend;
            data02[220] = (byte)scan.ConstData.CapabilityParam.Mbi515xDhT;

            // Serial color count, dots per color and the packed serial RGB order are sent only
            // when the serial code has exactly four entries.
            if (scan.ConstData.CabinetConstructionInfo != null
                && scan.ConstData.CabinetConstructionInfo.ModuleInfos != null
                && scan.ConstData.CabinetConstructionInfo.ModuleInfos.Length != 0
                && scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].SerialRGBCode != null
                && scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].SerialRGBCode.Length == 4)
            {
                data02[221] = scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].SerialColorNum;
                data02[222] = scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].SerialDotsNumPerColor;
                byte[] rgbCode = scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].SerialRGBCode;
                data02[223] = (byte)(rgbCode[0] | rgbCode[1] << 2 | rgbCode[2] << 4 | rgbCode[3] << 6);
            }
            // For COBRA modules byte 0x5c, the RGB order packed above, is set to 228; for the
            // others byte 223, the serial order, is set to 228. One of the two slots gets that
            // value and the other keeps what was packed.
            if (scan.ConstData.CabinetConstructionInfo != null
                && scan.ConstData.CabinetConstructionInfo.ModuleInfos != null
                && scan.ConstData.CabinetConstructionInfo.ModuleInfos.Length != 0
                && scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScreenDriverType == Nova.DMLayer.Common.ModuleScreenDriverType.COBRA)
            {
                data02[0x5c] = 228;
            }
            else
            {
                data02[223] = 228;
            }

            //0xe8   串行数据模式时，表示此模块内LED级联个数； 
            if (scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScreenDriverType == Nova.DMLayer.Common.ModuleScreenDriverType.COBRA
                && scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].SerialColorNum > 0)
            {
                // With COBRA and a non-zero serial color count the shift unit count is divided per
                // color: 384 with 3 colors gives 128, sent as 0x80 and 0x00. The > 0 test keeps
                // the divisor from being zero; other cases send the count unchanged.
                uint shiftUnitCount = scan.ConstData.CapabilityParam.ShiftUnitCount / scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].SerialColorNum;
                data02[0xe8] = (byte)(shiftUnitCount & 0xff);
                data02[0xe9] = (byte)((shiftUnitCount >> 8) & 0xff);
            }
            else
            {
                uint shiftUnitCount = scan.ConstData.CapabilityParam.ShiftUnitCount;
                data02[0xe8] = (byte)(shiftUnitCount & 0xff);
                data02[0xe9] = (byte)((shiftUnitCount >> 8) & 0xff);
            }

            // Second register at 0xea (234) needs three words; a fourth goes to 0xf0..0xf1, else
            // those bytes are zeroed. ICND2055 and ICN2065 force each of the three words to 0x01AA
            // (170 low, 1 high). The reader takes four words from 234.
            if (scan.Scanboard02Info.SecondConfigRegister != null && scan.Scanboard02Info.SecondConfigRegister.Length >= 3)
            {
                data02[0xea] = (byte)scan.Scanboard02Info.SecondConfigRegister[0];
                data02[0xeb] = (byte)(scan.Scanboard02Info.SecondConfigRegister[0] >> 8);
                data02[0xec] = (byte)scan.Scanboard02Info.SecondConfigRegister[1];
                data02[0xed] = (byte)(scan.Scanboard02Info.SecondConfigRegister[1] >> 8);
                data02[0xee] = (byte)scan.Scanboard02Info.SecondConfigRegister[2];
                data02[0xef] = (byte)(scan.Scanboard02Info.SecondConfigRegister[2] >> 8);
                data02[0xf0] = 0;
                data02[0xf1] = 0;
                if (scan.Scanboard02Info.SecondConfigRegister.Length >= 4)
                {
                    data02[0xf0] = (byte)scan.Scanboard02Info.SecondConfigRegister[3];
                    data02[0xf1] = (byte)(scan.Scanboard02Info.SecondConfigRegister[3] >> 8);
                }
                if ((Nova.DMLayer.Common.ModuleChipType)scan.ConstData.CabinetConstructionInfo.ModuleDriverChipType == Nova.DMLayer.Common.ModuleChipType.Chip_ICND2055 || (Nova.DMLayer.Common.ModuleChipType)scan.ConstData.CabinetConstructionInfo.ModuleDriverChipType == Nova.DMLayer.Common.ModuleChipType.Chip_ICN2065)
                {
                    data02[0xea] = 170;
                    data02[0xeb] = 1;
                    data02[0xec] = 170;
                    data02[0xed] = 1;
                    data02[0xee] = 170;
                    data02[0xef] = 1;
                }
            }
            // Scan sequence adjust at 0xf2 (242), read back from the same byte.
            data02[0xf2] = scan.Scanboard02Info.ScanSequenceAdjustEn;
            // Fourth register: three words at 0xf5 (245)..0xfa. The reader reads four words from
            // 245, so its last word comes from 0xfb and 0xfc.
            if (scan.Scanboard02Info.ForthConfigRegister != null && scan.Scanboard02Info.ForthConfigRegister.Length >= 3)
            {
                data02[0xf5] = (byte)scan.Scanboard02Info.ForthConfigRegister[0];
                data02[0xf6] = (byte)(scan.Scanboard02Info.ForthConfigRegister[0] >> 8);
                data02[0xf7] = (byte)scan.Scanboard02Info.ForthConfigRegister[1];
                data02[0xf8] = (byte)(scan.Scanboard02Info.ForthConfigRegister[1] >> 8);
                data02[0xf9] = (byte)scan.Scanboard02Info.ForthConfigRegister[2];
                data02[0xfa] = (byte)(scan.Scanboard02Info.ForthConfigRegister[2] >> 8);
            }
            // Large-payload flag as 0x10, reflecting the value this method set on the card at the
            // start.
            data02[0xfb] = (byte)(scan.ConstData.CabinetConstructionInfo.IsLargePayLoad ? 0x10 : 0x00);

            if (scan != null && scan.ConstData != null && scan.ConstData.CabinetConstructionInfo != null && scan.ConstData.CabinetConstructionInfo.PropertySet != null && scan.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet != null)
            {
                // Fan start value: 0xfe gets the float cast to a byte and 0xff the result of
                // FloatHelper.DecimalToByte. The reader rebuilds the value as byte 254 plus byte
                // 255 divided by 10.
                data02[0xfe] = (byte)(scan.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.StartFan);
                data02[0xff] = (Commom.Helper.FloatHelper.DecimalToByte(scan.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.StartFan));
            }

            // Star swip point as 5 at 0xfc (252); byte 425 further down carries the common
            // variant.
            data02[0xfc] = (byte)(scan.Scanboard02Info.IsStarSwipPoint ? 0x05 : 0x00);
            // 黑边自定义不使能，消除后，使用定制固件导致显示异常
            data02[0x100] = 0;
            data02[257] = 0;
            data02[258] = 0;
            // Smart and channel together write 0xF9 at 0x104 (260); otherwise 260 is 1 in smart
            // mode and 0 in normal mode. The non-short-circuit & evaluates both flags and gives
            // the same result as && here.
            if (isSmartMode & isChannel)
            {
                data02[0x104] = 0xf9;
            }
            else
            {
                data02[260] = (byte)(isSmartMode ? 1 : 0);
            }

            data02[0x106] = 0; //20220629 兼容3.1.5.1指令：补偿行数：0，不修改
            data02[0x130] = 0;//左右颠倒:0，无效   1：有效
            // Bytes 0x13a..0x140 repeat the total unit count, total Gclk units, RefNumPerVs (with
            // the same shifted high byte as 0x28) and the Gclk cycle. The 200-block reader loads
            // bytes 314..320 into the Auto* fields.
            data02[0x13a] = (byte)(scan.ConstData.CapabilityParam.TotalUnitCount & 0xff);
            data02[0x13b] = (byte)((scan.ConstData.CapabilityParam.TotalUnitCount >> 8) & 0xff);//整场UNIT总数	
            data02[0x13c] = (byte)(scan.ConstData.CapabilityParam.TotalGclkUintCountPerScan & 0xff);
            data02[0x13d] = (byte)((scan.ConstData.CapabilityParam.TotalGclkUintCountPerScan >> 8) & 0xff);//一场内Gclk刷新次数			
            data02[0x13e] = (byte)(scan.ConstData.CapabilityParam.RefNumPerVs & 0xff);
            data02[0x13f] = (byte)((scan.ConstData.CapabilityParam.RefNumPerVs >> 8) << 1 & 0xfe);

            data02[0x140] = (byte)scan.ConstData.CapabilityParam.GclkUnitCycle;//Gclk刷新周期（Gclk UNIT的个数）

            // 321 is 0x55 when the transition count is valid; the reader compares it with 0x55.
            data02[321] = (byte)(scan.Scanboard02Info.TranEnCntValid ? 0x55 : 0x00);
            data02[322] = (byte)scan.ConstData.CapabilityParam.M1TranCount; //M灰阶接收卡发送过度轮次
            data02[323] = (byte)scan.ConstData.CapabilityParam.M2TranCount; //M灰阶接收卡发送目标轮次

            //每个子场点灯时间
            data02[324] = (byte)(((byte)scan.ConstData.CapabilityParam.AutoLightTimePerSubFieldNew) & 0xff);
            data02[325] = (byte)((scan.ConstData.CapabilityParam.AutoLightTimePerSubFieldNew >> 8) & 0xff);
            // SPI baud rate as one byte at 374, read back from the same byte by the 200-block
            // reader.
            data02[374] = (byte)scan.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.SpiBaudRate;
            data02[470] = (byte)scan.ConstData.CabinetConstructionInfo.RealDataGroupCount; //bit7-bit4:Monarch有效，FPGA无效。bit3-bit0:实际使用驱动器的个数；
            //第五寄存器 IC0-2
            if (scan.Scanboard02Info.FifthConfigRegister != null)
            {
                // Fifth and sixth registers are three words each at 344..349 and 350..355, the
                // same three-word arrays the 200-block reader builds.
                data02[344] = (byte)scan.Scanboard02Info.FifthConfigRegister[0];
                data02[345] = (byte)(scan.Scanboard02Info.FifthConfigRegister[0] >> 8);
                data02[346] = (byte)scan.Scanboard02Info.FifthConfigRegister[1];
                data02[347] = (byte)(scan.Scanboard02Info.FifthConfigRegister[1] >> 8);
                data02[348] = (byte)scan.Scanboard02Info.FifthConfigRegister[2];
                data02[349] = (byte)(scan.Scanboard02Info.FifthConfigRegister[2] >> 8);
            }

            //第六寄存器 IC0-2
            if (scan.Scanboard02Info.SixthConfigRegister != null)
            {
                data02[350] = (byte)scan.Scanboard02Info.SixthConfigRegister[0];
                data02[351] = (byte)(scan.Scanboard02Info.SixthConfigRegister[0] >> 8);
                data02[352] = (byte)scan.Scanboard02Info.SixthConfigRegister[1];
                data02[353] = (byte)(scan.Scanboard02Info.SixthConfigRegister[1] >> 8);
                data02[354] = (byte)scan.Scanboard02Info.SixthConfigRegister[2];
                data02[355] = (byte)(scan.Scanboard02Info.SixthConfigRegister[2] >> 8);
            }
            if (scan.ConstData.DecodeParam != null)
            {
                // Afterglow and line-feed moments as single bytes at 0x165 (357) and 0x166 (358),
                // where the reader takes them.
                data02[0x165] = (byte)(scan.ConstData.DecodeParam.TinyAfterglowMoment);
                data02[0x166] = (byte)(scan.ConstData.DecodeParam.TinyLineFeedMoment);
            }
            // 0x168 (360) is 0x5A when MBI515x reset is on; the reader tests 360 for 0x5A.
            if (scan.ConstData.CapabilityParam.MBI515xResetEn)
            {
                data02[0x168] = 0x5a;
            }
            else
            {
                data02[0x168] = 0;
            }
            data02[368] = scan.ConstData.CapabilityParam.ICNumber;

            // Written after the 18-bit branch, so 0x178 copies the gray depth as possibly raised
            // there.
            data02[0x178] = data02[0x25];

            // Three 4-byte groups start at 381, 385 and 389: each is byte 64 (second sub-field
            // part) followed by the gamma byte three times. Both sources are final by this point.
            data02[381] = data02[64];
            data02[382] = data02[0];
            data02[383] = data02[0];
            data02[384] = data02[0];
            data02[0x181] = data02[64];
            data02[386] = data02[0];
            data02[387] = data02[0];
            data02[388] = data02[0];
            data02[0x185] = data02[64];
            // Defaults for 392..396. Channel mode replaces them with 0x0A, ScanType minus one, the
            // shift unit count as low and high byte, and 0.
            data02[392] = 0;
            data02[393] = 0xA0;
            data02[394] = 0x8c;
            data02[395] = 0x70;
            data02[396] = 0x17;
            if (isChannel)
            {
                data02[392] = 0x0A;
                data02[393] = (byte)((int)scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType - 1);
                data02[394] = (byte)(scan.ConstData.CapabilityParam.ShiftUnitCount & 0xff);
                data02[395] = (byte)((scan.ConstData.CapabilityParam.ShiftUnitCount >> 8) & 0xff);
                data02[396] = 0;
            }
            data02[508] = 0;
            // IO extension byte 508 is filled only when globally enabled: FunOne in the low
            // nibble, FunTwo in the high one; the reader splits the nibbles back.
            if (Nova.DMLayer.Object.ScanBoard.Mode.FunctionConfigHelper.ControlParam.IOExtendEnable)
            {
                data02[508] = (byte)(scan.ControlParam.IOExtendConfig.FunOne + (scan.ControlParam.IOExtendConfig.FunTwo << 4));
            }
            // 458 is cleared here and set again from FistLineGclkAdjustPara below; 490 is replaced
            // later by TBS6330DataToArray when the chip base is known.
            data02[458] = 0;
            data02[490] = scan.Scanboard02Info.RegCfgMode;

            // Image link 2 or 3 sets 0x1e2 (482) to 7 or 23; any other link leaves it 0.
            int link = Common.ImageQuality.Helper.ImageEngineHelper.GetCurrentImageLinkFromCard();
            if (link == 2)
            {//LX08
                data02[0x1E2] = 7;//4bit基础值 +3bit累加值
            }
            else if (link == 3)
            {
                data02[0x1E2] = 23;//4bit基础值 +16-25bit累加值 低3bit 累加值 4bit基础值 LX10 LX12协议增加bit数
            }
            // Bytes 483..486 take each 12-bit value masked with 0x0FF0 and cast to a byte, so bits
            // 4-7 of the value land in the upper nibble. Red at 100% is 4095 & 0x0FF0 = 0x0FF0,
            // giving 0xF0; the reader combines byte 1 with the upper nibble of 486.
            int brightOneNibble = (scan.VarData.DisplayParam.RGBBrightness.RBrightpercent * 4095 / 100) & 0x0FF0;
            data02[483] = (byte)brightOneNibble;
            data02[484] = (byte)((scan.VarData.DisplayParam.RGBBrightness.GBrightpercent * 4095 / 100) & 0x0FF0);
            data02[485] = (byte)((scan.VarData.DisplayParam.RGBBrightness.BBrightpercent * 4095 / 100) & 0x0FF0);
            data02[486] = (byte)((uint)(scan.VarData.DisplayParam.BrightPercent * 4095 / 100) & 0x0FF0);
            // Color index from the image-quality list, or 0 when the entry or its config is
            // missing.
            var qualityInfo = Helper.GetImageQualityList(scan).Value;
            data02[487] = (byte)(qualityInfo != null && qualityInfo.ImageQualityConfig != null ? qualityInfo.ImageQualityConfig.Colorindex : 0);

            // Dclk mode shifted to bits 2-3 with the continuation mode in the low bits.
            // TBS6330DataToArray rewrites byte 493 when the chip base is known.
            data02[493] = (byte)(scan.Scanboard02Info.DriverDclkMode << 2 | scan.Scanboard02Info.DrivedDclkModeContinuation);

            data02[402] = scan.Scanboard02Info.LEDCheckCfgNum;
            // 0xfc uses 5 or 0 while 425 uses 5 or 4; the reader checks each byte for 5.
            data02[425] = (byte)(scan.Scanboard02Info.IsCommonStarSwipPoint ? 5 : 4); //与 dataGram[0xfc] 联合处理 
            data02[458] = scan.Scanboard02Info.FistLineGclkAdjustPara;

            // Module flash auto-read and low latency are sent as 0x55 markers at 467 and 469; the
            // reader compares both with 0x55.
            data02[467] = (byte)(scan.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.AutoReadModuleFlashData ?
                                  (byte)0x55 : (byte)0x00);
            data02[469] = (byte)(scan.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.LowLatencyEn ? 0x55 : 0x00);
            data02[506] = scan.TemperatureCalibrationInfoNew.ThermaCalBlendPara;

            bool mg202xBitIsOn = Common.ImageQuality.Helper.ImageEngineHelper.Is24bitLink();
            bool mg20xBitIsOn = Common.ImageQuality.Helper.ImageEngineHelper.IsMG20Link();
            bool bit18IsEN = false;
            // Byte 473 is the chip's default gray depth or the card's, plus 128 when
            // XBitHighValidEn is non-zero; 14 with high valid gives 142. The card's IsHighValid
            // follows the same test, and without extension data 473 stays 0.
            if (extendData != null)
            {
                bit18IsEN = extendData.XBitHighValidEn > 0;
                byte graydepthTmp = (byte)(extendData.IsUseDefaultGrayDepth ? extendData.DefaultGrayDepth : scan.ConstData.CapabilityParam.GrayDepth);
                scan.ConstData.CapabilityParam.IsHighValid = extendData.XBitHighValidEn > 0 ? true : false;//IC版本高位调整
                graydepthTmp = (byte)(extendData.XBitHighValidEn > 0 ? graydepthTmp + (byte)(1 << 7) : graydepthTmp);
                data02[473] = (byte)(graydepthTmp);
            }
            // On an MG20 link the selected chip model's frequency (fixed value or range maximum)
            // picks the image setting used for byte 472.
            if (mg20xBitIsOn)
            {
                int chipInfoIndex = scan.SelectChipModelIndex;
                ChipCommon.Interfaces.IChipCommon chipInfo = (scan.ChipList as List<object>)[chipInfoIndex] as ChipCommon.Interfaces.IChipCommon;
                var addFrequency = chipInfo.FrequencyDefaults[chipInfo.SelectIndex];
                float freMax = addFrequency.FrequencyType == Nova.DMLayer.Object.FrequencyTypeEnum.Fixed ? addFrequency.FixedValue : addFrequency.RangeValueMax;
                var imageSetting = Common.ImageQuality.Helper.ImageEngineHelper.FindImageCollectInfoByFrequecy(scan, freMax);
                // With PAMPWM depth 0, 472 is the PWM depth (473 without bit 7), plus the
                // extension bits for 60, plus log2 of the PAM span rounded up, capped at the max
                // limit (+128 with high valid). A span from 0 to 1023 adds ceil(log2(1024/1)) =
                // 10; missing PAM data counts as 0.
                if (imageSetting != null && imageSetting.MagicGrayInfo?.PAMPWMGrayDepth == 0)
                {
                    double gamMax = Nova.DMLayer.Object.CommonConstValue.Instance?.ReceiverCardInstance?.ConstData?.MG20Param?.MaxPam?.Max() ?? 0;
                    double gamMin = Nova.DMLayer.Object.CommonConstValue.Instance?.ReceiverCardInstance?.ConstData?.MG20Param?.MinPam?.Min() ?? 0;
                    var maxLimit = Common.ImageQuality.Helper.ImageEngineHelper.GetMaxExtendGrayLimit();
                    data02[472] = (byte)(Math.Min((data02[473] & 0x7F) + (int)(Opration.GammaOperate.GetGrayExtendBit(true, 60)) + (int)Math.Ceiling(Math.Log((gamMax + 1) / (gamMin + 1), 2)), maxLimit + (extendData != null && extendData.XBitHighValidEn > 0 ? 128 : 0)));
                }
                else
                {
                    // Otherwise the setting's PAMPWM depth, or the card's gray depth when there is
                    // no setting, plus the setting's extension bits (0 without a setting).
                    data02[472] = (byte)((imageSetting?.MagicGrayInfo?.PAMPWMGrayDepth ?? (int)scan.ConstData.CapabilityParam.GrayDepth) + (imageSetting?.GrayExtendBit ?? 0));
                }
                // Bit 7 of 473 is added on top, so the high-valid flag is carried in 472 as well.
                data02[472] += (byte)((data02[473] & 128));
            }
            else if (mg202xBitIsOn)
            {
                // On a 24-bit link 472 is byte 473, bit 7 included, plus the extension bits for
                // 60, the argument the CBB builder replaces with the requested frequency.
                data02[472] = (byte)(data02[473] + (int)(Opration.GammaOperate.GetGrayExtendBit(true, 60)));
            }
            else
            {
                // The fixed fallback has bit 7 set when the chip marks high bits valid, matching
                // bit 7 of 473.
                data02[472] = bit18IsEN ? (byte)0b1001_0010 : (byte)0b0001_0010;//PWM域+2,扩展2bit
            }
            // SetChipType replaces byte 12 written above and fills 503-504; Helper.ToArray runs
            // next; TBS6330DataToArray runs last and rewrites 490..493 when the chip base is
            // known.
            SetChipType(scan, data02);
            Helper.ToArray(scan, ref data02);
            TBS6330DataToArray(scan, ref data02);
            return data02;
        }
        /// <summary>
        /// Scanboard Cbb Data
        /// </summary>
        /// <param name="scan">scan</param>
        /// <param name="isSmartMode">智能焊接模式flag</param>
        /// <param name="frequency"></param>
        /// <returns>返回数据</returns>
        public byte[] ScanboardCbbData(ReceiverCard scan, bool isSmartMode = false, double? frequency = null)
        {
            // Returns an empty array, not null, when the card or module data is missing, or when
            // the chip manager has no base properties or no extension data for the first module's
            // chip. The card changes exactly as in Scanboard02Data before any byte is written.
            if (scan == null || scan.ConstData.CabinetConstructionInfo == null || scan.ConstData.CabinetConstructionInfo.ModuleInfos == null)
            {
                return new byte[0];
            }
            var chipDrive = Singleton.NormalSingleton<Nova.DMLayer.Object.ChipManager.ChipManager>.Instance.GetChipBaseProp((Nova.DMLayer.Common.ModuleChipType)scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);
            var extendData = Singleton.NormalSingleton<Nova.DMLayer.Object.ChipManager.ChipManager>.Instance.GetChipXBitData((Nova.DMLayer.Common.ModuleChipType)scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);//扩展Bit相关数据
            if (chipDrive == null || extendData == null)
            {
                return new byte[0];
            }
            if (!isSmartMode)
            {
                scan.ConstData.CabinetConstructionInfo.IsLargePayLoad = true;
                scan.Scanboard02Info.IsIrRegular = true;
                scan.VarData.PhysicalDataGroupCount = (ushort)scan.ConstData.CabinetConstructionInfo.LogicalDataGroupCount;
                scan.VarData.LogicalDataGroupCount = (ushort)scan.ConstData.CabinetConstructionInfo.LogicalDataGroupCount;
            }
            else
            {
                scan.ConstData.CabinetConstructionInfo.IsLargePayLoad = false;
                scan.Scanboard02Info.IsIrRegular = false;
            }

            // Six register blocks of eight bytes at 8, 16, 24, 32, 40 and 48. Each needs at least
            // three words, takes a fourth when present, and the CBB reader reads four words from
            // each start.
            byte[] data = new byte[1024];
            //寄存器
            if (scan.Scanboard02Info.FirstConfigRegister != null && scan.Scanboard02Info.FirstConfigRegister.Length > 2)
            {
                data[8] = (byte)scan.Scanboard02Info.FirstConfigRegister[0];
                data[9] = (byte)(scan.Scanboard02Info.FirstConfigRegister[0] >> 8);
                data[10] = (byte)scan.Scanboard02Info.FirstConfigRegister[1];
                data[11] = (byte)(scan.Scanboard02Info.FirstConfigRegister[1] >> 8);
                data[12] = (byte)scan.Scanboard02Info.FirstConfigRegister[2];
                data[13] = (byte)(scan.Scanboard02Info.FirstConfigRegister[2] >> 8);
                if (scan.Scanboard02Info.FirstConfigRegister.Length > 3)
                {
                    data[14] = (byte)scan.Scanboard02Info.FirstConfigRegister[3];
                    data[15] = (byte)(scan.Scanboard02Info.FirstConfigRegister[3] >> 8);
                }
            }

            if (scan.Scanboard02Info.SecondConfigRegister != null && scan.Scanboard02Info.SecondConfigRegister.Length > 2)
            {
                data[16] = (byte)scan.Scanboard02Info.SecondConfigRegister[0];
                data[17] = (byte)(scan.Scanboard02Info.SecondConfigRegister[0] >> 8);
                data[18] = (byte)scan.Scanboard02Info.SecondConfigRegister[1];
                data[19] = (byte)(scan.Scanboard02Info.SecondConfigRegister[1] >> 8);
                data[20] = (byte)scan.Scanboard02Info.SecondConfigRegister[2];
                data[21] = (byte)(scan.Scanboard02Info.SecondConfigRegister[2] >> 8);
                if (scan.Scanboard02Info.SecondConfigRegister.Length > 3)
                {
                    data[22] = (byte)scan.Scanboard02Info.SecondConfigRegister[3];
                    data[23] = (byte)(scan.Scanboard02Info.SecondConfigRegister[3] >> 8);
                }
            }

            if (scan.Scanboard02Info.ThirdConfigRegister != null && scan.Scanboard02Info.ThirdConfigRegister.Length > 2)
            {
                data[24] = (byte)scan.Scanboard02Info.ThirdConfigRegister[0];
                data[25] = (byte)(scan.Scanboard02Info.ThirdConfigRegister[0] >> 8);
                data[26] = (byte)scan.Scanboard02Info.ThirdConfigRegister[1];
                data[27] = (byte)(scan.Scanboard02Info.ThirdConfigRegister[1] >> 8);
                data[28] = (byte)scan.Scanboard02Info.ThirdConfigRegister[2];
                data[29] = (byte)(scan.Scanboard02Info.ThirdConfigRegister[2] >> 8);
                if (scan.Scanboard02Info.ThirdConfigRegister.Length > 3)
                {
                    data[30] = (byte)scan.Scanboard02Info.ThirdConfigRegister[3];
                    data[31] = (byte)(scan.Scanboard02Info.ThirdConfigRegister[3] >> 8);
                }
            }

            if (scan.Scanboard02Info.ForthConfigRegister != null && scan.Scanboard02Info.ForthConfigRegister.Length > 2)
            {
                data[32] = (byte)scan.Scanboard02Info.ForthConfigRegister[0];
                data[33] = (byte)(scan.Scanboard02Info.ForthConfigRegister[0] >> 8);
                data[34] = (byte)scan.Scanboard02Info.ForthConfigRegister[1];
                data[35] = (byte)(scan.Scanboard02Info.ForthConfigRegister[1] >> 8);
                data[36] = (byte)scan.Scanboard02Info.ForthConfigRegister[2];
                data[37] = (byte)(scan.Scanboard02Info.ForthConfigRegister[2] >> 8);
                if (scan.Scanboard02Info.ForthConfigRegister.Length > 3)
                {
                    data[38] = (byte)scan.Scanboard02Info.ForthConfigRegister[3];
                    data[39] = (byte)(scan.Scanboard02Info.ForthConfigRegister[3] >> 8);
                }
            }

            if (scan.Scanboard02Info.FifthConfigRegister != null && scan.Scanboard02Info.FifthConfigRegister.Length > 2)
            {
                data[40] = (byte)scan.Scanboard02Info.FifthConfigRegister[0];
                data[41] = (byte)(scan.Scanboard02Info.FifthConfigRegister[0] >> 8);
                data[42] = (byte)scan.Scanboard02Info.FifthConfigRegister[1];
                data[43] = (byte)(scan.Scanboard02Info.FifthConfigRegister[1] >> 8);
                data[44] = (byte)scan.Scanboard02Info.FifthConfigRegister[2];
                data[45] = (byte)(scan.Scanboard02Info.FifthConfigRegister[2] >> 8);
                if (scan.Scanboard02Info.FifthConfigRegister.Length > 3)
                {
                    data[46] = (byte)scan.Scanboard02Info.FifthConfigRegister[3];
                    data[47] = (byte)(scan.Scanboard02Info.FifthConfigRegister[3] >> 8);
                }
            }

            if (scan.Scanboard02Info.SixthConfigRegister != null && scan.Scanboard02Info.SixthConfigRegister.Length > 2)
            {
                data[48] = (byte)scan.Scanboard02Info.SixthConfigRegister[0];
                data[49] = (byte)(scan.Scanboard02Info.SixthConfigRegister[0] >> 8);
                data[50] = (byte)scan.Scanboard02Info.SixthConfigRegister[1];
                data[51] = (byte)(scan.Scanboard02Info.SixthConfigRegister[1] >> 8);
                data[52] = (byte)scan.Scanboard02Info.SixthConfigRegister[2];
                data[53] = (byte)(scan.Scanboard02Info.SixthConfigRegister[2] >> 8);
                if (scan.Scanboard02Info.SixthConfigRegister.Length > 3)
                {
                    data[54] = (byte)scan.Scanboard02Info.SixthConfigRegister[3];
                    data[55] = (byte)(scan.Scanboard02Info.SixthConfigRegister[3] >> 8);
                }
            }
            //整场grac16 UNIT数目配置寄存器 3组
            SetScanBoardInfo(data, scan.Scanboard02Info.DataTimeCntNumReg, 56);

            //每场grac16 UNIT个数 7组
            SetScanBoardInfo(data, scan.Scanboard02Info.DataTimeTotalUnitNumReg, 62);

            //grac16 dclk 输出计数个数 3组
            SetScanBoardInfo(data, scan.Scanboard02Info.DataTimeClkOutNumReg, 76);
            //CBB数据时间时的lat信号上升的起始点---int
            data[82] = (byte)scan.ConstData.CapabilityParam.DataTimeLatStartPosit;
            // Lat start is a low/high pair at 82-83 and the lat high count one byte at 84, between
            // the word table ending at 81 and the OE table starting at 85.
            data[83] = (byte)(scan.ConstData.CapabilityParam.DataTimeLatStartPosit >> 8);
            //CBB数据时间时的lat信号上升的持续计数
            data[84] = scan.ConstData.CapabilityParam.DataTimeLatHighNum;
            //OE计数配置寄存器 3组
            SetScanBoardInfo(data, scan.Scanboard02Info.OeTimeCntNumReg, 85);
            //每场OE UNIT个数 7组
            SetScanBoardInfo(data, scan.Scanboard02Info.OeTimeTotalUnitNumReg, 91);

            //译码开始位置配置寄存器 3组
            SetScanBoardInfo(data, scan.Scanboard02Info.OeTimeDecodeStartPosiReg, 105);

            //行开启位置配置寄存器 3组
            SetScanBoardInfo(data, scan.Scanboard02Info.OeTimeRowStartPosiReg, 111);

            //行开启计数配置寄存器 3组
            SetScanBoardInfo(data, scan.Scanboard02Info.OeTimeRowHighNumReg, 117);

            //CBB专用数据
            data[123] = (byte)chipDrive.RegGroupCnt; //寄存器组

            // Serial bytes 124..126 need at least one module. The color order defaults to 3,2,1,0,
            // packing to 27 (3 | 2<<2 | 1<<4); COBRA with four serial codes uses the serial order,
            // Direct800K with four RGB codes the RGB order.
            if (scan.ConstData.CabinetConstructionInfo != null
                && scan.ConstData.CabinetConstructionInfo.ModuleInfos != null
                && scan.ConstData.CabinetConstructionInfo.ModuleInfos.Length != 0)
            {
                data[124] = scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].SerialColorNum;
                data[125] = scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].SerialDotsNumPerColor;
                byte[] rgbCode = { 3, 2, 1, 0 };//默认Rgb色序
                //优先使用串口色序（驱动芯片）
                if (scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].SerialRGBCode != null && scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].SerialRGBCode.Length == 4 &&
                    scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScreenDriverType == Nova.DMLayer.Common.ModuleScreenDriverType.COBRA)
                {
                    rgbCode = scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].SerialRGBCode;
                }
                //使用Rgb色序
                else if (scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode != null && scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode.Length == 4 &&
                    scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScreenDriverType == Nova.DMLayer.Common.ModuleScreenDriverType.Direct800K)
                {
                    rgbCode = scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode;
                }
                data[126] = (byte)(rgbCode[0] | rgbCode[1] << 2 | rgbCode[2] << 4 | rgbCode[3] << 6);
                data[174] = (byte)(rgbCode[0] | rgbCode[1] << 2 | rgbCode[2] << 4 | rgbCode[3] << 6);
            }
            // Byte 127, and later 175, both carry the logical data group count.
            data[127] = (byte)scan.VarData.LogicalDataGroupCount;
            //驱动芯片类型,2byte
            if (scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType < 255)
            {
                // A chip type below 255 fits in byte 128. Otherwise 128 is 0xFF and 129-130 hold a
                // 16-bit code: 283 gives 7, 335 gives 67, 302 gives 19, any other type minus 255,
                // so 300 gives 45 and 0.
                data[128] = (byte)scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType;
            }
            else
            {
                data[128] = 0xff;
                if (scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType == 283)
                {
                    //MY9518
                    data[129] = 7;
                    data[130] = 0;
                }
                else if (scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType == 335)
                {
                    //ICND2065上层使用MY9518须下发ICND2065协议
                    data[129] = 67;
                    data[130] = 0;
                }
                else if (scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType == 302)
                {
                    //MY9758
                    data[129] = 19;
                    data[130] = 0;
                }
                else
                {
                    data[129] = (byte)((scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType - 255) & 0xff);
                    data[130] = (byte)(((scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType - 255) >> 8) & 0xff);
                }

            }
            //驱动芯片扫描方式，1byte
            data[131] = (byte)(int)scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            //芯片功能项，1byte
            data[132] = chipDrive.ChipFunction;
            //Dclk刷新周期（Dclk UNIT的个数）
            data[133] = (byte)scan.ConstData.CapabilityParam.DclkUnitCycle;
            //数据分组寄存器配置，1byte
            data[134] = scan.Scanboard02Info.DriverDclkMode;
            //每个Dclk高电平周期点数，1byte
            data[135] = (byte)scan.ConstData.CapabilityParam.DclkHigh;
            //Dclk相位配置寄存器，1byte
            data[136] = (byte)scan.ConstData.CapabilityParam.DclkPhase;
            //2byte
            data[137] = (byte)(scan.ConstData.CapabilityParam.DclkPhase >> 8);
            // DclkPhase is written as a 16-bit pair twice, at 136-137 and 138-139; the reader
            // takes 136-137.
            data[138] = (byte)scan.ConstData.CapabilityParam.DclkPhase;
            data[139] = (byte)(scan.ConstData.CapabilityParam.DclkPhase >> 8);
            //换组数据拼接使能，0：非拼接模式，1：OE两行拼接，B1B0有效，2：OE四行拼接，B1~B2有效，3：OE八行拼接，B1~B3有效 //NOVA-9350 CBB发24bit配置
            data[140] = scan.ConstData.CapabilityParam.Driver24BitEn;
            // Unlike the 512-byte block, RefNumPerVs is a plain low/high pair here, and the CBB
            // reader reads it the same way.
            data[141] = (byte)scan.ConstData.CapabilityParam.RefNumPerVs;
            data[142] = (byte)((scan.ConstData.CapabilityParam.RefNumPerVs >> 8));
            //译码类型
            data[143] = (byte)(int)scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DecodeChipType;

            // Out-decode bytes go from 144; 144 is then replaced by the public decode parameter,
            // so the reader's first OutDecodeReg entry receives that parameter.
            if (scan.Scanboard02Info.OutDecodeReg != null)
            {
                for (int i = 0; i < scan.Scanboard02Info.OutDecodeReg.Length; i++)
                {
                    data[144 + i] = scan.Scanboard02Info.OutDecodeReg[i];
                }
            }

            //CBB发送译码芯片属性数据
            data[144] = ((byte)scan.ConstData.DecodeParam.CbbPublcDecodeParam);

            //根据是否是CBB配置方式赋值
            if (chipDrive.SupportCbb && Common.Params.ConstFunctionList.Instance.IsSupportScanCbb)
            {
                // With a CBB-capable chip and global CBB support, bytes 149..158 come from
                // DecodeParamCBB; otherwise the capability and decode params fill the same bytes.
                // The reader repeats this test to choose where the values go.
                data[149] = (byte)(scan.ConstData.DecodeParamCBB.RowChangPointEndLabCbbSend & 0xff);
                data[150] = (byte)((scan.ConstData.DecodeParamCBB.RowChangPointEndLabCbbSend >> 8) & 0xff);
                data[151] = (byte)(scan.ConstData.DecodeParamCBB.RowCtrlEndSend & 0xff);
                data[152] = (byte)((scan.ConstData.DecodeParamCBB.RowCtrlEndSend >> 8) & 0xff);
                //驱动控制信号移位修正：时间驱动模式时进行移位控制
                data[153] = (byte)(scan.ConstData.DecodeParamCBB.BlankTimeSend);
                data[154] = (byte)(scan.ConstData.DecodeParamCBB.BlankTimeSend >> 8);

                data[157] = (byte)(scan.ConstData.DecodeParamCBB.BalnkStartTimecbbSend & 0xff);   //偏移时间会立即下发
                data[158] = (byte)((scan.ConstData.DecodeParamCBB.BalnkStartTimecbbSend >> 8) & 0xff);  //偏移时间会立即下发

                // The repeat count is rounded down to a multiple of the ScanType value, so 70 with
                // 16 gives 64. Byte 242 is 0x50 when repeat decoding is on plus bits 8-11, and 243
                // the low byte: 64 enabled gives 0x50 and 0x40.
                int blackWidthTmp = ((int)scan.ConstData.DecodeParamCBB.BadPointDecodeRepeateCount) / ((int)scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType) * ((int)scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType);
                data[242] = (byte)(((scan.ConstData.DecodeParamCBB.BadPointRepeateDecodeEn == 1) ? 0x50 : 0x00) | ((blackWidthTmp >> 8) & 0x0f));
                data[243] = (byte)(blackWidthTmp & 0xff);
                // In CBB mode the OE and ref hold bytes 162, 163, 227 and 228 are cleared.
                data[162] = 0;//OE外同步数据保持时间
                data[163] = 0; //ref外同步数据保持时间
                data[227] = 0;
                data[228] = 0;
            }
            else
            {
                data[149] = (byte)(scan.ConstData.CapabilityParam.RowChangePoint & 0xff);
                data[150] = (byte)((scan.ConstData.CapabilityParam.RowChangePoint >> 8) & 0xff);
                data[151] = (byte)(scan.ConstData.CapabilityParam.CtrlEndPoint & 0xff);
                data[152] = (byte)((scan.ConstData.CapabilityParam.CtrlEndPoint >> 8) & 0xff);

                data[153] = (byte)scan.ConstData.DecodeParam.TinyLineFeedMoment;
                data[154] = (byte)(scan.ConstData.DecodeParam.TinyLineFeedMoment >> 8);

                data[157] = (byte)(scan.ConstData.CapabilityParam.BlankUintNumPerScan & 0xff);
                data[158] = (byte)((scan.ConstData.CapabilityParam.BlankUintNumPerScan >> 8) & 0xff);
                // In the other mode they carry OeScanExternTime (low 162, high 228) and
                // OeRefExternTime (low 163, high 227). The reader rebuilds the ref time from 163
                // and 227 and the scan time from 162 alone.
                data[162] = (byte)((scan.ConstData.CapabilityParam.OeScanExternTime) & 0xff);//梯度时间
                data[228] = (byte)((scan.ConstData.CapabilityParam.OeScanExternTime >> 8) & 0xff);//梯度时间
                data[163] = (byte)((scan.ConstData.CapabilityParam.OeRefExternTime) & 0xff);//数据时间
                data[227] = (byte)((scan.ConstData.CapabilityParam.OeRefExternTime >> 8) & 0xff);//数据时间
            }
            // Dynamic bad point byte 217 is written here and again further down with the same
            // value.
            data[217] = chipDrive.DynamicBad;//动态坏点，bit0~bit5动态坏点对应UID0x39~0x3e， 

            //转化计算gclk周期
            data[159] = (byte)scan.ConstData.CapabilityParam.GclkUnitCycle;
            data[160] = (byte)scan.ConstData.CapabilityParam.GclkHigh;
            data[161] = (byte)scan.ConstData.CapabilityParam.GclkPhase;

            //给gc用
            data[164] = (byte)(scan.ConstData.CapabilityParam.ScanToggleFalg ? 0x1 : 0x0);
            // Bytes 164..173 mirror capability fields one byte each, except BlankOptPreSet as a
            // 16-bit pair at 171-172; the CBB reader loads them from the same bytes.
            data[165] = scan.ConstData.CapabilityParam.OeTimeRamStartSourceSel;
            data[166] = scan.ConstData.CapabilityParam.SdiRxSampleModeCtrl0;
            data[167] = scan.ConstData.CapabilityParam.SdiRxSampleModeCtrl1;
            data[168] = scan.ConstData.CapabilityParam.SdiRxSampleModeCtrl2;
            data[169] = scan.ConstData.CapabilityParam.OeOptExternTimeUnit;
            data[170] = scan.ConstData.CapabilityParam.LowLatencyEn;
            data[171] = (byte)(scan.ConstData.CapabilityParam.BlankOptPreSet & 0xff);
            data[172] = (byte)((scan.ConstData.CapabilityParam.BlankOptPreSet >> 8) & 0xff);
            data[173] = scan.ConstData.CapabilityParam.BlankOptEn;

            data[175] = (byte)scan.VarData.LogicalDataGroupCount;
            //Colobra串行数据格式
            data[176] = (byte)(int)scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScreenDriverType;
            // Points per driver as a low/high pair at 177-178, after the screen driver type at
            // 176.
            data[177] = (byte)(scan.ConstData.CapabilityParam.PointCountPerDriver & 0xff);
            data[178] = (byte)((scan.ConstData.CapabilityParam.PointCountPerDriver >> 8) & 0xff);
            //串行数据映射RGB码
            data[184] = scan.ConstData.CapabilityParam.DataRGBCode;
            //并行模式
            data[185] = scan.ConstData.CapabilityParam.ParallelMode;
            data[186] = scan.ConstData.CapabilityParam.ICNumber;
            //解码多通道ABC码零位
            data[187] = (byte)scan.ConstData.DecodeParamCBB.ABCDCode;
            //扫描切换表的每条时间需要重复的个数
            data[188] = (byte)scan.ConstData.DecodeParamCBB.TimingTableMultiple;

            //门开启译码配置相关参数
            data[189] = (byte)scan.ConstData.DecodeParamCBB.DecodACfgPhase;

            // Bit 0 is the timing common enable and TimingConfigMode starts at bit 1; the reader
            // takes bit 0 and bits 1-2.
            data[190] = (byte)((scan.ConstData.DecodeParamCBB.TimingComEn ? 1 : 0) + (scan.ConstData.DecodeParamCBB.TimingConfigMode << 1));
            //门开启并行度0:单并行 1：双并行 2:三并行 3:四并行
            data[191] = (byte)scan.ConstData.DecodeParamCBB.DecodeParallel;
            //行开启译码点平移配置参数--参数1
            data[192] = (byte)(scan.ConstData.DecodeParamCBB.LoopStart0 & 0xff);
            // Four loop sets at 192, 197, 202 and 207, five bytes each: start and end as 16-bit
            // pairs, then the count as one byte.
            data[193] = (byte)((scan.ConstData.DecodeParamCBB.LoopStart0 >> 8) & 0xff);
            //行开启译码点最终位置--参数1
            data[194] = (byte)(scan.ConstData.DecodeParamCBB.LoopEnd0 & 0xff);
            data[195] = (byte)((scan.ConstData.DecodeParamCBB.LoopEnd0 >> 8) & 0xff);
            //行开启译码位置平移--参数1
            data[196] = (byte)(scan.ConstData.DecodeParamCBB.LoopNum0 & 0xff);

            //行开启译码点平移配置参数--参数2    
            data[197] = (byte)(scan.ConstData.DecodeParamCBB.LoopStart1 & 0xff);
            data[198] = (byte)((scan.ConstData.DecodeParamCBB.LoopStart1 >> 8) & 0xff);
            //行开启译码点最终位置--参数2
            data[199] = (byte)(scan.ConstData.DecodeParamCBB.LoopEnd1 & 0xff);
            data[200] = (byte)((scan.ConstData.DecodeParamCBB.LoopEnd1 >> 8) & 0xff);
            //行开启译码位置平移--参数2
            data[201] = (byte)(scan.ConstData.DecodeParamCBB.LoopNum1 & 0xff);
            //行开启译码点平移配置参数--参数3
            data[202] = (byte)(scan.ConstData.DecodeParamCBB.LoopStart2 & 0xff);
            data[203] = (byte)((scan.ConstData.DecodeParamCBB.LoopStart2 >> 8) & 0xff);
            //行开启译码点最终位置--参数3
            data[204] = (byte)(scan.ConstData.DecodeParamCBB.LoopEnd2 & 0xff);
            data[205] = (byte)((scan.ConstData.DecodeParamCBB.LoopEnd2 >> 8) & 0xff);
            //行开启译码位置平移--参数3
            data[206] = (byte)(scan.ConstData.DecodeParamCBB.LoopNum2 & 0xff);
            //行开启译码点平移配置参数--参数4
            data[207] = (byte)(scan.ConstData.DecodeParamCBB.LoopStart3 & 0xff);
            data[208] = (byte)((scan.ConstData.DecodeParamCBB.LoopStart3 >> 8) & 0xff);
            //行开启译码点最终位置--参数4
            data[209] = (byte)(scan.ConstData.DecodeParamCBB.LoopEnd3 & 0xff);
            data[210] = (byte)((scan.ConstData.DecodeParamCBB.LoopEnd3 >> 8) & 0xff);
            //行开启译码位置平移--参数4
            data[211] = (byte)(scan.ConstData.DecodeParamCBB.LoopNum3 & 0xff);

            //扫描切换基础地址
            data[212] = (byte)(scan.ConstData.DecodeParamCBB.ScanSwitchBaseAddr & 0xff);
            data[213] = (byte)((scan.ConstData.DecodeParamCBB.ScanSwitchBaseAddr >> 8) & 0xff);
            //第一场点灯扫描切换基础地址
            data[214] = (byte)(scan.ConstData.DecodeParamCBB.FirstScanSwitchBaseAddr & 0xff);
            data[215] = (byte)((scan.ConstData.DecodeParamCBB.FirstScanSwitchBaseAddr >> 8) & 0xff);

            //扫描切换表的每条时间需要重复的个数
            data[216] = (byte)(scan.ConstData.DecodeParamCBB.TimingTableScanSwitchMultiple & 0xff);

            //动态坏点动态修正
            data[217] = chipDrive.DynamicBad;

            // Minimum Dclk frequency at 221. TargetGclk bytes come from BitConverter in the
            // machine's byte order and start at 222; 226 follows, so four bytes fit before it.
            data[221] = (byte)scan.ConstData.CapabilityParam.TDclkFreMin;
            var tempBytes = BitConverter.GetBytes(scan.ConstData.CapabilityParam.TargetGclk);
            Array.Copy(tempBytes, 0, data, 222, tempBytes.Length);
            // Bit 7 is the efficiency enable and the low seven bits the efficiency in percent: 0.5
            // with enable gives 128 | 50 = 178. The & 0x7f keeps larger percentages within seven
            // bits.
            data[226] = (byte)((scan.ConstData.CapabilityParam.BrightEfficeEn << 7) |
                            ((int)(scan.ConstData.CapabilityParam.BrightEfficiency * 100) & 0x7f));
            // Shutter-fit value at 230; chipDrive is non-null here because of the early return
            // above.
            if (chipDrive!=null)
            data[230] = (byte)(chipDrive.ShutterFit ); //实时无缝切顶扫

            bool graydepth24bitisnotchecked18bit = false;
            bool mg202xBitIsOn = Common.ImageQuality.Helper.ImageEngineHelper.Is24bitLink();
            bool mg20xBitIsOn = Common.ImageQuality.Helper.ImageEngineHelper.IsMG20Link();
            // Byte 512 is built exactly like byte 473 of the 512-byte block, and IsHighValid on
            // the card is set the same way.
            if (extendData != null)
            {
                graydepth24bitisnotchecked18bit = extendData.XBitHighValidEn > 0;
                byte graydepthTmp = (byte)(extendData.IsUseDefaultGrayDepth ? extendData.DefaultGrayDepth : scan.ConstData.CapabilityParam.GrayDepth);
                scan.ConstData.CapabilityParam.IsHighValid = extendData.XBitHighValidEn > 0 ? true : false;//IC版本高位调整
                graydepthTmp = (byte)(extendData.XBitHighValidEn > 0 ? (graydepthTmp + 128) : graydepthTmp);
                data[512] = (byte)graydepthTmp;
            }

            // MaxGamma goes to 522-523 as a low/high pair.
            data[522] = (byte)(scan.ConstData.CapabilityParam.MaxGamma & 0xff);
            data[523] = (byte)(scan.ConstData.CapabilityParam.MaxGamma >> 8 & 0xff);
            // Outside smart mode, 524 receives byte 412 of a freshly built 512-byte block, and 525
            // the same MG20 flag as byte 380 there.
            if (!isSmartMode)
            {
                data[524] = GetImageEngine19cData(scan);
                if (Common.ImageQuality.Helper.ImageEngineHelper.IsMG20Link())
                {
                    bool isEnable = Common.ImageQuality.CommonData.ON_OFF_State.Instance.IsXbitEN && Common.ImageQuality.CommonData.ON_OFF_State.Instance.IsGrayCoefficientEN;
                    data[525] = (byte)(isEnable ? 128 : 0);
                }
            }

            if (mg20xBitIsOn)
            {
                // Byte 546 mirrors byte 472 of the 512-byte block, using the requested frequency.
                // Without one, the selected chip model's fixed value or range maximum is stored in
                // frequency first.
                if (frequency == null)
                {
                    int chipInfoIndex = scan.SelectChipModelIndex;
                    ChipCommon.Interfaces.IChipCommon chipInfo = (scan.ChipList as List<object>)[chipInfoIndex] as ChipCommon.Interfaces.IChipCommon;
                    var addFrequency = chipInfo.FrequencyDefaults[chipInfo.SelectIndex];
                    frequency = addFrequency.FrequencyType == Nova.DMLayer.Object.FrequencyTypeEnum.Fixed ? addFrequency.FixedValue : addFrequency.RangeValueMax;
                }
                var imageSetting = Common.ImageQuality.Helper.ImageEngineHelper.FindImageCollectInfoByFrequecy(scan, frequency.Value);
                if (imageSetting != null && imageSetting.MagicGrayInfo?.PAMPWMGrayDepth == 0)
                {
                    double gamMax = Nova.DMLayer.Object.CommonConstValue.Instance?.ReceiverCardInstance?.ConstData?.MG20Param?.MaxPam?.Max() ?? 0;
                    double gamMin = Nova.DMLayer.Object.CommonConstValue.Instance?.ReceiverCardInstance?.ConstData?.MG20Param?.MinPam?.Min() ?? 0;
                    var maxLimit = Common.ImageQuality.Helper.ImageEngineHelper.GetMaxExtendGrayLimit();
                    // Same formula as byte 472, with extension bits looked up for the resolved
                    // frequency; extendData cannot be null here because of the early return.
                    data[546] = (byte)(Math.Min((data[512] & 0x7F) + (frequency == null ? (int)(Opration.GammaOperate.GetGrayExtendBit(true, 60)) : (int)(Opration.GammaOperate.GetGrayExtendBit(true, (double)frequency))) + (int)Math.Ceiling(Math.Log((gamMax + 1) / (gamMin + 1), 2)), maxLimit + (extendData.XBitHighValidEn > 0 ? 128 : 0)));
                }
                else
                {
                    data[546] = (byte)((imageSetting?.MagicGrayInfo?.PAMPWMGrayDepth ?? (int)scan.ConstData.CapabilityParam.GrayDepth) + (imageSetting?.GrayExtendBit ?? 0));
                }
                // Bit 7 of byte 512 is added on top, as in the 512-byte block.
                data[546] += (byte)(data[512] & 128);
            }
            else if (mg202xBitIsOn)
            {
                // On a 24-bit link: byte 512, high bit included, plus the extension bits for the
                // resolved frequency.
                data[546] = (byte)(data[512] + (frequency == null ? (int)(Opration.GammaOperate.GetGrayExtendBit(true, 60)) : (int)(Opration.GammaOperate.GetGrayExtendBit(true, (double)frequency))));
            }
            else
            {
                // Fixed fallback with bit 7 following the high-valid flag.
                data[546] = (byte)(graydepth24bitisnotchecked18bit ? 0b1001_0010 : 0b0001_0010);
            }
            return data;
        }
        #endregion
        /// <summary>
        /// Rebuilds the whole 512-byte block with default arguments only to return byte 412
        /// (0x19C), the gray extension byte. The card therefore gets the normal-mode changes of
        /// Scanboard02Data again.
        /// </summary>
        private byte GetImageEngine19cData(ReceiverCard scan)
        {
            var c = ReceiverCardOperate.Instance.Scanboard02Data(scan);
            return c[412];
        }
        /// <summary>
        /// Writes each word low byte first from start, two bytes per entry, so the table length
        /// alone decides how far it reaches; a null table leaves the bytes at zero. The CBB tables
        /// sit at 56 (3 words), 62 (7), 76 (3), 85 (3), 91 (7), and 105, 111 and 117 (3 each).
        /// </summary>
        private static void SetScanBoardInfo(byte[] data, ushort[] sourceData, int start)
        {
            if (sourceData != null)
            {
                for (int i = 0; i < sourceData.Length; i++)
                {
                    data[start + i * 2] = (byte)sourceData[i];
                    data[start + i * 2 + 1] = (byte)(sourceData[i] >> 8);
                }
            }
        }
        /// <summary>
        /// 给驱动芯片赋值
        /// </summary>
        /// <param name="scan">scan</param>
        /// <param name="data">数据</param>
        private static void SetChipType(ReceiverCard scan, byte[] data)
        {
            // Byte 12 of the 512-byte block gets types below 255 directly. Otherwise it is 0xFF
            // and 503-504 hold the same codes as the CBB block: 283 gives 7, 335 gives 67, 302
            // gives 19, others type minus 255.
            if (scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType < 255)
            {
                data[12] = (byte)scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType;
            }
            else
            {
                data[12] = 0xff;
                if (scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType == 283)
                {
                    //MY9518
                    data[503] = 7;
                    data[504] = 0;
                }
                else if (scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType == 335)
                {
                    //ICND2065上层使用MY9518须下发ICND2065协议
                    data[503] = 67;
                    data[504] = 0;
                }
                else if (scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType == 302)
                {
                    //MY9758
                    data[503] = 19;
                    data[504] = 0;
                }
                else
                {
                    data[503] = (byte)((scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType - 255) & 0xff);
                    data[504] = (byte)(((scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType - 255) >> 8) & 0xff);
                }

            }
        }
        /// <summary>
        /// 恒流源传输
        /// dclk ram 命令
        /// </summary>
        /// <param name="scan">图库数据</param>
        /// <returns>返回单元个数</returns>
        public byte[] GetDclkRam(ReceiverCard scan)
        {
            // Asks the chip manager to run the getDclkRam command for the first module's chip and
            // turns the returned text into bytes with Helper.GetBytesFromString.
            var data = Singleton.NormalSingleton<Nova.DMLayer.Object.ChipManager.ChipManager>.Instance.CallToJs((Nova.DMLayer.Common.ModuleChipType)scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType, "getDclkRam");
            return Helper.GetBytesFromString(data.ToString());
        }
        /// <summary>
        /// 数据锁存点传输
        /// getLatchRAM 命令
        /// </summary>
        /// <param name="scan">图库数据</param>
        /// <returns>返回单元个数</returns>
        public byte[] GetLatchRAM(ReceiverCard scan)
        {
            // Same path as GetDclkRam with the getLatchRAM command.
            var data = Singleton.NormalSingleton<Nova.DMLayer.Object.ChipManager.ChipManager>.Instance.CallToJs((Nova.DMLayer.Common.ModuleChipType)scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType, "getLatchRAM");
            return Helper.GetBytesFromString(data.ToString());
        }
        /// <summary>
        /// 写入g ram 数据
        /// </summary>
        /// <returns>返回单元个数</returns>
        public byte[] GetGclkRAM(ReceiverCard scan)
        {
            // Same path as GetDclkRam with the getGclkRAM command.
            var data = Singleton.NormalSingleton<Nova.DMLayer.Object.ChipManager.ChipManager>.Instance.CallToJs((Nova.DMLayer.Common.ModuleChipType)scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType, "getGclkRAM");
            return Helper.GetBytesFromString(data.ToString());
        }
        /// <summary>
        /// 更新IC寄存器组
        /// </summary>
        /// <param name="scan">图库数据</param>
        /// <returns>返回单元个数</returns>
        public byte[] GetICData(ReceiverCard scan)
        {
            // Default layout is eight bytes per register group: Red, Green, Blue, then Red again,
            // each low byte first. The chip checks below may replace the whole array.
            byte[] icData = new byte[scan.ConstData.ChipRegisterGroups.Length * 8];

            int j = 0;
            foreach (var li in scan.ConstData.ChipRegisterGroups)
            {
                   icData[j] = (byte)(li.Red & 0xff);
                   icData[j + 1] = (byte)((li.Red >> 8) & 0xff);
                   icData[j + 2] = (byte)(li.Green & 0xff);
                   icData[j + 3] = (byte)((li.Green >> 8) & 0xff);
                   icData[j + 4] = (byte)(li.Blue & 0xff);
                   icData[j + 5] = (byte)((li.Blue >> 8) & 0xff);
                   icData[j + 6] = (byte)(li.Red & 0xff);
                   icData[j + 7] = (byte)((li.Red >> 8) & 0xff);
                   j += 8;
            }
            //MY9417*芯片寄存器配置数据打包处理
            if (scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType == (ushort)Nova.DMLayer.Common.ModuleChipType.MY9417)
            {
                // MY9417 uses its own packer for the whole list; the later chip checks still run
                // and can replace this result.
                icData = Nova.DMLayer.Object.RegValue.ChipRegisterOperate.ChipRegValuesToBytes(scan.ConstData.ChipRegisterGroups.ToList());
            }
            //ICN2065芯片数据处理
            if (scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType == (ushort)Nova.DMLayer.Common.ModuleChipType.ICND2065||
                scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType == (ushort)Nova.DMLayer.Common.ModuleChipType.ICN2065)
            {
                // ICND2065 and ICN2065 get a fixed 2046-byte array with six bytes per group (R, G,
                // B words) for exactly 314 groups, filling bytes 0..1883. This returns at once,
                // ahead of the other chip checks.
                byte[] data_2O65 = new byte[2046];
                for (int i = 0; i < 314; i++)
                {
                    data_2O65[i * 6] = (byte)((scan.ConstData.ChipRegisterGroups[i].Red) & 0xff);
                    data_2O65[i * 6 + 1] = (byte)(((scan.ConstData.ChipRegisterGroups[i].Red) & 0xff00) >> 8);
                    data_2O65[i * 6 + 2] = (byte)((scan.ConstData.ChipRegisterGroups[i].Green) & 0xff);
                    data_2O65[i * 6 + 3] = (byte)(((scan.ConstData.ChipRegisterGroups[i].Green) & 0xff00) >> 8);
                    data_2O65[i * 6 + 4] = (byte)((scan.ConstData.ChipRegisterGroups[i].Blue) & 0xff);
                    data_2O65[i * 6 + 5] = (byte)(((scan.ConstData.ChipRegisterGroups[i].Blue) & 0xff00) >> 8);
                }
                return data_2O65;
            }
            // 芯片 my9758芯片只使用了8byte
            if ((Nova.DMLayer.Common.ModuleChipType)scan.ConstData.CabinetConstructionInfo.ModuleDriverChipType == Nova.DMLayer.Common.ModuleChipType.Chip_MY9758)
            {
                // MY9758 is tested on the cabinet's ModuleDriverChipType, not the module's. With
                // exactly six groups, groups 2 to 5 fill 8-byte slots using six bytes each; any
                // other count returns 32 zero bytes.
                var temIc = new byte[32];
                if (scan.ConstData.ChipRegisterGroups.Length == 6)
                {
                    int i = 0;
                    for (int k = 2; k < scan.ConstData.ChipRegisterGroups.Length; k++)
                    {
                        var obj = scan.ConstData.ChipRegisterGroups[k];
                        temIc[i] = (byte)(obj.Red & 0xff);
                        temIc[i + 1] = (byte)((obj.Red >> 8) & 0xff);
                        temIc[i + 2] = (byte)(obj.Green & 0xff);
                        temIc[i + 3] = (byte)((obj.Green >> 8) & 0xff);
                        temIc[i + 4] = (byte)(obj.Blue & 0xff);
                        temIc[i + 5] = (byte)((obj.Blue >> 8) & 0xff);
                        i += 8;
                        
                    }
                }
               return temIc;

            }
            else if (scan.ConstData.CabinetConstructionInfo.ModuleDriverChipType == 256)
            {
                // Cabinet chip type 256 gives 776 bytes: every group but the last in an 8-byte
                // slot with VRed as the fourth word. The last group always goes to 768..775, so 96
                // slots fit before it.
                var temIc = new byte[776];
                for (int k = 0; k < scan.ConstData.ChipRegisterGroups.Length - 1; k++)
                {
                    var obj = scan.ConstData.ChipRegisterGroups[k];
                    temIc[k * 8] = (byte)(obj.Red & 0xff);
                    temIc[k * 8 + 1] = (byte)((obj.Red >> 8) & 0xff);
                    temIc[k * 8 + 2] = (byte)(obj.Green & 0xff);
                    temIc[k * 8 + 3] = (byte)((obj.Green >> 8) & 0xff);
                    temIc[k * 8 + 4] = (byte)(obj.Blue & 0xff);
                    temIc[k * 8 + 5] = (byte)((obj.Blue >> 8) & 0xff);
                    temIc[k * 8 + 6] = (byte)(obj.VRed & 0xff);
                    temIc[k * 8 + 7] = (byte)((obj.VRed >> 8) & 0xff);
                }
                //Gpio电压参数强制从帧起始发送
                var last = scan.ConstData.ChipRegisterGroups[scan.ConstData.ChipRegisterGroups.Length-1];
                temIc[768] = (byte)(last.Red & 0xff);
                temIc[769] = (byte)((last.Red >> 8) & 0xff);
                temIc[770] = (byte)(last.Green & 0xff);
                temIc[771] = (byte)((last.Green >> 8) & 0xff);
                temIc[772] = (byte)(last.Blue & 0xff);
                temIc[773] = (byte)((last.Blue >> 8) & 0xff);
                temIc[774] = (byte)(last.VRed & 0xff);
                temIc[775] = (byte)((last.VRed >> 8) & 0xff);
                return temIc;
            }
            // Reached for chips without a special case: the eight-byte default layout, or the
            // MY9417 packing.
            return icData;
        }
        /// <summary>
        /// 获取灰度图数据
        /// </summary>
        /// <param name="irCabinetProp">当前的屏体属性</param>
        /// <returns></returns>
        public byte[] GetIrCabinetGroupDataOutputOnfo(Nova.DMLayer.Object.CabinetConstruction.CabinetConstructionInfo irCabinetProp)
        {
            // Builds one byte per data group index: the group's place in top-to-bottom,
            // left-to-right order, or 0xFF when that index has no group. Returns null for missing
            // modules, or after logging any exception.
            List<byte> dataOutPutInfo = new List<byte>();
            if (irCabinetProp == null || irCabinetProp.ModuleInfos == null || irCabinetProp.ModuleInfos.Length == 0)
            {
                return null;
            }
            try
            {
                List<OneGroupInCabinet> allGroupList;
                allGroupList = GetIrRegularCabinetEachGroupOffset(irCabinetProp.ModuleInfos.ToList());

                //首先按照Y进行升序
                for (int i = 0; i < allGroupList.Count; i++)
                {
                    // Pairwise swap sort by OffSetY ascending; the order among equal Y values is
                    // settled by the X sort next.
                    for (int j = i + 1; j < allGroupList.Count; j++)
                    {
                        if (allGroupList[j].OffSetY < allGroupList[i].OffSetY)
                        {
                            OneGroupInCabinet tempOneGroup = allGroupList[j];
                            allGroupList[j] = allGroupList[i];
                            allGroupList[i] = tempOneGroup;
                        }
                    }
                }
                //对于每一个Y分组的元素,按照X进行升序
                var everyYGourpDic = allGroupList.GroupBy(item => item.OffSetY).ToDictionary(x => x.Key, y => y.ToList());
                // Groups are bucketed by Y. Keys are added in ascending Y because the list is
                // already sorted, and rows are appended in the dictionary's enumeration order,
                // each row sorted by X.
                allGroupList.Clear();
                foreach (var tempKey in everyYGourpDic.Keys)
                {
                    var tempEveryYList = everyYGourpDic[tempKey].OrderBy(oneGeoup => oneGeoup.OffSetX).ToList();
                    allGroupList.AddRange(tempEveryYList);
                }

                //此时按照X,Y升序引脚AllGroupList中已存放了所有数据分组的序号以及位置信息,遍历此元素并将序号存放
                //物理数据分组的diction
                List<byte> groupListexitInIrCabinetList = new List<byte>();
                // Distinct cabinet group indices, cast to bytes, in the sorted order; an index's
                // position in this list is the value sent for it.
                for (int i = 0; i < allGroupList.Count; i++)
                {
                    if (!groupListexitInIrCabinetList.Contains((byte)allGroupList[i].GroupIndexInCabinet))
                    {
                        groupListexitInIrCabinetList.Add((byte)allGroupList[i].GroupIndexInCabinet);
                    }
                }

                int physicalDataGroupCount = groupListexitInIrCabinetList.Max(x => x);
                physicalDataGroupCount = physicalDataGroupCount + 1;

                // The table length is the larger of highest index + 1 and the logical group count.
                // Groups 0 at (0,0), 2 at (64,0) and 1 at (0,32) sort as 0, 2, 1; with logical
                // count 4 the result is 0, 2, 1, 0xFF.
                int maxCount = Math.Max(physicalDataGroupCount, irCabinetProp.LogicalDataGroupCount);
                for (int i = 0; i < maxCount; i++)
                {
                    if (groupListexitInIrCabinetList.Contains((byte)i))
                    {
                        dataOutPutInfo.Add((byte)groupListexitInIrCabinetList.IndexOf((byte)i));
                    }
                    else
                    {
                        dataOutPutInfo.Add(0xff);
                    }

                }

                return dataOutPutInfo.ToArray();
            }
            catch (Exception e)
            {
                LogHelper.WriteLog("ReceiverCardOperate.GetIrCabinetGroupDataOutputOnfo", e, ErrLevel.ERROR, PathEnum.DeBug);
                return null;
            }
        }

        /// <summary>
        /// 物理分组在灰度图中的索引
        /// </summary>
        /// <param name="moduleInfoList"></param>
        /// <returns></returns>
        List<OneGroupInCabinet> GetIrRegularCabinetEachGroupOffset(List<Nova.DMLayer.Object.CabinetConstruction.ModuleInfo> moduleInfoList)
        {
            // Returns null for a null or empty list. For each module, points are grouped by
            // DataGroupIndex, and each listed group gets the smallest X and Y of its points plus
            // the module offset; a group with no points keeps 0,0.
            if (moduleInfoList == null || moduleInfoList.Count <= 0)
            {
                return null;
            }
            List<OneGroupInCabinet> AllGroupList = new List<OneGroupInCabinet>();
            foreach (var tempModuleInfo in moduleInfoList)
            {
                var oneModuleEachPoints = tempModuleInfo.ModulePointInfos.GroupBy(item => item.DataGroupIndex).ToDictionary(item => item.Key, item => item.ToList());

                var moduleInfo = tempModuleInfo.ModuleGroupInfoArr;
                foreach (var oneGroup in moduleInfo)
                {
                    int tempOffSetX = 0;
                    int tempOffSetY = 0;

                    if (oneModuleEachPoints != null && oneModuleEachPoints.ContainsKey(oneGroup.DataGroupInModule))
                    {
                        // Points with a negative X or Y are left out before the minimum is taken.
                        var tempList = oneModuleEachPoints[oneGroup.DataGroupInModule].FindAll(item => item.X >= 0 && item.Y >= 0);
                        List<int> xlist = tempList.Select(item => item.X).ToList();
                        List<int> ylist = tempList.Select(item => item.Y).ToList();

                        tempOffSetX = xlist.Min() + tempModuleInfo.OffsetX;
                        tempOffSetY = ylist.Min() + tempModuleInfo.OffsetY;
                    }

                    // Only the first record per cabinet group index is kept, so a group spread
                    // over modules takes the offset from the first module listed.
                    int index = AllGroupList.FindIndex(item => item.GroupIndexInCabinet == oneGroup.DataGroupInCabinet);
                    if (index < 0)
                    {
                        AllGroupList.Add(new OneGroupInCabinet()
                        {
                            GroupIndexInCabinet = oneGroup.DataGroupInCabinet,
                            OffSetX = tempOffSetX,
                            OffSetY = tempOffSetY,
                        });
                    }
                    }
            }
            return AllGroupList;
        }

        /// <summary>
        /// 获取真实的物理分组组数
        /// </summary>
        /// <param name="data">返回的灰度图数组</param>
        /// <param name="irCabinetProp">当前的屏体属性</param>
        /// <returns>是否存在</returns>
        public bool GetRealPhysicalGroup(out List<byte> data, Nova.DMLayer.Object.CabinetConstruction.CabinetConstructionInfo irCabinetProp)
        {
            // Collects the distinct DataGroupInCabinet values over the first DataGroupCount
            // entries of each module, skipping entries whose DataGroupInModule is -1. Values come
            // out as bytes in the dictionary's enumeration order. An exception is logged and
            // returns false, leaving data empty when it occurs during the scan.
            data = new List<byte>();
            Dictionary<int, int> gray = new Dictionary<int, int>();
            try
            {
                for (int i = 0; i < irCabinetProp.ModuleInfos.Count(); i++)
                {
                    for (int j = 0; j < irCabinetProp.ModuleInfos[i].DataGroupCount; j++)
                    {
                        if (irCabinetProp.ModuleInfos[i].ModuleGroupInfoArr[j].DataGroupInModule == -1) continue;
                        int dataGroup = irCabinetProp.ModuleInfos[i].ModuleGroupInfoArr[j].DataGroupInCabinet;
                        if (!gray.ContainsKey(dataGroup))
                        {
                            gray.Add(dataGroup, dataGroup);
                        }
                    }
                }
                foreach (var item in gray)
                {
                    data.Add((byte)item.Value);
                }
                return true;
            }
            catch (Exception e)
            {
                LogHelper.WriteLog("ReceiverCardOperate.GetRealPhysicalGroup", e, ErrLevel.ERROR, PathEnum.DeBug);
                return false;
            }
        }

        /// <summary>
        /// 获取RGB亮度数据矩阵
        /// </summary>
        /// <param name="scan">图库数据</param>
        /// <returns>返回矩阵</returns>
        public byte[] RGBBrightnessData(ReceiverCard scan)
        {
            // Six bytes: each color percent is scaled to 10 bits (0 to 1023) and sent low byte
            // then high byte; 100% gives 1023, i.e. 0xFF and 0x03. This is a 10-bit scale, unlike
            // the 12-bit one in the parameter blocks.
            byte[] data = new byte[6];
            data[0] = (byte)(scan.VarData.DisplayParam.RGBBrightness.RBrightpercent * 1023 / 100 & 0xff);
            data[1] = (byte)(scan.VarData.DisplayParam.RGBBrightness.RBrightpercent * 1023 / 100 >> 8 & 0xff);

            data[2] = (byte)(scan.VarData.DisplayParam.RGBBrightness.GBrightpercent * 1023 / 100 & 0xff);
            data[3] = (byte)(scan.VarData.DisplayParam.RGBBrightness.GBrightpercent * 1023 / 100 >> 8 & 0xff);

            data[4] = (byte)(scan.VarData.DisplayParam.RGBBrightness.BBrightpercent * 1023 / 100 & 0xff);
            data[5] = (byte)(scan.VarData.DisplayParam.RGBBrightness.BBrightpercent * 1023 / 100 >> 8 & 0xff);

            return data;
        }
        /// <summary>
        /// 判断Flash拓扑是否有效
        /// </summary>
        /// <param name="flashPTopology">Flash拓扑信息</param>
        /// <returns>是否有效</returns>
        private bool CheckFlashTopologyValid(Nova.DMLayer.Object.ModuleFlash.ModuleFlashInfo flashPTopology)
        {
            // The topology fails for a null or empty message list, or when any entry has an
            // existing flash on bus 255, a number on the bus of 255, a negative width or height,
            // or group 255.
            if (flashPTopology == null || flashPTopology.FlashMessages == null || flashPTopology.FlashMessages.Length == 0) return false;
            foreach (var oneP in flashPTopology.FlashMessages)
            {
                if ((oneP.FlashExist == true && oneP.BusIndex == 255) || oneP.NumOnThisBus == 255 || oneP.Width < 0 || oneP.Height < 0 || oneP.GroupNum == 255) return false;
            }
            return true;
        }

        /// <summary>
        /// tbs6330数据转换为16进制数组
        /// </summary>
        /// <param name="scan">scan</param>
        /// <param name="data">数据</param>
        void TBS6330DataToArray(ReceiverCard scan, ref byte[] data)
        {
            // Needs a block of at least 512 bytes and a chip base for the first module's chip;
            // otherwise nothing changes. Bytes 490..493 then come from the chip base, replacing
            // what Scanboard02Data wrote at 490 and 493.
            if (scan == null || data == null || data.Length < 512) return;
            var chipBase = Singleton.NormalSingleton<Nova.DMLayer.Object.ChipManager.ChipManager>.Instance.GetChipBaseProp((Nova.DMLayer.Common.ModuleChipType)scan.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);
            if (chipBase == null)
            {
                return;
            }
            data[490] = chipBase.RegCfgMode;
            data[491] = (byte)chipBase.CfgRegNum;
            data[492] = scan.ConstData.CapabilityParam.Driver24BitEn; //芯片数据位数
            // Byte 493 puts latch end mode and latch count mode in the high nibble and Dclk mode
            // and continuation in the low one. End 1, count 2, Dclk 1, continuation 0 gives
            // (4|2)<<4 | 4 = 0x64; the reader takes bits 3-2 and 1-0.
            data[493] = (byte)((((chipBase.LacthEndMode << 2) | chipBase.LatchCountMode) << 4) | ((chipBase.DrivedDclkMode << 2) | chipBase.DrivedDclkModeContinuation));//芯片LAT输出配置

        }

        /// <summary>
        /// 从文件解析得到了新式的200传输数据
        /// 获得对应的参数数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="receiverCard"></param>
        public void Address200DataToScanBoard(byte[] data, ref ReceiverCard receiverCard, bool isCovertAll = true, bool isRcfgx = false)
        {
            // Reads a 512-byte (or longer) block back into a card, ignoring null or shorter data;
            // a null card is replaced with a new one, seen by the caller through ref. Capability
            // and register fields are always loaded; property set, control, gamma, brightness and
            // VarData fields only when isCovertAll is true.
            if (data == null || data.Length < 512) return;
            receiverCard ??= new ReceiverCard();
            receiverCard.ConstData.CapabilityParam.AddrExtendData = data[36];
            // 412 equal to 5 marks the 18-bit form the builder writes. Gray depth is then the low
            // six bits of 473, dropping the high-valid bit 7; otherwise byte 37 (0x25).
            if (data[412] == 5)//灰度位扩2bit方案，芯片实际灰度位为PWM域灰度值的-2位
            {
                receiverCard.ConstData.CapabilityParam.GrayDepth = (uint)(data[473] & 0x3F);//IC版本高16bit调整处理
            }
            else
            {
                receiverCard.ConstData.CapabilityParam.GrayDepth = data[37];
            }
            // Gray mode is changed only when byte 38 is a defined value; otherwise the card keeps
            // its mode.
            if (Enum.IsDefined(typeof(Nova.DMLayer.Object.CapabilityParam.GrayModeType), data[38]))
            {
                receiverCard.ConstData.CapabilityParam.GrayModeType = (Nova.DMLayer.Object.CapabilityParam.GrayModeType)Enum.Parse(typeof(Nova.DMLayer.Object.CapabilityParam.GrayModeType), data[38].ToString());
            }

            // Undoes the shifted high byte: byte 40 shifted right once is the high byte, so 0x02
            // and 0x2C give 300.
            receiverCard.ConstData.CapabilityParam.RefNumPerVs = ((uint)(data[40] >> 1) << 8) + data[39];
            receiverCard.ConstData.CapabilityParam.BlankUintNumPerScan = (uint)data[43] << 8 | data[42];
            receiverCard.ConstData.CapabilityParam.RowChangePoint = (uint)data[45] << 8 | data[44];
            receiverCard.ConstData.CapabilityParam.CtrlEndPoint = (uint)data[174] << 8 | data[173];
            receiverCard.ConstData.CapabilityParam.GclkCountPerScan = (uint)data[48] << 8 | data[47];
            receiverCard.ConstData.CapabilityParam.LightTimeRation = data[49];
            receiverCard.ConstData.CapabilityParam.ShiftUnitCount = (uint)data[51] << 8 | data[50];
            receiverCard.ConstData.CapabilityParam.TotalUnitCount = (uint)data[53] << 8 | data[52];
            receiverCard.ConstData.CapabilityParam.LightTime = (uint)data[55] << 8 | data[54];

            receiverCard.ConstData.CapabilityParam.DclkUnitCycle = data[56];
            receiverCard.ConstData.CapabilityParam.DclkPhase = data[57];
            receiverCard.ConstData.CapabilityParam.DclkHigh = data[58];
            // Masks off the bit 7 that the builder forces on in byte 8.
            receiverCard.ConstData.CapabilityParam.DclkHighRatio = data[8] & 0x7fu;
            receiverCard.ConstData.CapabilityParam.GclkUnitCycle = data[59];
            receiverCard.ConstData.CapabilityParam.GclkPhase = data[60];
            receiverCard.ConstData.CapabilityParam.GclkHigh = data[61];
            receiverCard.ConstData.CapabilityParam.SubFields = data[62];
            receiverCard.ConstData.CapabilityParam.SubFieldPart = new byte[8];
            Array.Copy(data, 63, receiverCard.ConstData.CapabilityParam.SubFieldPart, 0, 8);

            receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan = (uint)data[80] << 8 | data[79];
            receiverCard.ConstData.CapabilityParam.MaxGamma = (uint)data[94] << 8 | data[93];
            receiverCard.ConstData.CapabilityParam.LowAshCompensationOne = (uint)data[100];
            receiverCard.ConstData.CapabilityParam.LowAshCompensationTwo = (uint)data[101];
            // 0xA0 at 102 means low-gray compensation is on, the value the builder writes there.
            if (data[102] == 0xA0)
            {
                receiverCard.ConstData.CapabilityParam.IsOpenLowAshCompensation = true;
            }
            else
            {
                receiverCard.ConstData.CapabilityParam.IsOpenLowAshCompensation = false;
            }

            if (data[360] == 0x5A)
            {
                receiverCard.ConstData.CapabilityParam.MBI515xResetEn = true;
            }
            else
            {
                receiverCard.ConstData.CapabilityParam.MBI515xResetEn = false;
            }

            receiverCard.ConstData.CapabilityParam.ICNumber = data[368];

            receiverCard.ConstData.CapabilityParam.AutoLightTimePerSubFieldNew = (ushort)(data[325] << 8 | data[324]);  //每个子场点灯时间（us）
            receiverCard.ConstData.CapabilityParam.M1TranCount = (uint)data[322]; //M灰阶接收卡发送过度轮次
            receiverCard.ConstData.CapabilityParam.M2TranCount = (uint)data[323]; //M灰阶接收卡发送目标轮次

            //转化计算gclk周期
            receiverCard.ConstData.CapabilityParam.AutoGclkUnitCycle = data[320];
            // The Auto* values come from bytes 314..320, the repeated block the builder writes at
            // 0x13a..0x140, each read as a plain low/high pair.
            receiverCard.ConstData.CapabilityParam.AutoRefNumPerVs = (ushort)(data[319] << 8 | data[318]);
            receiverCard.ConstData.CapabilityParam.AutoTotalGclkUnitNumPerScan = (ushort)(data[317] << 8 | data[316]);
            receiverCard.ConstData.CapabilityParam.AutoTotalUnitCount = (ushort)(data[315] << 8 | data[314]);

            receiverCard.ConstData.CapabilityParam.Mbi515xDhT = (uint)data[220];

            receiverCard.ConstData.CapabilityParam.RefNumPerVs = ((uint)(data[40] >> 1) << 8) + data[39];
            receiverCard.ConstData.CapabilityParam.PointCountPerDriver = (uint)data[32] << 8 | data[31];

            Nova.DMLayer.Object.CabinetConstruction.CabinetConstructionInfo cabinetConstructionInfo = receiverCard.ConstData.CabinetConstructionInfo;
            // BlankFinetuning is read only for MBI5026 and MBI5025 decoders, the same test the
            // builder uses; a null cabinet skips it.
            if (cabinetConstructionInfo != null && (cabinetConstructionInfo.ModuleDecodeChipType == (ushort)Nova.DMLayer.Common.ModuleDecodeType.Chip_MBI5026 ||
                    cabinetConstructionInfo.ModuleDecodeChipType == (ushort)Nova.DMLayer.Common.ModuleDecodeType.Chip_MBI5025))
            {
                receiverCard.ConstData.CapabilityParam.BlankFinetuning = data[96];
            }
            // Creates the 02 info when missing and marks the layout irregular, as the builder's
            // normal mode does.
            receiverCard.Scanboard02Info ??= new ReceiverCard02Info();
            receiverCard.Scanboard02Info.IsIrRegular = true;

            receiverCard.Scanboard02Info.LineBias = data[41];
            receiverCard.Scanboard02Info.ABCDRollOver = ((data[46] & 0x01) > (byte)0);

            receiverCard.Scanboard02Info.ISSymmetricalOutputMode = data[98] > 0;

            receiverCard.Scanboard02Info.BadPointData = new byte[8];
            Array.Copy(data, 106, receiverCard.Scanboard02Info.BadPointData, 0, receiverCard.Scanboard02Info.BadPointData.Length);

            receiverCard.Scanboard02Info.ScanSequenceAdjustEn = data[242];

            receiverCard.Scanboard02Info.GroupExchangeEn = data[183] > 0;

            receiverCard.Scanboard02Info.TranEnCntValid = (data[321] == 0x55 ? true : false);
            receiverCard.Scanboard02Info.FistLineGclkAdjustPara = data[458];
            receiverCard.Scanboard02Info.RegCfgMode = data[490];
            // Dclk mode from bits 3-2 and continuation from bits 1-0 of byte 493, the layout both
            // writers use.
            receiverCard.Scanboard02Info.DriverDclkMode = (byte)Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(data[493], 3, 2);
            receiverCard.Scanboard02Info.DrivedDclkModeContinuation = (byte)Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(data[493], 1, 0);

            receiverCard.Scanboard02Info.LEDCheckCfgNum = data[402];
            receiverCard.Scanboard02Info.RotationDegree = data[155];
            receiverCard.Scanboard02Info.IsStarSwipPoint = (data[252] == 5 ? true : false);
            receiverCard.Scanboard02Info.IsCommonStarSwipPoint = (data[425] == 5 ? true : false);
            // The driver type is set only when byte 7 is a defined value. The same variable is
            // reused below as scratch for the EMC and switch-state codes.
            int moduleScreenDriverType = data[7];
            if (Enum.IsDefined(typeof(Nova.DMLayer.Common.ModuleScreenDriverType), moduleScreenDriverType))
            {
                receiverCard.Scanboard02Info.ScreenDriveType = (Nova.DMLayer.Common.ModuleScreenDriverType)Enum.Parse(typeof(Nova.DMLayer.Common.ModuleScreenDriverType), moduleScreenDriverType.ToString());
            }

            // Register arrays are rebuilt at fixed sizes: four words each for the first to fourth
            // from 141, 234, 113 and 245, three for the fifth and sixth from 344 and 350. Words
            // are signed shorts, so values above 0x7FFF come back negative.
            receiverCard.Scanboard02Info.FirstConfigRegister = new short[4];
            for (int i = 0; i < receiverCard.Scanboard02Info.FirstConfigRegister.Length; i++)
            {
                receiverCard.Scanboard02Info.FirstConfigRegister[i] = (short)(data[141 + 2 * i + 1] << 8 | data[141 + 2 * i]);
            }

            receiverCard.Scanboard02Info.SecondConfigRegister = new short[4];
            for (int i = 0; i < receiverCard.Scanboard02Info.SecondConfigRegister.Length; i++)
            {
                receiverCard.Scanboard02Info.SecondConfigRegister[i] = (short)(data[234 + 2 * i + 1] << 8 | data[234 + 2 * i]);
            }

            receiverCard.Scanboard02Info.ThirdConfigRegister = new short[4];
            for (int i = 0; i < receiverCard.Scanboard02Info.ThirdConfigRegister.Length; i++)
            {
                receiverCard.Scanboard02Info.ThirdConfigRegister[i] = (short)(data[113 + 2 * i + 1] << 8 | data[113 + 2 * i]);
            }
            receiverCard.Scanboard02Info.ForthConfigRegister = new short[4];
            for (int i = 0; i < receiverCard.Scanboard02Info.ForthConfigRegister.Length; i++)
            {
                receiverCard.Scanboard02Info.ForthConfigRegister[i] = (short)(data[245 + 2 * i + 1] << 8 | data[245 + 2 * i]);
            }
            receiverCard.Scanboard02Info.FifthConfigRegister = new short[3];
            for (int i = 0; i < receiverCard.Scanboard02Info.FifthConfigRegister.Length; i++)
            {
                receiverCard.Scanboard02Info.FifthConfigRegister[i] = (short)(data[344 + 2 * i + 1] << 8 | data[344 + 2 * i]);
            }
            receiverCard.Scanboard02Info.SixthConfigRegister = new short[3];
            for (int i = 0; i < receiverCard.Scanboard02Info.SixthConfigRegister.Length; i++)
            {
                receiverCard.Scanboard02Info.SixthConfigRegister[i] = (short)(data[350 + 2 * i + 1] << 8 | data[350 + 2 * i]);
            }
            if (receiverCard.ConstData.DecodeParam != null)
            {
                receiverCard.ConstData.DecodeParam.TinyAfterglowMoment = data[357];
                receiverCard.ConstData.DecodeParam.TinyLineFeedMoment = data[358];
            }
            if (isCovertAll)
            {
                // Only the property set itself is created when missing; its
                // FunctionFlagPropertySet and FourthCorrectParameter are used directly.
                receiverCard.ConstData.CabinetConstructionInfo.PropertySet ??= new Nova.DMLayer.Object.CabinetPropertySet.CabinetPropertySet();
                receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.LowLatencyEn = data[469] == 0x55 ? true : false;
                receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.AutoReadModuleFlashData = data[467] == 0x55 ? true : false;
                // Start fan is byte 254 plus byte 255 over 10, so 30 and 5 give 30.5. This is
                // replaced from byte 414 when byte 399 is non-zero.
                receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.StartFan = (float)data[254] + ((float)data[255] / 10);

                receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.IndicatorLightSwitch = (data[153] & 0x01) > 0 ? true : false;
                // Afterglow switch and polarity come from byte 149: high nibble 2 means the switch
                // is off, low nibble 5 means polarity is off, as written at 0x95.
                receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.CaAfterglowSwitch = !((data[149] >> 4) == 0x02);
                receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.CaAfterglowPolarity = !((data[149] & 0x0f) == 0x05);
                receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.SpiBaudRate = data[374];
                // EMC codes 0x05, 0x15 and 0x25 map back to levels 1 to 3; any other byte gives 0.
                switch (data[122])
                {
                    case (byte)0X05:
                        moduleScreenDriverType = 1;
                        break;
                    case (byte)0X15:
                        moduleScreenDriverType = 2;
                        break;
                    case (byte)0X25:
                        moduleScreenDriverType = 3;
                        break;
                    default:
                        moduleScreenDriverType = 0;
                        break;
                }

                receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.EMCIndex = moduleScreenDriverType;
                // Switch state: 0x01 gives 1, 0x08 gives 2, and 0x05 or anything else gives 0.
                switch (data[399])
                {
                    case (byte)0X05:
                        moduleScreenDriverType = 0;
                        break;
                    case (byte)0X01:
                        moduleScreenDriverType = 1;
                        break;
                    case (byte)0X08:
                        moduleScreenDriverType = 2;
                        break;
                    default:
                        moduleScreenDriverType = 0;
                        break;
                }
                receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.SwitchState = (byte)(moduleScreenDriverType);

                // A non-zero byte 399 also loads the speed level from 261 and whole-number start
                // and stop fan values from 414 and 415, replacing the 254/255 start value.
                if (data[399] > 0)
                {
                    receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.SpeedLevel = data[261];
                    receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.StartFan = (float)data[414];
                    receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.StopFan = (float)data[415];
                }

                receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.BrightnessSlowRiseSwitch = (data[121] == 0x05 ? true : false);

                // Correction flags come from the bits of byte 81 written at 0x51; the low-gray
                // flag comes from bit 1 of byte 505.
                receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.LowGrayCorrectEn = ((data[505] & 0x02) == 0x02 ? true : false);
                receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.GrayCorrectEn = ((data[81] & 0x10) == 0x10 ? true : false);
                receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.EdgeCorrectionSwitch = (data[81] & 0x08) == 0 ? true : false;
                //全局修正开关，1.ICXN模糊修正与屏硬件修正开关
                receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.ChromaCorrectEn = ((data[81] & 0x03) == 0x03 ? true : false);
                //全局亮度修正开关 1.亮度修正
                receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.BrightnessEn = ((data[81] & 0x03) == 0x01 ? true : false);
                receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.AutoCorrectionWEn = ((data[81] & 0x40) >> 6 == 0x01 ? true : false);

                // Enum.Parse on the numeric string accepts any value 0 to 3, whether or not it is
                // a named member.
                receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.PictureStatus =(Nova.DMLayer.Object.CabinetPropertySet.PictureType)Enum.Parse(typeof(Nova.DMLayer.Object.CabinetPropertySet.PictureType), ((data[83] & 0x03)).ToString());
                receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FunctionFlagPropertySet.NoDviPictureStatus = (Nova.DMLayer.Object.CabinetPropertySet.PictureType)Enum.Parse(typeof(Nova.DMLayer.Object.CabinetPropertySet.PictureType), ((data[83] >> 2) & 0x03).ToString());

                receiverCard.ControlParam.IOExtendConfig.FunOne = data[508] & 0x0f;
                receiverCard.ControlParam.IOExtendConfig.FunTwo = ((data[508] >> 4) & 0x0f);

                // 5 at byte 99 (0x63) means shortened synchronization, matching the builder's 5 or
                // 0.
                receiverCard.ControlParam.ShortenSynchronizationTime = (data[99] == 5);
                int moduleCascadeDirection = data[28];
                // Cascade direction is changed only when byte 28 is a defined value.
                if (Enum.IsDefined(typeof(Nova.DMLayer.Object.ScanBoard.ModuleCascadeDirection), (byte)moduleCascadeDirection))
                {
                    receiverCard.VarData.ModCascadeType = (Nova.DMLayer.Object.ScanBoard.ModuleCascadeDirection)Enum.Parse(typeof(Nova.DMLayer.Object.ScanBoard.ModuleCascadeDirection), moduleCascadeDirection.ToString());
                }
                receiverCard.VarData.ModuleCols = data[21];
                receiverCard.VarData.ModuleRows = data[22];
                receiverCard.VarData.Width = ((uint)data[24] << 8) | data[23];
                receiverCard.VarData.Height = ((uint)data[26] << 8) | data[25];
                receiverCard.VarData.PhysicalDataGroupCount = data[27];
                receiverCard.VarData.LogicalDataGroupCount = data[34];

                // 0xFE (custom) and 0xFF give 2.8. Otherwise the low six bits over 10, plus 0.05
                // when bit 6 is set, so 86 gives 2.25; results above 4 fall back to 2.8. The
                // custom flag is cleared and all three colors get the same gamma.
                float gammaR;
                if (data[0] == 0b1111_1110 || data[0] == 0b1111_1111)
                {
                    gammaR = 2.8f;
                }
                else
                {
                    gammaR = (data[0] & 0b0011_1111) / 10f + ((data[0] & 0b0100_0000) == 0b0100_0000 ? 0.05f : 0);
                    if (gammaR > 4)
                    {
                        gammaR = 2.8f;
                    }
                }

                receiverCard.VarData.DisplayParam.Gamma.IsCustomGamma = false;
                receiverCard.VarData.DisplayParam.Gamma.RGammaInfo.Value = gammaR;
                receiverCard.VarData.DisplayParam.Gamma.GGammaInfo.Value = gammaR;
                receiverCard.VarData.DisplayParam.Gamma.BGammaInfo.Value = gammaR;
                // For an rcfgx file with byte 486 zero, byte 1 is an 8-bit brightness, so 255
                // gives 100%. Otherwise byte 1 and the upper nibble of 486 form 12 bits, so 0xFF
                // and 0xF0 give 4095, i.e. 100%.
                if (isRcfgx && data[486] == 0)
                {
                    receiverCard.VarData.DisplayParam.Brightness = data[1];
                    receiverCard.VarData.DisplayParam.BrightPercent = receiverCard.VarData.DisplayParam.Brightness * 100 / 255;
                }
                else
                {
                    receiverCard.VarData.DisplayParam.Brightness = (((uint)data[1] << 4) | ((data[486] & 0xF0) >> 4));
                    receiverCard.VarData.DisplayParam.BrightPercent = receiverCard.VarData.DisplayParam.Brightness * 100 / (0xFFF);
                }
                // Per-color brightness is reset to full scale; bytes 2 to 4 of the block are not
                // read.
                receiverCard.VarData.DisplayParam.RGBBrightness.RBrightness = 0xfff;
                receiverCard.VarData.DisplayParam.RGBBrightness.RBrightpercent = 100;
                receiverCard.VarData.DisplayParam.RGBBrightness.GBrightness = 0xfff;
                receiverCard.VarData.DisplayParam.RGBBrightness.GBrightpercent = 100;
                receiverCard.VarData.DisplayParam.RGBBrightness.BBrightness = 0xfff;
                receiverCard.VarData.DisplayParam.RGBBrightness.BBrightpercent = 100;

                // Thresholds come from the words at 157..162, and coefficients are divided by 2048
                // and rounded to three decimals, so 2048 gives 1.000 and 1024 gives 0.500. The V
                // threshold is not read, and the X values are zeroed.
                receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.R = (ushort)((data[158] << 8) | data[157]);
                receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.G = (ushort)((data[160] << 8) | data[159]);
                receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.B = (ushort)((data[162] << 8) | data[161]);
                receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.RCoef = Convert.ToDouble(((float)((data[166] << 8) | data[165]) / 2048).ToString("f3"));
                receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.GCoef = Convert.ToDouble(((float)((data[168] << 8) | data[167]) / 2048).ToString("f3"));
                receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.BCoef = Convert.ToDouble(((float)((data[170] << 8) | data[169]) / 2048).ToString("f3"));
                receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.VCoef = Convert.ToDouble(((float)((data[172] << 8) | data[171]) / 2048).ToString("f3"));
                receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.XR = 0;
                receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.XG = 0;
                receiverCard.ConstData.CabinetConstructionInfo.PropertySet.FourthCorrectParameter.CorrectionThreshold.XB = 0;

                // Thermal calibration counts as on only when bits 0, 4 and 6 of byte 505 are all
                // set (mask 0x51); both calibration objects get the same flag.
                receiverCard.TemperatureCalibrationInfoNew ??= new Nova.DMLayer.Object.TemperatureCalibration.TemperatureCalibrationInfoNew();
                receiverCard.TemperatureCalibrationInfoNew.ThermaCalBlendPara = data[506];
                if ((data[505] & 0b0101_0001) == 0b0101_0001)
                {
                    receiverCard.TemperatureCalibrationInfoNew.IsSwitch = true;
                    receiverCard.TempCalibrationInfo.IsThermaCalEn = true;
                }
                else
                {
                    receiverCard.TemperatureCalibrationInfoNew.IsSwitch = false;
                    receiverCard.TempCalibrationInfo.IsThermaCalEn = false;
                }
                // Large payload is switched on and OE polarity comes from byte 14.
                receiverCard.ConstData.CabinetConstructionInfo.IsLargePayLoad = true;
                receiverCard.ConstData.CabinetConstructionInfo.ModuleOePolarity = data[14];
            }
        }
        /// <summary>
        /// 将NewCbbData转化为ScanBoard以显示界面
        /// </summary>
        /// <param name="data"></param>
        /// <param name="receiverCard"></param>
        /// <param name="isCovertAll"></param>
        public void AddressCbbDataToScanBoard(byte[] data, ref ReceiverCard receiverCard, bool isCovertAll = true)
        {
            // Reads a 1024-byte (or longer) CBB block back into a card, ignoring shorter data, and
            // creates the card when it is null. Offsets mirror ScanboardCbbData.
            if (data == null || data.Length < ParamDataLength) return;
            receiverCard ??= new ReceiverCard();
            receiverCard.ConstData.CapabilityParam.ScanToggleFalg = data[164] == 1 ? true : false;
            receiverCard.ConstData.CapabilityParam.OeTimeRamStartSourceSel = data[165];
            receiverCard.ConstData.CapabilityParam.SdiRxSampleModeCtrl0 = data[166];
            receiverCard.ConstData.CapabilityParam.SdiRxSampleModeCtrl1 = data[167];
            receiverCard.ConstData.CapabilityParam.SdiRxSampleModeCtrl2 = data[168];
            // RefNumPerVs is a plain pair at 141-142. The total Gclk and total unit counts come
            // from words inside the OE unit table that starts at 91 (95-96 and 91-92).
            receiverCard.ConstData.CapabilityParam.RefNumPerVs = (uint)(ushort)(((data[142] << 8) | data[141]));
            receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan = (uint)(ushort)((data[96] << 8) | data[95]);
            receiverCard.ConstData.CapabilityParam.TotalUnitCount = (uint)(ushort)((data[92] << 8) | data[91]);
            receiverCard.ConstData.CapabilityParam.OeScanExternTime = (ushort)data[162];
            // The ref time takes its high byte from 227; the scan time is read from 162 alone.
            receiverCard.ConstData.CapabilityParam.OeRefExternTime = (ushort)((data[227] << 8) | data[163]);
            receiverCard.ConstData.CapabilityParam.OeOptExternTimeUnit = data[169];
            receiverCard.ConstData.CapabilityParam.LowLatencyEn = data[170];
            receiverCard.ConstData.CapabilityParam.BlankOptPreSet = (ushort)((data[172] << 8) | data[171]);
            receiverCard.ConstData.CapabilityParam.BlankOptEn = data[173];

            //加载界面参数
            receiverCard.ConstData.CapabilityParam.GclkUnitCycle = data[159];
            receiverCard.ConstData.CapabilityParam.GclkHigh = data[160];
            receiverCard.ConstData.CapabilityParam.GclkPhase = data[161];

            // DclkPhase comes from the first of the two copies the writer makes, at 136-137.
            receiverCard.ConstData.CapabilityParam.DclkPhase = (uint)((data[137] << 8) | data[136]);
            receiverCard.ConstData.CapabilityParam.DclkUnitCycle = data[133];
            receiverCard.ConstData.CapabilityParam.DclkHigh = data[135];
            receiverCard.ConstData.CapabilityParam.MaxGamma = (uint)(data[523] << 8 | data[522]);

            receiverCard.ConstData.CapabilityParam.TDclkFreMin = data[221];
            // Only the enable bit 7 of byte 226 is read back; the efficiency percentage in the low
            // bits is not.
            receiverCard.ConstData.CapabilityParam.BrightEfficeEn = data[226] >> 7;

            // DecodeParamCBB is created when missing, before its fields are filled.
            receiverCard.ConstData.DecodeParamCBB ??= new Nova.DMLayer.Object.DecodeParamCbb();
            receiverCard.ConstData.DecodeParamCBB.ABCDCode = data[187];
            // Byte 188 is stored in TimingTableScanSwitchMultiple here and replaced by byte 216
            // further down.
            receiverCard.ConstData.DecodeParamCBB.TimingTableScanSwitchMultiple = data[188];
            //门开启译码配置相关参数
            receiverCard.ConstData.DecodeParamCBB.DecodACfgPhase = data[189];

            receiverCard.ConstData.DecodeParamCBB.TimingComEn = Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(data[190], 0, 0) == 1;
            receiverCard.ConstData.DecodeParamCBB.TimingConfigMode = (uint)Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(data[190], 2, 1);
            receiverCard.ConstData.DecodeParamCBB.DecodeParallel = data[191];
            receiverCard.ConstData.DecodeParamCBB.LoopStart0 = ((uint)data[193] << 8) | data[192];
            receiverCard.ConstData.DecodeParamCBB.LoopEnd0 = ((uint)data[195] << 8) | data[194];
            receiverCard.ConstData.DecodeParamCBB.LoopNum0 = data[196];

            receiverCard.ConstData.DecodeParamCBB.LoopStart1 = ((uint)data[198] << 8) | data[197];
            receiverCard.ConstData.DecodeParamCBB.LoopEnd1 = ((uint)data[200] << 8) | data[199];
            receiverCard.ConstData.DecodeParamCBB.LoopNum1 = data[201];

            receiverCard.ConstData.DecodeParamCBB.LoopStart2 = ((uint)data[203] << 8) | data[202];
            receiverCard.ConstData.DecodeParamCBB.LoopEnd2 = ((uint)data[205] << 8) | data[204];
            receiverCard.ConstData.DecodeParamCBB.LoopNum2 = data[206];

            receiverCard.ConstData.DecodeParamCBB.LoopStart3 = ((uint)data[208] << 8) | data[207];
            receiverCard.ConstData.DecodeParamCBB.LoopEnd3 = ((uint)data[210] << 8) | data[209];
            receiverCard.ConstData.DecodeParamCBB.LoopNum3 = data[211];

            //扫描切换基础地址
            receiverCard.ConstData.DecodeParamCBB.ScanSwitchBaseAddr = (((uint)data[213] << 8) | data[212]);
            //第一场点灯扫描切换基础地址
            receiverCard.ConstData.DecodeParamCBB.FirstScanSwitchBaseAddr = (((uint)data[215] << 8) | data[214]);
            //扫描切换表的每条时间需要重复的个数
            receiverCard.ConstData.DecodeParamCBB.TimingTableScanSwitchMultiple = data[216];

            // The chip is looked up from the card's first module, so the card needs at least one
            // module. CBB support on the chip plus the global CBB switch sends bytes 149..158 to
            // DecodeParamCBB, as in the writer; otherwise they go to capability and decode params.
            Nova.DMLayer.Object.ChipManager.ChipBaseProp chipBase = Singleton.NormalSingleton<Nova.DMLayer.Object.ChipManager.ChipManager>.Instance.GetChipBaseProp((Nova.DMLayer.Common.ModuleChipType)receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);
            if (chipBase != null && chipBase.SupportCbb && Common.Params.ConstFunctionList.Instance.IsSupportScanCbb)
            {
                receiverCard.ConstData.DecodeParamCBB.RowChangPointEndLabCbbSend = ((data[150] << 8) | data[149]);//CBB发送行切换点和消隐结束点
                receiverCard.ConstData.DecodeParamCBB.RowCtrlEndSend = ((data[152] << 8) | data[151]);
                receiverCard.ConstData.DecodeParamCBB.BlankTimeSend = ((data[154] << 8) | data[153]);
                receiverCard.ConstData.DecodeParamCBB.BalnkStartTimecbbSend = ((data[158] << 8) | data[157]);
            }
            else
            {
                receiverCard.ConstData.CapabilityParam.RowChangePoint = ((uint)data[150] << 8) | data[149];
                receiverCard.ConstData.CapabilityParam.CtrlEndPoint = ((uint)data[152] << 8) | data[151];
                receiverCard.ConstData.DecodeParam.TinyLineFeedMoment = ((uint)data[154] << 8) | data[153];
                receiverCard.ConstData.CapabilityParam.BlankUintNumPerScan = ((uint)data[158] << 8) | data[157];
            }

            receiverCard.Scanboard02Info ??= new ReceiverCard02Info();
            receiverCard.Scanboard02Info.IsIrRegular = true;

            // The whole of byte 134 becomes the Dclk mode, and its bits 1-0 also become the
            // continuation mode.
            receiverCard.Scanboard02Info.DriverDclkMode = data[134];
            receiverCard.Scanboard02Info.DrivedDclkModeContinuation = (byte)Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.GetBitsValue(data[134], 1, 0);

            receiverCard.ConstData.CapabilityParam.DataRGBCode = data[184];
            receiverCard.ConstData.CapabilityParam.ParallelMode = data[185];
            receiverCard.ConstData.CapabilityParam.ICNumber = data[186];

            // 0 at byte 176 means Direct800K; any other value means COBRA.
            receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScreenDriverType = (data[176] == 0) ? Nova.DMLayer.Common.ModuleScreenDriverType.Direct800K : Nova.DMLayer.Common.ModuleScreenDriverType.COBRA;

            // Four words each from 8, 16, 24, 32, 40 and 48, the register blocks the CBB writer
            // fills.
            receiverCard.Scanboard02Info.FirstConfigRegister = new short[4];
            for (int i = 0; i < receiverCard.Scanboard02Info.FirstConfigRegister.Length; i++)
            {
                receiverCard.Scanboard02Info.FirstConfigRegister[i] = (short)(data[8 + 2 * i + 1] << 8 | data[8 + 2 * i]);
            }

            receiverCard.Scanboard02Info.SecondConfigRegister = new short[4];
            for (int i = 0; i < receiverCard.Scanboard02Info.SecondConfigRegister.Length; i++)
            {
                receiverCard.Scanboard02Info.SecondConfigRegister[i] = (short)(data[16 + 2 * i + 1] << 8 | data[16 + 2 * i]);
            }

            receiverCard.Scanboard02Info.ThirdConfigRegister = new short[4];
            for (int i = 0; i < receiverCard.Scanboard02Info.ThirdConfigRegister.Length; i++)
            {
                receiverCard.Scanboard02Info.ThirdConfigRegister[i] = (short)(data[24 + 2 * i + 1] << 8 | data[24 + 2 * i]);
            }
            receiverCard.Scanboard02Info.ForthConfigRegister = new short[4];
            for (int i = 0; i < receiverCard.Scanboard02Info.ForthConfigRegister.Length; i++)
            {
                receiverCard.Scanboard02Info.ForthConfigRegister[i] = (short)(data[32 + 2 * i + 1] << 8 | data[32 + 2 * i]);
            }
            receiverCard.Scanboard02Info.FifthConfigRegister = new short[4];
            for (int i = 0; i < receiverCard.Scanboard02Info.FifthConfigRegister.Length; i++)
            {
                receiverCard.Scanboard02Info.FifthConfigRegister[i] = (short)(data[40 + 2 * i + 1] << 8 | data[40 + 2 * i]);
            }
            receiverCard.Scanboard02Info.SixthConfigRegister = new short[4];
            for (int i = 0; i < receiverCard.Scanboard02Info.SixthConfigRegister.Length; i++)
            {
                receiverCard.Scanboard02Info.SixthConfigRegister[i] = (short)(data[48 + 2 * i + 1] << 8 | data[48 + 2 * i]);
            }


            // Word tables are read with fixed counts 3, 7, 3, 3, 7, 3, 3, 3 from the offsets
            // SetScanBoardInfo writes to.
            receiverCard.Scanboard02Info.DataTimeCntNumReg = RegDataToScanBoard(data, receiverCard.Scanboard02Info.DataTimeCntNumReg, 3, 56);

            receiverCard.Scanboard02Info.DataTimeTotalUnitNumReg = RegDataToScanBoard(data, receiverCard.Scanboard02Info.DataTimeTotalUnitNumReg, 7, 62);
            receiverCard.Scanboard02Info.DataTimeClkOutNumReg = RegDataToScanBoard(data, receiverCard.Scanboard02Info.DataTimeClkOutNumReg, 3, 76);
            receiverCard.Scanboard02Info.OeTimeCntNumReg = RegDataToScanBoard(data, receiverCard.Scanboard02Info.OeTimeCntNumReg, 3, 85);

            receiverCard.Scanboard02Info.OeTimeTotalUnitNumReg = RegDataToScanBoard(data, receiverCard.Scanboard02Info.OeTimeTotalUnitNumReg, 7, 91);
            receiverCard.Scanboard02Info.OeTimeDecodeStartPosiReg = RegDataToScanBoard(data, receiverCard.Scanboard02Info.OeTimeDecodeStartPosiReg, 3, 105);
            receiverCard.Scanboard02Info.OeTimeRowStartPosiReg = RegDataToScanBoard(data, receiverCard.Scanboard02Info.OeTimeRowStartPosiReg, 3, 111);
            receiverCard.Scanboard02Info.OeTimeRowHighNumReg = RegDataToScanBoard(data, receiverCard.Scanboard02Info.OeTimeRowHighNumReg, 3, 117);


            // Five out-decode bytes from 144; the first is the public decode parameter the writer
            // placed over it.
            receiverCard.Scanboard02Info.OutDecodeReg = new byte[5];
            for (int i = 0; i < receiverCard.Scanboard02Info.OutDecodeReg.Length; i++)
            {
                receiverCard.Scanboard02Info.OutDecodeReg[i] = data[144 + i];
            }
        }

        /// <summary>
        /// 寄存器组数据传送到接收卡
        /// </summary>
        /// <param name="data">寄存器组数据</param>
        /// <param name="sourceData">字节</param>
        /// <param name="length">长度</param>
        /// <param name="start">开始点</param>
        private static ushort[] RegDataToScanBoard(byte[] data, ushort[] sourceData, int length, int start)
        {
            // Fills the given array in place with length little-endian words read from start. A
            // null or shorter array is replaced by a new one; the filled array is returned for
            // the caller to store.
            if (sourceData == null || sourceData.Length < length)
            {
                sourceData = new ushort[length];
            }
            ushort[] tempArray = new ushort[length];
            for (int i = 0; i < tempArray.Length; i++)
            {
                tempArray[i] = (ushort)((data[start + 2 * i + 1] << 8) | (data[start + 2 * i]));
            }
            // Only length words are copied, so an existing longer array keeps its later entries
            // unchanged.
            Array.Copy(tempArray, sourceData, length);
            return sourceData;
        }
        #endregion

        /// <summary>
        /// Position record for one cabinet data group: the smallest X and Y among its points, used
        /// only to order groups for the output table.
        /// </summary>
        class OneGroupInCabinet
        {
            /// <summary>
            /// 列号，水平方向
            /// </summary>
            public int OffSetX { get; set; }
            /// <summary>
            /// 行号，垂直方向
            /// </summary>
            public int OffSetY { get; set; }
            /// <summary>
            /// Taken from DataGroupInCabinet; the builder keeps one record per index.
            /// </summary>
            public int GroupIndexInCabinet { get; set; }
        }
    }
}
