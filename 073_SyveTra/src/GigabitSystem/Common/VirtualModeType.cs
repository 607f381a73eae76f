namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// How a screen's modules map virtual pixels. The main window checks the two HUB75
    /// 32-row 1/2 modes of the extended (EX) receiving cards, which need their own handling.
    /// </summary>
    public enum VirtualModeType
    {
        /// <summary>Real pixels, no virtual mapping.</summary>
        None = 0,
        VM_EX_HUB75_Rank32_1_2 = 1,
        /// <summary>The same mode with the 16-byte data layout.</summary>
        VM_EX_HUB75_Rank32_1_2_Byte16 = 2
    }
}
