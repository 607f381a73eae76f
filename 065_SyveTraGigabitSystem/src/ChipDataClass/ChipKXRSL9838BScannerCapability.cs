namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// Capability figures of an RZ single-wire chip (ChipInfo.ScanBdCap), as ChipMW1882ScannerCapability
    /// works them, from this chip's calculator (ChipKXRSL9838BCaculator).
    /// </summary>
    public class ChipKXRSL9838BScannerCapability : ChipMW1882ScannerCapability
    {
        public ChipKXRSL9838BScannerCapability()
            : base(new ChipKXRSL9838BCaculator())
        {
        }
    }
}
