namespace SyveTra.GigabitSystem.Common
{
    /// <summary>A shift-clock choice: the DCLK cycle value written and the frequency (MHz) shown.</summary>
    public class ShiftClockMapTable
    {
        public byte Value { get; set; }

        public float UIValue { get; set; }

        public override string ToString()
        {
            return UIValue.ToString("f1");
        }
    }
}
