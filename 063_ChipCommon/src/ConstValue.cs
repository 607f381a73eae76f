/*
 * Shared constants for buffer and table lengths, the MHz unit text and the first chip version
 * string, plus a static slot for the chip the application has currently selected and folder paths
 * built from the application's base directory.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ChipCommon.Interfaces;

namespace ChipCommon
{
    public class ConstValue
    {
        public const int DataLength = 2048;

        public const int GamaDataLength = 512;

        public const string MHzUnit = "MHz";

        public const string FirstChipVersion = "1.0.0";

        public const int MAX_OETABLE_LENGHT = 512;

        /// <summary>
        /// 当前选中的芯片
        /// </summary>
        public static IChipCommon NowSelectChipCommon;

        /// <summary>
        /// The readonly paths below are computed from this value once, during type initialization,
        /// so assigning BasePath later leaves them unchanged.
        /// </summary>
        public static string BasePath = AppDomain.CurrentDomain.BaseDirectory;

        public static readonly string PMDataFolder = Application.StartupPath + "\\CommonData\\";

        public static readonly string ChipDllPath = Path.Combine(BasePath, "Resource\\ChipLib");

        public static readonly string CodeChipDllPath = Path.Combine(BasePath, "Resource\\CodeChipLib");

        public static readonly string ChipCommonData = Path.Combine(BasePath, "CommonData\\");

        public static readonly string BPDataGroupExtendDllPath = Path.Combine(BasePath, "Resource\\BPDataGroupExtend");
    }
}
