namespace Common.ImageQuality.CommonData
{
    /// <summary>
    /// Which LED a measured colour item belongs to. WhiteLed and LEDWhite are the two spellings
    /// the code uses for the white point; they share one value.
    /// </summary>
    public enum LedType
    {
        RedLed = 0,
        GreenLed = 1,
        BlueLed = 2,
        WhiteLed = 3,
        LEDWhite = WhiteLed
    }
}
