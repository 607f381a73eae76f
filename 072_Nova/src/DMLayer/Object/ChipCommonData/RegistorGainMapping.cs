namespace Nova.DMLayer.Object.ChipCommonData
{
    /// <summary>One current-gain step: the register value written and the gain (fraction of full) it gives.</summary>
    public class RegistorGainMapping
    {
        public int RegistorValue { get; set; }
        public float CurrentGain { get; set; }
    }
}
