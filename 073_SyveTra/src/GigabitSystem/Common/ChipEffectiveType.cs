namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Level at which a chip's outputs light; the slices name the levels in several ways.</summary>
    public enum ChipEffectiveType
    {
        Low = 0,
        EL = Low,
        HighEffective = 1,
        ChipEffectTypeRHigh = HighEffective,
        /// <summary>The chip's register may keep a non-zero value (decided by the register).</summary>
        RegMightContinueNonzero = 2,
        /// <summary>As the decoder says.</summary>
        USE_DECODE_TAG = 3,
    }
}
