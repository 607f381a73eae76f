namespace Nova.DMLayer.Object.ChipCommonData
{
    /// <summary>How a chip's current gain steps (IChipCurrentGain.GetGainStepInfo).</summary>
    public class CurrentGainStepInfo
    {
    }
}
