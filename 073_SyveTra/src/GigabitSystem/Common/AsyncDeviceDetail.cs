namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Login state of an asynchronous device (T card): demo login, real login and its sending-card SN.</summary>
    public static class AsyncDeviceDetail
    {
        public static bool IsDemoLogined { get; set; }

        public static bool IsLogined { get; set; }

        public static string LoginedDeviceSn { get; set; } = string.Empty;
    }
}
