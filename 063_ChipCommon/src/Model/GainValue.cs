namespace ChipCommon.Model
{
    /// <summary>Current-gain values a chip view reports and takes (IChipUserControl.GetGainValue/SetGainValue).</summary>
    public class GainValue
    {
    }
}
