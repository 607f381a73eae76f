/*
 * Decodes a 64-byte receiving-card function table into ScanFunction flags. The constructor gives
 * every enum value a false entry. GetScanBdFunctionInfoFromBytes reads a little-endian version
 * from bytes 0–1, then sets each mapped flag from one bit of bytes 2 to 25 through IsSupport.
 * Flags with no bit here keep their earlier value, which starts as false. ScanFunctionList keeps
 * one instance and returns this same dictionary after each read, so a dictionary a caller got
 * earlier shows later decodes.
 */
using System.Collections.Generic;
using HardwareFunctionManager.Mode;
using LCT.DataManager;
using System;

namespace HardwareFunctionManager.Scanborad
{
    /// <summary>
    /// 扫描板功能
    /// </summary>
    public class ScanFunctionListInfo
    {
        /// <summary>
        /// 功能表版本
        /// </summary>
        public UInt16 Version { get; set; }

        /// <summary>
        /// 扫描板功能列表
        /// </summary>
        public Dictionary<ScanFunction, bool> ScannerFunctionDictionary
        {
            // Returns the live dictionary, not a copy, so callers see every later decode.
            get { return _scannerFunctionDictionary; }
            // If this is set to null or an empty dictionary, the next successful decode replaces
            // it with a fresh full one.
            set { _scannerFunctionDictionary = value; }
        }

        /// <summary>
        /// The constructor replaces this at once with a dictionary holding one false entry per enum
        /// value.
        /// </summary>
        private Dictionary<ScanFunction, bool> _scannerFunctionDictionary = new Dictionary<ScanFunction, bool>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public ScanFunctionListInfo()
        {
            // Must run before any decode, so that flags the decoder never touches, such as
            // MultiLayerCorrection, still have a false entry.
            IntialScannerFunctionInfoDic();
        }

        /// <summary>
        /// 从bytes获取所对应的功能
        /// </summary>
        /// <param name="data"></param>
        public bool GetScanBdFunctionInfoFromBytes(byte[] data)
        {

            // Only a reply of exactly 64 bytes is decoded. A null reply from a failed read, or any
            // other length, returns false before Version or any flag is touched, so earlier values
            // remain.
            if (data == null || data.Length != 64)
            {
                return false;
            }

            // Byte 0 is the low byte. For example, data[0] = 0x05 and data[1] = 0x01 give 0x0105 =
            // 261.
            Version = (UInt16)((data[1] << 8) | data[0]);

            // The indexer writes below would add missing keys by themselves, but flags with no bit
            // here would then be absent. Reinitializing keeps a false entry for every enum value.
            if (ScannerFunctionDictionary == null || ScannerFunctionDictionary.Count == 0)
            {
                IntialScannerFunctionInfoDic();
            }

            // Bytes 2 to 4 map bit 0 to bit 7 in enum order. For example, data[2] = 0x06 sets
            // ErrorBitDetect and DobulePowerBackUp and clears the other six flags of that byte.
            ScannerFunctionDictionary[ScanFunction.NoSenderCardMode] = IsSupport(data[2], 0);
            ScannerFunctionDictionary[ScanFunction.ErrorBitDetect] = IsSupport(data[2], 1);
            ScannerFunctionDictionary[ScanFunction.DobulePowerBackUp] = IsSupport(data[2], 2);
            ScannerFunctionDictionary[ScanFunction.DobuleCardBackUp] = IsSupport(data[2], 3);
            ScannerFunctionDictionary[ScanFunction.LinkMonitorCard] = IsSupport(data[2], 4);
            ScannerFunctionDictionary[ScanFunction.HubMonitor] = IsSupport(data[2], 5);
            ScannerFunctionDictionary[ScanFunction.SmartModule] = IsSupport(data[2], 6);
            ScannerFunctionDictionary[ScanFunction.ModuleFlash] = IsSupport(data[2], 7);
            ScannerFunctionDictionary[ScanFunction.LargeLoad] = IsSupport(data[3], 0);
            ScannerFunctionDictionary[ScanFunction.ClearViewMode] = IsSupport(data[3], 1);
            ScannerFunctionDictionary[ScanFunction.Is18BitMode] = IsSupport(data[3], 2);
            ScannerFunctionDictionary[ScanFunction.MappingMode] = IsSupport(data[3], 3);
            ScannerFunctionDictionary[ScanFunction.NewAdjustLine] = IsSupport(data[3], 4);
            ScannerFunctionDictionary[ScanFunction.CorrectionCofeDobuleBackUp] = IsSupport(data[3], 5);
            ScannerFunctionDictionary[ScanFunction.AutoCorrection] = IsSupport(data[3], 6);
            ScannerFunctionDictionary[ScanFunction.CorrectionMode] = IsSupport(data[3], 7);
            ScannerFunctionDictionary[ScanFunction.IsSupport18BitGamma] = IsSupport(data[4], 0);
            ScannerFunctionDictionary[ScanFunction.SingleGamma] = IsSupport(data[4], 1);
            ScannerFunctionDictionary[ScanFunction.ConfigParameterDobuleBackUp] = IsSupport(data[4], 2);
            ScannerFunctionDictionary[ScanFunction.ProgramRead] = IsSupport(data[4], 3);
            ScannerFunctionDictionary[ScanFunction.HDRMode] = IsSupport(data[4], 4);
            ScannerFunctionDictionary[ScanFunction.LowDelay] = IsSupport(data[4], 5);
            ScannerFunctionDictionary[ScanFunction.AnyAngleRotation] = IsSupport(data[4], 6);
            ScannerFunctionDictionary[ScanFunction.Rotation90] = IsSupport(data[4], 7);
            // Byte 5 runs opposite to the enum order: bit 0 is ScannerParameterSegmentSolidified
            // and bit 7 is FineGrayAdjust, so each flag must follow its bit, not its enum
            // position.
            ScannerFunctionDictionary[ScanFunction.ScannerParameterSegmentSolidified] = IsSupport(data[5], 0);
            ScannerFunctionDictionary[ScanFunction.HardwarePlayScreenAdjustLine] = IsSupport(data[5], 1);
            ScannerFunctionDictionary[ScanFunction.XBitMode] = IsSupport(data[5], 2);
            ScannerFunctionDictionary[ScanFunction.MatrixColorMangement] = IsSupport(data[5], 3);
            ScannerFunctionDictionary[ScanFunction.UpLoadCorrectionCofeSpeedUp] = IsSupport(data[5], 4);
            ScannerFunctionDictionary[ScanFunction.GrayFirstAdjustBright] = IsSupport(data[5], 5);
            ScannerFunctionDictionary[ScanFunction.ProgramIsSimplyVersion] = IsSupport(data[5], 6);
            ScannerFunctionDictionary[ScanFunction.FineGrayAdjust] = IsSupport(data[5], 7);
            ScannerFunctionDictionary[ScanFunction.FineGrayAdjustVer3] = IsSupport(data[6], 0);
            ScannerFunctionDictionary[ScanFunction.CorrectionCoefCompress] = IsSupport(data[6], 1);
            ScannerFunctionDictionary[ScanFunction.MatrixColorMangement2] = IsSupport(data[6], 2);
            ScannerFunctionDictionary[ScanFunction.FactoryBackUp] = IsSupport(data[6], 3);
            // From here on only some bits are read. Byte 7 bits 0–2 are not read, and bytes 10 and
            // 20–22 are skipped entirely.
            ScannerFunctionDictionary[ScanFunction.MagicGray] = IsSupport(data[7], 3);
            ScannerFunctionDictionary[ScanFunction.ABL] = IsSupport(data[7], 4);
            // FUNSCAN_SCANHDR10_BIT_GAMMA has the same value, so it is the same key and reads this
            // bit.
            ScannerFunctionDictionary[ScanFunction.SupportHDR10ScanGamma] = IsSupport(data[8], 0);
            ScannerFunctionDictionary[ScanFunction.ICConcordance] = IsSupport(data[8], 2);
            ScannerFunctionDictionary[ScanFunction.MultiModeHigh0rderDepthGamma] = IsSupport(data[8], 4);
            ScannerFunctionDictionary[ScanFunction.HeatCompensationV2] = IsSupport(data[9], 1);
            ScannerFunctionDictionary[ScanFunction.ScanBoradRotate] = IsSupport(data[9], 7);
            ScannerFunctionDictionary[ScanFunction.Is40DataGroup] = IsSupport(data[11], 5);
            ScannerFunctionDictionary[ScanFunction.TBS614En] = IsSupport(data[11], 7);
            // SupportChipAutoRate is an alias of this key.
            ScannerFunctionDictionary[ScanFunction.IsSupportChipAutoRate] = IsSupport(data[12], 2);
            ScannerFunctionDictionary[ScanFunction.LowLatencyPointTable] = IsSupport(data[12], 5);
            ScannerFunctionDictionary[ScanFunction.IsSupportSubpxielCorrection] = IsSupport(data[12], 6);
            ScannerFunctionDictionary[ScanFunction.HeatCompensationV3] = IsSupport(data[13], 4);
            ScannerFunctionDictionary[ScanFunction.MultipleBatchesTwo] = IsSupport(data[14], 0);
            ScannerFunctionDictionary[ScanFunction.IsOnlyNCP] = IsSupport(data[14], 4);
            //索引15
            ScannerFunctionDictionary[ScanFunction.IsSupportDataMapping] = IsSupport(data[15], 0);
            ScannerFunctionDictionary[ScanFunction.IsSupport18BitGammaV2] = IsSupport(data[15], 1);
            ScannerFunctionDictionary[ScanFunction.CorrectionThreshold] = IsSupport(data[15], 3);
            ScannerFunctionDictionary[ScanFunction.IsSupportUpdateProgramSpeed] = IsSupport(data[16], 0);
            ScannerFunctionDictionary[ScanFunction.ErrorBitV2] = IsSupport(data[16], 1);
            ScannerFunctionDictionary[ScanFunction.IsSupportColorAdjustV2] = IsSupport(data[16], 4);
            ScannerFunctionDictionary[ScanFunction.IsSupportNoiseRatio] = IsSupport(data[16], 6);
            ScannerFunctionDictionary[ScanFunction.AdaptiveCorrection] = IsSupport(data[17], 0);
            // From here the writes are out of byte order. Each sets only its own key, so their
            // order does not change the result.
            ScannerFunctionDictionary[ScanFunction.ScanSolidCmdRepair] = IsSupport(data[18], 2);
            // SupportScanCBB shares this value and therefore this bit.
            ScannerFunctionDictionary[ScanFunction.IsSupportScanCBB] = IsSupport(data[17], 4);  //IsSupportScanCBB
            ScannerFunctionDictionary[ScanFunction.ModuleRunLineTableExt] = IsSupport(data[24], 0);
            // SupportTwoMillionScan is the same key, so it also reads byte 18 bit 0.
            ScannerFunctionDictionary[ScanFunction.TwoMillionLoad] = IsSupport(data[18], 0);
            ScannerFunctionDictionary[ScanFunction.IsVoltageDetection] = IsSupport(data[19], 4);
            ScannerFunctionDictionary[ScanFunction.CorrectionPaint] = IsSupport(data[19], 6);
            // SupportTBS6330 is an alias of this key.
            ScannerFunctionDictionary[ScanFunction.IsTBS6330] = IsSupport(data[18], 3);
            ScannerFunctionDictionary[ScanFunction.AutoHotCorrectLightUploadIsSupport] = IsSupport(data[24], 5);
            ScannerFunctionDictionary[ScanFunction.RgbMisalignment] = IsSupport(data[23], 4);
            ScannerFunctionDictionary[ScanFunction.LcdBacklight] = IsSupport(data[24], 4);
            ScannerFunctionDictionary[ScanFunction.EMCPhy] = IsSupport(data[23], 6);
            // STSFG has the same value, so it reports this bit too.
            ScannerFunctionDictionary[ScanFunction.FourColorMultipleBatches] = IsSupport(data[23], 3);


            // SupportScanBoardMap shares this key.
            ScannerFunctionDictionary[ScanFunction.ThreeBytesPointTable] = IsSupport(data[24], 2);

            ScannerFunctionDictionary[ScanFunction.HeatCompensationV2_1] = IsSupport(data[23], 2);
            // Byte 25 is the last byte read; bytes 26 to 63 are ignored. BrightDarkLineFix and its
            // related flags, MultiLayerCorrection, MultiLayerCorrection_BOE,
            // SupportScanboardAccelerateSend, SupportCrossFrame and UnKnow are never set here, so
            // they stay false.
            ScannerFunctionDictionary[ScanFunction.EMCDclk] = IsSupport(data[25], 2);
            // True only means the 64 bytes were decoded. The ScanFunctionList overloads ignore
            // this value.
            return true;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void IntialScannerFunctionInfoDic()
        {
            // Creates a new dictionary object, so a reference taken before a reinitialization
            // keeps its old contents.
            _scannerFunctionDictionary = new Dictionary<ScanFunction, bool>();

            // Enum.GetValues returns one entry per member name, so aliases such as STSFG and
            // SupportTBS6330 repeat values already seen.
            foreach (ScanFunction name in Enum.GetValues(typeof(ScanFunction)))
            {
                // This check handles those repeats. Calling Add on an existing key would throw.
                if (_scannerFunctionDictionary.ContainsKey(name))
                {
                    _scannerFunctionDictionary[name] = false;
                }
                else
                {
                    _scannerFunctionDictionary.Add(name, false);
                }
            }
        }

        /// <summary>
        /// 判断函数是否支持
        /// </summary>
        /// <param name="data"></param>
        /// <param name="functionIndex"></param>
        /// <returns></returns>
        private bool IsSupport(byte data, byte functionIndex)
        {
            // Bit positions above 7 lie outside a byte, so they are reported as unsupported.
            if (functionIndex < 0 || functionIndex > 7)
            {
                return false;
            }

            // For example, data 0x28 with index 3 gives 0x28 >> 3 = 0x05, and 0x05 & 1 = 1, so the
            // result is true. With index 4, 0x02 & 1 = 0, so the result is false.
            if (((data >> functionIndex) & 0x01) == 0x01)
            {
                return true;
            }

            return false;
        }
    }
}
