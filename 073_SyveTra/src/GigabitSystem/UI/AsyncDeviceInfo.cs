namespace SyveTra.GigabitSystem.UI
{
    /// <summary>An asynchronous controller the user logged in to, known by its serial number.</summary>
    public class AsyncDeviceInfo
    {
        public string Sn { get; set; }
    }
}
