namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Rising time of a driver chip's output current (ScanBoardProperty.CurrentRisingTime); no line gives a code: the smart setting's Late30ns is 0.</summary>
    public enum ChipCfgCurrentRisingTime
    {
        Late30ns = 0,
    }
}
