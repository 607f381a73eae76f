namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Rotation of a cabinet's picture (ScanBoardProperty.CabinetRotateAngle); the value is the angle in degrees.</summary>
    public enum RotateAngle
    {
        RotateAngle_270 = 270,
    }
}
