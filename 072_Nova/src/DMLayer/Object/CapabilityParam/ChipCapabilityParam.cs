namespace Nova.DMLayer.Object.CapabilityParam
{
    /// <summary>Driver-chip timing capability of a receiving card (ReceiverCardConstData.CapabilityParam).</summary>
    public class ChipCapabilityParam
    {
        /// <summary>DCLK (data clock) period in units of the card's base clock.</summary>
        public int DclkUnitCycle { get; set; }
    }
}
