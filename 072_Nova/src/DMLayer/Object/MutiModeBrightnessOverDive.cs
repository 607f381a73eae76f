namespace Nova.DMLayer.Object
{
    /// <summary>
    /// Brightness overdrive of every mode of the card.
    /// </summary>
    public class MutiModeBrightnessOverDive
    {
        public System.Collections.Generic.List<OneModeBrightnessOverDive> BrightnessOverDiveList { get; set; }
    }
}
