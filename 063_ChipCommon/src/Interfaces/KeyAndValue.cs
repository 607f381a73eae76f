namespace ChipCommon.Interfaces
{
    /// <summary>
    /// An item of a chip combo box: Key is the register code or divider, Value what it stands
    /// for (a number or a text), DispalyName the text shown.
    /// </summary>
    public class KeyAndValue
    {
        public int Key { get; set; }

        public object Value { get; set; }

        public string DispalyName { get; set; }

        public override string ToString()
        {
            return DispalyName;
        }
    }
}
