namespace Nova.Message.Common
{
    /// <summary>
    /// Result of packing a request into a frame and getting its reply unpacked. The callers spell
    /// success in several ways; every success spelling shares the value 0.
    /// </summary>
    public enum PackageResults
    {
        PackWithoutErr = 0,
        PackSuccess = 0,
        Success = 0,
        SUCCESS = 0,
        SUCCEED = 0,
        Successful = 0,
        OK = 0,
        EXECUTED = 0,
        PK_METHODACK = 0,
        /// <summary>The request could not be packed (bad length, no data).</summary>
        PackErr = 1,
        /// <summary>The request was never executed (no service, no equipment).</summary>
        NotExecuted = 2
    }
}
