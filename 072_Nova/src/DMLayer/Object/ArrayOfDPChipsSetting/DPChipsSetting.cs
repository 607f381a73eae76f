namespace Nova.DMLayer.Object.ArrayOfDPChipsSetting
{
    /// <summary>
    /// The DP chips' settings (CommonConstValue.Instance.DPChipsSetting in the plug-in classes of
    /// 013, 025 and 058), handed to their helpers and calculators.
    /// </summary>
    public class DPChipsSetting
    {
        /// <summary>Row-edge setting the DP plug-ins patch into the CBB block (IReplacecbbData).</summary>
        public int K_ROW_EDGE { get; set; }

        /// <summary>Open-detection setting the DP plug-ins patch into the CBB block (bit 7 of byte 183).</summary>
        public int K_OPEN_DET { get; set; }

        /// <summary>Corner and external-resistor settings of the DP3378S view model (K_IR 1: external resistor supported).</summary>
        public int K_CORNER { get; set; }

        public int K_IR { get; set; }

        /// <summary>PWM width the DP3378S view model divides its grey-level count by; 1 when no setting gives it.</summary>
        public int K_PWMWIDTH { get; set; } = 1;
    }
}
