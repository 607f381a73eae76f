namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Whether a chip's outputs light high or low, and the gray bit that switches them.</summary>
    public class ChipHighOrLowEffectiveInfo
    {
        public ChipEffectiveType EffectiveType { get; set; }

        public bool IsGrayBitEnable { get; set; }

        public int GrayBit { get; set; }
    }
}
