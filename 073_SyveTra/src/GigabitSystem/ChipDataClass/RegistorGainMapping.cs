namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>One step of a chip's current gain: the register value and the gain it gives.</summary>
    public class RegistorGainMapping
    {
        public int RegistorValue { get; set; }

        public float CurrentGain { get; set; }
    }
}
