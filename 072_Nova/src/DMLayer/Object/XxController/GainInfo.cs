namespace Nova.DMLayer.Object.XxController
{
    /// <summary>Current-gain setting of a chip, exchanged through IChipCurrentGain.</summary>
    public class GainInfo
    {
    }
}
