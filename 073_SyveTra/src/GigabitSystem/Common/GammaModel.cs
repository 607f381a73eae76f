namespace SyveTra.GigabitSystem.Common
{
    /// <summary>How a chip's gamma table is worked out (ChipInfoBase.GammaAlgorithmModel).</summary>
    public enum GammaModel
    {
        Normal = 0,
        ValueModel = 1,
    }
}
