namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Login state of a synchronous device: whether one is logged in and its sending-card SN.</summary>
    public static class DeviceDetail
    {
        public static bool IsSyncDevice { get; set; }

        public static string LoginedDeviceSn { get; set; } = string.Empty;
    }
}
