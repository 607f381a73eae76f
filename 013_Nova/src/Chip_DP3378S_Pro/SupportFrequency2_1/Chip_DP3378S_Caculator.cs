namespace Chip_DP3378S_Pro.SupportFrequency2_1
{
    /// <summary>
    /// Frame-rate calculator of the DP3378S, used by its capability (UpdateCapability, GetDclkFreMin)
    /// and by Chip_DP3378S at smart setting. Like its siblings 026 (DP3365SCBB) and 058 (DP3366SCBB),
    /// all calculation comes from Chip_DP_CaculatorBase; nothing is overridden here.
    /// </summary>
    class Chip_DP3378S_Caculator : Nova.SelnoTor.Plugins.ChipCommon.Abstracts.Chip_DP_CaculatorBase
    {
    }
}
