namespace Nova.SampleFrameWork.Utilities
{
    /// <summary>
    /// One entry of a card's function list: the register byte (hex text) and bit that say
    /// whether the function is supported.
    /// </summary>
    public class Function
    {
        public string Name { get; set; }
        public string Byte { get; set; }
        public int Bit { get; set; }
        public bool Enable { get; set; }
    }
}
