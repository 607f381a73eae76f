/*
 * Exposes a callback that takes an object array for register property notifications.
 */
using System;

namespace ChipCommon.Interfaces
{
	public interface IRegisterUCPropertyNotify
	{
		Action<object[]> RegNormalUCPropertyNotify { get; set; }
	}
}
