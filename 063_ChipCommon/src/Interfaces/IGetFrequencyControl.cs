/*
 * Exposes a lookup that returns a Control for a frequency group and a name.
 */
using ChipCommon.Enums;
using System;
using System.Windows.Controls;

namespace ChipCommon.Interfaces
{
	public interface IGetFrequencyControl
	{
		Func<FreqyencyGroupEnum, string, Control> FindControl { get; set; }
	}
}
