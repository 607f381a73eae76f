namespace SyveTra.GigabitSystem.Assistant
{
    /// <summary>One register write to receiving cards: Data at Address, Timeout milliseconds for the acknowledgement.</summary>
    public class WriteDataStruct
    {
        public WriteDataStruct(uint address, byte[] data, string tag, int timeout)
        {
            Address = address;
            Data = data;
            Tag = tag;
            Timeout = timeout;
        }

        public uint Address { get; }

        public byte[] Data { get; }

        /// <summary>Names the request in the service's log.</summary>
        public string Tag { get; }

        public int Timeout { get; }
    }
}
