namespace Nova.DMLayer.Object.CabinetPropertySet
{
    /// <summary>
    /// What the cabinet shows with a picture status set (bits 0-1 of byte 0x53 of the 0x02 block,
    /// with and without a DVI source in bits 2-3); the card's values 0-3 are read and written as
    /// numbers, no code names them.
    /// </summary>
    public enum PictureType
    {
    }
}
