namespace ChipCommon.Enums
{
    /// <summary>Colour mode of a chip parameter: two-colour or full (three-colour) modules.</summary>
    public enum ChipMode
    {
        TwoColor = 0,
        ThreeColor = 1
    }
}
