namespace SyveTra.GigabitSystem.HWConfigAccessor.SI.MarsServiceCommunication
{
    /// <summary>
    /// Which software a device-service proxy belongs to.
    /// </summary>
    public enum SoftwareSystemType
    {
        ControlSystem = 0
    }
}
