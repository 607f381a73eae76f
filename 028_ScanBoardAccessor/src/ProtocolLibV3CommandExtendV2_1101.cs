/*
 * Writes image-quality and frequency-control register data to the card through GetPackage and
 * SendPackage, and every send here passes along the same isPublicD, listEquip and isBroad routing
 * flags. GetImagePackageV2_1 walks the precise grayscale coefficient sets of the selected mode.
 * For each set it picks an engine status from which coefficient arrays hold nonzero bytes, then
 * writes that set's parameter, coefficient and lookup windows at offsets that advance by 0x2000
 * per set. SetSetp1WithoutImageEngineboot replays stored chip blocks minus an exclusion list and,
 * when the MG20 link is off, calls that writer in magnitude-only mode. SetSetp2 and
 * SetFreqDataErasure write the 0x010000C1 register that step 1 skips, and SetImageQulitySwitch and
 * SetMGMagicGray set link, switch and gamma registers.
 */
using Common.ImageQuality.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using ChipCommon.Enums;
using ChipCommon.Interfaces;
using Common.ImageQuality.CommonData;
using Common.Params;
using Common.Public.Enums;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ChipManager;
using Nova.SampleFrameWork.Common;
using Singleton;
using Nova.SILayer.HardwareWrapper;
using SelnoTor.Bin;
using ProtocalLibComomon;
using ScanBoardAccessor.Opration;
using SI.ControllerMode.Equipment;

namespace ScanBoardAccessor
{
    /// <summary>
    /// 71 07协议封装扩展1指令
    /// </summary>
    public partial class ProtocolLibV3Command : IParamCommand
    {
        #region 其它方法

        /// <summary>
        /// 获取磁场图像数据包V2的方法
        /// </summary>
        public void GetImagePackageV2_1(List<Block> fieldBlocks, bool isPublicD = true,
            List<AbstractEquipment> listEquip = null, bool isBroad = false,bool isOnlySendMagnitude = false)
        {
            #region 局部变量

            //磁场系数
            if (CommonConstValue.Instance.ReceiverCardInstance.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList == null || CommonConstValue.Instance.ReceiverCardInstance.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList.Count == 0)
            {
                // With no calibration coefficients at all, nothing is sent, not even the per-set
                // gray-depth byte written at the end of the loop.
                return;
            }

            // The coefficient set is chosen by matching ModeName against the mode string at
            // SelectChipModelIndex; Find yields null when no mode matches, which the next check
            // turns into an early return.
            OneMutiModePreciseGrayscaleCoef preOneModePrecise = CommonConstValue.Instance.ReceiverCardInstance.MutiModeCalibrationInfo?.PreciseGrayscaleCoefsList.Find(item => item.ModeName == CommonConstValue.Instance.ReceiverCardInstance.Modes[CommonConstValue.Instance.ReceiverCardInstance.SelectChipModelIndex]);
            List<PreciseGrayscaleCoef> fieldPrecise = preOneModePrecise?.PreciseGrayscaleCoefsList;

            if (fieldPrecise == null || fieldPrecise.Count == 0)
            {
                return;
            }

            // These initial buffers are only placeholders: every branch that sends them first
            // reallocates them at the size that branch needs.
            byte[] regBuffer1 = new byte[2048];//R
            byte[] regBuffer2 = new byte[2048];//G
            byte[] regBuffer3 = new byte[2048];//B
            byte[] regBuffer4 = new byte[512];//R
            byte[] regBuffer5 = new byte[512];//G
            byte[] regBuffer6 = new byte[512];//B
            byte[] regMagnitud = new byte[16];
            byte[] regMagnitud2= new byte[12];
            // Offsets below are relative to setRegAddr or 0x37000000 and all advance together at
            // the end of each loop pass, so set i lands 0x2000 * i bytes above set 0.
            uint CEXCFF_BIT_R_reg = 0x800;
            // The G coefficient window starts at the instance field _defaultBrightGain rather than
            // a fixed constant, so moving that field moves where G data is written.
            uint CEXCFF_BIT_Factor_reg = _defaultBrightGain;
            uint CEXCFF_BIT_B_reg = 0x1800;
            uint k_rf_reg = 0;
            uint QZoolxy_gama_sel_reg = 0x201;
            uint HFF_Extend_PoweroOn_reg = 0x200;
            uint magnitud_reg2 = 0x215;
            uint setRegAddr = 0x37000000;
            // Stride between coefficient sets; it also locates set i's readback block at
            // 0x37000000 + 0x2000 * i in the lookup below.
            uint cupReg_step_size = 0x2000;

            byte[] reg_RR = new byte[16];
            byte[] reg_RR2 = new byte[5];
            byte[] clrBuffer = new byte[1];

            uint QZool1_reg = 0x214;
            uint MinExtreInWaitMux_reg = 0x222;

            // Driver chip type is taken from the first module only; its XBitHighValidEn decides
            // whether 0x80 is added to the gray-depth bytes.
            ChipXBitData chipXBitD = NormalSingleton<ChipManager>.Instance.GetChipXBitData((ModuleChipType)card.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);

            #endregion



            //1.取出R,G,B三种颜色的磁场数据
            List<Block> blockListCopy = new List<Block>();
            // Null entries are dropped so the FirstOrDefault lookup below can read RegisterAddr
            // without a null check.
            foreach (var block in fieldBlocks)
            {
                if (block != null)
                    blockListCopy.Add(block);
            }

            if (fieldPrecise != null && fieldPrecise.Count != 0)
            {

                //2.数据发送
                for (int i = 0; i < fieldPrecise.Count; i++)
                {
                    // Capability values are the defaults; they are replaced when the card's own
                    // block for this set is long enough to hold bytes 0x200 to 0x20B.
                    int grayDepth = (int)CommonConstValue.Instance.ReceiverCardInstance.ConstData.CapabilityParam.GrayDepth;
                    int maxGamma = (int)CommonConstValue.Instance.ReceiverCardInstance.ConstData.CapabilityParam.MaxGamma;

                    if (blockListCopy != null)
                    {
                        var blockTemp = blockListCopy.FirstOrDefault(block=>block.RegisterAddr== 0x37000000+ cupReg_step_size*i);
                        if (blockTemp != null && blockTemp.Data.Length > 0x20b)
                        {
                            // These offsets mirror the 12-byte parameter window written in status
                            // 1 at offset 0x200: byte 0x200 is gray depth with the 0x80 flag
                            // masked off, and 0x20A/0x20B hold maxGamma low then high, e.g. 0x34,
                            // 0x12 gives 0x1234.
                            grayDepth = blockTemp.Data[0x200] & 0x7f;
                            maxGamma = (blockTemp.Data[0x20b] << 8) + blockTemp.Data[0x20a];
                        }
                    }


                    int imageEngineStatusNow = 0;//调色空间模式
                    // The card's current link value is the fallback; it survives only when status
                    // 1 branch is not taken, Magnitude has nonzero data and no nonzero G entry is
                    // found.
                    imageEngineStatusNow = fieldPrecise == null ? 0 : ImageEngineHelper.GetCurrentImageLinkFromCard();
                    // IsAreAllZero is true only for a non-null array holding at least one nonzero
                    // byte. Nonzero 24-bit magnitude selects status 4, or 0 when BGrayCoefData is
                    // null.
                    if (IsAreAllZero(fieldPrecise[i].Magnitude24bit))
                    {
                        if (fieldPrecise[i].BGrayCoefData == null)
                        {
                            imageEngineStatusNow = 0; //关闭所有开关
                        }
                        else
                        {
                            
                            imageEngineStatusNow = 4;

                        }
                    }
                    else if (IsAreAllZero(fieldPrecise[i].BGrayCoefData))
                    {
                        // Nonzero B coefficients without 24-bit magnitude select status 1, the
                        // 2048-byte coefficient path with a 12-byte parameter window.
                        imageEngineStatusNow = 1;
                    }
                    else if (!IsAreAllZero(fieldPrecise[i].Magnitude))//18bit情况下给0 
                    {
                        // Reached when Magnitude is null or all zero; status 0 sends no tables,
                        // only the gray-depth byte after the branches.
                        imageEngineStatusNow = 0;
                    }
                    else if (fieldPrecise[i].GGray24bitCoefData != null)
                    {
                        // Scans from the top entry down to find the highest nonzero G pair,
                        // reading bytes 2j and 2j+1, so the array must hold at least 4096 bytes.
                        for (int j = 2047; j >= 0; j--)
                        {
                            if ((fieldPrecise[i].GGray24bitCoefData[j * 2] + (fieldPrecise[i].GGray24bitCoefData[j * 2 + 1] << 4)) > 0)
                            {
                                // The highest nonzero index decides the lookup size: above 1117
                                // gives status 3 (512-byte lookups), otherwise status 2 (256-byte
                                // lookups).
                                imageEngineStatusNow = j > 1117 ? 3 : 2;
                                break;
                            }

                        }
                    }


                    if (imageEngineStatusNow == 2 || imageEngineStatusNow == 3)
                    {
                        // Both cases leave 1978 coefficient bytes for the 2048-byte buffers: 2234
                        // - 256 and 2490 - 512.
                        int length = imageEngineStatusNow == 2 ? 256 : 512;
                        int length1 = imageEngineStatusNow == 2 ? 2234 : 2490;
                        regBuffer1 = new byte[2048];//R
                        regBuffer2 = new byte[2048];//G
                        regBuffer3 = new byte[2048];//B
                        regBuffer4 = new byte[length];//R
                        regBuffer5 = new byte[length];//G
                        regBuffer6 = new byte[length];//B
                        regMagnitud = new byte[9];
                        byte magnitude_mul = 0;

                        if (fieldPrecise[i].RGray24bitCoefData != null && fieldPrecise[i].GGray24bitCoefData != null && fieldPrecise[i].BGray24bitCoefData != null)
                        {
                            // Each 24-bit array is split: its first length bytes go to the small
                            // lookup buffer, the next 1978 bytes to the large coefficient buffer.
                            Array.Copy(fieldPrecise[i].RGray24bitCoefData, 0, regBuffer4, 0, length);
                            Array.Copy(fieldPrecise[i].RGray24bitCoefData, length, regBuffer1, 0, length1 - length);

                            Array.Copy(fieldPrecise[i].GGray24bitCoefData, 0, regBuffer5, 0, length);
                            Array.Copy(fieldPrecise[i].GGray24bitCoefData, length, regBuffer2, 0, length1 - length);

                            Array.Copy(fieldPrecise[i].BGray24bitCoefData, 0, regBuffer6, 0, length);
                            Array.Copy(fieldPrecise[i].BGray24bitCoefData, length, regBuffer3, 0, length1 - length);
                        }


                        // Byte 8 of Magnitude is kept as a separate multiplier before
                        // regMagnitud[8] is overwritten with the link code.
                        if (fieldPrecise[i].Magnitude != null)
                        {
                            Array.Copy(fieldPrecise[i].Magnitude, 0, regMagnitud, 0, 9);
                            magnitude_mul = fieldPrecise[i].Magnitude[8];

                        }
                        // Byte 8 carries the link code, 0x07 for status 2 and 0x17 for status 3,
                        // the same pair SetMGMagicGray writes as 20- and 22-bit link modes.
                        regMagnitud[8] = (byte)(imageEngineStatusNow == 2 ? 0x07 : 0x17);

                        //发送亮度及帧参数
                        SendPackage(GetPackage(regMagnitud, setRegAddr + QZoolxy_gama_sel_reg, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                        SendPackage(GetPackage(new byte[] { magnitude_mul }, setRegAddr+ magnitud_reg2, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                        // With isOnlySendMagnitude set, only the two parameter writes above and
                        // the gray-depth byte below reach the card; coefficient tables are left
                        // untouched.
                        if (!isOnlySendMagnitude)
                        {
                            SendPackage(GetPackage(regBuffer1, 0x37000000 + CEXCFF_BIT_R_reg, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                            SendPackage(GetPackage(regBuffer2, 0x37000000 + CEXCFF_BIT_Factor_reg, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                            SendPackage(GetPackage(regBuffer3, 0x37000000 + CEXCFF_BIT_B_reg, 0, 0, 0, 0), isPublicD, listEquip, isBroad);

                            // The three lookup windows sit 0x200 apart, which fits both the 256-
                            // and the 512-byte lookup sizes.
                            SendPackage(GetPackage(regBuffer4, 0x37403100 + k_rf_reg, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                            SendPackage(GetPackage(regBuffer5, 0x37403100 + k_rf_reg + 0x200, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                            SendPackage(GetPackage(regBuffer6, 0x37403100 + k_rf_reg + 0x400, 0, 0, 0, 0), isPublicD, listEquip, isBroad);

                        }
                    }
                    else if (imageEngineStatusNow == 1)//20,22
                    {
                        regBuffer1 = new byte[2048];//R
                        regBuffer2 = new byte[2048];//G
                        regBuffer3 = new byte[2048];//B
                        // Layout: byte 0 gray depth, bytes 1 to 9 Magnitude, bytes 0x0A and 0x0B
                        // maxGamma, 12 bytes written from offset 0x200.
                        regMagnitud2 = new byte[9+3];//V2

                        Array.Copy(fieldPrecise[i].Magnitude, 0, regMagnitud2, 1, 9);

                        // Coefficient arrays are copied at their own length, so each must be at
                        // most 2048 bytes to fit its buffer.
                        Array.Copy(fieldPrecise[i].RGrayCoefData, 0, regBuffer1, 0, fieldPrecise[i].RGrayCoefData.Length);
                        Array.Copy(fieldPrecise[i].GGrayCoefData, 0, regBuffer2, 0, fieldPrecise[i].GGrayCoefData.Length);
                        Array.Copy(fieldPrecise[i].BGrayCoefData, 0, regBuffer3, 0, fieldPrecise[i].BGrayCoefData.Length);

                        // Example: grayDepth 16 gives 0x10, or 0x90 when the chip's
                        // XBitHighValidEn is set.
                        regMagnitud2[0x00] = (chipXBitD.XBitHighValidEn > 0 ? (byte)(grayDepth + 0x80) : (byte)grayDepth);
                        regMagnitud2[0x0A] = (byte)(maxGamma & 0xFF);
                        regMagnitud2[0x0B] = (byte)((maxGamma >> 8) & 0xFF);

                        //发送亮度及帧参数
                        SendPackage(GetPackage(regMagnitud2, setRegAddr + HFF_Extend_PoweroOn_reg, 0, 0, 0, 0), isPublicD, listEquip, isBroad);

                        if (!isOnlySendMagnitude)
                        {
                            SendPackage(GetPackage(regBuffer1, 0x37000000 + CEXCFF_BIT_R_reg, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                            SendPackage(GetPackage(regBuffer2, 0x37000000 + CEXCFF_BIT_Factor_reg, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                            SendPackage(GetPackage(regBuffer3, 0x37000000 + CEXCFF_BIT_B_reg, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                        }

                    }
                    else if (imageEngineStatusNow == 4)//encoder
                    {
                        regBuffer1 = new byte[2048];//R
                        regBuffer2 = new byte[2048];//G
                        regBuffer3 = new byte[2048];//B
                        regBuffer4 = new byte[256];//R
                        regBuffer5 = new byte[256];//G
                        regBuffer6 = new byte[256];//B
                        reg_RR =new byte[9];
                        reg_RR2 =new byte[9+3];
                        int length1 = 1006;

                        // Magnitude24bit must hold at least 21 bytes: bytes 0 to 8 go to offset
                        // 0x201, bytes 9 to 20 to offset 0x215.
                        Array.Copy(fieldPrecise[i].Magnitude24bit, 0, reg_RR, 0, 9);
                        Array.Copy(fieldPrecise[i].Magnitude24bit, 9, reg_RR2,0,12);
                        
                        // Only the first 1006 bytes of each 24-bit coefficient array are sent; the
                        // rest of each 2048-byte window is zero.
                        Array.Copy(fieldPrecise[i].RGray24bitCoefData, 0, regBuffer1, 0, length1);
                        Array.Copy(fieldPrecise[i].GGray24bitCoefData, 0, regBuffer2, 0, length1);
                        Array.Copy(fieldPrecise[i].BGray24bitCoefData, 0, regBuffer3, 0, length1);


                        // 192 bytes of each PWM lookup fill the start of a 256-byte window; the
                        // remaining 64 bytes go out as zeros.
                        Array.Copy(fieldPrecise[i].Pwm_LutR, 0, regBuffer4, 0, 192);
                        Array.Copy(fieldPrecise[i].Pwm_LutG, 0, regBuffer5, 0, 192);
                        Array.Copy(fieldPrecise[i].Pwm_LutB, 0, regBuffer6, 0, 192);
                        // The model array itself is sent as is, with its own length, to offset
                        // 0x214.
                        clrBuffer = fieldPrecise[i].Quantilize_Model;

                        
                        //发送亮度及帧参数
                        SendPackage(GetPackage(reg_RR, setRegAddr + QZoolxy_gama_sel_reg, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                        SendPackage(GetPackage(reg_RR2, setRegAddr + magnitud_reg2, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                        if (!isOnlySendMagnitude)
                        {
                            SendPackage(GetPackage(regBuffer1, 0x37000000 + CEXCFF_BIT_R_reg, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                            SendPackage(GetPackage(regBuffer2, 0x37000000 + CEXCFF_BIT_Factor_reg, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                            SendPackage(GetPackage(regBuffer3, 0x37000000 + CEXCFF_BIT_B_reg, 0, 0, 0, 0), isPublicD, listEquip, isBroad);

                            SendPackage(GetPackage(regBuffer4, 0x37403100 + k_rf_reg, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                            SendPackage(GetPackage(regBuffer5, 0x37403100 + k_rf_reg + 0x200, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                            SendPackage(GetPackage(regBuffer6, 0x37403100 + k_rf_reg + 0x400, 0, 0, 0, 0), isPublicD, listEquip, isBroad);

                            SendPackage(GetPackage(clrBuffer, setRegAddr + QZool1_reg, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                        }

                    }

                    // Status 2 to 4 write gray depth plus the set's extension bits, status 0 and 1
                    // write the fixed 0x12; e.g. 14 + 2 gives 0x10. The byte cast keeps only the
                    // low 8 bits.
                    byte xBitvalidEnValue = (byte)((imageEngineStatusNow > 1) ? grayDepth + fieldPrecise[i].GrayExtendBit : 0x12);
                    // The 0x80 flag is added under the same XBitHighValidEn rule as byte 0 of the
                    // status 1 window, giving 0x90 or 0x92 in the examples above.
                    xBitvalidEnValue = (chipXBitD.XBitHighValidEn > 0 ? (byte)(xBitvalidEnValue + 0x80) : xBitvalidEnValue);


                    if (imageEngineStatusNow == 1)
                    {
                        // For status 1 the value is placed at index 2 of a 4-byte write starting
                        // at 0x220, so it lands at 0x222 with the surrounding bytes written as
                        // zero.
                        byte[] regMagnitud2_1 = new byte[4];
                        regMagnitud2_1[2] = xBitvalidEnValue;
                        SendPackage(GetPackage(regMagnitud2_1, setRegAddr + MinExtreInWaitMux_reg-2, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                    }
                    else
                    {
                        // Every other status, including 0, writes the single byte at offset 0x222
                        // alone.
                        SendPackage(GetPackage(new byte[] { xBitvalidEnValue }, setRegAddr + MinExtreInWaitMux_reg, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                    }


                    //自增
                    QZoolxy_gama_sel_reg += cupReg_step_size;
                    // All 0x2000 offsets advance together so set i + 1 writes to the next block;
                    // setRegAddr itself stays fixed.
                    magnitud_reg2 += cupReg_step_size;
                    CEXCFF_BIT_R_reg += cupReg_step_size;
                    CEXCFF_BIT_Factor_reg += cupReg_step_size;
                    CEXCFF_BIT_B_reg += cupReg_step_size;
                    MinExtreInWaitMux_reg += cupReg_step_size;
                    HFF_Extend_PoweroOn_reg += cupReg_step_size;
                    QZool1_reg += cupReg_step_size;
                    // Lookup offsets advance by 0x600, three 0x200 windows, so set 1's R lookup
                    // starts at 0x37403700 right after set 0's B lookup.
                    k_rf_reg += 0x600;
                }
            }
        }

        #endregion

        #region Zip,Creat,Set
        /// <summary>
        /// Returns true only for a non-null array that holds at least one nonzero byte; null and
        /// empty arrays return false.
        /// </summary>
        public static bool IsAreAllZero(byte[] array)
        {
            if (array == null)
            {
                return false;
            }

            // All is true for an empty array, so the negation makes an empty array return false.
            return !array.All(x => x == 0);
        }

        #endregion

        #region 公共指令包操作

        /// <summary>
        /// 发送清空频率数据的数据包
        /// </summary>
        /// <param name="isPublicD">是否公网发送</param>
        /// <param name="listEquip">设备列表</param>
        /// <param name="isBroad">是否广播</param>
        private PackageResult SetFreqDataErasure(IChipCommon chip, bool isPublicD = true,
            List<AbstractEquipment> listEquip = null, bool isBroad = false)
        {
            // Only frequency-capable chips get the write; a null chip or one without frequency
            // support sends nothing.
            if (chip != null && chip.ChipPlugin.IsSupportFrequency)
            {
                // Writes 0x03 to 0x010000C1, one of the registers step 1 excludes from its replay,
                // with 50 in the sleep-time argument position.
                return SendPackage(GetPackage(new byte[] { 0x03 }
                    , 0x010000C1, 50, 0, 0, 0), isPublicD, listEquip, isBroad);
            }

            // When nothing is sent the caller receives the default value of PackageResult rather
            // than a send result.
            return default;
        }

        /// <summary>
        /// 设置第一步数据(置逻辑位置,清显示内容,亮度预刷新) 
        /// </summary>
        /// <param name="isPublicD">是否公网发送</param>
        /// <param name="listEquip">设备列表</param>
        /// <param name="isBroad">是否广播</param>
        private void SetSetp1WithoutImageEngineboot(IChipCommon chip,ICommunication2 chip2, bool isPublicD = true,
            List<AbstractEquipment> listEquip = null, bool isBroad = false)
        {
            if (chip2 == null)
            {
                return;
            }
            // Addresses skipped in the replay; 0x010000C1 among them is written separately by
            // SetFreqDataErasure and SetSetp2.
            var excepts = new List<uint> { 0x21000000, 0x22000000, 0x23000000,
                0x21000000 + 0x0800, 0x22000000  + 0x0800, 0x23000000  + 0x0800,
                0x12000000,
                0x01000011, 0x010000C1,
            };

            // A null chip2 or a null package list ends step 1 before any block or image-engine
            // data is sent.
            var blocks = chip2.GetPackages<Block>();
            if (blocks == null)
            {
                return;
            }
            // The filtered list is also what the coefficient writers receive, so their readback
            // blocks at 0x37000000 + 0x2000 * i remain available.
            blocks = blocks?.Where(w => !excepts.Contains(w.RegisterAddr)).ToList();

            // Blocks go out in stored order with their own sleep, timeout and after-timeout
            // values.
            for (int i = 0; i < blocks.Count; i++)
            {
                SendPackage(GetPackage(blocks[i].Data, blocks[i].RegisterAddr, blocks[i].SleepTime, blocks[i].OverTime,
                    blocks[i].AfterOverTime, 0), isPublicD, listEquip, isBroad);
            }

            var chipProp = NormalSingleton<ChipManager>.Instance.GetChipBaseProp((ModuleChipType)card.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);
            var isImageQlityOpen = ImageEngineHelper.IsMG20Link();

            // Coefficient and image-engine blocks are only written when the MG20 link is off.
            if (!isImageQlityOpen)
            {
                if (chip.ChipPlugin.VsFreqVersion == FreVerionEnum.F69)
                {
                    // F69 chips use GetImagePackageV2, which additionally takes both chip
                    // interfaces.
                    GetImagePackageV2(blocks, chip,chip2, isPublicD, listEquip, isBroad, true);
                }
                else if (chip.ChipPlugin.VsFreqVersion == FreVerionEnum.F71 || chip.ChipPlugin.VsFreqVersion == FreVerionEnum.F73)
                {
                    // F71 and F73 chips use the coefficient writer above with isOnlySendMagnitude
                    // set, so only parameter windows and gray-depth bytes are written here.
                    GetImagePackageV2_1(blocks, isPublicD, listEquip, isBroad, true);
                }

                // Image-engine blocks are built for the current frequency default and filtered
                // with the same exclusion list before sending.
                var newblocks = ChipCommon.Factory.ImageEngineHelper.GetImageEnginePackage<Block>(CommonConstValue.Instance.ReceiverCardInstance, chip.FrequencyDefaults[chip.SelectIndex]);
                newblocks = newblocks?.Where(w => !excepts.Contains(w.RegisterAddr)).ToList();

                for (int i = 0; i < newblocks?.Count; i++)
                {
                    SendPackage(GetPackage(newblocks[i].Data, newblocks[i].RegisterAddr, newblocks[i].SleepTime, newblocks[i].OverTime,
                        newblocks[i].AfterOverTime, 0), isPublicD, listEquip, isBroad);
                }
            }

        }

        /// <summary>
        /// 设置解码参数
        /// </summary>
        private void SetDecodeParam(IChipCommon chip, IDecodeChipCommunication decodeChip = null, bool isPublicD = true,
            List<AbstractEquipment> listEquip = null, bool isBroad = false)
        {
            if (chip?.CodeChipList != null && chip.CodeChipList.Count > 0)
            {
                // The code chip is picked with the same SelectIndex used for FrequencyDefaults; if
                // it is not an ICommunication2 its blocks are skipped.
                ICommunication2 decodceChip2 = chip.CodeChipList[chip.SelectIndex] as ICommunication2;
                if (decodceChip2 != null)
                {
                    var decodeBlocks = decodceChip2.GetPackages<Block>();
                    for (int i = 0; i < decodeBlocks?.Count; i++)
                    {
                        SendPackage(GetPackage(decodeBlocks[i].Data, decodeBlocks[i].RegisterAddr,
                            decodeBlocks[i].SleepTime, decodeBlocks[i].OverTime, 0, 0), isPublicD, listEquip, isBroad);
                    }
                }

            }
            // Decoder parameter lists are only sent when a decode chip is given and
            // multi-frequency decode parameters are enabled.
            if (decodeChip == null || !ConstFunctionList.Instance.IsMutiFreDecodeParam)
                return;//解码器透传列表

            // An empty or null list returns early, so InitParam below runs only after at least one
            // block was sent.
            List<Block> decodeParamBlocks = decodeChip.GetDecodeParamPackages<Block>();
            if (decodeParamBlocks == null || decodeParamBlocks.Count == 0)
            {
                return;
            }

            for (int i = 0; i < decodeParamBlocks.Count; i++)
            {
                SendPackage(GetPackage(decodeParamBlocks[i].Data, decodeParamBlocks[i].RegisterAddr,
                    decodeParamBlocks[i].SleepTime, decodeParamBlocks[i].OverTime, 0, 0), isPublicD, listEquip, isBroad);
            }

            // Moves the chip to Step3 once its decode parameters are on the card.
            chip.InitParam(TransferState.Step3);
        }

        /// <summary>
        /// 设置第二步数据(频率控制 字段就绪)只有8009用，8009之后直接在解码配置，扫描板直接勾选写死0001字段就绪，不设置频率控制
        /// </summary>
        /// <param name="isPublicD">是否公网发送</param>
        /// <param name="listEquip">设备列表</param>
        /// <param name="isBroad">是否广播</param>
        private void SetSetp2(IChipCommon chip, bool isPublicD = true,
            List<AbstractEquipment> listEquip = null, bool isBroad = false)
        {


            // A null chip or a chip without frequency support gets no frequency-control writes.
            if (chip == null || !chip.ChipPlugin.IsSupportFrequency)
            {
                return;
            }

            // Matches on either the chip's numeric version compared with F71, or the plugin's enum
            // version.
            if (chip.VsFreqVersion == (double)FreVerionEnum.F71 ||
                chip.ChipPlugin.VsFreqVersion == FreVerionEnum.F67 ||
                chip.ChipPlugin.VsFreqVersion == FreVerionEnum.F71 ||
                chip.ChipPlugin.VsFreqVersion == FreVerionEnum.F73 ||
                chip.ChipPlugin.VsFreqVersion == FreVerionEnum.F69)
            {
                // The two writes must stay in this order: 1 then 0 on 0x010000C1, with timeouts of
                // 8000 and then 5000 and 100 in the after-timeout position.
                SendPackage(GetPackage(new byte[] { 1 }//第二步还要重初始化频率控制模块。但频率中间数据放在第三步，这样写是为了防止将第三步数据过滤了
                    , 0x010000C1, 0, 8000, 100, 0), isPublicD, listEquip, isBroad);
                // A new one-byte array is a single zero byte.
                SendPackage(GetPackage(new byte[1]
                    , 0x010000C1, 0, 5000, 100, 0), isPublicD, listEquip, isBroad);
            }
        }

        /// <summary>
        /// 设置图像质量开关20(磁场开关,RGB系数开关) 22(RGB22Bit开关)
        /// </summary>
        /// <param name="isNCP"></param>
        /// <param name="isPublicD"></param>
        /// <param name="listEquip"></param>
        /// <param name="isBroad"></param>
        /// <param name="isMode"></param>
        private void SetImageQulitySwitch(bool isNCP, bool isPublicD = true, List<AbstractEquipment> listEquip = null, bool isBroad = false,bool isMode = false)
        {
            // Without a card or any image-quality chips, neither the switch writes nor the
            // color-space byte are sent.
            if (card == null || card.ChipListImageQuality == null || card.ChipListImageQuality.Count == 0)
            {
                return;
            }

            SetImageQuality20(isNCP, isPublicD, listEquip, isBroad, isMode);
            // The link status is read after SetImageQuality20, so it reflects the state that call
            // leaves.
            int imageQlityStatusNow = ImageEngineHelper.GetCurrentImageLinkFromCard();

            //发送调色空间模式到扫描板
            if (imageQlityStatusNow <=1)
            {
                // Link status 0 or 1 writes 0x00 to the color-space register; any higher status
                // writes 0x58.
                SendPackage(GetPackage(new byte[] { 0x00 }, 0x0200019D, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
            }
            else
            {
                SendPackage(GetPackage(new byte[] { 0x58 }, 0x0200019D, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
            }
        }

        /// <summary>
        /// 设置系数开关内容20(磁场开关,RGB系数开关) 22(RGB22Bit开关)
        /// </summary>
        /// <param name="isNCP"></param>
        /// <param name="isSendScanCBB"></param>
        /// <param name="isPublicD"></param>
        /// <param name="listEquip"></param>
        /// <param name="isBroad"></param>
        /// <param name="isMode"></param>
        private void SetMGMagicGray(bool isNCP, bool isSendScanCBB, bool isPublicD = true, List<AbstractEquipment> listEquip = null, bool isBroad = false, bool isMode = false)
        {
            // Image quality counts as open only when both the Xbit and gray-coefficient switches
            // are on; it drives the 0x80 flags and the final gray-depth choice.
            bool imageQlityIsOpen = ON_OFF_State.Instance.IsXbitEN && ON_OFF_State.Instance.IsGrayCoefficientEN;
            byte linkmode = 0;
            // 20-bit link takes precedence over 22-bit when both are supported; neither leaves
            // link mode 0.
            if (Common.Params.ConstFunctionList.Instance.IsSupport20BitLink)
            {//20Link 
                linkmode = 0x7;
            }
            else if (Common.Params.ConstFunctionList.Instance.IsSupport22BitLink)
            {//22Link 
                linkmode = 0x17;
            }
            // Link mode and the 0x80/0x00 open flag are written to this pair of addresses, and to
            // the 0x02000A09/0x02000A0D pair only when isSendScanCBB is set.
            SendPackage(GetPackage(new byte[] { linkmode }, 0x020001E2, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
            SendPackage(GetPackage(new byte[] { (byte)(imageQlityIsOpen ? 0x80 : 0x00) }, 0x0200017C, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
            if (isSendScanCBB)
            {
                SendPackage(GetPackage(new byte[] { linkmode }, 0x02000A09, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
                SendPackage(GetPackage(new byte[] { (byte)(imageQlityIsOpen ? 0x80 : 0x00) }, 0x02000A0D, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
            }

            // 0x3 or 0x00 follows the gray-coefficient switch alone.
            SendPackage(GetPackage(new byte[] { (byte)(ON_OFF_State.Instance.IsGrayCoefficientEN ? 0x3 : 0x00) }, 0x02000172, 0, 0, 0, 0), isPublicD, listEquip, isBroad);

            // 0x65 and 0x64 differ only in bit 0, which follows the Xbit switch.
            SendPackage(GetPackage(new byte[] { (byte)(ON_OFF_State.Instance.IsXbitEN ? 0x65 : 0x64) }, 0x0200019C, 0, 0, 0, 0), isPublicD, listEquip, isBroad);

            //发送调色空间模式到扫描板
            SendPackage(GetPackage(new byte[] { 0x58 }, 0x0200019D, 0, 0, 0, 0), isPublicD, listEquip, isBroad);

            // The chip is taken from ChipList by the selected model index, and its frequency
            // default by the chip's own SelectIndex.
            int freIndex = card.SelectChipModelIndex;
            ChipCommon.Interfaces.IChipCommon chip = card.ChipList[freIndex] as ChipCommon.Interfaces.IChipCommon;
            var fre = chip.FrequencyDefaults[chip.SelectIndex];
            // Fixed frequencies use FixedValue; any other type uses the top of the range to find
            // the matching collect info.
            float binFre = fre.FrequencyType == FrequencyTypeEnum.Fixed ? fre.FixedValue : fre.RangeValueMax;

            var cutCoef = ImageEngineHelper.FindImageCollectInfoByFrequecy(card, binFre);

            ChipXBitData chipXBitD = NormalSingleton<ChipManager>.Instance.GetChipXBitData((ModuleChipType)card.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);
            int maxGray = (int)card.ConstData.CapabilityParam.GrayDepth;
            // A stored PAM/PWM gray depth of 0, or no collect info, falls back to a value computed
            // from the card.
            int grayDepth = cutCoef?.MagicGrayInfo?.PAMPWMGrayDepth ?? 0;
            if (grayDepth == 0)
            {
                // Null MG20 data yields 0 for both PAM bounds, so the log term below becomes
                // log2(1) = 0.
                var maxPamTime = CommonConstValue.Instance?.ReceiverCardInstance?.ConstData?.MG20Param?.MaxPam?.Max() ?? 0;//得到PWM_PAM值
                var minPamTime = CommonConstValue.Instance?.ReceiverCardInstance?.ConstData?.MG20Param?.MinPam?.Min() ?? 0;
                var chip0 = CommonConstValue.Instance?.ReceiverCardInstance?.ChipList?.FirstOrDefault() as ITBSChipCommon;
                // PAM widening applies only when the first chip is an ITBSChipCommon reporting PAM
                // open; otherwise plain capability gray depth is used.
                if (chip0 != null && chip0.IsPAMOpen())
                {
                    // Adds whole bits for the PAM ratio: maxPam 15, minPam 0 gives log2(16) = 4,
                    // so gray depth 14 becomes 18; maxPam 7, minPam 1 gives log2(4) = 2.
                    grayDepth = (int)card.ConstData.CapabilityParam.GrayDepth + (int)Math.Ceiling(Math.Log((maxPamTime + 1d) / (minPamTime + 1d), 2));
                }
                else
                {
                    grayDepth = (int)card.ConstData.CapabilityParam.GrayDepth;

                }
            }

            // Extension bits from the collect info are added, or 0 when none was found; the byte
            // cast keeps only the low 8 bits.
            byte GrayDepth_END = (byte)(grayDepth + (cutCoef?.GrayExtendBit ?? 0));

            //22Link需要发送Gamma表
            var gammaTable = GammaOperate.Get22BitV2GammaTable(chipXBitD.XBitHighValidEn == 0, card.ConstData.CapabilityParam.MaxGamma, GrayDepth_END, card.VarData.DisplayParam.Gamma.RGammaInfo.Value, card.VarData.DisplayParam.GammaLumRatio).GammaTable;
            // The first gamma argument is true when the chip's XBitHighValidEn is 0; a null table
            // skips both the gamma write and the gray-depth write below.
            if (gammaTable != null)
            {
                // Each 32-bit entry is split: the low 16 bits go to gammat and the high 16 bits to
                // gamma22bit, both low byte first.
                byte[] gammat = new byte[gammaTable.Length * 2];
                byte[] gamma22bit = new byte[gammaTable.Length * 2];
                for (int i = 0; i < gammaTable.Length; i++)
                {
                    // Example: entry 0x00012345 gives gammat bytes 0x45, 0x23 and gamma22bit bytes
                    // 0x01, 0x00.
                    gammat[i * 2] = (byte)gammaTable[i];
                    gammat[i * 2 + 1] = (byte)(gammaTable[i] >> 8);
                    gamma22bit[i * 2] = (byte)(gammaTable[i] >> 16);
                    gamma22bit[i * 2 + 1] = (byte)(gammaTable[i] >> 24);
                }

                // The same low table is sent for all three of the first tuple slots and the same
                // high table for the last three, with 30000 as the final argument.
                Set18BitGammaTable(new Tuple<byte[], byte[], byte[], byte[], byte[], byte[]>(gammat, gammat, gammat, gamma22bit, gamma22bit, gamma22bit),
                    isPublicD, listEquip, isBroad, 30000);

                // Writes the extended gray depth when image quality is open, otherwise the
                // capability gray depth.
                SendPackage(GetPackage(new byte[] { (byte)(imageQlityIsOpen ? GrayDepth_END : maxGray) }, 0x02000025, 0, 0, 0, 0), isPublicD, listEquip, isBroad);
            }

        }
        #endregion
    }
}
