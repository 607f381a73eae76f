namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Active level of the OE (output enable) signal.</summary>
    public enum OEPolarityType
    {
        OE_Reverse = 0,
        OEActiveLow = OE_Reverse,
    }
}
