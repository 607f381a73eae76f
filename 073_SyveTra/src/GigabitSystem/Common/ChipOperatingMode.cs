namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Operating mode of a driver chip (ScanBoardProperty.OperatingMode); no line gives a code: the smart setting's Idle is 0.</summary>
    public enum ChipOperatingMode
    {
        Idle = 0,
    }
}
