namespace SyveTra.GigabitSystem.Assistant
{
    /// <summary>One register read of a receiving card: Length bytes at Address, Timeout milliseconds for the reply.</summary>
    public class ReadDataStruct
    {
        public ReadDataStruct(uint address, int length, string tag, int timeout)
        {
            Address = address;
            Length = length;
            Tag = tag;
            Timeout = timeout;
        }

        public uint Address { get; }

        public int Length { get; }

        /// <summary>Names the request in the service's log.</summary>
        public string Tag { get; }

        public int Timeout { get; }
    }
}
