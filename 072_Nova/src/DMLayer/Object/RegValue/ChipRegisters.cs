namespace Nova.DMLayer.Object.RegValue
{
    /// <summary>
    /// Index of a chip register group in ReceiverCardConstData.ChipRegisterGroups: G0 is the
    /// first group, G8 the ninth (ChipRegisterHelper loops over indexes below 9 and compares them
    /// with these values).
    /// </summary>
    public enum ChipRegisters
    {
        G0 = 0,
        G1 = 1,
        G2 = 2,
        G3 = 3,
        G4 = 4,
        G5 = 5,
        G6 = 6,
        G7 = 7,
        G8 = 8
    }
}
