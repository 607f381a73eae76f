namespace Nova.SelnoTor.Plugins.ChipCommon.Helper
{
    /// <summary>
    /// A bit field of a chip register: the register's index in the chip's register list and its
    /// high (StartBit) and low (EndBit) bit, as WriteRegisterHelper takes them.
    /// </summary>
    public class RegisterAddressModel
    {
        public RegisterAddressModel(int address, int startBit, int endBit)
        {
            Address = address;
            StartBit = startBit;
            EndBit = endBit;
        }

        public int Address { get; set; }

        public int StartBit { get; set; }

        public int EndBit { get; set; }
    }
}
