namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Output current range of a driver chip (ScanBoardProperty.CurrentRange); no line gives a code: the smart setting's Normal is 0.</summary>
    public enum ChipCfgCurrentRange
    {
        Normal = 0,
    }
}
