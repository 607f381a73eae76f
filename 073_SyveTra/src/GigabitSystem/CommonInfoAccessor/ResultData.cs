namespace SyveTra.GigabitSystem.CommonInfoAccessor
{
    /// <summary>Result of a synchronous common-information read: how it ended and, on success, the object read.</summary>
    public class ResultData
    {
        public ResultData(ReplyPackageResult result, object dataObject)
        {
            ReplyPackageResult = result;
            GetDataObject = dataObject;
        }

        public ReplyPackageResult ReplyPackageResult { get; }

        /// <summary>The object read (for screens a ScreenDviInfoObj); null on failure.</summary>
        public object GetDataObject { get; }
    }
}
