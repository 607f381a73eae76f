namespace Nova.DMLayer.Common
{
    /// <summary>
    /// The receiving card's smart-setting mode (register 0x02000104): the automatic mode is
    /// written as 0, any other mode as 2 (ProtocolLibV3Command.SetSmartMode).
    /// </summary>
    public enum SmartSetMode
    {
        AutoMode = 0
    }
}
