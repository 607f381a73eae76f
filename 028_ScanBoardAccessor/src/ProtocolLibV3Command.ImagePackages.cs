/*
 * Sends the precise-grayscale calibration that is stored for the receiver card's selected chip
 * mode down to the card as a series of addressed write packages, each built by GetPackage and sent
 * by SendPackage. Both methods look up the coefficient list whose ModeName matches the selected
 * mode and return early when there is none. For each coefficient set they pick a link mode from
 * which of its arrays are all zero, and that choice overrides the value the card reports.
 * GetImagePackageV3 walks the sets in list order and gives each one its own 0x10000-byte register
 * window. GetImagePackageV2 walks frequency slots, matches each slot to a set by frequency, and
 * writes at the slot's offset plus a PWM table region chosen by the slot index. Both read a
 * gray-depth byte from the caller's field blocks at the matching address; V3 falls back to the
 * card's GrayDepth capability when the byte is missing, while V2 skips any slot that has no usable
 * block.
 */
using Common.ImageQuality.Helper;
using ChipCommon;
using ChipCommon.Interfaces;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.SampleFrameWork.Common;
using Singleton;
using Nova.SILayer.HardwareWrapper;
using SelnoTor;
using SelnoTor.Bin;
using ProtocalLibComomon;
using SI.ControllerMode.Equipment;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ScanBoardAccessor
{
    /// <summary>
    /// 协议库以指令形式开发的通信接收卡命令类
    /// </summary>
    public partial class ProtocolLibV3Command : IParamCommand
    {
        /// <summary>
        /// Writes one coefficient set per register window: set i goes to 0x37000000 + 0x10000*i
        /// plus fixed offsets. Along the way it stamps each set's SelectBitDepth with the computed
        /// gray-extension byte. The isPublicD, listEquip and isBroad arguments are passed unchanged
        /// to every SendPackage call.
        /// </summary>
        public void GetImagePackageV3(List<Block> fieldBlocks, IChipCommon chip,
        ICommunication2 chip2,
        bool isPublicD = true,
        List<AbstractEquipment> listEquip = null, bool isBroad = false)
        {
            // With no calibration at all there is nothing to send, so the method returns before
            // any package is built.
            if (CommonConstValue.Instance.ReceiverCardInstance.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList == null ||
                CommonConstValue.Instance.ReceiverCardInstance.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList.Count == 0)
            {
                return;
            }

            // Find returns null when no entry's ModeName equals the selected mode's name; the
            // null-conditional then leaves the list null, and the check below returns.
            OneMutiModePreciseGrayscaleCoef first =
                CommonConstValue.Instance.ReceiverCardInstance.MutiModeCalibrationInfo?
                .PreciseGrayscaleCoefsList.Find(item => item.ModeName == CommonConstValue.Instance
                .ReceiverCardInstance.Modes[CommonConstValue.Instance.ReceiverCardInstance.SelectChipModelIndex]);
            List<PreciseGrayscaleCoef> _preciseGrayscaleCoefList = first?.PreciseGrayscaleCoefsList;
            if (_preciseGrayscaleCoefList == null || _preciseGrayscaleCoefList.Count == 0)
            {
                return;
            }
            // These are default buffers. Each link-mode branch reallocates the ones it uses, so
            // bytes left from an earlier set never leak into the next set's packages.
            byte[] r_coef_low = new byte[2048];
            byte[] g_coef_low = new byte[2048];
            byte[] b_coef_low = new byte[2048];
            byte[] r_pwm_lut = new byte[512];
            byte[] g_pwm_lut = new byte[512];
            byte[] b_pwm_lut = new byte[512];
            byte[] _bCRG = new byte[16];
            byte[] bCRG_H = new byte[6];
            // The offsets below are relative to 0x37000000 and to window 0; the end of the loop
            // moves all of them forward by 0x10000 per set.
            uint offsetaddr = 0x00000800;//偏移地址为2048
            // The G coefficient block's offset comes from the _defaultBrightGain field rather than
            // a literal, so changing that field moves where G coefficients land.
            uint offsetaddr_G = _defaultBrightGain;//偏移地址为4096
            uint offsetaddr_B = 0x00001800;//偏移地址为6144
            uint offsetaddr_R2 = 0x00003000;// 偏移地址为12288
            uint offsetaddr_G2 = 0x00003200;// 偏移地址为12800
            uint offsetaddr_B2 = 0x00003400;//偏移地址为13312
            uint offsetaddr_H = 0x00002010;//偏移地址为8208
            uint offsetaddr_H2 = 0x00002000;//偏移地址为8192
            byte[] b_gcrg = new byte[16];
            byte[] bgrb_h = new byte[5];
            byte[] ob_mode = new byte[1];
            // Link mode 4 only: the 5 bytes sent at 0x203f fill 0x203f..0x2043, and the single
            // quantize byte at 0x2044 directly follows them.
            uint offsetaddr_H3 = 0x0000203f;
            uint offsetaddr_H4 = 0x00002044;
            uint offsetaddr_H5 = 0x00003000;
            uint offsetaddr_H6 = 0x00003300;
            uint offsetaddr_H7 = 0x00003400;
            // Null entries are dropped so the address lookup below never dereferences null; a null
            // fieldBlocks list itself makes the foreach throw.
            List<Block> fieldBlocksList = new List<Block>();
            foreach (var item in fieldBlocks)
            {
                if (item != null)
                {
                    fieldBlocksList.Add(item);
                }
            }
            if (_preciseGrayscaleCoefList != null && _preciseGrayscaleCoefList.Count != 0)
            {
                for (int i = 0; i < _preciseGrayscaleCoefList.Count; i++)
                {
                    // The starting value is the link mode the card reports. The checks below
                    // replace it in most cases and keep it only when Magnitude24bit and
                    // BGrayCoefData are not all zero but Magnitude is.
                    int linkMode = _preciseGrayscaleCoefList == null
                                   ? 0 :
                                   ImageEngineHelper.GetCurrentImageLinkFromCard();


                    // Override rules: all-zero Magnitude24bit gives mode 4 if BGrayCoefData exists
                    // and 0 if it is null; otherwise all-zero BGrayCoefData gives mode 1;
                    // otherwise a non-zero Magnitude gives mode 0.
                    if (IsAreAllZero(_preciseGrayscaleCoefList[i].Magnitude24bit))
                    {
                        if (_preciseGrayscaleCoefList[i].BGrayCoefData == null)
                        {
                            linkMode = 0;
                        }
                        else
                        {
                            linkMode = 4;
                        }
                    }
                    else if (IsAreAllZero(_preciseGrayscaleCoefList[i].BGrayCoefData))
                    {
                        linkMode = 1;
                    }
                    else if (!IsAreAllZero(_preciseGrayscaleCoefList[i].Magnitude))
                    {
                        linkMode = 0;
                    }

                    int panelData = 0;
                    // 0x80 is added on top of the gray-extension byte when the card's capability
                    // marks the high bit as valid.
                    byte hFineValue = (byte)(CommonConstValue.Instance.ReceiverCardInstance.ConstData.CapabilityParam.IsHighValid ? 0x80 : 0x00);

                    if (fieldBlocksList != null)
                    {
                        // The field block for set i sits at 0x37000020 + 0x10000*i; for example,
                        // set 1 reads the block at 0x37010020.
                        Block fieldAllBlock = fieldBlocksList.FirstOrDefault(block => (long)block.RegisterAddr == 0x37000020 + 0x00010000 * i); //Gray_linkmode_colorgain
                        var chipPackageBasePropHight = NormalSingleton<Nova.DMLayer.Object.ChipManager.ChipManager>.Instance.GetChipBaseProp((ModuleChipType)card.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);
                        // The gray-depth byte sits at index offset*8 of the block data. With an
                        // offset of 2, byte 16 is read, but only when the data is longer than 16
                        // bytes; otherwise the capability GrayDepth is used.
                        var offsetHightNumHight = ChipCommon.Helper.SendPackageHelper.GetV3GrayDepthOffset(card.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);
                        if (fieldAllBlock != null && fieldAllBlock.Data?.Length > offsetHightNumHight * 8)
                        {

                            // Masking with 0x7f drops the high-valid flag bit, so the flag is
                            // added back only through hFineValue.
                            panelData = (int)fieldAllBlock.Data[offsetHightNumHight * 8] & 0x7f;
                        }
                        else
                        {
                            panelData = (int)CommonConstValue.Instance.ReceiverCardInstance.ConstData.CapabilityParam.GrayDepth;
                        }
                    }
                    else
                    {
                        panelData = (int)CommonConstValue.Instance.ReceiverCardInstance.ConstData.CapabilityParam.GrayDepth;
                    }

                    // Only modes 2..4 use the panel depth. For example, depth 14 with
                    // GrayExtendBit 2 and the high flag set gives 16 + 0x80 = 0x90, while modes 0
                    // and 1 always give 0x12 (0x92 with the flag).
                    byte grayAndLightExtensionData = (byte)((linkMode > 1) ? (panelData + _preciseGrayscaleCoefList[i].GrayExtendBit) : 0x12);

                    grayAndLightExtensionData = (byte)(hFineValue + grayAndLightExtensionData);
                    // This writes into the shared calibration object. It must happen before the
                    // header arrays below are built, because they read SelectBitDepth as their
                    // second byte.
                    _preciseGrayscaleCoefList[i].SelectBitDepth = grayAndLightExtensionData;
                    if (linkMode == 2 || linkMode == 3)
                    {
                        // The 24-bit arrays hold the PWM table first and the low coefficients
                        // after it. Both modes leave 2234-256 = 2490-512 = 1978 coefficient bytes,
                        // which fit the 2048-byte buffers.
                        int newCoefNr = linkMode == 2 ? 256 : 512;
                        int oldCoefNr = linkMode == 2 ? 2234 : 2490;
                        r_coef_low = new byte[2048];
                        g_coef_low = new byte[2048];
                        b_coef_low = new byte[2048];
                        r_pwm_lut = new byte[newCoefNr];
                        g_pwm_lut = new byte[newCoefNr];
                        b_pwm_lut = new byte[newCoefNr];
                        _bCRG = new byte[16];
                        // This is a 6-byte header: bit width, bit depth, 0x55 when a start gray
                        // level is checked (0 otherwise), then the R, G and B start levels.
                        bCRG_H = new byte[]
                        {
                            (byte)_preciseGrayscaleCoefList[i].SelectBitWide,
                            (byte)_preciseGrayscaleCoefList[i].SelectBitDepth,
                            (byte)(_preciseGrayscaleCoefList[i].IsCheckStartGrayLevel ? 0x55 : 0x00),
                            (byte)_preciseGrayscaleCoefList[i].SelectGrayLevelR,
                            (byte)_preciseGrayscaleCoefList[i].SelectGrayLevelG,
                            (byte)_preciseGrayscaleCoefList[i].SelectGrayLevelB
                        };
                        // If any of the three 24-bit arrays is null, the coefficient and PWM
                        // buffers stay zero and the zeros are still sent below.
                        if (_preciseGrayscaleCoefList[i].RGray24bitCoefData != null &&
                            _preciseGrayscaleCoefList[i].GGray24bitCoefData != null &&
                            _preciseGrayscaleCoefList[i].BGray24bitCoefData != null)
                        {
                            // Each 24-bit array needs at least oldCoefNr bytes (2234 or 2490), or
                            // Array.Copy throws.
                            Array.Copy(_preciseGrayscaleCoefList[i].RGray24bitCoefData, 0, r_pwm_lut, 0, newCoefNr);
                            Array.Copy(_preciseGrayscaleCoefList[i].RGray24bitCoefData, newCoefNr, r_coef_low, 0, oldCoefNr - newCoefNr);

                            Array.Copy(_preciseGrayscaleCoefList[i].GGray24bitCoefData, 0, g_pwm_lut, 0, newCoefNr);
                            Array.Copy(_preciseGrayscaleCoefList[i].GGray24bitCoefData, newCoefNr, g_coef_low, 0, oldCoefNr - newCoefNr);

                            Array.Copy(_preciseGrayscaleCoefList[i].BGray24bitCoefData, 0, b_pwm_lut, 0, newCoefNr);
                            Array.Copy(_preciseGrayscaleCoefList[i].BGray24bitCoefData, newCoefNr, b_coef_low, 0, oldCoefNr - newCoefNr);
                        }
                        // The first 9 Magnitude bytes fill _bCRG[0..8]; bytes 10..15 stay zero.
                        if (_preciseGrayscaleCoefList[i].Magnitude != null)
                        {
                            Array.Copy(_preciseGrayscaleCoefList[i].Magnitude, 0, _bCRG, 0, 9);
                        }
                        // Original byte 8 is moved to byte 9 so that byte 8 can carry the mode
                        // tag: 0x07 for mode 2 and 0x17 for mode 3.
                        _bCRG[9] = _bCRG[8];
                        _bCRG[8] = (byte)(linkMode == 2 ? 0x07 : 0x17);
                        // There are eight writes per set: header at 0x2010, magnitude at 0x2000,
                        // three coefficient blocks, then three PWM tables at 0x3000/0x3200/0x3400.
                        SendPackage(GetPackage(bCRG_H, 0x37000000 + offsetaddr_H, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                        SendPackage(GetPackage(_bCRG, 0x37000000 + offsetaddr_H2, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                        SendPackage(GetPackage(r_coef_low, 0x37000000 + offsetaddr, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                        SendPackage(GetPackage(g_coef_low, 0x37000000 + offsetaddr_G, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                        SendPackage(GetPackage(b_coef_low, 0x37000000 + offsetaddr_B, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                        SendPackage(GetPackage(r_pwm_lut, 0x37000000 + offsetaddr_R2, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                        SendPackage(GetPackage(g_pwm_lut, 0x37000000 + offsetaddr_G2, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                        SendPackage(GetPackage(b_pwm_lut, 0x37000000 + offsetaddr_B2, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                    }
                    else if (linkMode == 1)
                    {
                        r_coef_low = new byte[2048];
                        g_coef_low = new byte[2048];
                        b_coef_low = new byte[2048];
                        _bCRG = new byte[16];

                        // The mode 1 header has only 4 bytes: width, depth, start-level marker and
                        // a zero, with no per-color start levels.
                        bCRG_H = new byte[]
                        {
                            (byte)_preciseGrayscaleCoefList[i].SelectBitWide,
                            (byte)_preciseGrayscaleCoefList[i].SelectBitDepth,
                            (byte)(_preciseGrayscaleCoefList[i].IsCheckStartGrayLevel ? 0x55 : 0x00),
                            0,
                        };
                        // Unlike modes 2 and 3, Magnitude is copied without a null check, so it
                        // must exist and hold at least 9 bytes here.
                        Array.Copy(_preciseGrayscaleCoefList[i].Magnitude, 0, _bCRG, 0, 9);
                        SendPackage(GetPackage(bCRG_H, 0x37000000 + offsetaddr_H, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                        SendPackage(GetPackage(_bCRG, 0x37000000 + offsetaddr_H2, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                        // Whole coefficient arrays are copied, so each must be non-null and at
                        // most 2048 bytes long; the rest of each buffer stays zero.
                        Array.Copy(_preciseGrayscaleCoefList[i].RGrayCoefData, 0, r_coef_low, 0, _preciseGrayscaleCoefList[i].RGrayCoefData.Length);
                        Array.Copy(_preciseGrayscaleCoefList[i].GGrayCoefData, 0, g_coef_low, 0, _preciseGrayscaleCoefList[i].GGrayCoefData.Length);
                        Array.Copy(_preciseGrayscaleCoefList[i].BGrayCoefData, 0, b_coef_low, 0, _preciseGrayscaleCoefList[i].BGrayCoefData.Length);
                        SendPackage(GetPackage(r_coef_low, 0x37000000 + offsetaddr, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                        SendPackage(GetPackage(g_coef_low, 0x37000000 + offsetaddr_G, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                        SendPackage(GetPackage(b_coef_low, 0x37000000 + offsetaddr_B, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                    }
                    else if (linkMode == 4)
                    {
                        r_coef_low = new byte[2048];
                        g_coef_low = new byte[2048];
                        b_coef_low = new byte[2048];
                        r_pwm_lut = new byte[256];
                        g_pwm_lut = new byte[256];
                        b_pwm_lut = new byte[256];
                        b_gcrg = new byte[16];
                        bgrb_h = new byte[5];

                        bCRG_H = new byte[]
                        {
                            (byte)_preciseGrayscaleCoefList[i].SelectBitWide,
                            (byte)_preciseGrayscaleCoefList[i].SelectBitDepth,
                            (byte)(_preciseGrayscaleCoefList[i].IsCheckStartGrayLevel ? 0x55 : 0x00),
                            (byte)_preciseGrayscaleCoefList[i].SelectGrayLevelR,
                            (byte)_preciseGrayscaleCoefList[i].SelectGrayLevelG,
                            (byte)_preciseGrayscaleCoefList[i].SelectGrayLevelB
                        };

                        // Mode 4 stores 1006 coefficient bytes per color at the start of each
                        // 2048-byte block.
                        int newCoefNr = 1006;

                        // Magnitude24bit must hold at least 21 bytes: the first 16 go to the
                        // 0x2000 block and the next 5 go to 0x203f.
                        Array.Copy(_preciseGrayscaleCoefList[i].Magnitude24bit, 0, b_gcrg, 0, 16);
                        Array.Copy(_preciseGrayscaleCoefList[i].Magnitude24bit, 16, bgrb_h, 0, 5);
                        Array.Copy(_preciseGrayscaleCoefList[i].RGray24bitCoefData, 0, r_coef_low, 0, newCoefNr);
                        Array.Copy(_preciseGrayscaleCoefList[i].GGray24bitCoefData, 0, g_coef_low, 0, newCoefNr);
                        Array.Copy(_preciseGrayscaleCoefList[i].BGray24bitCoefData, 0, b_coef_low, 0, newCoefNr);
                        // Only 192 bytes of each 256-byte PWM table come from the set; the last 64
                        // are sent as zeros.
                        Array.Copy(_preciseGrayscaleCoefList[i].Pwm_LutR, 0, r_pwm_lut, 0, 192);
                        Array.Copy(_preciseGrayscaleCoefList[i].Pwm_LutG, 0, g_pwm_lut, 0, 192);
                        Array.Copy(_preciseGrayscaleCoefList[i].Pwm_LutB, 0, b_pwm_lut, 0, 192);
                        // The quantize-model array is sent as it stands, whatever its length, not
                        // trimmed to the single byte its buffer was sized for.
                        ob_mode = _preciseGrayscaleCoefList[i].Quantilize_Model;
                        // There are ten writes per set: header, two magnitude parts, three
                        // coefficient blocks, three PWM tables spaced 0x300 apart at
                        // 0x3000/0x3300/0x3400, then the quantize byte.
                        SendPackage(GetPackage(bCRG_H, 0x37000000 + offsetaddr_H, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                        SendPackage(GetPackage(b_gcrg, 0x37000000 + offsetaddr_H2, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                        SendPackage(GetPackage(bgrb_h, 0x37000000 + offsetaddr_H3, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                        SendPackage(GetPackage(r_coef_low, 0x37000000 + offsetaddr, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                        SendPackage(GetPackage(g_coef_low, 0x37000000 + offsetaddr_G, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                        SendPackage(GetPackage(b_coef_low, 0x37000000 + offsetaddr_B, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                        SendPackage(GetPackage(r_pwm_lut, 0x37000000 + offsetaddr_H5, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                        SendPackage(GetPackage(g_pwm_lut, 0x37000000 + offsetaddr_H6, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                        SendPackage(GetPackage(b_pwm_lut, 0x37000000 + offsetaddr_H7, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                        SendPackage(GetPackage(ob_mode, 0x37000000 + offsetaddr_H4, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);

                    }
                    // This runs for every set, including mode 0 where nothing was sent, so set i
                    // always lands in window i; for example, set 2's header goes to 0x37000000 +
                    // 0x2010 + 0x20000 = 0x37022010.
                    offsetaddr_H += 0x00010000;
                    offsetaddr_H2 += 0x00010000;
                    offsetaddr_H3 += 0x00010000;

                    offsetaddr += 0x00010000;
                    offsetaddr_G += 0x00010000;
                    offsetaddr_B += 0x00010000;
                    offsetaddr_H5 += 0x00010000;
                    offsetaddr_H6 += 0x00010000;
                    offsetaddr_H7 += 0x00010000;
                    offsetaddr_H4 += 0x00010000;

                    offsetaddr_R2 += 0x00010000;
                    offsetaddr_G2 += 0x00010000;
                    offsetaddr_B2 += 0x00010000;
                }
            }
        }

        /// <summary>
        /// Writes calibration per frequency slot. Each slot has a base offset inside 0x37000000 and
        /// receives the coefficient set whose FixedValue equals the slot's frequency, or a default
        /// set. When isOnlySendMagnitude is true, the coefficient and PWM tables are not sent, but
        /// the magnitude and gray-extension packages still are.
        /// </summary>
        public void GetImagePackageV2(List<Block> fieldBlocks, IChipCommon chip, ICommunication2 chip2, bool isPublicD = true, List<AbstractEquipment> listEquip = null, bool isBroad = false, bool isOnlySendMagnitude = false)
        {
            if (CommonConstValue.Instance.ReceiverCardInstance.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList == null ||
               CommonConstValue.Instance.ReceiverCardInstance.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList.Count == 0)
            {
                return;
            }

            OneMutiModePreciseGrayscaleCoef first =
                CommonConstValue.Instance.ReceiverCardInstance.MutiModeCalibrationInfo?
                .PreciseGrayscaleCoefsList.Find(item => item.ModeName == CommonConstValue.Instance
                .ReceiverCardInstance.Modes[CommonConstValue.Instance.ReceiverCardInstance.SelectChipModelIndex]);
            List<PreciseGrayscaleCoef> _preciseGrayscaleCoefList = first?.PreciseGrayscaleCoefsList;
            if (_preciseGrayscaleCoefList == null || _preciseGrayscaleCoefList.Count == 0)
            {
                return;
            }
            byte[] arrayr_coef_low = new byte[2048];
            byte[] arrayg_coef_low = new byte[2048];
            byte[] arrayb_coef_low = new byte[2048];
            byte[] arrayr_pwm_lut = new byte[512];
            byte[] arrayg_pwm_lut = new byte[512];
            byte[] arrayb_pwm_lut = new byte[512];
            byte[] array_bCRG = new byte[9];
            byte[] array_bCRGHeader = new byte[12];
            byte[] array_offsetaddr_H4 = new byte[21];
            // These offsets are relative to a slot's base: magnitude at 0x1ea (0x17 on
            // XM-frequency chips), its header at 0x547, and the mode 4 quantize byte at 0x546,
            // directly before that header.
            uint offsetaddr_bCRG = 0x000001ea;
            uint offsetaddr_bCRGHeader = 0x00000547;
            uint offsetaddr_H4 = 0x00000546;

            uint SendDataAddrOffset = 0;
            int linkMode = 0;
            // Chip properties come from the driver chip type of the first module only, and every
            // slot uses them.
            Nova.DMLayer.Object.ChipManager.ChipBaseProp chipPackageBaseProp = NormalSingleton<Nova.DMLayer.Object.ChipManager.ChipManager>.Instance.GetChipBaseProp((ModuleChipType)card.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);
            Nova.DMLayer.Object.ChipManager.ChipXBitData chipXBitData = NormalSingleton<Nova.DMLayer.Object.ChipManager.ChipManager>.Instance.GetChipXBitData((ModuleChipType)card.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);
            if (chipPackageBaseProp.IsXMChipFrequency)
            {
                offsetaddr_bCRG = 0x17;
            }
            // A copy is built so that frequencies added below do not change
            // FrequencyAddressOffsetMapping itself.
            Dictionary<float, UInt32> allFrequencyDic = new Dictionary<float, uint>();
            foreach (var freq in FrequencyAddressOffsetMapping.Keys)
            {
                allFrequencyDic.Add(freq, FrequencyAddressOffsetMapping[freq]);
            }
            //非统一的频点，需要进行后续的增加处理
            List<ChipCommon.Model.AddFrequencyModel> unKnowFreqList = chip.FrequencyDefaults
                .FindAll(item => !allFrequencyDic.Keys.Contains(item.FixedValue))?
                .OrderBy(x => x.FixedValue).ToList();
            // Chip default frequencies that are not in the mapping are added in ascending order at
            // 0x1E000 + 0x2800*index. For example, two unknown values 3.5 and 7.2 get 0x1E000 and
            // 0x20800. Repeated FixedValues make Dictionary.Add throw.
            if (unKnowFreqList?.Count > 0)
            {
                int index = 0;
                foreach (ChipCommon.Model.AddFrequencyModel model in unKnowFreqList)
                {
                    allFrequencyDic.Add(model.FixedValue, (UInt32)(0x0001E000 + 0x00002800 * index));
                    index++;
                }
            }

            List<Block> fieldAllBlocksList = new List<Block>();
            foreach (var item in fieldBlocks)
            {
                if (item != null)
                {
                    fieldAllBlocksList.Add(item);
                }
            }
            // The key list is read once so that index i picks the same frequency for both its
            // offset and its FixedValue.
            List<float> allFrequencyList = allFrequencyDic.Keys.ToList();
            // The loop runs the mapping count plus 8 times. For example, a mapping of 4 with 1
            // added frequency gives 12 iterations: 5 keyed slots and 7 extra slots.
            for (int i = 0; i < FrequencyAddressOffsetMapping.Count + 8; i++)
            {
                float fixedFrequency = 0;
                // Slots past the dictionary get offset 0x2800*i (the two terms add up to that),
                // for example 0xC800 for i = 5. Their fixedFrequency stays 0, so they match only a
                // set whose FixedValue is 0.
                if (i < allFrequencyDic.Count)
                {
                    SendDataAddrOffset = allFrequencyDic[allFrequencyList[i]];
                    fixedFrequency = allFrequencyList[i];
                }
                else
                {
                    SendDataAddrOffset = (UInt32)(0x00002800 * allFrequencyDic.Count + (i - allFrequencyDic.Count) * 0x00002800);
                }
                // The field block must sit exactly at the slot's base address.
                Block fieldAllBlock = fieldAllBlocksList.FirstOrDefault(block => block.RegisterAddr == 0x37000000 + SendDataAddrOffset); //Gray_linkmode_colorgain
                // A slot is skipped when it has no field block or when the block's data is 16
                // bytes or shorter, so nothing is written for it.
                if (fieldAllBlock == null || fieldAllBlock.Data?.Length <= 0x10)
                {
                    continue;
                }
                PreciseGrayscaleCoef preciseGrayscaleCoef = null;
                if (_preciseGrayscaleCoefList != null && _preciseGrayscaleCoefList.Count != 0)
                {
                    // Matching uses exact float equality between the slot frequency and
                    // FixedValue, and the first matching set wins.
                    for (int index = 0; index < _preciseGrayscaleCoefList.Count; index++)
                    {
                        if (fixedFrequency == _preciseGrayscaleCoefList[index].FixedValue)
                        {
                            preciseGrayscaleCoef = _preciseGrayscaleCoefList[index];
                            break;
                        }
                    }
                    if (preciseGrayscaleCoef == null)
                    {
                        // A slot with no matching set still gets written, using the default
                        // coefficients from ImageQualityHelper.
                        Nova.SelnoTor.Plugins.ChipCommon.Helper.ImageQualityHelper.GetDefaulePreciseGrayCoef(out preciseGrayscaleCoef);
                    }

                    linkMode = _preciseGrayscaleCoefList == null
                                ? 0 : ImageEngineHelper.GetCurrentImageLinkFromCard();

                    // These are the same override rules as in GetImagePackageV3; the card-reported
                    // mode survives only when Magnitude is all zero while the other two arrays are
                    // not.
                    if (IsAreAllZero(preciseGrayscaleCoef.Magnitude24bit))
                    {
                        if (preciseGrayscaleCoef.BGrayCoefData == null)
                        {
                            linkMode = 0;
                        }
                        else
                        {
                            linkMode = 4;
                        }
                    }
                    else if (IsAreAllZero(preciseGrayscaleCoef.BGrayCoefData))
                    {
                        linkMode = 1;
                    }
                    else if (!IsAreAllZero(preciseGrayscaleCoef.Magnitude))
                    {
                        linkMode = 0;
                    }

                    // The split is the same as in GetImagePackageV3: 256 or 512 PWM bytes first,
                    // then 1978 coefficient bytes.
                    if (linkMode == 2 || linkMode == 3)
                    {
                        int newCoefNr = linkMode == 2 ? 256 : 512;
                        int oldCoefNr = linkMode == 2 ? 2234 : 2490;
                        arrayr_coef_low = new byte[2048];
                        arrayg_coef_low = new byte[2048];
                        arrayb_coef_low = new byte[2048];
                        arrayr_pwm_lut = new byte[newCoefNr];
                        arrayg_pwm_lut = new byte[newCoefNr];
                        arrayb_pwm_lut = new byte[newCoefNr];
                        array_bCRG = new byte[9];

                        if (preciseGrayscaleCoef.RGray24bitCoefData != null &&
                            preciseGrayscaleCoef.GGray24bitCoefData != null &&
                            preciseGrayscaleCoef.BGray24bitCoefData != null)
                        {
                            Array.Copy(preciseGrayscaleCoef.RGray24bitCoefData, 0, arrayr_pwm_lut, 0, newCoefNr);
                            Array.Copy(preciseGrayscaleCoef.RGray24bitCoefData, newCoefNr, arrayr_coef_low, 0, oldCoefNr - newCoefNr);

                            Array.Copy(preciseGrayscaleCoef.GGray24bitCoefData, 0, arrayg_pwm_lut, 0, newCoefNr);
                            Array.Copy(preciseGrayscaleCoef.GGray24bitCoefData, newCoefNr, arrayg_coef_low, 0, oldCoefNr - newCoefNr);

                            Array.Copy(preciseGrayscaleCoef.BGray24bitCoefData, 0, arrayb_pwm_lut, 0, newCoefNr);
                            Array.Copy(preciseGrayscaleCoef.BGray24bitCoefData, newCoefNr, arrayb_coef_low, 0, oldCoefNr - newCoefNr);
                        }
                        if (preciseGrayscaleCoef.Magnitude != null)
                        {
                            Array.Copy(preciseGrayscaleCoef.Magnitude, 0, array_bCRG, 0, 9);
                        }
                        // The original byte 8 is not shifted within the array as in V3; it is sent
                        // on its own to the header offset 0x547, while byte 8 of the magnitude
                        // block carries the 0x07/0x17 mode tag.
                        byte bCRGHeader_offset8 = array_bCRG[8];
                        array_bCRG[8] = (byte)(linkMode == 2 ? 0x07 : 0x17);
                        SendPackage(GetPackage(array_bCRG, 0x37000000 + SendDataAddrOffset + offsetaddr_bCRG, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                        SendPackage(GetPackage(new byte[] { bCRGHeader_offset8 }, 0x37000000 + SendDataAddrOffset + offsetaddr_bCRGHeader, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                        if (!isOnlySendMagnitude)
                        {
                            // Coefficient blocks go to the slot base plus _defaultBrightGain,
                            // 0x1800 and 0x2000.
                            SendPackage(GetPackage(arrayr_coef_low, 0x37000000 + SendDataAddrOffset + _defaultBrightGain, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                            SendPackage(GetPackage(arrayg_coef_low, 0x37000000 + SendDataAddrOffset + 0x00001800, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                            SendPackage(GetPackage(arrayb_coef_low, 0x37000000 + SendDataAddrOffset + 0x00002000, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                            // PWM tables are addressed by loop index i, not by the slot offset.
                            // For example, i = 3 puts R at 0x37403100 + 0x1200 = 0x37404300, and G
                            // and B follow 0x200 and 0x400 later.
                            SendPackage(GetPackage(arrayr_pwm_lut, (uint)(0x37403100 + i * 0x00000600), 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                            SendPackage(GetPackage(arrayg_pwm_lut, (uint)(0x37403300 + i * 0x00000600), 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                            SendPackage(GetPackage(arrayb_pwm_lut, (uint)(0x37403500 + i * 0x00000600), 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                        }
                    }
                    else if (linkMode == 1)
                    {
                        arrayr_coef_low = new byte[2048];
                        arrayg_coef_low = new byte[2048];
                        arrayb_coef_low = new byte[2048];

                        // Whole arrays are copied, so each must be non-null and no longer than
                        // 2048 bytes. Mode 1 sends its magnitude later, through the gray-extension
                        // header.
                        Array.Copy(preciseGrayscaleCoef.RGrayCoefData, 0, arrayr_coef_low, 0, preciseGrayscaleCoef.RGrayCoefData.Length);
                        Array.Copy(preciseGrayscaleCoef.GGrayCoefData, 0, arrayg_coef_low, 0, preciseGrayscaleCoef.GGrayCoefData.Length);
                        Array.Copy(preciseGrayscaleCoef.BGrayCoefData, 0, arrayb_coef_low, 0, preciseGrayscaleCoef.BGrayCoefData.Length);
                        if (!isOnlySendMagnitude)
                        {
                            SendPackage(GetPackage(arrayr_coef_low, 0x37000000 + SendDataAddrOffset + _defaultBrightGain, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                            SendPackage(GetPackage(arrayg_coef_low, 0x37000000 + SendDataAddrOffset + 0x00001800, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                            SendPackage(GetPackage(arrayb_coef_low, 0x37000000 + SendDataAddrOffset + 0x00002000, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                        }
                    }
                    else if (linkMode == 4)
                    {
                        arrayr_coef_low = new byte[2048];
                        arrayg_coef_low = new byte[2048];
                        arrayb_coef_low = new byte[2048];
                        arrayr_pwm_lut = new byte[256];
                        arrayg_pwm_lut = new byte[256];
                        arrayb_pwm_lut = new byte[256];
                        array_bCRG = new byte[9];
                        array_bCRGHeader = new byte[12];
                        byte[] array_offsetaddr_H3 = new byte[1];
                        // Mode 4 uses 1006 coefficient bytes and 192 PWM bytes per color, with the
                        // rest of each buffer zero.
                        int newCoefNr = 1006;

                        Array.Copy(preciseGrayscaleCoef.RGray24bitCoefData, 0, arrayr_coef_low, 0, newCoefNr);
                        Array.Copy(preciseGrayscaleCoef.GGray24bitCoefData, 0, arrayg_coef_low, 0, newCoefNr);
                        Array.Copy(preciseGrayscaleCoef.BGray24bitCoefData, 0, arrayb_coef_low, 0, newCoefNr);

                        Array.Copy(preciseGrayscaleCoef.Pwm_LutR, 0, arrayr_pwm_lut, 0, 192);
                        Array.Copy(preciseGrayscaleCoef.Pwm_LutG, 0, arrayg_pwm_lut, 0, 192);
                        Array.Copy(preciseGrayscaleCoef.Pwm_LutB, 0, arrayb_pwm_lut, 0, 192);

                        // Magnitude24bit needs at least 21 bytes: 9 for the magnitude block and 12
                        // for the header at 0x547. Quantilize_Model needs at least 1 byte.
                        Array.Copy(preciseGrayscaleCoef.Magnitude24bit, 0, array_bCRG, 0, 9);
                        Array.Copy(preciseGrayscaleCoef.Magnitude24bit, 9, array_bCRGHeader, 0, 12);
                        Array.Copy(preciseGrayscaleCoef.Quantilize_Model, 0, array_offsetaddr_H3, 0, 1);
                        if (!isOnlySendMagnitude)
                        {
                            SendPackage(GetPackage(arrayr_coef_low, 0x37000000 + SendDataAddrOffset + _defaultBrightGain, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                            SendPackage(GetPackage(arrayg_coef_low, 0x37000000 + SendDataAddrOffset + 0x00001800, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                            SendPackage(GetPackage(arrayb_coef_low, 0x37000000 + SendDataAddrOffset + 0x00002000, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);

                            SendPackage(GetPackage(arrayr_pwm_lut, (uint)(0x37403100 + i * 0x00000600), 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                            SendPackage(GetPackage(arrayg_pwm_lut, (uint)(0x37403300 + i * 0x00000600), 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                            SendPackage(GetPackage(arrayb_pwm_lut, (uint)(0x37403500 + i * 0x00000600), 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                        }

                        // Mode 4's magnitude, header and quantize writes come after the tables and
                        // are sent even when isOnlySendMagnitude is true.
                        SendPackage(GetPackage(array_bCRG, 0x37000000 + SendDataAddrOffset + offsetaddr_bCRG, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                        SendPackage(GetPackage(array_bCRGHeader, 0x37000000 + SendDataAddrOffset + offsetaddr_bCRGHeader, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                        SendPackage(GetPackage(array_offsetaddr_H3, 0x37000000 + SendDataAddrOffset + offsetaddr_H4, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                    }
                    if (fieldBlocks != null)
                    {
                        // The gray-depth byte is read from data index 16 + hAddr: 16 on
                        // XM-frequency chips and 53 on other chips.
                        var hAddr = chipPackageBaseProp.IsXMChipFrequency ? 0x00 : 0x25;
                        var imageExtension = preciseGrayscaleCoef?.GrayExtendBit ?? 0x00;
                        // If the block is too short to hold that byte, the card's GrayDepth
                        // capability is used; otherwise the byte is masked to 7 bits.
                        var hFine = fieldAllBlock.Data.Length <= hAddr + 16 ? (int)card.ConstData.CapabilityParam.GrayDepth : fieldAllBlock.Data[16 + hAddr] & 0x7f;
                        // For example, hFine 14 with GrayExtendBit 2 in mode 4 gives 16; when
                        // XBitHighValidEn is set that becomes 0x90, and hFineValue becomes 0x8E.
                        var grayExtensionValue = (byte)(linkMode > 1 ? hFine + imageExtension : 0x12);
                        grayExtensionValue = (byte)(chipXBitData.XBitHighValidEn > 0 ? grayExtensionValue + 0x80 : grayExtensionValue);
                        var hFineValue = (byte)(chipXBitData.XBitHighValidEn > 0 ? hFine + 0x80 : hFine);
                        // Mode 1 puts its magnitude into the gray-extension header; every other
                        // mode, including 0, sends just the two bytes at base + 0x1e8.
                        if (linkMode == 1)
                        {
                            array_bCRGHeader = new byte[12];
                            if (chipPackageBaseProp.IsXMChipFrequency)
                            {
                                // On XM-frequency chips, 12 bytes from block data index 20 are
                                // taken, so the block needs at least 32 bytes. Bytes 0..2 are kept
                                // from the card, and bytes 3..11 are replaced with the magnitude
                                // (or zeros when the set has none).
                                Array.Copy(fieldAllBlock.Data, 20, array_bCRGHeader, 0, 12);
                                Array.Copy(preciseGrayscaleCoef?.Magnitude ?? new byte[9], 0, array_bCRGHeader, 3, 9);
                                // The header is written back to base + 0x14, the same place it was
                                // read from, and the gray-extension pair goes separately to base +
                                // 0x1e8.
                                SendPackage(GetPackage(array_bCRGHeader, 0x37000000 + SendDataAddrOffset + 0x00000014, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                                SendPackage(GetPackage(new byte[] { grayExtensionValue, hFineValue, 0, 0 }, 0x37000000 + SendDataAddrOffset + 0x00000010 + 0x000001d8, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                            }
                            else
                            {
                                // On other chips, a 12-byte header at base + 0x1e8 carries the
                                // gray extension, hFineValue, 9 magnitude bytes and one brightness
                                // byte.
                                array_bCRGHeader[0] = grayExtensionValue;
                                array_bCRGHeader[1] = hFineValue;
                                Array.Copy(preciseGrayscaleCoef?.Magnitude ?? new byte[9], 0, array_bCRGHeader, 2, 9);
                                // The red brightness percentage is scaled to 0..4095, and only
                                // bits 4..7 of the low byte are kept. For example, 3 percent gives
                                // 12285/100 = 122 = 0x7A, which becomes 0x70.
                                array_bCRGHeader[11] = (byte)((card.VarData.DisplayParam.RGBBrightness.RBrightpercent * 4095 / 100) & 0xf0);
                                SendPackage(GetPackage(array_bCRGHeader, 0x37000000 + SendDataAddrOffset + 0x00000010 + 0x000001d8, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                            }
                        }
                        else
                        {
                            SendPackage(GetPackage(new byte[] { grayExtensionValue, hFineValue }, 0x37000000 + SendDataAddrOffset + 0x00000010 + 0x000001d8, 0x00, 0x00, 0x00, 0x00), isPublicD, listEquip, isBroad, 30000);
                        }
                    }
                }
            }
        }
    }
}
