namespace Chip_DP3366sCBB_Pro.SupportFrequency2_1
{
    /// <summary>
    /// All calculation behaviour comes from Chip_DP_CaculatorBase; nothing is overridden here
    /// (as the DP3365SCBB calculator, 026).
    /// </summary>
    class Chip_DP3366SCBB_Caculator : Nova.SelnoTor.Plugins.ChipCommon.Abstracts.Chip_DP_CaculatorBase
    {
        #region Contructor
        public Chip_DP3366SCBB_Caculator()
        {
        }
        #endregion
    }
}
