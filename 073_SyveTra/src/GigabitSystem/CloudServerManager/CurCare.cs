namespace SyveTra.GigabitSystem.CloudServerManager
{
    /// <summary>The card the cloud care service is bound to (the logged-in synchronous controller).</summary>
    public static class CurCare
    {
        public static string _sn = string.Empty;

        public static uint _moduleID;

        public static string _port_name = string.Empty;
    }
}
