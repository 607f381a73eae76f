namespace Chip_DP3375S_Pro.SupportFrequency2_1
{
    /// <summary>
    /// Frame-rate calculator of the DP3375S, used by Chip_DP3375S at smart setting
    /// (UpdateCapability&lt;T&gt;(card, 20 or 60, false, chip setting), then RefNumPerVs read back).
    /// Like its siblings 026 (DP3365SCBB) and 058 (DP3366SCBB), all calculation comes from
    /// Chip_DP_CaculatorBase; nothing is overridden here.
    /// </summary>
    class Chip_DP3375S_Caculator : Nova.SelnoTor.Plugins.ChipCommon.Abstracts.Chip_DP_CaculatorBase
    {
    }
}
