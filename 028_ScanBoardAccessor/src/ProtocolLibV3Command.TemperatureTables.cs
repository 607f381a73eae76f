/*
 * Builds the byte tables for receiver-card temperature calibration and sends a chip's register and
 * image-engine packages for ProtocolLibV3Command. SendDataToTemp fills an 86-byte table from the
 * nested correctionParm of a TemperatureCalibrationInfoNew. SendDataToTempFor3_0 fills an 81-byte
 * table from that object's own fields and the class's FixValue. Both tables put a blend-mode byte
 * at offset 0, store 16-bit values low byte first, copy the heat-balance words into 62-67 and
 * default each channel at 74-79 to 0x0800; neither method sends its table. SetSetp1 first sends
 * the register blocks, then, unless MG2.0 is supported, the frequency-version image packages and
 * the image-engine packages, each through GetPackage and SendPackage.
 */
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.CabinetConstruction;
using Nova.DMLayer.Object.ChipManager;
using Nova.DMLayer.Object.ScanBoard;
using Nova.DMLayer.Object.TemperatureCalibration;
using Nova.SampleFrameWork.Common;
using Nova.SILayer.CommunicationProtocol;
using Nova.SILayer.HardwareWrapper;
using SelnoTor.Bin;
using ProtocalLibComomon;
using System;
using System.Collections.Generic;
using Common.Log;
using Common.Params;
using Common.Public.Enums;
using SI.ControllerMode.Equipment;
using Singleton;

namespace ScanBoardAccessor
{
    public partial class ProtocolLibV3Command : IParamCommand
    {
        #region temp
        /// <summary>
        /// A 16-bit value such as 0x1234 is stored as 0x34 then 0x12. Offsets 40-42 and 57-61 are
        /// never written and stay zero. IsClear changes only byte 0 and the correction words at
        /// 74-79. Every other field is still read from tempCaliInfo, so it must be non-null even
        /// when clearing.
        /// </summary>
        private byte[] SendDataToTemp(TemperatureCalibrationInfoNew tempCaliInfo, bool IsClear = false, bool isNcp = false)
        {
            // The card singleton supplies the frequency version and the frequency defaults, so its
            // ChipList needs at least one element for the cast below.
            ReceiverCard CardNcp = CommonConstValue.Instance.ReceiverCardInstance;
            // The length covers offsets 0 through 85, and 85 is the highest offset written below.
            byte[] values = new byte[86];
            // A clear request always uses 0xc8, the same byte as BlendMode 0, whatever blend mode
            // is stored.
            if (IsClear)
            {
                values[0] = 0xc8;
            }
            else
            {
                // Only BlendMode 0, 1 and 2 set byte 0; any other value leaves it at 0.
                if (tempCaliInfo.BlendMode == 0)
                {
                    values[0] = 0xc8;
                }
                if (tempCaliInfo.BlendMode == 2)
                {
                    values[0] = 0x8A;
                }
                if (tempCaliInfo.BlendMode == 1)
                {
                    values[0] = 0x88;
                }
            }

            // Version One sends twice the first frequency default's FixedValue. Every other
            // version sends the fixed word 0x0078 (120).
            if (((ChipCommon.Interfaces.IChipCommon)CardNcp.ChipList[0]).ChipPlugin.VsFreqVersion == FreVerionEnum.One)
            {
                //计算固定值
                float fixed_value = ((ChipCommon.Interfaces.IChipCommon)CardNcp.ChipList[0]).FrequencyDefaults[0].FixedValue * 2;
                // The float is truncated to int before it is split. For example, FixedValue 150.6
                // doubles to 301.2, truncates to 301 = 0x012D and is stored as 0x2D, 0x01. Values
                // of 65536 or more lose their upper bits.
                values[1] = (byte)(((int)fixed_value) & 0xff);
                values[2] = (byte)((((int)fixed_value) >> 8) & 0xff);
            }
            else
            {
                values[1] = 0x78;
                values[2] = 0x00;
            }
            // The width goes in the low nibble and the height in the high nibble, e.g. width 3 and
            // height 2 give 0x23.
            values[3] = (byte)(tempCaliInfo.correctionParm.InStaWidthBit | (tempCaliInfo.correctionParm.InStaHeightBit << 4));
            values[4] = (byte)((tempCaliInfo.correctionParm.InScaleRatio) & 0xff);
            values[5] = (byte)((tempCaliInfo.correctionParm.InScaleRatio >> 8) & 0xff);
            // Single-byte fields such as 6, 21, 26 and 81 keep only the low 8 bits of their source
            // value.
            values[6] = (byte)(tempCaliInfo.InMaxDiff);
            values[7] = (byte)(tempCaliInfo.correctionParm.InHeatBalanceParaR & 0xff);
            values[8] = (byte)((tempCaliInfo.correctionParm.InHeatBalanceParaR >> 8) & 0xff);
            values[9] = (byte)(tempCaliInfo.correctionParm.InHeatBalanceParaG & 0xff);
            values[10] = (byte)((tempCaliInfo.correctionParm.InHeatBalanceParaG >> 8) & 0xff);
            values[11] = (byte)(tempCaliInfo.correctionParm.InHeatBalanceParaB & 0xff);
            values[12] = (byte)((tempCaliInfo.correctionParm.InHeatBalanceParaB >> 8) & 0xff);
            values[13] = (byte)(tempCaliInfo.correctionParm.InTempChangeRate0 & 0xff);
            values[14] = (byte)((tempCaliInfo.correctionParm.InTempChangeRate0 >> 8) & 0xff);
            values[15] = (byte)(tempCaliInfo.correctionParm.InTempChangeRate1 & 0xff);
            values[16] = (byte)((tempCaliInfo.correctionParm.InTempChangeRate1 >> 8) & 0xff);
            values[17] = (byte)(tempCaliInfo.correctionParm.InTempChangeRate2 & 0xff);
            values[18] = (byte)((tempCaliInfo.correctionParm.InTempChangeRate2 >> 8) & 0xff);
            values[19] = (byte)(tempCaliInfo.correctionParm.InTempChangeRate3 & 0xff);
            values[20] = (byte)((tempCaliInfo.correctionParm.InTempChangeRate3 >> 8) & 0xff);
            values[21] = (byte)tempCaliInfo.correctionParm.InTempChangeRateBitbase;
            values[22] = (byte)(tempCaliInfo.correctionParm.InDeltaTempPara & 0xff);
            values[23] = (byte)((tempCaliInfo.correctionParm.InDeltaTempPara >> 8) & 0xff);
            values[24] = (byte)(tempCaliInfo.correctionParm.InTempChangeRatePoit & 0xff);
            values[25] = (byte)((tempCaliInfo.correctionParm.InTempChangeRatePoit >> 8) & 0xff);
            values[26] = (byte)tempCaliInfo.InAplVarMin;
            values[27] = (byte)(tempCaliInfo.InTempIncManualSet & 0xff);
            values[28] = (byte)((tempCaliInfo.InTempIncManualSet >> 8) & 0xff);
            // Byte 29 is the constant 0x08 and is not taken from tempCaliInfo.
            values[29] = 0x08;
            values[30] = (byte)(tempCaliInfo.correctionParm.InHeatBalanceTempBase & 0xff);
            values[31] = (byte)((tempCaliInfo.correctionParm.InHeatBalanceTempBase >> 8) & 0xff);

            //点校颜色损失rgb
            values[43] = (byte)(tempCaliInfo.correctionParm.InLumLossRatioByTempR & 0xff);
            // The InAmbTempCompCoefData R, G and B words fill 32-37 and InAmbLossRatio fills
            // 38-39. SendDataToTempFor3_0 leaves these offsets zero.
            values[32] = (byte)(tempCaliInfo.correctionParm.InAmbTempCompCoefDataR & 0xff);
            values[33] = (byte)((tempCaliInfo.correctionParm.InAmbTempCompCoefDataR >> 8) & 0xff);
            values[34] = (byte)(tempCaliInfo.correctionParm.InAmbTempCompCoefDataG & 0xff);
            values[35] = (byte)((tempCaliInfo.correctionParm.InAmbTempCompCoefDataG >> 8) & 0xff);
            values[36] = (byte)(tempCaliInfo.correctionParm.InAmbTempCompCoefDataB & 0xff);
            values[37] = (byte)((tempCaliInfo.correctionParm.InAmbTempCompCoefDataB >> 8) & 0xff);

            //环境光强补偿系数
            values[38] = (byte)(tempCaliInfo.correctionParm.InAmbLossRatio & 0xff);
            values[39] = (byte)((tempCaliInfo.correctionParm.InAmbLossRatio >> 8) & 0xff);

            // This high byte pairs with the low byte of InLumLossRatioByTempR written at 43, so
            // 43-48 hold the R, G and B words in order.
            values[44] = (byte)((tempCaliInfo.correctionParm.InLumLossRatioByTempR >> 8) & 0xff);
            values[45] = (byte)(tempCaliInfo.correctionParm.InLumLossRatioByTempG & 0xff);
            values[46] = (byte)((tempCaliInfo.correctionParm.InLumLossRatioByTempG >> 8) & 0xff);
            values[47] = (byte)(tempCaliInfo.correctionParm.InLumLossRatioByTempB & 0xff);
            values[48] = (byte)((tempCaliInfo.correctionParm.InLumLossRatioByTempB >> 8) & 0xff);

            //点校颜色
            values[49] = (byte)(tempCaliInfo.correctionParm.InLumColorCompCoefDataR & 0xff);
            values[50] = (byte)((tempCaliInfo.correctionParm.InLumColorCompCoefDataR >> 8) & 0xff);
            values[51] = (byte)(tempCaliInfo.correctionParm.InLumColorCompCoefDataG & 0xff);
            values[52] = (byte)((tempCaliInfo.correctionParm.InLumColorCompCoefDataG >> 8) & 0xff);
            values[53] = (byte)(tempCaliInfo.correctionParm.InLumColorCompCoefDataB & 0xff);
            values[54] = (byte)((tempCaliInfo.correctionParm.InLumColorCompCoefDataB >> 8) & 0xff);

            // The R word of InLumLossRatio sits at 55-56, but G and B continue at 70-73, which
            // leaves 57-61 zero.
            values[55] = (byte)(tempCaliInfo.correctionParm.InLumLossRatioR & 0xff);
            values[56] = (byte)((tempCaliInfo.correctionParm.InLumLossRatioR >> 8) & 0xff);

            values[70] = (byte)(tempCaliInfo.correctionParm.InLumLossRatioG & 0xff);
            values[71] = (byte)((tempCaliInfo.correctionParm.InLumLossRatioG >> 8) & 0xff);
            values[72] = (byte)(tempCaliInfo.correctionParm.InLumLossRatioB & 0xff);
            values[73] = (byte)((tempCaliInfo.correctionParm.InLumLossRatioB >> 8) & 0xff);


            // With isNcp set, IsSwitch is ignored and byte 80 is 0x55 in every case.
            if (isNcp)
            {
                values[80] = 0x55;
            }
            else
            {
                values[80] = (byte)(tempCaliInfo.IsSwitch ? 0x55 : 0x50);
            }
            // Offsets 81-85 lie past the end of the 81-byte table from SendDataToTempFor3_0, so
            // they exist only in this layout.
            values[81] = (byte)(tempCaliInfo.correctionParm.InAmbTemp);
            values[82] = (byte)(tempCaliInfo.correctionParm.InHeatBalanceRecTemp & 0xff);
            values[83] = (byte)((tempCaliInfo.correctionParm.InHeatBalanceRecTemp >> 8) & 0xff);
            values[84] = (byte)(tempCaliInfo.correctionParm.InHeatBalanceCabinetTmp & 0xff);
            values[85] = (byte)((tempCaliInfo.correctionParm.InHeatBalanceCabinetTmp >> 8) & 0xff);

            // This builder does not check CalcSuccess. Without IsClear it always sends the
            // InCorrectPara words; the 3.0 builder instead reuses its luminance-loss words.
            if (!IsClear)
            {
                values[74] = (byte)(tempCaliInfo.correctionParm.InCorrectParaR & 0xff);
                values[75] = (byte)((tempCaliInfo.correctionParm.InCorrectParaR >> 8) & 0xff);
                values[76] = (byte)(tempCaliInfo.correctionParm.InCorrectParaG & 0xff);
                values[77] = (byte)((tempCaliInfo.correctionParm.InCorrectParaG >> 8) & 0xff);
                values[78] = (byte)(tempCaliInfo.correctionParm.InCorrectParaB & 0xff);
                values[79] = (byte)((tempCaliInfo.correctionParm.InCorrectParaB >> 8) & 0xff);
            }
            else
            {
                // On a clear, each channel word is 0x0800 (2048), stored as low byte 0x00 and then
                // high byte 0x08.
                values[74] = 0x00;
                values[75] = 0x08;
                values[76] = 0x00;
                values[77] = 0x08;
                values[78] = 0x00;
                values[79] = 0x08;
            }

            // Bytes 62-67 duplicate the heat-balance R, G and B words from 7-12, so this copy must
            // stay after those offsets are written.
            values[62] = values[7];
            values[63] = values[8];
            values[64] = values[9];
            values[65] = values[10];
            values[66] = values[11];
            values[67] = values[12];
            values[68] = (byte)(tempCaliInfo.correctionParm.InCfgFixedTbase & 0xff);
            values[69] = (byte)((tempCaliInfo.correctionParm.InCfgFixedTbase >> 8) & 0xff);

            // The table is returned without being sent.
            return values;
        }

        /// <summary>
        /// 接收卡3.0温校校正数据
        /// </summary>
        /// <param name="tempCaliInfo"></param>
        /// <param name="IsClear"></param>
        /// <returns></returns>
        private byte[] SendDataToTempFor3_0(TemperatureCalibrationInfoNew tempCaliInfo, bool IsClear = false)
        {
            // The length covers offsets 0 through 80, and byte 80 is the last field. Offsets 32-42
            // and 57-61 are never written here and stay zero.
            byte[] values = new byte[81];
            // There is no IsClear branch for byte 0 here, so a clear still sends the blend-mode
            // byte. A BlendMode outside 0-2 leaves byte 0 at 0.
            if (tempCaliInfo.BlendMode == 0)
            {
                values[0] = 0xc8;
            }
            if (tempCaliInfo.BlendMode == 2)
            {
                values[0] = 0x8A;
            }
            if (tempCaliInfo.BlendMode == 1)
            {
                values[0] = 0x88;
            }
            // FixValue is a class member, not a chip frequency default. It is sent truncated to
            // int without the doubling used by SendDataToTemp. A value of zero or below falls back
            // to 0x0078.
            if (FixValue>0)
            {
                values[1] = (byte)(((int)FixValue) & 0xff);
                values[2] = (byte)((((int)FixValue) >> 8) & 0xff);
            }
            else
            {
                values[1] = 0x78;
                values[2] = 0x00;
            }
            // From here on, fields are read from tempCaliInfo itself rather than its
            // correctionParm, at the same offsets SendDataToTemp uses.
            values[3] = (byte)(tempCaliInfo.InStaWidthBit | (tempCaliInfo.InStaHeightBit << 4));
            values[4] = (byte)((tempCaliInfo.InScaleRatio) & 0xff);
            values[5] = (byte)((tempCaliInfo.InScaleRatio >> 8) & 0xff);
            values[6] = (byte)(tempCaliInfo.InMaxDiff);
            values[7] = (byte)(tempCaliInfo.InHeatBalanceParaR & 0xff);
            values[8] = (byte)((tempCaliInfo.InHeatBalanceParaR >> 8) & 0xff);
            values[9] = (byte)(tempCaliInfo.InHeatBalanceParaG & 0xff);
            values[10] = (byte)((tempCaliInfo.InHeatBalanceParaG >> 8) & 0xff);
            values[11] = (byte)(tempCaliInfo.InHeatBalanceParaB & 0xff);
            values[12] = (byte)((tempCaliInfo.InHeatBalanceParaB >> 8) & 0xff);
            values[13] = (byte)(tempCaliInfo.InTempChangeRate0 & 0xff);
            values[14] = (byte)((tempCaliInfo.InTempChangeRate0 >> 8) & 0xff);
            values[15] = (byte)(tempCaliInfo.InTempChangeRate1 & 0xff);
            values[16] = (byte)((tempCaliInfo.InTempChangeRate1 >> 8) & 0xff);
            values[17] = (byte)(tempCaliInfo.InTempChangeRate2 & 0xff);
            values[18] = (byte)((tempCaliInfo.InTempChangeRate2 >> 8) & 0xff);
            values[19] = (byte)(tempCaliInfo.InTempChangeRate3 & 0xff);
            values[20] = (byte)((tempCaliInfo.InTempChangeRate3 >> 8) & 0xff);
            values[21] = (byte)tempCaliInfo.InTempChangeRateBitbase;
            values[22] = (byte)(tempCaliInfo.InDeltaTempPara & 0xff);
            values[23] = (byte)((tempCaliInfo.InDeltaTempPara >> 8) & 0xff);
            values[24] = (byte)(tempCaliInfo.InTempChangeRatePoit & 0xff);
            values[25] = (byte)((tempCaliInfo.InTempChangeRatePoit >> 8) & 0xff);
            values[26] = (byte)tempCaliInfo.InAplVarMin;
            values[27] = (byte)(tempCaliInfo.InTempIncManualSet & 0xff);
            values[28] = (byte)((tempCaliInfo.InTempIncManualSet >> 8) & 0xff);
            values[29] = 0x08;
            values[30] = (byte)(tempCaliInfo.InHeatBalanceTempBase & 0xff);
            values[31] = (byte)((tempCaliInfo.InHeatBalanceTempBase >> 8) & 0xff);

            //点校颜色损失rgb
            values[43] = (byte)(tempCaliInfo.InLumLossRatioByTempR & 0xff);
            values[44] = (byte)((tempCaliInfo.InLumLossRatioByTempR >> 8) & 0xff);

            values[45] = (byte)(tempCaliInfo.InLumLossRatioByTempG & 0xff);
            values[46] = (byte)((tempCaliInfo.InLumLossRatioByTempG >> 8) & 0xff);

            values[47] = (byte)(tempCaliInfo.InLumLossRatioByTempB & 0xff);
            values[48] = (byte)((tempCaliInfo.InLumLossRatioByTempB >> 8) & 0xff);

            //点校颜色
            values[49] = (byte)(tempCaliInfo.InLumColorCompCoefDataR & 0xff);
            values[50] = (byte)((tempCaliInfo.InLumColorCompCoefDataR >> 8) & 0xff);

            //点校颜色
            values[51] = (byte)(tempCaliInfo.InLumColorCompCoefDataG & 0xff);
            values[52] = (byte)((tempCaliInfo.InLumColorCompCoefDataG >> 8) & 0xff);

            //点校颜色
            values[53] = (byte)(tempCaliInfo.InLumColorCompCoefDataB & 0xff);
            values[54] = (byte)((tempCaliInfo.InLumColorCompCoefDataB >> 8) & 0xff);

            // The R word at 55-56 and the G and B words at 70-73 are read again below when the
            // correction words are built.
            values[55] = (byte)(tempCaliInfo.InLumLossRatio_R & 0xff);
            values[56] = (byte)((tempCaliInfo.InLumLossRatio_R >> 8) & 0xff);

            values[70] = (byte)(tempCaliInfo.InLumLossRatio_G & 0xff);
            values[71] = (byte)((tempCaliInfo.InLumLossRatio_G >> 8) & 0xff);

            values[72] = (byte)(tempCaliInfo.InLumLossRatio_B & 0xff);
            values[73] = (byte)((tempCaliInfo.InLumLossRatio_B >> 8) & 0xff);

            // Byte 80 is fixed at 0x55 here, with no isNcp or IsSwitch choice.
            values[80] = 0x55;
            // After a successful calculation, and when not clearing, the correction words at 74-79
            // reuse the luminance-loss ratios already written at 55-56 and 70-73. Otherwise each
            // channel gets 0x0800.
            if (tempCaliInfo.CalcSuccess && !IsClear)
            {
                int r = tempCaliInfo.InLumLossRatio_R;
                int g = tempCaliInfo.InLumLossRatio_G;
                int b = tempCaliInfo.InLumLossRatio_B;

                values[74] = (byte)(r & 0xff);
                values[75] = (byte)((r >> 8) & 0xff);
                values[76] = (byte)(g & 0xff);
                values[77] = (byte)((g >> 8) & 0xff);
                values[78] = (byte)(b & 0xff);
                values[79] = (byte)((b >> 8) & 0xff);
            }
            else
            {
                values[74] = 0x00;
                values[75] = 0x08;
                values[76] = 0x00;
                values[77] = 0x08;
                values[78] = 0x00;
                values[79] = 0x08;
            }

            // Bytes 7-12 are copied into 62-67 as in SendDataToTemp, followed by InCfgFixedTbase
            // at 68-69.
            values[62] = values[7];
            values[63] = values[8];
            values[64] = values[9];
            values[65] = values[10];
            values[66] = values[11];
            values[67] = values[12];
            values[68] = (byte)(tempCaliInfo.InCfgFixedTbase & 0xff);
            values[69] = (byte)((tempCaliInfo.InCfgFixedTbase >> 8) & 0xff);

            return values;
        }
        #endregion
        /// <summary>
        /// 发送芯片寄存器数据包及画质引擎数据包
        /// </summary>
        void SetSetp1(ChipCommon.Interfaces.IChipCommon chip, ICommunication2 chip2, bool isPublicD = true, List<AbstractEquipment> listEquip = null, bool isBroad = false)
        {
            // With no chip2, the method returns without sending or logging anything.
            if (chip2 != null)
            {
                try
                {
                    List<Block> blocks = null;
                    // The list may come back null. k < blocks?.Count is then false, so the loop
                    // sends nothing instead of throwing. The same null list is still passed to the
                    // image-package builders below.
                    blocks = chip2.GetPackages<Block>();

                    for (int k = 0; k < blocks?.Count; k++)
                    {
                        // Null blocks and blocks whose Data is null or empty are skipped; the rest
                        // are sent in list order.
                        if (blocks[k] != null && blocks[k].Data != null && blocks[k].Data.Length != 0)
                        {
                            // Each block is wrapped by GetPackage with its register address and
                            // timing values and sent with a timeout of 30000. This send comes
                            // before any image package.
                            SendPackage(GetPackage(blocks[k].Data, blocks[k].RegisterAddr, blocks[k].SleepTime, blocks[k].OverTime, blocks[k].AfterOverTime, 0), isPublicD, listEquip, isBroad, 30000);
                        }
                    }

                    //须按当前芯片类型获取芯片属性，不能使用上一次的芯片
                    ChipBaseProp chipInfo = NormalSingleton<ChipManager>.Instance.GetChipBaseProp((ModuleChipType)card.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);
                    // MG2.0 counts as supported only when both the chip's base properties and the
                    // global function list allow it. In that case only the register blocks above
                    // are sent. The chip type comes from the first entry of the card's
                    // ModuleInfos.
                    bool isSupportMg2_0 = chipInfo.SupportMG2_0 && ConstFunctionList.Instance.IsSupportMG20;
                    if (!isSupportMg2_0)
                    {
                        // The frequency version picks one image-package builder: Three, Two, or
                        // Four and Five together. Any other version gets none of these builders
                        // but still sends the image-engine packages below.
                        if (chip.ChipPlugin.VsFreqVersion == FreVerionEnum.Three)
                        {
                            GetImagePackageV3(blocks, chip, chip2, isPublicD, listEquip, isBroad);
                        }
                        else if (chip.ChipPlugin.VsFreqVersion == FreVerionEnum.Two)
                        {
                            GetImagePackageV2(blocks, chip, chip2, isPublicD, listEquip, isBroad, false);
                        }
                        else if (chip.ChipPlugin.VsFreqVersion == FreVerionEnum.Four || chip.ChipPlugin.VsFreqVersion == FreVerionEnum.Five)
                        {
                            GetImagePackageV2_1(blocks, isPublicD, listEquip, isBroad, false);
                        }

                        //image
                        var vs = ChipCommon.Factory.ImageEngineHelper.GetImageEnginePackage<Block>(CommonConstValue.Instance.ReceiverCardInstance, chip.FrequencyDefaults[chip.SelectIndex]);
                        // The image-engine packages are built from the receiver-card singleton and
                        // the chip's frequency default at SelectIndex. They are sent with the same
                        // wrapping and timeout as the register blocks, and a null list sends
                        // nothing.
                        for (int k = 0; k < vs?.Count; k++)
                        {
                            SendPackage(GetPackage(vs[k].Data, vs[k].RegisterAddr, vs[k].SleepTime, vs[k].OverTime, vs[k].AfterOverTime, 0), isPublicD, listEquip, isBroad, 30000);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception stops the remaining sends. Only its message is logged, at Info
                    // level, and the caller gets no sign of the failure.
                    LogHelper.WriteLog(new MsgInfo
                    {
                        Caption = "YM>>设置场频自适应SetSetp1",
                        Content = ex.Message,
                        ErrLevel = ErrLevel.Info
                    });
                }
            }
        }
    }
}
