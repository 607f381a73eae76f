namespace Nova.DMLayer.Object.ChipCommonData
{
    /// <summary>One current-gain step: the register value and the gain it gives.</summary>
    public class RegistorGainMapping
    {
        public int RegistorValue { get; set; }

        public float CurrentGain { get; set; }
    }
}
