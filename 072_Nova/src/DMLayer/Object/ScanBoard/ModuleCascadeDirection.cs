namespace Nova.DMLayer.Object.ScanBoard
{
    /// <summary>
    /// How the card's modules are cascaded, byte 0x1C of the 0x02 block (the values of the old
    /// stack's ModuleCascadeDiretion).
    /// </summary>
    public enum ModuleCascadeDirection : byte
    {
        Horizontal = 0,
        Vertical = 1,
    }
}
