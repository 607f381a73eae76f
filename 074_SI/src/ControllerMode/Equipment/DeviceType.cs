namespace SI.ControllerMode.Equipment
{
    /// <summary>
    /// The kind of card a package is for (a byte on the wire).
    /// </summary>
    public enum DeviceType : byte
    {
        ReceiveCard = 1,
    }
}
