namespace Nova.DMLayer.Object.ScanBoard.Mode
{
    /// <summary>
    /// Module fault thresholds of the card: voltage (V) and temperature (°C) limits, kept in the
    /// soft space from byte 343.
    /// </summary>
    public class ModuleThreshodeParam
    {
        public double VoltageFaultMinVal { get; set; }
        public double VoltageFaultMaxVal { get; set; }
        public int TempFaultMinVal { get; set; }
        public int TempFaultMaxVal { get; set; }
        public int TempWarnMinVal { get; set; }
        public int TempWarnMaxVal { get; set; }
    }
}
