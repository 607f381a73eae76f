namespace SI.ControllerMode
{
    /// <summary>
    /// Why a receiving-card firmware update did not finish.
    /// </summary>
    public enum UpdateFailEnum
    {
        NotStart,
        NetworkDisconnected,
    }
}
