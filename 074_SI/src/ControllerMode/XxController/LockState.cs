namespace SI.ControllerMode.XxController
{
    /// <summary>
    /// The "data" of /api/v1/device/hw/lock: Locked 1 when a client holds the lock, Ip that
    /// client's address.
    /// </summary>
    public class LockState
    {
        public int Locked { get; set; }

        public string Ip { get; set; }
    }
}
