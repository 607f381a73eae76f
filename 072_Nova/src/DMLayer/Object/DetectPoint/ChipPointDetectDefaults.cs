using Nova.DMLayer.Common;
using Nova.DMLayer.Object.DetectPointConfig;

namespace Nova.DMLayer.Object.DetectPoint
{
    /// <summary>Default point-detection settings of a chip (IChipPointDetect.GetPointDetectParameters).</summary>
    public static class ChipPointDetectDefaults
    {
        /// <summary>
        /// The point-detection configuration for a detection run by the scan card (CBB) for the given
        /// driver chip. DetectPointConfigParam holds no settings yet, so every chip gets an empty one.
        /// </summary>
        public static DetectPointConfigParam CreateScanCbbPointDetectConfig(ModuleChipType chipType)
        {
            return new DetectPointConfigParam();
        }
    }
}
