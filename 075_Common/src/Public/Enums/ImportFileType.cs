namespace Common.Public.Enums
{
    /// <summary>Where ReadReceiverCardParam takes the receiving card's blocks from: the card itself (read as an rcfgx set).</summary>
    public enum ImportFileType
    {
        ReceiverRcfgx = 0
    }
}
