namespace Nova.DMLayer.Object.ScanBoard.Mode
{
    /// <summary>
    /// Functions of the card's two extended IO pins.
    /// </summary>
    public class IOExtendConfig
    {
        public int FunOne { get; set; }
        public int FunTwo { get; set; }
    }
}
