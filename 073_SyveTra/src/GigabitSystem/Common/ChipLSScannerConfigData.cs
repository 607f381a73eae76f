namespace SyveTra.GigabitSystem.Common
{
    /// <summary>What an LS chip sets in a receiving card's parameters; it also updates them when the smart mode changes.</summary>
    public abstract class ChipLSScannerConfigData : ChipScannerConfigDataBase
    {
        /// <summary>Updates the card's parameters for the smart mode; the base LS chip changes none.</summary>
        public virtual void UpdateScanBoardPropertyConfig(bool isSmartMode, ref ScanBoardProperty scanProperty)
        {
        }
    }
}
