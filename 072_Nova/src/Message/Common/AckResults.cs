namespace Nova.Message.Common
{
    /// <summary>
    /// Acknowledgement code carried in a reply (PackageBase.AckCode); 0 is success under every
    /// spelling the callers use.
    /// </summary>
    public enum AckResults
    {
        Success = 0,
        Sucess = 0,
        OK = 0,
        /// <summary>The card refused the command.</summary>
        Fail = 1
    }
}
