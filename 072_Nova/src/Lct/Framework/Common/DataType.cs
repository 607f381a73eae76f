namespace Nova.Lct.Framework.Common
{
    /// <summary>What a transported block is, for the transport's log.</summary>
    public enum DataType
    {
        /// <summary>Configuration parameters of the cards.</summary>
        Config = 0
    }
}
