/*
 * Stores a cabinet's function switches and monitoring limits as plain settable properties with no
 * logic of their own. CabinetPhysicalPropertySet creates one with each physical set, so every
 * member starts at its type's default: false, 0 or 0.0. Nothing here checks that a Min stays at or
 * below its Max, or that a limit matches its enable flag; any such rule is up to the code that
 * fills the set.
 */
namespace Nova.DMLayer.Object.CabinetPropertySet
{
    /// <summary>
    /// Function switches of the cabinet (fans, backup, picture status, speeds...).
    /// </summary>
    public class CabinetFunctionFlagPropertySet
    {
        // Monitoring thresholds and checks the soft space carries (CovertOperate copies them both ways).
        public int ShutterFitMode { get; set; }
        public bool DoublePowerBackup { get; set; }
        public bool ReceiverCardBackup { get; set; }
        /// <summary>
        /// PictureType declares no named members, so both picture statuses hold bare numbers cast
        /// to the enum and start at 0.
        /// </summary>
        public PictureType PictureStatus { get; set; }
        public PictureType NoDviPictureStatus { get; set; }
        public bool BrightnessSlowRiseSwitch { get; set; }
        public int EMCIndex { get; set; }
        public bool CaAfterglowSwitch { get; set; }
        public bool CaAfterglowPolarity { get; set; }
        public bool IndicatorLightSwitch { get; set; }
        /// <summary>
        /// Fan start point; it and StopFan are independent floats, and nothing here orders them.
        /// </summary>
        public float StartFan { get; set; }
        /// <summary>
        /// A byte, so the stored rate code lies in 0 to 255.
        /// </summary>
        public byte SpiBaudRate { get; set; }
        public bool AutoReadModuleFlashData { get; set; }
        public bool LowLatencyEn { get; set; }
        public byte SwitchState { get; set; }
        public byte SpeedLevel { get; set; }
        public float StopFan { get; set; }
        public bool IsGalnoTix { get; set; }
        public bool SolidToFactory { get; set; }
        public bool CabinetLCDSupport { get; set; }
        public bool ModuleTemperatureEnabled { get; set; }
        public bool ModuleVoltageEnabled { get; set; }
        public bool ScanCountEnable { get; set; }
        /// <summary>
        /// Stored whether or not ScanCountEnable is set.
        /// </summary>
        public int ScanCountInfo { get; set; }
        public bool IsSupportVolDetection { get; set; }

        /// <summary>
        /// The members below pair enable or support flags with whole-number limits; a limit keeps
        /// its value even while its flag is false.
        /// </summary>
        public bool CabinetDoorEnabled { get; set; }
        public int CabinetDoorMonitor { get; set; }
        public int CabinetFanAlarm { get; set; }
        public int CabinetFanError { get; set; }
        public bool CabinetFanSpeedEnabled { get; set; }
        public int CabinetHumidityAlarmMax { get; set; }
        public int CabinetHumidityAlarmMin { get; set; }
        public int CabinetTemperatureAlarmMax { get; set; }
        public int CabinetTemperatureAlarmMin { get; set; }
        public int CabinetTemperatureErrorMax { get; set; }
        public int CabinetTemperatureErrorMin { get; set; }
        /// <summary>
        /// Voltage limits are double, unlike the int temperature and humidity limits, so fractional
        /// values are kept.
        /// </summary>
        public double CabinetVolltageAlarmMax { get; set; }
        public double CabinetVolltageAlarmMin { get; set; }
        public bool IsCheckDataB { get; set; }
        public bool IsCheckDataG { get; set; }
        public bool IsCheckDataR { get; set; }
        public bool IsCheckDecodeA { get; set; }
        public bool IsCheckDecodeB { get; set; }
        public bool IsCheckDecodeC { get; set; }
        public bool IsCheckDecodeCTRL { get; set; }
        public bool IsCheckDecodeD { get; set; }
        public bool IsCheckDecodeDclk { get; set; }
        public bool IsCheckDecodeE { get; set; }
        public bool IsCheckDecodeLAT { get; set; }
        public bool IsCheckDecodeOE { get; set; }
        public bool IsModuleCableMonitor { get; set; }
        public bool IsRvCardPhyTemperatureMonitor { get; set; }
        public bool IsRvCardTemperatureMonitor { get; set; }
        public bool IsSupportCabinetHumidityMonitoring { get; set; }
        public bool IsSupportCabinetSmokeMonitoring { get; set; }
        public bool IsSupportCabinetTemperatureMonitoring { get; set; }
        public bool IsSupportModuleThreshold { get; set; }
        public bool PowerEnabled { get; set; }
        public int QuantityOfCabinetFans { get; set; }
        public bool QuantityOfCabinetFansEnabled { get; set; }
        public int QuantityOfCabinetPower { get; set; }
        /// <summary>
        /// Each receiving-card sensor has alarm and error bounds; nothing checks that the alarm
        /// range lies inside the error range.
        /// </summary>
        public int RvCardPhyTemperatureAlarmMax { get; set; }
        public int RvCardPhyTemperatureAlarmMin { get; set; }
        public int RvCardPhyTemperatureErrorMax { get; set; }
        public int RvCardPhyTemperatureErrorMin { get; set; }
        public int RvCardTemperatureAlarmMax { get; set; }
        public int RvCardTemperatureAlarmMin { get; set; }
        public int RvCardTemperatureErrorMax { get; set; }
        public int RvCardTemperatureErrorMin { get; set; }
    }
}
