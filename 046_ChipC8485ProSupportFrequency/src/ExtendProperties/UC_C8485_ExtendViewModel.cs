using System;
using System.Collections.Generic;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using GalaSoft.MvvmLight;

namespace Chip_C8485_Pro.ExtendProperties
{
    /// <summary>
    /// View model of a preset's register view: the registers handed to it (each register's
    /// ActionValue is SetUCPropertyValue). The view's controls are not in this repository, so it
    /// holds the registers only; the plug-in class releases them through ClearReferences.
    /// </summary>
    public class UC_C8485_ExtendViewModel : ViewModelBase, IUCPropertyNotify
    {
        public Action<List<UCPropertyNotifyModel>> UCPropertyNotify { get; set; }

        /// <summary>The registers shown, by their 1-based Index.</summary>
        public Dictionary<int, Register> Registers { get; private set; } = new Dictionary<int, Register>();

        public void SetUCPropertyValue(Register register)
        {
            if (register != null)
            {
                Registers[register.Index] = register;
            }
        }

        public void SetAllRegisterToNormalMode(List<Register> registers)
        {
            registers?.ForEach(SetUCPropertyValue);
        }

        public void UpdateDataFromRecvcard()
        {
        }

        /// <summary>Drops the registers, so the chip can be collected.</summary>
        public void ClearReferences()
        {
            Registers.Clear();
            UCPropertyNotify = null;
        }
    }
}
