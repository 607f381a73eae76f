namespace Nova.Message.Common
{
    /// <summary>Acknowledgement codes of a reply (PackageBase.AckCode) as byte constants.</summary>
    public static class ErrorCodes
    {
        public const byte NoErr = (byte)AckResults.Success;
    }
}
