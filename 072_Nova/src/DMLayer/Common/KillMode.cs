namespace Nova.DMLayer.Common
{
    /// <summary>
    /// The screen's kill mode (register 0x02000100). ProtocolLibV3Command.SetKillMode writes the
    /// value 255 as it is and every other value as 0; no caller names a member.
    /// </summary>
    public enum KillMode
    {
    }
}
