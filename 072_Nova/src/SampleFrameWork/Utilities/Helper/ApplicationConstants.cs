using System;
using System.IO;

namespace Nova.SampleFrameWork.Utilities.Helper
{
    /// <summary>Files and folders of the program, relative to its folder.</summary>
    public static class ApplicationConstants
    {
        /// <summary>The chip catalogue (root element ArrayOfChipConfig: driver and decoder chips by marker and series).</summary>
        public static readonly string ChipConfig = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resource", "ChipLib", "ChipConfig.xml");

        /// <summary>Name of a firmware package's file list (DataPackage XML).</summary>
        public static readonly string CONFIG_FILENAME = "Config.xml";

        /// <summary>Name of the LCT dictionary a firmware package may carry beside its files.</summary>
        public static readonly string LCTDICTIONARY_FILENAME = "LCTDictionary.xml";

        /// <summary>Work folder where firmware packages are unpacked to read their Config.xml.</summary>
        public static readonly string TEMP_CONFIG_FILE = Path.Combine(Path.GetTempPath(), "NovaGigabitController", "FwConfigTemp");

        /// <summary>Work folder where imported firmware archives are unpacked.</summary>
        public static readonly string PROGRAM_IMPORT_FOLDER = Path.Combine(Path.GetTempPath(), "NovaGigabitController", "ProgramImport");

        /// <summary>Work folder where image-quality packages (.nrf, .vglcx) are unpacked; ends with a separator, as callers append a name to it.</summary>
        public static readonly string TEMP_FOLDER = Path.Combine(Path.GetTempPath(), "NovaGigabitController", "ImageQuality") + Path.DirectorySeparatorChar;

        // Default image-quality coefficients shipped with the program (Resource/ImageQuality): the
        // precise-grey coefficients per colour and the magnitudes for each link depth, the PWM LUTs
        // and white LUTs of the 24-bit link, and the MG2.0 coefficient RAM per colour. Each default
        // set is used only when all its files exist.
        private static readonly string IMAGE_QUALITY_FOLDER = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resource", "ImageQuality");
        public static readonly string RED_GRAYCOEF_FILENAME = Path.Combine(IMAGE_QUALITY_FOLDER, "RGrayCoef.bin");
        public static readonly string GREEN_GRAYCOEF_FILENAME = Path.Combine(IMAGE_QUALITY_FOLDER, "GGrayCoef.bin");
        public static readonly string BLUE_GRAYCOEF_FILENAME = Path.Combine(IMAGE_QUALITY_FOLDER, "BGrayCoef.bin");
        public static readonly string MAGNITUDE_FILENAME = Path.Combine(IMAGE_QUALITY_FOLDER, "Magnitude.bin");
        public static readonly string RED_20BIT_GRAYCOEF_FILENAME = Path.Combine(IMAGE_QUALITY_FOLDER, "RGrayCoef20bit.txt");
        public static readonly string GREEN_20BIT_GRAYCOEF_FILENAME = Path.Combine(IMAGE_QUALITY_FOLDER, "GGrayCoef20bit.txt");
        public static readonly string BLUE_20BIT_GRAYCOEF_FILENAME = Path.Combine(IMAGE_QUALITY_FOLDER, "BGrayCoef20bit.txt");
        public static readonly string MAGNITUDE20BIT_FILENAME = Path.Combine(IMAGE_QUALITY_FOLDER, "Magnitude20bit.txt");
        public static readonly string RED_22BIT_GRAYCOEF_FILENAME = Path.Combine(IMAGE_QUALITY_FOLDER, "RGrayCoef22bit.txt");
        public static readonly string GREEN_22BIT_GRAYCOEF_FILENAME = Path.Combine(IMAGE_QUALITY_FOLDER, "GGrayCoef22bit.txt");
        public static readonly string BLUE_22BIT_GRAYCOEF_FILENAME = Path.Combine(IMAGE_QUALITY_FOLDER, "BGrayCoef22bit.txt");
        public static readonly string MAGNITUDE22BIT_FILENAME = Path.Combine(IMAGE_QUALITY_FOLDER, "Magnitude22bit.txt");
        public static readonly string RED_24BIT_GRAYCOEF_FILENAME = Path.Combine(IMAGE_QUALITY_FOLDER, "RGrayCoef24bit.txt");
        public static readonly string GREEN_24BIT_GRAYCOEF_FILENAME = Path.Combine(IMAGE_QUALITY_FOLDER, "GGrayCoef24bit.txt");
        public static readonly string BLUE_24BIT_GRAYCOEF_FILENAME = Path.Combine(IMAGE_QUALITY_FOLDER, "BGrayCoef24bit.txt");
        public static readonly string MAGNITUDE24BIT_FILENAME = Path.Combine(IMAGE_QUALITY_FOLDER, "Magnitude24bit.txt");
        public static readonly string PWM_LUTR_FILENAME = Path.Combine(IMAGE_QUALITY_FOLDER, "PwmLutR.txt");
        public static readonly string PWM_LUTG_FILENAME = Path.Combine(IMAGE_QUALITY_FOLDER, "PwmLutG.txt");
        public static readonly string PWM_LUTB_FILENAME = Path.Combine(IMAGE_QUALITY_FOLDER, "PwmLutB.txt");
        public static readonly string LUTE_WHITE_FILENAME = Path.Combine(IMAGE_QUALITY_FOLDER, "LuteWhite.txt");
        public static readonly string LUTE_WHITE_INDEX_FILENAME = Path.Combine(IMAGE_QUALITY_FOLDER, "LuteWhiteIndex.txt");
        public static readonly string MG_COEFRAMR_FILENAME = Path.Combine(IMAGE_QUALITY_FOLDER, "MGCoefRamR.txt");
        public static readonly string MG_COEFRAMG_FILENAME = Path.Combine(IMAGE_QUALITY_FOLDER, "MGCoefRamG.txt");
        public static readonly string MG_COEFRAMB_FILENAME = Path.Combine(IMAGE_QUALITY_FOLDER, "MGCoefRamB.txt");
    }
}
