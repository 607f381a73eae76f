using System;

namespace ChipCommon.Attributes
{
	/// <summary>
	/// Carries only the full name of a drive user control, as a plain string.
	/// </summary>
	public class ChipChildAttribute : Attribute
	{
		public string DriveUCFullName { get; set; }
		public ChipChildAttribute(string driveUCFullName)
		{
			DriveUCFullName = driveUCFullName;
		}
	}
}
