namespace Nova.SampleFrameWork.UI.Wpf
{
    /// <summary>
    /// Colour mode of the card's chips: two-colour or full (three-colour) modules (the values of
    /// ChipCommon.Enums.ChipMode).
    /// </summary>
    public enum ChipMode
    {
        TwoColor = 0,
        ThreeColor = 1
    }
}
