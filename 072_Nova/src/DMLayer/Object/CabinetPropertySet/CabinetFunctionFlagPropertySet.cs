namespace Nova.DMLayer.Object.CabinetPropertySet
{
    /// <summary>
    /// Function switches of the cabinet (fans, backup, picture status, speeds...).
    /// </summary>
    public class CabinetFunctionFlagPropertySet
    {
        public int ShutterFitMode { get; set; }
        public bool DoublePowerBackup { get; set; }
        public bool ReceiverCardBackup { get; set; }
        public int PictureStatus { get; set; }
        public int NoDviPictureStatus { get; set; }
        public bool BrightnessSlowRiseSwitch { get; set; }
        public int EMCIndex { get; set; }
        public bool CaAfterglowSwitch { get; set; }
        public bool CaAfterglowPolarity { get; set; }
        public bool IndicatorLightSwitch { get; set; }
        public float StartFan { get; set; }
        public byte SpiBaudRate { get; set; }
        public bool AutoReadModuleFlashData { get; set; }
        public bool LowLatencyEn { get; set; }
        public byte SwitchState { get; set; }
        public byte SpeedLevel { get; set; }
        public float StopFan { get; set; }
        public int IsGalnoTix { get; set; }
        public bool SolidToFactory { get; set; }
        public byte CabinetLCDSupport { get; set; }
        public bool ModuleTemperatureEnabled { get; set; }
        public bool ModuleVoltageEnabled { get; set; }
        public int ScanCountEnable { get; set; }
        public int ScanCountInfo { get; set; }
        public byte IsSupportVolDetection { get; set; }
    }
}
