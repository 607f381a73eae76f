namespace SyveTra.GigabitSystem.Common
{
    /// <summary>A block a chip needs written to the receiving cards besides its standard parameters.</summary>
    public class SendWriteDataPackages
    {
        /// <summary>Register address of the block (high 16 bits: block, low: offset).</summary>
        public uint Address { get; set; }

        public byte[] Data { get; set; }

        /// <summary>Tag of the write request.</summary>
        public string Tag { get; set; }
    }
}
