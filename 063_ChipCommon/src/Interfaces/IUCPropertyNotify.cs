/*
 * Contract linking registers and user control properties. A callback reports property changes as a
 * list, and a register, a whole register list or receiver card data update the control.
 */
using ChipCommon.Model;
using System;
using System.Collections.Generic;

namespace ChipCommon.Interfaces
{
	public interface IUCPropertyNotify
	{
		Action<List<UCPropertyNotifyModel>> UCPropertyNotify { get; set; }

		void SetUCPropertyValue(Register register);

		void SetAllRegisterToNormalMode(List<Register> registers);

		void UpdateDataFromRecvcard();
	}
}
