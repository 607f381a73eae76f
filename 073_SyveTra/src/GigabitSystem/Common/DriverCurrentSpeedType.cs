namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Current switching speed of a colour's driver outputs (ScanBoardProperty.RedSpeedType...); no line gives a code: the smart setting's Normal is 0.</summary>
    public enum DriverCurrentSpeedType
    {
        Normal = 0,
    }
}
