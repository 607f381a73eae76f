using System;
using System.Collections.Generic;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using GalaSoft.MvvmLight;

namespace Chip_DP3375S_Pro.ViewModel
{
    /// <summary>
    /// View model of a preset's register view (RegisterModel.UC_Resister's DataContext, which
    /// RegisterModel.Init takes as IUCPropertyNotify): the register set it shows, following the DP
    /// siblings 058 (UC_DP3366SCBB_ExtendViewModel) and 013 (UC_DP3378S_ExtendViewModel). The view
    /// has no controls of its own, so no register edit is raised through UCPropertyNotify.
    /// </summary>
    public class UC_DP3375S_ExtendViewModel : ViewModelBase, IUCPropertyNotify
    {
        /// <summary>The register set shown.</summary>
        public List<Register> Registers { get; set; }

        public Action<List<UCPropertyNotifyModel>> UCPropertyNotify { get; set; }

        /// <summary>A register read back takes its place (by its 1-based index) in the set shown.</summary>
        public void SetUCPropertyValue(Register register)
        {
            if (Registers == null || register == null || register.Index < 1 || register.Index > Registers.Count)
            {
                return;
            }
            Registers[register.Index - 1] = register;
        }

        /// <summary>The preset's registers become the set shown, as 013 keeps the caller's list.</summary>
        public void SetAllRegisterToNormalMode(List<Register> registers)
        {
            if (registers?.Count > 0)
            {
                Registers = registers;
            }
        }

        /// <summary>The view shows no figure of its own to read from the card.</summary>
        public void UpdateDataFromRecvcard()
        {
        }

        /// <summary>Drops the register set, so the chip can be collected.</summary>
        public void ClearReferences()
        {
            Registers = null;
            UCPropertyNotify = null;
        }
    }
}
