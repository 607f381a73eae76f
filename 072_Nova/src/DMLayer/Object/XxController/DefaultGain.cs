namespace Nova.DMLayer.Object.XxController
{
    /// <summary>A chip's default current gain (IChipCurrentGain.GetDefaultGain).</summary>
    public class DefaultGain
    {
    }
}
