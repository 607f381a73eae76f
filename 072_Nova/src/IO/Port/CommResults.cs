namespace Nova.IO.Port
{
    /// <summary>
    /// Result of the exchange with the device over the sending card's port. The callers spell
    /// success in several ways; every success spelling shares the value 0.
    /// </summary>
    public enum CommResults
    {
        CommunicationOK = 0,
        CommSuccess = 0,
        CR_SUCCESS = 0,
        Success = 0,
        SUCCESS = 0,
        SUCCEED = 0,
        Successful = 0,
        Sucessful = 0,
        OK = 0,
        ACK = 0,
        EXECUTED = 0,
        /// <summary>No reply came within the request's timeout.</summary>
        TimeOut = 1,
        /// <summary>The addressed card did not answer.</summary>
        NoResponse = 2,
        /// <summary>The port is not one the service holds, or the service is not reachable.</summary>
        PortNotOpen = 3
    }
}
