namespace SyveTra.GigabitSystem.Common
{
    /// <summary>A gray-clock divider setting of a PWM chip: R = P / (M * N).</summary>
    public class PMNRStruct
    {
        public float R { get; set; }

        public byte P { get; set; }

        public byte M { get; set; }

        public byte N { get; set; }
    }
}
