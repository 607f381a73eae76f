using System;
using System.IO;

namespace Nova.SampleFrameWork.Utilities.Helper
{
    /// <summary>Files and folders of the program, relative to its folder.</summary>
    public static class ApplicationConstants
    {
        /// <summary>The chip catalogue (root element ArrayOfChipConfig: driver and decoder chips by marker and series).</summary>
        public static readonly string ChipConfig = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resource", "ChipLib", "ChipConfig.xml");
    }
}
