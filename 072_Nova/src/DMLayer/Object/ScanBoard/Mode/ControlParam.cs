namespace Nova.DMLayer.Object.ScanBoard.Mode
{
    /// <summary>
    /// Control settings of the card: extended IO pins, transition range, module thresholds and
    /// the shortened synchronisation time.
    /// </summary>
    public class ControlParam
    {
        public bool IOExtendEnable { get; set; }
        public IOExtendConfig IOExtendConfig { get; set; } = new IOExtendConfig();
        public bool IsTransitionRangeEnable { get; set; }
        public ModuleThreshodeParam ModuleThreshodeConfig { get; set; } = new ModuleThreshodeParam();
        public bool ShortenSynchronizationTime { get; set; }
    }
}
