/*
 * Attribute carrying one full-name string, stored as given, including null.
 */
using System;

namespace ChipCommon.Attributes
{
	public class GetIsSupportFrequencyAttribte : Attribute
	{
		public string GetIsSupportFrequencyFullName { get; set; }

		public GetIsSupportFrequencyAttribte(string fullName)
		{
			GetIsSupportFrequencyFullName = fullName;
		}
	}
}
