using Nova.DMLayer.Object.ChipManager;

namespace Nova.DMLayer.Object.ScanBoard.Mode
{
    /// <summary>
    /// The receiving card's software space (512 bytes at 0x06000200): cabinet identity, size,
    /// monitoring thresholds and switches. 028's CovertOperate converts it to and from the block;
    /// each member's comment gives its place there (16-bit values little-endian).
    /// </summary>
    public class NcPSoftSpaceMode
    {
        /// <summary>Byte 0 of a valid software space.</summary>
        public const int NCPValidTagValue = 0x5A;

        /// <summary>byte 0: 0x5A (NCPValidTagValue) when the software space is valid</summary>
        public byte NCPValidTag { get; set; }

        /// <summary>the software space holds valid data (byte 0 = 0x5A)</summary>
        public bool NcpValid { get; set; }

        /// <summary>byte 1</summary>
        public byte NCPSoftSpaceVerision { get; set; }

        /// <summary>byte 2</summary>
        public byte NcpMajorVerSion { get; set; }

        /// <summary>byte 3</summary>
        public byte NcpMinorVerSion { get; set; }

        /// <summary>byte 4</summary>
        public byte NcpReviseVerSion { get; set; }

        /// <summary>byte 5</summary>
        public byte NcpModifiedVerSion { get; set; }

        /// <summary>byte 6</summary>
        public byte NCPStatus { get; set; }

        /// <summary>byte 7</summary>
        public byte NcpLastVersion { get; set; }

        /// <summary>byte 9</summary>
        public ushort CabinetSolutionTypeId { get; set; }

        /// <summary>bytes 160-191, UTF-8</summary>
        public string ManufactureName { get; set; }

        /// <summary>bytes 192-223, UTF-8</summary>
        public string CabinetName { get; set; }

        /// <summary>bytes 224-225</summary>
        public ushort CabinetWeight { get; set; }

        /// <summary>bytes 226-227 (pixel pitch)</summary>
        public ushort CabinetSpacing { get; set; }

        /// <summary>bytes 228-229</summary>
        public ushort CabinetWidth { get; set; }

        /// <summary>bytes 230-231</summary>
        public ushort CabinetHigh { get; set; }

        /// <summary>bytes 232-233</summary>
        public ushort CabinetPower { get; set; }

        /// <summary>bytes 234-249</summary>
        public string ReceiveCardName { get; set; }

        /// <summary>bytes 251-270</summary>
        public string OrderNo { get; set; }

        /// <summary>byte 271 = 5</summary>
        public bool GuidEnabled { get; set; }

        /// <summary>bytes 272 on: the cabinet configuration's file id</summary>
        public byte[] CabinetGUID { get; set; }

        /// <summary>bytes 288-303</summary>
        public string DriverICName { get; set; }

        /// <summary>bytes 304-319</summary>
        public string DecodeICName { get; set; }

        /// <summary>byte 320 (frames)</summary>
        public byte DisplayLatency { get; set; }

        /// <summary>bytes 321-322</summary>
        public ushort VsFreMax { get; set; }

        /// <summary>byte 323: bit 7 enabled, bits 0-6 power supplies</summary>
        public byte PowerApplyNum { get; set; }

        /// <summary>byte 324: bit 7 enabled, bits 0-6 fans</summary>
        public byte CabinetFan { get; set; }

        /// <summary>byte 325</summary>
        public byte DotDetectMode { get; set; }

        /// <summary>byte 331</summary>
        public byte CabinetLCDSupport { get; set; }

        /// <summary>byte 332 (5 = yes)</summary>
        public byte SmartLedTemperatureSupport { get; set; }

        /// <summary>byte 333 (5 = yes)</summary>
        public byte SmartLedtVoltageSupport { get; set; }

        /// <summary>byte 334</summary>
        public byte TempCalibrationSupport { get; set; }

        /// <summary>byte 335</summary>
        public byte DetectPointSupport { get; set; }

        /// <summary>byte 337</summary>
        public byte VirtualMode { get; set; }

        /// <summary>byte 338</summary>
        public byte VirtualType { get; set; }

        /// <summary>byte 340</summary>
        public byte ScanCount { get; set; }

        /// <summary>byte 342 (5 = yes)</summary>
        public byte IsSupportModuleThreshold { get; set; }

        /// <summary>byte 352 (°C)</summary>
        public float FanStartTemperature { get; set; }

        /// <summary>byte 353 (°C)</summary>
        public float FanStopTemperature { get; set; }

        /// <summary>bytes 354-355</summary>
        public int CabinetFanAlarm { get; set; }

        /// <summary>bytes 356-357</summary>
        public int CabinetFanError { get; set; }

        /// <summary>byte 358 (5 = yes)</summary>
        public byte IsSupportSmokeMonitor { get; set; }

        /// <summary>byte 359: bit 7 enabled, bits 0-6 doors</summary>
        public byte CabinetDoorMonitor { get; set; }

        /// <summary>byte 360 (tenths of a volt)</summary>
        public double CabinetVolltageAlarmMin { get; set; }

        /// <summary>byte 361 (tenths of a volt)</summary>
        public double CabinetVolltageAlarmMax { get; set; }

        /// <summary>byte 362 (bit 7 = negative)</summary>
        public byte CabinetTemperatureAlarmMin { get; set; }

        /// <summary>byte 363</summary>
        public byte CabinetTemperatureAlarmMax { get; set; }

        /// <summary>byte 364</summary>
        public byte CabinetTemperatureErrorMin { get; set; }

        /// <summary>byte 365</summary>
        public byte CabinetTemperatureErrorMax { get; set; }

        /// <summary>byte 366</summary>
        public byte CabinetHumidityAlarmMin { get; set; }

        /// <summary>byte 367</summary>
        public byte CabinetHumidityAlarmMax { get; set; }

        /// <summary>byte 368</summary>
        public byte RvCardTemperatureAlarmMin { get; set; }

        /// <summary>byte 369</summary>
        public byte RvCardTemperatureAlarmMax { get; set; }

        /// <summary>byte 370</summary>
        public byte RvCardTemperatureErrorMin { get; set; }

        /// <summary>byte 371</summary>
        public byte RvCardTemperatureErrorMax { get; set; }

        /// <summary>byte 372 (5 = yes)</summary>
        public byte IsSupportVolDetection { get; set; }

        /// <summary>byte 373 (5 = yes)</summary>
        public byte IsCabineTemperatureMonitor { get; set; }

        /// <summary>byte 374 (5 = yes)</summary>
        public byte IsCabineHumidityMonitor { get; set; }

        /// <summary>byte 375 (5 = yes)</summary>
        public byte IsRvCardTemperatureMonitor { get; set; }

        /// <summary>byte 376 (5 = yes)</summary>
        public byte IsModuleCableMonitor { get; set; }

        /// <summary>byte 377 (5 = yes)</summary>
        public byte IsRvCardPhyTemperatureMonitor { get; set; }

        /// <summary>byte 378</summary>
        public byte RvCardPhyTemperatureAlarmMin { get; set; }

        /// <summary>byte 379</summary>
        public byte RvCardPhyTemperatureAlarmMax { get; set; }

        /// <summary>byte 380</summary>
        public byte RvCardPhyTemperatureErrorMin { get; set; }

        /// <summary>byte 381</summary>
        public byte RvCardPhyTemperatureErrorMax { get; set; }

        /// <summary>byte 383 bit 0</summary>
        public bool IsCheckDataR { get; set; }

        /// <summary>byte 383 bit 1</summary>
        public bool IsCheckDataG { get; set; }

        /// <summary>byte 383 bit 2</summary>
        public bool IsCheckDataB { get; set; }

        /// <summary>byte 383 bit 4</summary>
        public bool IsCheckDecodeA { get; set; }

        /// <summary>byte 383 bit 5</summary>
        public bool IsCheckDecodeB { get; set; }

        /// <summary>byte 383 bit 6</summary>
        public bool IsCheckDecodeC { get; set; }

        /// <summary>byte 383 bit 7</summary>
        public bool IsCheckDecodeD { get; set; }

        /// <summary>byte 384 bit 0</summary>
        public bool IsCheckDecodeE { get; set; }

        /// <summary>byte 384 bit 1</summary>
        public bool IsCheckDecodeLAT { get; set; }

        /// <summary>byte 384 bit 2</summary>
        public bool IsCheckDecodeOE { get; set; }

        /// <summary>byte 384 bit 3</summary>
        public bool IsCheckDecodeDclk { get; set; }

        /// <summary>byte 384 bit 4</summary>
        public bool IsCheckDecodeCTRL { get; set; }

        /// <summary>byte 387</summary>
        public ushort ColorTmpSpeedEnable { get; set; }

        /// <summary>byte 388 (5 = on)</summary>
        public bool CabinetFanSpeedEnabled { get; set; }

        /// <summary>byte 394</summary>
        public byte IsChannelScan { get; set; }

        /// <summary>byte 395 (Hz, 60 by default)</summary>
        public byte NCPFreqPerSet { get; set; }

        /// <summary>bytes 448-449</summary>
        public ushort ColorTemperature { get; set; }

        /// <summary>bytes 460-461</summary>
        public ushort PeakBrightness { get; set; }

        /// <summary>bytes 462-463</summary>
        public ushort MaxBrightness { get; set; }

        /// <summary>byte 465</summary>
        public ushort Open22bitGrayCoefficient { get; set; }

        /// <summary>byte 466</summary>
        public ushort Open22bitGrayNumber { get; set; }

        /// <summary>byte 467</summary>
        public byte GammaLumRatio { get; set; }

        /// <summary>bytes 478-479</summary>
        public uint GammaStartValue { get; set; }

        /// <summary>byte 480</summary>
        public byte GammaStepValue { get; set; }

        /// <summary>byte 481 = 1</summary>
        public bool ImageQuality21NewEnable { get; set; }

        /// <summary>byte 511</summary>
        public byte ModeID { get; set; }

        /// <summary>brightness gain × 4096 (sent with the peak data)</summary>
        public ushort BrightGain { get; set; }

        /// <summary>maximum brightness gain in percent</summary>
        public ushort MaxBrihtGain { get; set; }

        /// <summary>the driver chip's version</summary>
        public DirverChipVersion DriverChipVersion { get; set; }

        /// <summary>The soft space as JSON (for the read log).</summary>
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    }
}
