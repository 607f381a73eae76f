namespace Nova.DMLayer.Object
{
    /// <summary>A frame-frequency preset is one fixed value or a range (Fixed, FixedPoint and FixedValue are one kind).</summary>
    public enum FrequencyTypeEnum
    {
        Fixed = 0,
        FixedPoint = Fixed,
        FixedValue = Fixed,
        Range = 1,
        Custom = 2
    }
}
