/*
 * String constants used as function keys. Each value equals its constant's name and must match a
 * Name attribute in config\HardwareInfo.xml exactly. FunctionEnable builds its dictionary with the
 * default comparer, so the match is case-sensitive. If a constant's value is changed without the
 * XML, the key is no longer found. Because these are const fields, other assemblies compile the
 * values into their own code and must be rebuilt when a value changes.
 */
namespace SyveTra.GigabitSystem.Common.HardwareInfo
{
    /// <summary>
    /// Names of the switchable functions of a device model: the keys of
    /// HardwareDetailInfo.FunctionEnable (the Name attributes of config\HardwareInfo.xml) by which
    /// the main window shows and enables its menu items and buttons.
    /// </summary>
    public static class FunctionName
    {
        public const string AdvancedColors = "AdvancedColors";

        public const string AutoAdjustBrightness = "AutoAdjustBrightness";

        public const string BitErrorRate = "BitErrorRate";

        public const string BlackScreenSleep = "BlackScreenSleep";

        public const string Calibration = "Calibration";

        public const string CombineManager = "CombineManager";

        public const string DeviceCommunication = "DeviceCommunication";

        public const string DeviceSetting = "DeviceSetting";

        public const string FlashModuleSet = "FlashModuleSet";

        public const string FunctionCard = "FunctionCard";

        public const string HardwareInfo = "HardwareInfo";

        public const string ImportConfig = "ImportConfig";

        public const string LCDReset = "LCDReset";

        public const string LightSpotCorrect = "LightSpotCorrect";

        public const string MultiplyBatch = "MultiplyBatch";

        public const string NovaICare = "NovaICare";

        public const string PointDetect = "PointDetect";

        public const string PrestoredPicture = "PrestoredPicture";

        public const string QuicklyAdjustLines = "QuicklyAdjustLines";

        public const string ScanRelay = "ScanRelay";

        public const string SenderMessage = "SenderMessage";

        public const string ServerConfig = "ServerConfig";

        public const string ThermalCompensation = "ThermalCompensation";

        public const string VideoControl = "VideoControl";
    }
}
