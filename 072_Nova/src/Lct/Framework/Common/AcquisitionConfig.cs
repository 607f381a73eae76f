namespace Nova.Lct.Framework.Common
{
    /// <summary>
    /// Data collection settings of an asynchronous device. Register layout: DataPeriod (two
    /// bytes, low byte first), IsAutoRefresh (1/0), RetryCount (one byte).
    /// </summary>
    public class AcquisitionConfig
    {
        /// <summary>Seconds between two collections.</summary>
        public int DataPeriod { get; set; }

        public bool IsAutoRefresh { get; set; }

        public int RetryCount { get; set; }

        public byte[] ToBytes()
        {
            return new[] { (byte)DataPeriod, (byte)(DataPeriod >> 8), IsAutoRefresh ? (byte)1 : (byte)0, (byte)RetryCount };
        }
    }
}
