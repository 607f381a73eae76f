namespace SyveTra.GigabitSystem.CommonInfoAccessor
{
    /// <summary>The HDMI/DVI input settings of a sending card.</summary>
    public class HDMIConfigCallBackInfo
    {
        public ReadConfigRes ReadRes { get; set; }

        public bool AudioControl { get; set; }

        public byte DviSelected { get; set; }

        public byte HDEnableType { get; set; }
    }
}
