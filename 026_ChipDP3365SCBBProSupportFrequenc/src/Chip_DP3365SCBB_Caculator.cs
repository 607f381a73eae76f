/*
 * Subclasses Chip_DP_CaculatorBase without adding or overriding any members.
 */
namespace Chip_DP3365SCBB_Pro.SupportFrequency2_1
{
    class Chip_DP3365SCBB_Caculator : Nova.SelnoTor.Plugins.ChipCommon.Abstracts.Chip_DP_CaculatorBase
    {
        #region Contructor
        /// <summary>
        /// Runs only the base class's parameterless constructor.
        /// </summary>
        public Chip_DP3365SCBB_Caculator()
        {
        }
        #endregion
    }
}
