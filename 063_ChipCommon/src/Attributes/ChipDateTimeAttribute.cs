/*
 * Attribute carrying one date-time string, stored as given without parsing or validation.
 */
using System;

namespace ChipCommon.Attributes
{
	public class ChipDateTimeAttribute : Attribute
	{
		public string ChipDateTime { get; set; }

		public ChipDateTimeAttribute(string time)
		{
			ChipDateTime = time;
		}
	}
}
