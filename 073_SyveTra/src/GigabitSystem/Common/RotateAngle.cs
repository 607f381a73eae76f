namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Rotation of a cabinet's picture (ScanBoardProperty.CabinetRotateAngle); the value is the angle in degrees.</summary>
    public enum RotateAngle
    {
        /// <summary>Not rotated: a card's default, which its XML file writes by name.</summary>
        RotateAngle_0 = 0,
        RotateAngle_270 = 270,
    }
}
