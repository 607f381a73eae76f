namespace Common.ImageQuality.Enum
{
    /// <summary>
    /// Colour an image-quality command acts on (050's IImageQualityCommand: colour frames, 16-bit
    /// gamma tables, gray and power collection); ALL is every colour at once.
    /// </summary>
    public enum LEDColorType
    {
        ALL = 0
    }
}
