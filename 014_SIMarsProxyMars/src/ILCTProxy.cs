namespace SI.MarsProxy.Mars
{
    /// <summary>
    /// A proxy to the device service: keeping it running and connected, and blocking register
    /// reads and writes addressed by port name.
    /// </summary>
    public interface ILCTProxy
    {
        bool? IsOnline { get; }

        bool ResetProxy();

        bool Close();

        void CloseServer(bool startWith3thApp = false);

        bool ConnectController();

        bool ConnectController(string port);

        bool WriteData(byte[] data, uint address, string equipment, byte senderId = 0, byte portNum = 0, ushort cardIndex = 0, int timeout = 10000, string tag = "", byte deviceType = 1);

        bool ReadData(out byte[] data, uint address, int readLength, string equipment, byte portNum = 0, ushort cardIndex = 0, int timeout = 5000, string tag = "", byte senderIndex = 0);
    }
}
