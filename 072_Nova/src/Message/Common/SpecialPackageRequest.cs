namespace Nova.Message.Common
{
    /// <summary>
    /// Starts a special pack: the requests that carry its id (PackageBase.Reserved2) may take up
    /// to TimeOut seconds each, for the device works on them that long.
    /// </summary>
    public class SpecialPackageRequest
    {
        public SpecialPackageRequest(byte packId, ushort timeOut)
        {
            PackID = packId;
            TimeOut = timeOut;
        }

        public byte PackID { get; private set; }

        /// <summary>Seconds.</summary>
        public ushort TimeOut { get; private set; }
    }
}
