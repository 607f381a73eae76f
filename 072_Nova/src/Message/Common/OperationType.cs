namespace Nova.Message.Common
{
    /// <summary>Operation carried in the reserved byte of a request; NULL: a plain register access.</summary>
    public enum OperationType : byte
    {
        NULL = 0,
    }
}
