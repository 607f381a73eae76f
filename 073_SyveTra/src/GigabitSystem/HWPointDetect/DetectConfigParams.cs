using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.HWPointDetect
{
    /// <summary>Settings of one hardware point detection: the driver chip, mode, threshold and the gains used while detecting.</summary>
    public class DetectConfigParams
    {
        public DetectConfigParams(ChipType chipType, bool isBlackMode, int detectThreshold, HWDetectPointType detectType, bool isUseGain,
            byte blueGainStep, byte greenGainStep, byte redGainStep, byte vRedGainStep)
        {
            ChipType = chipType;
            IsBlackMode = isBlackMode;
            DetectThreshold = detectThreshold;
            DetectType = detectType;
            IsUseGain = isUseGain;
            BlueGainStep = blueGainStep;
            GreenGainStep = greenGainStep;
            RedGainStep = redGainStep;
            VRedGainStep = vRedGainStep;
        }

        public ChipType ChipType { get; }

        /// <summary>The screen's virtual mode needs the black-field variant of the detection.</summary>
        public bool IsBlackMode { get; }

        public int DetectThreshold { get; }

        public HWDetectPointType DetectType { get; }

        public bool IsUseGain { get; }

        public byte BlueGainStep { get; }

        public byte GreenGainStep { get; }

        public byte RedGainStep { get; }

        public byte VRedGainStep { get; }
    }
}
