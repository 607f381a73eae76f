namespace SyveTra.GigabitSystem.MonitorClientManager
{
    /// <summary>
    /// Command codes the program sends the monitor client (MonitorClient.SendCommand). Codes in
    /// use as numbers elsewhere: 31 system type, 41 open function, 44-47, 60-62 data send; no
    /// code here gives the exit code, so it takes the next free one.
    /// </summary>
    public enum ClientCmd
    {
        /// <summary>The program is ending: the monitor client ends too.</summary>
        ClientExit = 48
    }
}
