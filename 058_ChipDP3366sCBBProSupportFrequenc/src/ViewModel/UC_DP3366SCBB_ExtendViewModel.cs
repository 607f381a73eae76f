using System.Collections.Generic;
using ChipCommon.Model;
using GalaSoft.MvvmLight;

namespace Chip_DP3366sCBB_Pro.ViewModel
{
    /// <summary>
    /// View model of a preset's register view (RegisterModel.UC_Resister's DataContext): the
    /// register set it shows. The plug-in class releases it through ClearReferences when the chip
    /// is cleaned up. The chip's extend view itself is not in this repository.
    /// </summary>
    public class UC_DP3366SCBB_ExtendViewModel : ViewModelBase
    {
        /// <summary>The register set shown.</summary>
        public List<Register> Registers { get; set; }

        /// <summary>Drops the register set, so the chip can be collected.</summary>
        public void ClearReferences()
        {
            Registers = null;
        }
    }
}
