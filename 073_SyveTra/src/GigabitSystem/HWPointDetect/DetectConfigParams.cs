using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.HWPointDetect
{
    /// <summary>Parameters of one hardware point detection of a screen.</summary>
    public class DetectConfigParams
    {
        public DetectConfigParams(ChipType chipType, bool isBlackMode, int detectThreshold, HWDetectPointType detectType, bool isUseGain,
            byte redGainStep, byte greenGainStep, byte blueGainStep, byte vRedGainStep)
        {
            ChipType = chipType;
            IsBlackMode = isBlackMode;
            DetectThreshold = detectThreshold;
            DetectType = detectType;
            IsUseGain = isUseGain;
            RedGainStep = redGainStep;
            GreenGainStep = greenGainStep;
            BlueGainStep = blueGainStep;
            VRedGainStep = vRedGainStep;
        }

        public ChipType ChipType { get; }
        /// <summary>The HUB75 Rank32 virtual modes detect with the screen black.</summary>
        public bool IsBlackMode { get; }
        public int DetectThreshold { get; }
        public HWDetectPointType DetectType { get; }
        public bool IsUseGain { get; }
        public byte RedGainStep { get; }
        public byte GreenGainStep { get; }
        public byte BlueGainStep { get; }
        public byte VRedGainStep { get; }
    }
}
